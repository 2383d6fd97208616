/*
 * Wraps the static Enterprise Library Logger.Write so that callers in this namespace log through
 * one local class. Each overload passes its arguments unchanged and in the same order to the
 * library overload with the same shape. None adds formatting, filtering or defaults of its own.
 * How the agent, action, module and query-key strings are stored is decided entirely by whichever
 * library overload the arguments resolve to.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Lorrolio.CRMS.Common.Logging
{
    /// <summary>
    /// This class shares its name with the library class. That is why every call below spells out
    /// the full namespace: inside this class, an unqualified Logger.Write would bind back to these
    /// same methods.
    /// </summary>
    public class Logger
    {
        public static void Write(object message)
        {
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(message);
        }

        public static void Write(object message,string category)
        {
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(message, category);
        }

        /// <summary>
        /// The parameter is spelled messge here, but it is forwarded in the message position like
        /// in the other overloads.
        /// </summary>
        public static void Write(object messge,string category,int priority)
        {
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(messge, category, priority);
        }

        public static void Write(object message, string category, int priority, int eventID)
        {
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(message, category, priority, eventID);
        }


        /// <summary>
        /// The severity is a System.Diagnostics.TraceEventType, passed as the fifth argument after
        /// the event ID.
        /// </summary>
        public static void Write(object message, string category, int priority, int eventID, System.Diagnostics.TraceEventType serverity)
        {
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(message, category, priority, eventID, serverity);
        }

        /// <summary>
        /// The four context strings go ahead of the message, in the same order the library overload
        /// expects. Swapping two of them would compile but store each value under the wrong field.
        /// </summary>
        public static void Write(string agentID, string actionDesc, string moduleDesc, string queryKey, object message)
        {
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(agentID, actionDesc, moduleDesc, queryKey, message);
        }

        public static void Write(string agentID, string actionDesc, string moduleDesc, string queryKey, object message, int priority)
        {
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(agentID, actionDesc, moduleDesc, queryKey, message, priority);
        }

        public static void Write(string agentID, string actionDesc, string moduleDesc, string queryKey, object message, int priority,System.Diagnostics.TraceEventType serverity)
        {
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(agentID, actionDesc, moduleDesc, queryKey, message, priority, serverity);
        }

        /// <summary>
        /// The category overloads mirror the priority ones, with a category string inserted after
        /// the message.
        /// </summary>
        public static void Write(string agentID, string actionDesc, string moduleDesc, string queryKey, object message, string category)
        {
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(agentID, actionDesc, moduleDesc, queryKey, message, category);
        }

        public static void Write(string agentID, string actionDesc, string moduleDesc, string queryKey, object message, string category, int priority)
        {
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(agentID, actionDesc, moduleDesc, queryKey, message, category, priority);
        }

        public static void Write(string agentID, string actionDesc, string moduleDesc, string queryKey, object message, string category, int priority, System.Diagnostics.TraceEventType serverity)
        {
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(agentID, actionDesc, moduleDesc, queryKey, message, category, priority, serverity);
        }
    }
}
