/*
 * Routes client networking diagnostics to Unity's Debug console. The plain Log overloads only run
 * in builds that define SERVER. The IContainer extensions pick a log level from the container's
 * OpResult and print the caller label or type name, the result and its DebugMessage.
 * ValidateOpResult is the quieter variant that skips successful results.
 */
using System;
using System.Diagnostics;

using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

using Debug = UnityEngine.Debug;

namespace SollaRix.Client.Network
{
    public static class NetworkLog
    {
        /// <summary>
        /// Because of Conditional("SERVER"), the compiler drops calls to this method unless SERVER
        /// is defined where the call is compiled, and the arguments of a dropped call are not
        /// evaluated.
        /// </summary>
        [Conditional("SERVER")]
        public static void Log(string message)
        {
            Debug.Log(message);
        }

        [Conditional("SERVER")]
        public static void Log(object obj)
        {
            Debug.Log(obj);
        }

        [Conditional("SERVER")]
        public static void Log(string format, params object[] args)
        {
            // Formatting happens here rather than at the call site, so a dropped call also skips
            // string.Format and its possible FormatException.
            Log(string.Format(format, args));
        }

        [Conditional("SERVER")]
        public static void Log(Exception exception)
        {
            Debug.LogException(exception);
        }

        /// <summary>
        /// Warning and Stop go out as warnings, Error as an error and Ok as plain info; any other
        /// OpResult value matches no case and logs nothing.
        /// </summary>
        public static void LogOpResult(this IContainer container, object obj = null)
        {
            if (container == null)
                Debug.LogError("container is null");
            else
            {
                // The prefix defaults to the runtime type name, e.g. "Foo OpResult.Error: timeout"
                // for a container of type Foo.
                if (obj == null) obj = container.GetType().Name;
                switch (container.OpResult)
                {
                    case OperationResult.Warning:
                        Debug.LogWarning(string.Format("{0} OpResult.{1}: {2}", obj, container.OpResult, container.DebugMessage)); break;
                    case OperationResult.Error:
                        Debug.LogError(string.Format("{0} OpResult.{1}: {2}", obj, container.OpResult, container.DebugMessage)); break;
                    case OperationResult.Ok:
                        Debug.Log(string.Format("{0} OpResult.{1}: {2}", obj, container.OpResult, container.DebugMessage)); break;
                    case OperationResult.Stop:
                        Debug.LogWarning(string.Format("{0} OpResult.{1}: {2}", obj, container.OpResult, container.DebugMessage)); break;
                }
            }
        }

        public static void ValidateOpResult(this IContainer container, object obj = null)
        {
            if (container == null)
                Debug.LogError("container is null");
            else
            {
                // Ok is silent here, so only non-success results reach the log.
                if (container.OpResult != OperationResult.Ok)
                {
                    if (obj == null) obj = container.GetType().Name;
                    switch (container.OpResult)
                    {
                        case OperationResult.Warning:
                            Debug.LogWarning(string.Format("{0} OpResult.{1}: {2}", obj, container.OpResult, container.DebugMessage)); break;
                        case OperationResult.Error:
                            Debug.LogError(string.Format("{0} OpResult.{1}: {2}", obj, container.OpResult, container.DebugMessage)); break;
                        case OperationResult.Stop:
                            // Unlike LogOpResult, which logs Stop as a warning, this logs it at
                            // plain info level.
                            Debug.Log(string.Format("{0} OpResult.{1}: {2}", obj, container.OpResult, container.DebugMessage)); break;
                    } 
                }
            }
        }

        public static void HandlerException(object opType, Exception exception)
        {
            // The operation type is logged first, then the exception itself as a separate entry.
            Debug.LogError("Catched exception handling operation type " + opType);
            Debug.LogException(exception);
        }
    }
}
