///*******************************************************************
///This object represents the properties and methods of a LOG.
///*******************************************************************

using System;
using System.Data;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Lorrolio.CRMS.Entities.CustomerData
{
    /// <summary>
    /// Builds an in-memory DataSet with one table named "Log" and eighteen columns named by the
    /// public constants, for filling and passing log entries through the standard DataSet API. The
    /// parameterless constructor defines the schema through BuildDataTables. The serialization
    /// constructor instead lets DataSet restore the tables and rows from serialized data.
    /// </summary>
    [System.Serializable]
    public class LogData : DataSet
    {
        public const string LOG_TABLE = "Log";
        public const string LOGID = "LogID";
        public const string EVENTID = "EventID";
        public const string PRIORITY = "Priority";
        public const string SEVERITY = "Severity";
        public const string TITLE = "Title";
        public const string TIMESTAMP = "Timestamp";
        public const string MACHINENAME = "MachineName";
        public const string APPDOMAINNAME = "AppDomainName";
        public const string PROCESSID = "ProcessID";
        public const string PROCESSNAME = "ProcessName";
        public const string THREADNAME = "ThreadName";
        public const string WIN32THREADID = "Win32ThreadId";
        public const string MESSAGE = "Message";
        public const string FORMATTEDMESSAGE = "FormattedMessage";
        public const string AGENTID = "AgentID";
        public const string ACTIONDESC = "ActionDesc";
        public const string MODULEDESC = "ModuleDesc";
        public const string QUERYKEY = "QueryKey";

        /// <summary>
        /// Only the schema is created; the Log table starts with no rows.
        /// </summary>
        public LogData()
        {
            // Calls local method
            BuildDataTables();
        }

        /// <summary>
        /// Initializes a new class instanc from serialization.
        /// </summary>
        /// <param name="info">Serialization Information</param>
        /// <param name="context">Serialization Context< /param >
        public LogData(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            // Calls inherited Dataset Serialization
        }

        /// <summary>
        /// Fixes the column types here: LogID, EventID and Priority are Int32, and Timestamp is
        /// DateTime. Every other column, including ProcessID and Win32ThreadId, is a String column,
        /// so those ids are held as text.
        /// </summary>
        private void BuildDataTables()
        {
            // LOG
            DataTable mLogTable = new DataTable(LOG_TABLE);
            mLogTable.Columns.Add(LOGID, typeof(System.Int32));
            mLogTable.Columns.Add(EVENTID, typeof(System.Int32));
            mLogTable.Columns.Add(PRIORITY, typeof(System.Int32));
            mLogTable.Columns.Add(SEVERITY, typeof(System.String));
            mLogTable.Columns.Add(TITLE, typeof(System.String));
            mLogTable.Columns.Add(TIMESTAMP, typeof(System.DateTime));
            mLogTable.Columns.Add(MACHINENAME, typeof(System.String));
            mLogTable.Columns.Add(APPDOMAINNAME, typeof(System.String));
            mLogTable.Columns.Add(PROCESSID, typeof(System.String));
            mLogTable.Columns.Add(PROCESSNAME, typeof(System.String));
            mLogTable.Columns.Add(THREADNAME, typeof(System.String));
            mLogTable.Columns.Add(WIN32THREADID, typeof(System.String));
            mLogTable.Columns.Add(MESSAGE, typeof(System.String));
            mLogTable.Columns.Add(FORMATTEDMESSAGE, typeof(System.String));
            mLogTable.Columns.Add(AGENTID, typeof(System.String));
            mLogTable.Columns.Add(ACTIONDESC, typeof(System.String));
            mLogTable.Columns.Add(MODULEDESC, typeof(System.String));
            mLogTable.Columns.Add(QUERYKEY, typeof(System.String));
            // LogID alone is the primary key, which makes it non-null and unique. A second row
            // with LogID 5 throws a ConstraintException, a row without a LogID is rejected, and
            // Rows.Find(5) locates a row by its id.
            DataColumn[] logTableKey = new DataColumn[1];
            logTableKey[0] = mLogTable.Columns[LOGID];
            mLogTable.PrimaryKey = logTableKey;

            this.Tables.Add(mLogTable);
        }
    }
}
