// Stand-in for Microsoft Enterprise Library's Logging Application Block
// (Microsoft.Practices.EnterpriseLibrary.Logging), which NuGet does not serve: the Logger.Write
// overloads that Lorrolio.CRMS.Common.Logging.Logger calls. Entries are appended as lines to the
// file that the configuration section "loggingConfiguration" names (attribute logFile, relative to
// the application's folder).
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LoggingSettings : ConfigurationSection
    {
        [ConfigurationProperty("logFile", DefaultValue = "crms.log")]
        public string LogFile
        {
            get { return (string)this["logFile"]; }
            set { this["logFile"] = value; }
        }

        [ConfigurationProperty("defaultCategory", DefaultValue = "General")]
        public string DefaultCategory
        {
            get { return (string)this["defaultCategory"]; }
            set { this["defaultCategory"] = value; }
        }
    }

    public static class Logger
    {
        private static readonly object sync = new object();

        private static LoggingSettings Settings
        {
            get { return ConfigurationManager.GetSection("loggingConfiguration") as LoggingSettings ?? new LoggingSettings(); }
        }

        public static void Write(object message) { Write(message, null); }
        public static void Write(object message, string category) { Write(message, category, -1); }
        public static void Write(object message, string category, int priority) { Write(message, category, priority, 0); }
        public static void Write(object message, string category, int priority, int eventId) { Write(message, category, priority, eventId, TraceEventType.Information); }

        /// <summary>
        /// Every entry becomes one tab-separated line in a single file. Enterprise Library's
        /// configured listeners, formatters, filters and category routing do not apply here, so
        /// severity and priority only appear as text in the line.
        /// </summary>
        public static void Write(object message, string category, int priority, int eventId, TraceEventType severity)
        {
            Append(string.Join("\t", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), severity, category ?? Settings.DefaultCategory,
                priority, eventId, Convert.ToString(message)));
        }

        public static void Write(string agentID, string actionDesc, string moduleDesc, string queryKey, object message) { Write(agentID, actionDesc, moduleDesc, queryKey, message, null, -1, TraceEventType.Information); }
        public static void Write(string agentID, string actionDesc, string moduleDesc, string queryKey, object message, int priority) { Write(agentID, actionDesc, moduleDesc, queryKey, message, null, priority, TraceEventType.Information); }
        public static void Write(string agentID, string actionDesc, string moduleDesc, string queryKey, object message, int priority, TraceEventType severity) { Write(agentID, actionDesc, moduleDesc, queryKey, message, null, priority, severity); }
        public static void Write(string agentID, string actionDesc, string moduleDesc, string queryKey, object message, string category) { Write(agentID, actionDesc, moduleDesc, queryKey, message, category, -1, TraceEventType.Information); }
        public static void Write(string agentID, string actionDesc, string moduleDesc, string queryKey, object message, string category, int priority) { Write(agentID, actionDesc, moduleDesc, queryKey, message, category, priority, TraceEventType.Information); }

        public static void Write(string agentID, string actionDesc, string moduleDesc, string queryKey, object message, string category, int priority, TraceEventType severity)
        {
            Write(string.Join("\t", agentID, actionDesc, moduleDesc, queryKey, Convert.ToString(message)), category, priority, 0, severity);
        }

        private static void Append(string line)
        {
            string path = Settings.LogFile;
            if (!Path.IsPathRooted(path))
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            lock (sync)
                File.AppendAllText(path, line + Environment.NewLine);
        }
    }
}
