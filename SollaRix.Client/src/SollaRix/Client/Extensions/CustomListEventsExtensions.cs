/*
 * Invokes every handler stored in a CustomList and skips null entries. Each overload walks the
 * list with its cursor through Reset, MoveNext and GetCurrent, so the cursor is state held on the
 * list itself.
 */
using System;

namespace SollaRix.Client.Extensions
{
    public static class CustomListEventsExtensions
    {
        public static void Invoke(this CustomList<Action> actions)
        {
            if (actions == null)
                return;

            // CustomList.Remove steps this cursor back, so a handler that removes itself does not
            // make the walk skip the next handler.
            actions.Reset();

            while (actions.MoveNext())
            {
                var action = actions.GetCurrent();
                if (action != null)
                    action();
            }
        }

        public static void Invoke<TArg0>(this CustomList<Action<TArg0>> actions, TArg0 arg0)
        {
            if (actions == null)
                return;

            actions.Reset();

            while (actions.MoveNext())
            {
                var action = actions.GetCurrent();
                if (action != null)
                    action(arg0);
            }
        }

        public static void Invoke<TArg0, TArg1>(this CustomList<Action<TArg0, TArg1>> actions, TArg0 arg0, TArg1 arg1)
        {
            if (actions == null)
                return;

            actions.Reset();

            while (actions.MoveNext())
            {
                var action = actions.GetCurrent();
                if (action != null)
                    action(arg0, arg1);
            }
        }
    }
}
