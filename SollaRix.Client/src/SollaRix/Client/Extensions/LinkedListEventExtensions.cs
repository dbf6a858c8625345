using System;
using System.Collections.Generic;

namespace SollaRix.Client.Extensions
{
    /// <summary>
    /// Класс расширяющих методов для событий в двухсвязном списке.
    /// </summary>
    public static class LinkedListEventExtensions
    {
        /// <summary>
        /// Вызов события в двухсвязном списке.
        /// </summary>
        /// <param name="actions">Список событий.</param>
        public static void Invoke(this LinkedList<Action> actions)
        {
            if (actions == null)
                return;

            // The next node is read before the handler runs, so a handler may remove its own node.
            // If a handler removes the following node, the walk goes on from the handler's own node.
            var node = actions.First;

            while (node != null)
            {
                var current = node;
                var action = node.Value;
                node = node.Next;
                if (action != null)
                {
                    action();
                }
                if (node != null && node.List != actions)
                    node = current.List == actions ? current.Next : null;
            }
        }

		/// <summary>
		/// Вызов события в двухсвязном списке.
		/// </summary>
		/// <param name="actions">Список событий.</param>
		/// <param name="arg0">Параметра события.</param>
		/// <typeparam name="TArg0">Тип аргумента события.</typeparam>
		public static void Invoke<TArg0>(this LinkedList<Action<TArg0>> actions, TArg0 arg0)
        {
            if (actions == null)
                return;

            var node = actions.First;

            while (node != null)
            {
                var current = node;
                var action = node.Value;
                node = node.Next;
                if (action != null)
                {
                    action(arg0);
                }
                if (node != null && node.List != actions)
                    node = current.List == actions ? current.Next : null;
            }
        }

		/// <summary>
		/// Вызов события в двухсвязном списке.
		/// </summary>
		/// <param name="actions">Список событий.</param>
		/// <param name="arg0">Первый параметр события.</param>
		/// <param name="arg1">Второй параметр события.</param>
		/// <typeparam name="TArg0">Тип первого параметра.</typeparam>
		/// <typeparam name="TArg1">Тип второго параметра.</typeparam>
		public static void Invoke<TArg0, TArg1>(this LinkedList<Action<TArg0, TArg1>> actions, TArg0 arg0, TArg1 arg1)
        {
            if (actions == null)
                return;

            var node = actions.First;

            while (node != null)
            {
                var current = node;
                var action = node.Value;
                node = node.Next;
                if (action != null)
                {
                    action(arg0, arg1);
                }
                if (node != null && node.List != actions)
                    node = current.List == actions ? current.Next : null;
            }
        }

        /// <summary>
        /// Добавление в конец двухсвязного списка.
        /// </summary>
        /// <typeparam name="T">Тип добавляемого элемента.</typeparam>
        /// <param name="linkedList">Список добаваления.</param>
        /// <param name="value">Добавляемый элемент.</param>
        public static void Add<T>(this LinkedList<T> linkedList, T value)
        {
            // Lets a LinkedList<T> accept the same Add call as a List<T>.
            linkedList.AddLast(value);
        }
    }
}
