/*
 * Holds one report query as plain settable fields: the SQL type and text, its SqlParameter array,
 * a filter, a grid header string and a report ID. Nothing is validated or defaulted, so every
 * field stays null until it is assigned.
 */
using System.Data.SqlClient;

namespace Lorrolio.CRMS.Common
{
    /// <summary>
    /// 生成报表XML格式SQL专用类
    /// </summary>
    public class ReportSQL
    {
        public ReportSQL()
        {


        }
        private string _sqlType;

        public string SQLType
        {
            get { return _sqlType; }
            set { _sqlType = value; }
        }

        private string _sqlText;

        public string SQLText
        {
            get { return _sqlText; }
            set { _sqlText = value; }
        }

        private SqlParameter[] _parameters;

        /// <summary>
        /// The getter hands back the same array instance, so changing its elements changes the
        /// parameters this object holds.
        /// </summary>
        public SqlParameter[] Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        private string _filter;

        public string Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }

        private string _gvHead;

        public string GridViewHead
        {
            get { return _gvHead; }
            set { _gvHead = value; }
        }

        private string _reportID;

        public string ReportID
        {
            get { return _reportID; }
            set { _reportID = value; }
        }

    }
}
