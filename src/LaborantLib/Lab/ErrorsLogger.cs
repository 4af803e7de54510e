/*
 * Keeps an in-memory list of error strings and raises OnError with the newest entry each time one
 * is added. The list is never cleared, so GetCurrentError returns the latest message, or an empty
 * string before any error.
 */
using System;
using System.Collections.Generic;
using LaborantLib.Settings;

namespace LaborantLib.Lab
{
    public static class ErrorsLogger
    {
        public delegate void OnErrorDelegate(string errorText);
        public static event OnErrorDelegate OnError;

        static List<string> log = new List<string>();

        public static void AddError(string error)
        {            
            log.Add(error);
            if (OnError != null)
                OnError(GetCurrentError());
        }

        public static void AddException(Exception e)
        {
            // Only the first inner exception's message is included; deeper nesting is dropped.
            if (e.InnerException != null)
            {
                AddError(string.Format("Exception: {0}; Inner exception: {1}.", e.Message, e.InnerException.Message));
            }
            else
            {
                AddError(string.Format("Exception: {0}.", e.Message));
            }
        }

        public static string GetCurrentError()
        {
            if (log.Count > 0)
            {
                return log[log.Count - 1];
            }
            return string.Empty;
        }
    }
}
