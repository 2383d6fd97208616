/*
 * Holds customer-to-contact relation rows in an in-memory DataSet with one table, whose six
 * columns are named by the constants below. The default constructor builds that table. The typed
 * properties read and write one row at a time, the row chosen by Index, so set Index before using
 * them. NewRow appends an empty row and returns it but leaves Index unchanged, and the getters
 * cast column values directly, so a column still holding DBNull makes the cast throw.
 */
#region NameSpace

using System;
using System.Data;
using System.Runtime.Serialization;

#endregion

namespace Lorrolio.CRMS.Entities.CustomerData
{
    /// <summary>
    /// 客戶與聯絡人資料 DataSet
    /// 資料來源 : customer.cust_ccm_rel
    /// </summary>
    [Serializable]
    public class CustCcmRelData : DataSet
    {
        #region Members

        /// <summary>
        /// Table name used by BuildDataTables, NewRow and every property, so all lookups go to the
        /// same table.
        /// </summary>
        public const String CUST_CCM_REL_TABLE = "CUST_CCM_REL";

        public const String CUST_KEY = "CUST_KEY";
        public const String CCM_KEY = "CCM_KEY";
        public const String CCM_DEPT = "CCM_DEPT";
        public const String CCM_DUTY = "CCM_DUTY";
        public const String CCM_UPPER = "CCM_UPPER";
        public const String CCM_CHIEFLY = "CCM_CHIEFLY";

        /// <summary>
        /// Zero-based row position for every typed property; it is never checked against the row
        /// count, so a value outside the rows fails in the DataRowCollection indexer.
        /// </summary>
        private int _index = 0;

        #endregion
        #region Constructors

        /// <summary>
        /// 建構子
        /// </summary>
        public CustCcmRelData()
        {
            BuildDataTables();
        }

        /// <summary>
        /// Deserialization constructor: the base DataSet restores the tables from the stream, so
        /// BuildDataTables is not called here.
        /// </summary>
        public CustCcmRelData(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
        #region Properties

        public int CustKey
        {
            get { return (Int32)Tables[CUST_CCM_REL_TABLE].Rows[Index][CUST_KEY]; }
            set { Tables[CUST_CCM_REL_TABLE].Rows[Index][CUST_KEY] = value; }
        }

        public int CcmKey
        {
            get { return (Int32)Tables[CUST_CCM_REL_TABLE].Rows[Index][CCM_KEY]; }
            set { Tables[CUST_CCM_REL_TABLE].Rows[Index][CCM_KEY] = value; }
        }

        
        public String CcmDept
        {
            get { return (String)Tables[CUST_CCM_REL_TABLE].Rows[Index][CCM_DEPT]; }
            set
            {
                // Null skips the length check; only strings longer than 50 characters are
                // rejected, so a 51-character value throws before the row is changed.
                if (value != null && value.Length > 50)
                    throw new ArgumentOutOfRangeException("Invalid value for CcmDept", value, value.ToString());
                Tables[CUST_CCM_REL_TABLE].Rows[Index][CCM_DEPT] = value;
            }
        }

        
        public String CcmDuty
        {
            get { return (String)Tables[CUST_CCM_REL_TABLE].Rows[Index][CCM_DUTY]; }
            set
            {
                if (value != null && value.Length > 50)
                    throw new ArgumentOutOfRangeException("Invalid value for CcmDuty", value, value.ToString());
                Tables[CUST_CCM_REL_TABLE].Rows[Index][CCM_DUTY] = value;
            }
        }

        
        public String CcmUpper
        {
            get { return (String)Tables[CUST_CCM_REL_TABLE].Rows[Index][CCM_UPPER]; }
            set
            {
                if (value != null && value.Length > 50)
                    throw new ArgumentOutOfRangeException("Invalid value for CcmUpper", value, value.ToString());
                Tables[CUST_CCM_REL_TABLE].Rows[Index][CCM_UPPER] = value;
            }
        }

        public bool CcmChiefly
        {
            get { return (Boolean)Tables[CUST_CCM_REL_TABLE].Rows[Index][CCM_CHIEFLY]; }
            set { Tables[CUST_CCM_REL_TABLE].Rows[Index][CCM_CHIEFLY] = value; }
        }

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        #endregion
        #region Methods

        /// <summary>
        /// 建立 Class 內的資料表
        /// </summary>
        private void BuildDataTables()
        {
            DataTable dataTable = new DataTable(CUST_CCM_REL_TABLE);
            dataTable.Columns.Add(CUST_KEY, typeof(Int32));
            dataTable.Columns.Add(CCM_KEY, typeof(Int32));
            dataTable.Columns.Add(CCM_DEPT, typeof(String));
            dataTable.Columns.Add(CCM_DUTY, typeof(String));
            dataTable.Columns.Add(CCM_UPPER, typeof(String));
            dataTable.Columns.Add(CCM_CHIEFLY, typeof(Boolean));

            this.Tables.Add(dataTable);
        }

        /// <summary>
        /// Creates a row with the table's schema and adds it at once, so it already counts in Rows
        /// while its columns are still DBNull. To edit it through the properties, set Index to
        /// Rows.Count - 1; after two calls that is 1.
        /// </summary>
        public DataRow NewRow()
        {
            DataRow dr = this.Tables[CUST_CCM_REL_TABLE].NewRow();
            this.Tables[CUST_CCM_REL_TABLE].Rows.Add(dr);
            return dr;
        }

        #endregion
    }
}
