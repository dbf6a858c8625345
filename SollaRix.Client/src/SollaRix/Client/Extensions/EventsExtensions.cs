using System;
using System.Collections.Generic;

namespace SollaRix.Client.Extensions
{
    /// <summary>
    /// Расширяющий класс для событий.
    /// </summary>
    public static class EventsExtensions
    {
        /// <summary>
        /// Расширяющий метод для вызова событий с 0 параметрами.
        /// </summary>
        /// <param name="actions">Добавление расширяющего метода для действий с 0 параметрами.</param>
        public static void Invoke(this IList<Action> actions)
        {
            if (actions == null)
            {
                return;
            }

            // The index advances manually so that a handler can remove itself from the list while
            // it runs.
            for (var i = 0; i < actions.Count;)
            {
                var action = actions[i];
                if (action == null)
                {
                    // Null entries are skipped without being removed.
                    i++;
                    continue;
                }

                // The count is captured before the call so that shrinkage caused by the handler
                // can be detected.
                var actionCount = actions.Count;
                action();

                // If the list shrank, the current index is assumed to now hold the next handler,
                // so i stays put, unless it still holds the handler just invoked (a later entry
                // was removed).
                if (actions.Count >= actionCount || (i < actions.Count && ReferenceEquals(actions[i], action)))
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// Расширяющий метод для вызова событий с 1 параметром.
        /// </summary>
        /// <typeparam name="TArg0">Тип параметра.</typeparam>
        /// <param name="actions">Добавление расширяющего метода для действий с 1 параметром.</param>
        /// <param name="arg0">Аргумент.</param>
        public static void Invoke<TArg0>(this IList<Action<TArg0>> actions, TArg0 arg0)
        {
            if (actions == null)
            {
                return;
            }

            for (var i = 0; i < actions.Count;)
            {
                var action = actions[i];
                if (action == null)
                {
                    i++;
                    continue;
                }

                var actionCount = actions.Count;
                action(arg0);

                if (actions.Count >= actionCount || (i < actions.Count && ReferenceEquals(actions[i], action)))
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// Расширяющий метод для вызова событий с 2 параметрами.
        /// </summary>
        /// <typeparam name="TArg0">Тип параметра.</typeparam>
        /// <typeparam name="TArg1">Тип параметра.</typeparam>
        /// <param name="actions">Добавление расширяющего метода для действий с 2 параметрами.</param>
        /// <param name="arg0">Аргумент.</param>
        /// <param name="arg1">Аргумент.</param>
        public static void Invoke<TArg0, TArg1>(this IList<Action<TArg0, TArg1>> actions, TArg0 arg0, TArg1 arg1)
        {
            if (actions == null)
            {
                return;
            }

            for (var i = 0; i < actions.Count;)
            {
                var action = actions[i];
                if (action == null)
                {
                    i++;
                    continue;
                }

                var actionCount = actions.Count;
                action(arg0, arg1);

                if (actions.Count >= actionCount || (i < actions.Count && ReferenceEquals(actions[i], action)))
                {
                    i++;
                }
            }
        }
    }
}
