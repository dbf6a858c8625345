/*
 * Extension methods invoke a possibly null Action with zero to three arguments, doing nothing when
 * it is null instead of throwing NullReferenceException.
 */
using System;

namespace SollaRix.Client.Extensions
{
  public static class DelegatesExtensions
  {
    public static void SafeInvoke(this Action action)
    {
      // The check and the call use the same parameter reference, even if the caller's field
      // changes between them.
      if (action != null)
        action();
    }

    public static void SafeInvoke<TArg0>(this Action<TArg0> action, TArg0 arg0)
    {
      if (action != null)
        action(arg0);
    }
    
    public static void SafeInvoke<TArg0, TArg1>(this Action<TArg0, TArg1> action, TArg0 arg0, TArg1 arg1)
    {
      if (action != null)
        action(arg0, arg1);
    }

    public static void SafeInvoke<TArg0, TArg1, TArg2>(this Action<TArg0, TArg1, TArg2> action, TArg0 arg0, TArg1 arg1, TArg2 arg2)
    {
      if (action != null)
        action(arg0, arg1, arg2);
    }
  }
}
