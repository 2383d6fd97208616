/*
 * Holds promotion-to-customer-group relation rows in a DataSet with one eight-column table, built
 * by the default constructor. Typed properties read and write the row at Index. Each getter first
 * checks Index against the current row count and throws ArgumentOutOfRangeException when it is
 * outside, while the setters write without that check. String setters accept at most one
 * character. NewRow appends a row but returns nothing, so the new row sits at Rows.Count - 1 and
 * Index must be set to that before the properties can fill it.
 */
#region NameSpace

using System;
using System.Data;
using System.Runtime.Serialization;

#endregion

namespace Lorrolio.CRMS.Entities.PromotionData
{
    /// <summary>
    /// 促銷專案與客戶群資料 DataSet
    /// 資料來源 : Promotion.PROM_CUST_GRP_REL
    /// </summary>
    [Serializable]
    public class PromCustGrpRelData : DataSet
    {
        #region Members

        /// <summary>
        /// Table name used by BuildDataTables, NewRow, PromCustGrpRelTable and every property.
        /// </summary>
        public const String PROM_CUST_GRP_REL_TABLE = "PROM_CUST_GRP_REL";

        public const String PCGR_PROM_ID = "PCGR_PROM_ID";
        public const String PCGR_GRP_KEY = "PCGR_GRP_KEY";
        public const String PCGR_TEST_FLG = "PCGR_TEST_FLG";
        public const String PCGR_STATUS_FLG = "PCGR_STATUS_FLG";
        public const String PCGR_TEST_PCT = "PCGR_TEST_PCT";
        public const String PCGR_TEST_SDT = "PCGR_TEST_SDT";
        public const String PCGR_TEST_EDT = "PCGR_TEST_EDT";
        public const String PCGR_DESELECT = "PCGR_DESELECT";

        /// <summary>
        /// Current row position; getters accept 0 to Rows.Count - 1, so with 3 rows the values 0, 1
        /// and 2 read and 3 or -1 throw.
        /// </summary>
        private int _index = 0;

        #endregion
        #region Constructors

        /// <summary>
        /// 建構子
        /// </summary>
        public PromCustGrpRelData()
        {
            BuildDataTables();
        }

        /// <summary>
        /// Deserialization constructor: the base DataSet restores the tables from the stream, so
        /// BuildDataTables is not called here.
        /// </summary>
        public PromCustGrpRelData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        #endregion
        #region Properties
       
        /// <summary>
        /// Used by the getters' range checks. The guard tests only whether any table exists, not
        /// whether this name is present; a name lookup that finds nothing returns null from
        /// DataTableCollection.
        /// </summary>
        public DataTable PromCustGrpRelTable
        {
            get
            {
                if (this.Tables.Count > 0)
                {
                    return this.Tables[PROM_CUST_GRP_REL_TABLE];
                }
                else 
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }

        public int PcgrPromId
        {
            get 
            {
                // The check runs on every read, so removing rows after Index was set makes a later
                // read throw instead of returning another row. A column left as DBNull still
                // throws, with InvalidCastException, even inside the range.
                if (_index < PromCustGrpRelTable.Rows.Count && _index >= 0)
                    return (Int32)Tables[PROM_CUST_GRP_REL_TABLE].Rows[Index][PCGR_PROM_ID];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            // The setter has no range check; an out-of-range Index fails in the DataRowCollection
            // indexer with IndexOutOfRangeException instead.
            set { Tables[PROM_CUST_GRP_REL_TABLE].Rows[Index][PCGR_PROM_ID] = value; }
        }

        public int PcgrGrpKey
        {
            get 
            {
                if (_index < PromCustGrpRelTable.Rows.Count && _index >= 0)
                    return (Int32)Tables[PROM_CUST_GRP_REL_TABLE].Rows[Index][PCGR_GRP_KEY];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set { Tables[PROM_CUST_GRP_REL_TABLE].Rows[Index][PCGR_GRP_KEY] = value; }
        }

        public String PcgrTestFlg
        {
            get 
            {
                if (_index < PromCustGrpRelTable.Rows.Count && _index >= 0)
                    return (String)Tables[PROM_CUST_GRP_REL_TABLE].Rows[Index][PCGR_TEST_FLG];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // Flag values are limited to one character: "A" is stored, "AB" throws, and null
                // or an empty string passes the check.
                if (value != null && value.Length > 1)
                    throw new ArgumentOutOfRangeException("Invalid value for PcgrTestFlg", value, value.ToString());
                Tables[PROM_CUST_GRP_REL_TABLE].Rows[Index][PCGR_TEST_FLG] = value;
            }
        }

        public String PcgrStatusFlg
        {
            get 
            {
                if (_index < PromCustGrpRelTable.Rows.Count && _index >= 0)
                    return (String)Tables[PROM_CUST_GRP_REL_TABLE].Rows[Index][PCGR_STATUS_FLG];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                if (value != null && value.Length > 1)
                    throw new ArgumentOutOfRangeException("Invalid value for PcgrStatusFlg", value, value.ToString());
                Tables[PROM_CUST_GRP_REL_TABLE].Rows[Index][PCGR_STATUS_FLG] = value;
            }
        }

        /// <summary>
        /// Any Int32 is accepted; no percentage range is applied here or in the setter.
        /// </summary>
        public int PcgrTestPct
        {
            get 
            {
                if (_index < PromCustGrpRelTable.Rows.Count && _index >= 0)
                    return (Int32)Tables[PROM_CUST_GRP_REL_TABLE].Rows[Index][PCGR_TEST_PCT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set { Tables[PROM_CUST_GRP_REL_TABLE].Rows[Index][PCGR_TEST_PCT] = value; }
        }

        /// <summary>
        /// Start and end dates are stored independently; nothing here checks their order.
        /// </summary>
        public DateTime PcgrTestSdt
        {
            get 
            {
                if (_index < PromCustGrpRelTable.Rows.Count && _index >= 0)
                    return (DateTime)Tables[PROM_CUST_GRP_REL_TABLE].Rows[Index][PCGR_TEST_SDT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set { Tables[PROM_CUST_GRP_REL_TABLE].Rows[Index][PCGR_TEST_SDT] = value; }
        }

        public DateTime PcgrTestEdt
        {
            get 
            {
                if (_index < PromCustGrpRelTable.Rows.Count && _index >= 0)
                    return (DateTime)Tables[PROM_CUST_GRP_REL_TABLE].Rows[Index][PCGR_TEST_EDT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set { Tables[PROM_CUST_GRP_REL_TABLE].Rows[Index][PCGR_TEST_EDT] = value; }
        }

        public String PcgrDeselect
        {
            get 
            {
                if (_index < PromCustGrpRelTable.Rows.Count && _index >= 0)
                    return (String)Tables[PROM_CUST_GRP_REL_TABLE].Rows[Index][PCGR_DESELECT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                if (value != null && value.Length > 1)
                    throw new ArgumentOutOfRangeException("Invalid value for PcgrDeselect", value, value.ToString());
                Tables[PROM_CUST_GRP_REL_TABLE].Rows[Index][PCGR_DESELECT] = value;
            }
        }

        /// <summary>
        /// Setting Index never validates; the range is checked only when a getter runs.
        /// </summary>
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
            DataTable dataTable = new DataTable(PROM_CUST_GRP_REL_TABLE);
            dataTable.Columns.Add(PCGR_PROM_ID, typeof(Int32));
            dataTable.Columns.Add(PCGR_GRP_KEY, typeof(Int32));
            dataTable.Columns.Add(PCGR_TEST_FLG, typeof(String));
            dataTable.Columns.Add(PCGR_STATUS_FLG, typeof(String));
            dataTable.Columns.Add(PCGR_TEST_PCT, typeof(Int32));
            dataTable.Columns.Add(PCGR_TEST_SDT, typeof(DateTime));
            dataTable.Columns.Add(PCGR_TEST_EDT, typeof(DateTime));
            dataTable.Columns.Add(PCGR_DESELECT, typeof(String));

            this.Tables.Add(dataTable);
        }

        /// <summary>
        /// Unlike the customer-contact DataSet's NewRow, this one returns nothing. The new row is
        /// added at once with all columns DBNull, so reading a property before setting it throws
        /// InvalidCastException.
        /// </summary>
        public void NewRow()
        {
            DataRow dr = this.Tables[PROM_CUST_GRP_REL_TABLE].NewRow();
            this.Tables[PROM_CUST_GRP_REL_TABLE].Rows.Add(dr);
        }

        #endregion
    }
}
