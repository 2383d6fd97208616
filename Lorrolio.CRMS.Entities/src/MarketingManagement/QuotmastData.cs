/*
 * Holds quotation header records in a one-table DataSet: the default constructor builds the
 * QUOTMAST columns, and each typed property reads or writes that column in the row picked by
 * Index. Callers add blank rows with NewRow, point Index at the row they want, then use the
 * properties. Index is shared by every property, and the class never moves it. Getters check Index
 * against the row count and pass the raw cell through ObjectToString, so an empty cell comes back
 * as "", 0 or 1 January 1900 instead of failing. String setters reject values longer than that
 * column's limit before touching the row.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.MarketingManagement
{
    /// <summary>
    /// Quotmast typed dataset.
    /// </summary>
    [Serializable()]
    public class QuotmastData : DataSet
    {
        /// <summary>
        /// Each constant serves two roles: it names a column in BuildDataTables and it is the
        /// lookup key in that column's property. Data loaded or merged into the set lines up with
        /// these properties only if its table and column names match these strings exactly.
        /// </summary>
        public const string QUOTMAST_TABLE = "QUOTMAST";
        public const string QUOT_NO = "QUOT_NO";
        public const string QUOT_CUST_KEY = "QUOT_CUST_KEY";
        public const string QUOT_CUST_NAME = "QUOT_CUST_NAME";
        public const string QUOT_ADDR = "QUOT_ADDR";
        public const string QUOT_STATE = "QUOT_STATE";
        public const string QUOT_CITY = "QUOT_CITY";
        public const string QUOT_ZIP = "QUOT_ZIP";
        public const string QUOT_PHONE = "QUOT_PHONE";
        public const string QUOT_CREATE_BY = "QUOT_CREATE_BY";
        public const string QUOT_CREATE_DT = "QUOT_CREATE_DT";
        public const string QUOT_LST_MAINT_BY = "QUOT_LST_MAINT_BY";
        public const string QUOT_LST_MAINT_DT = "QUOT_LST_MAINT_DT";
        public const string QUOT_TOTAL = "QUOT_TOTAL";
        public const string QUOT_CHECKER = "QUOT_CHECKER";
        public const string QUOT_CHECKED = "QUOT_CHECKED";
        public const string QUOT_AUDI = "QUOT_AUDI";
        public const string QUOT_DSCN_RATE = "QUOT_DSCN_RATE";
        public const string QUOT_SALES_TAX_AMT = "QUOT_SALES_TAX_AMT";
        public const string QUOT_COST_AMT = "QUOT_COST_AMT";
        public const string QUOT_CHECK_MEMO = "QUOT_CHECK_MEMO";
        public const string QUOT_AUDI_MEMO = "QUOT_AUDI_MEMO";
        public const string QUOT_REMARK = "QUOT_REMARK";
        public const string QUOT_DEFAULT = "QUOT_DEFAULT";

        /// <summary>
        /// Zero-based position of the current row, used by every property getter and setter. It
        /// starts at 0, so after the first NewRow on an empty table the properties already address
        /// that row without setting Index.
        /// </summary>
        private int _index = 0;

        /// <summary>
        /// Constructor
        /// </summary>
        public QuotmastData() 
        {
            // 導致方法建置資料集架構。
            BuildDataTables();
        }
        
        /// <summary>
        /// Constrcutor
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        public QuotmastData( SerializationInfo info,
                           StreamingContext context ) : base( info, context ) { }

        /// <summary>
        /// DataTable : QUOTMAST
        /// </summary>
        public DataTable QuotmastTable
        {
            get {
                // A set made by the serialization constructor takes its tables from the serialized
                // data rather than from BuildDataTables. This count check is the only test made
                // before the table is looked up by name.
                if (Tables.Count > 0) {
                    return Tables[QUOTMAST_TABLE];
                }
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        } // public System.Data.DataTable QuotmastTable

//--------------------------BEGIN: Public Properties---------------------------

        /// <summary>
        /// QUOTMAST.QUOT_NO
        /// </summary>
        public string QuotNo
        {
            get 
            {
                // The range test reads _index and the lookup reads Index, which return the same
                // field. With 3 rows, Index 0 to 2 are read and Index 3 or -1 throws
                // ArgumentOutOfRangeException before any row is touched. A DBNull cell becomes ""
                // in ObjectToString, so this getter never returns null.
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_NO], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // Null skips the length test and is written as is. An 18-character number is
                // stored, while a 19-character one throws before the row is changed, so the row
                // keeps its old value.
                if ((null != value) && (value.Length > 18))
                    throw new ArgumentOutOfRangeException("Invalid value for QuotNo", value, value.ToString());
                // Unlike the getter, the setter does not test Index itself. An out-of-range Index
                // makes the row collection's indexer throw IndexOutOfRangeException instead.
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_NO] = value;
            }
        } // public string QuotNo

        /// <summary>
        /// QUOTMAST.QUOT_CUST_KEY
        /// </summary>
        public string QuotCustKey
        {
            get
            {
                // An unset customer key reads back as "", so an empty cell and a key set to the
                // empty string look the same to callers.
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_CUST_KEY], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // Same 18-character limit as the quotation number; the empty string passes and is
                // stored.
                if ((null != value) && (value.Length > 18))
                    throw new ArgumentOutOfRangeException("Invalid value for QuotCustKey", value, value.ToString());
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_CUST_KEY] = value;
            }
        } // public string QuotCustKey

        /// <summary>
        /// QUOTMAST.QUOT_CUST_NAME
        /// </summary>
        public string QuotCustName
        {
            get 
            {
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_CUST_NAME], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // The name allows up to 60 characters: 60 are stored and 61 throw, leaving the
                // previous name in the row.
                if ((null != value) && (value.Length > 60))
                    throw new ArgumentOutOfRangeException("Invalid value for QuotCustName", value, value.ToString());
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_CUST_NAME] = value;
            }
        } // public string QuotCustName

        /// <summary>
        /// QUOTMAST.QUOT_ADDR
        /// </summary>
        public string QuotAddr
        {
            get 
            {
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_ADDR], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // The address shares the 60-character limit of the customer name.
                if ((null != value) && (value.Length > 60))
                    throw new ArgumentOutOfRangeException("Invalid value for QuotAddr", value, value.ToString());
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_ADDR] = value;
            }
        } // public string QuotAddr

        /// <summary>
        /// QUOTMAST.QUOT_STATE
        /// </summary>
        public string QuotState
        {
            get
            {
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_STATE], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // State is limited to 50 characters; longer text throws with the rejected value
                // attached to the exception.
                if ((null != value) && (value.Length > 50))
                    throw new ArgumentOutOfRangeException("Invalid value for QuotState", value, value.ToString());
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_STATE] = value;
            }
        } // public string QuotState

        /// <summary>
        /// QUOTMAST.QUOT_CITY
        /// </summary>
        public string QuotCity
        {
            get
            {
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_CITY], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // City has the same 50-character limit as state.
                if ((null != value) && (value.Length > 50))
                    throw new ArgumentOutOfRangeException("Invalid value for QuotCity", value, value.ToString());
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_CITY] = value;
            }
        } // public string QuotCity

        /// <summary>
        /// QUOTMAST.QUOT_ZIP
        /// </summary>
        public string QuotZip
        {
            get
            {
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_ZIP], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // Zip codes allow at most 10 characters, so a 10-character code is stored and an
                // 11-character one throws.
                if ((null != value) && (value.Length > 10))
                    throw new ArgumentOutOfRangeException("Invalid value for QuotZip", value, value.ToString());
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_ZIP] = value;
            }
        } // public string QuotZip

        /// <summary>
        /// QUOTMAST.QUOT_PHONE
        /// </summary>
        public string QuotPhone
        {
            get
            {
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_PHONE], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // Phone allows up to 27 characters, enough for a number plus separators or an
                // extension written as text.
                if ((null != value) && (value.Length > 27))
                    throw new ArgumentOutOfRangeException("Invalid value for QuotPhone", value, value.ToString());
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_PHONE] = value;
            }
        } // public string QuotPhone

        /// <summary>
        /// QUOTMAST.QUOT_CREATE_BY
        /// </summary>
        public string QuotCreateBy
        {
            get
            {
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_CREATE_BY], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // The creator field uses the same 18-character limit as the key fields.
                if ((null != value) && (value.Length > 18))
                    throw new ArgumentOutOfRangeException("Invalid value for QuotCreateBy", value, value.ToString());
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_CREATE_BY] = value;
            }
        } // public string QuotCreateBy

        /// <summary>
        /// QUOTMAST.QUOT_CREATE_DT
        /// </summary>
        public DateTime QuotCreateDt
        {
            get 
            {
                // An empty date cell becomes the text "1900-1-1", which Convert.ToDateTime parses
                // to 1 January 1900. An unset date therefore reads the same as a real date on that
                // day. A stored DateTime is turned into text with its default ToString and parsed
                // back, so the value read carries no fractional seconds.
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToDateTime(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_CREATE_DT], typeof(System.DateTime)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            { 
                // No check is made on the value. Because DateTime is a value type, this property
                // can never put DBNull back into the cell.
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_CREATE_DT] = value; 
            }
        } // public System.DateTime QuotCreateDt

        /// <summary>
        /// QUOTMAST.QUOT_LST_MAINT_BY
        /// </summary>
        public string QuotLstMaintBy
        {
            get
            {
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_LST_MAINT_BY], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                if ((null != value) && (value.Length > 18))
                    throw new ArgumentOutOfRangeException("Invalid value for QuotLstMaintBy", value, value.ToString());
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_LST_MAINT_BY] = value;
            }
        } // public string QuotLstMaintBy

        /// <summary>
        /// QUOTMAST.QUOT_LST_MAINT_DT
        /// </summary>
        public DateTime QuotLstMaintDt
        {
            get 
            {
                // Reads the same way as the creation date: an empty cell gives 1 January 1900, and
                // the text round trip drops fractional seconds.
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToDateTime(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_LST_MAINT_DT], typeof(System.DateTime)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set { 
                // Written with no validation, like the creation date.
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_LST_MAINT_DT] = value; 
            }
        } // public System.DateTime QuotLstMaintDt

        /// <summary>
        /// QUOTMAST.QUOT_TOTAL
        /// </summary>
        public decimal QuotTotal
        {
            get 
            {
                // typeof(decimal).Name lowercases to "decimal", so an empty cell gives "0" and
                // reads as 0m. A stored 12.50m becomes "12.50" and parses back to 12.50 under the
                // same culture.
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToDecimal(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_TOTAL], typeof(decimal)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set { 
                // Any decimal is accepted, including negative values; the column type is decimal,
                // so no narrowing takes place.
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_TOTAL] = value; 
            }
        } // public decimal QuotTotal

        /// <summary>
        /// QUOTMAST.QUOT_CHECKER
        /// </summary>
        public string QuotChecker
        {
            get
            {
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_CHECKER], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // The checker field uses the 18-character limit shared by the other person fields.
                if ((null != value) && (value.Length > 18))
                    throw new ArgumentOutOfRangeException("Invalid value for QuotChecker", value, value.ToString());
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_CHECKER] = value;
            }
        } // public string QuotChecker

        /// <summary>
        /// QUOTMAST.QUOT_CHECKED
        /// </summary>
        public short QuotChecked
        {
            get 
            {
                // typeof(short).Name is "Int16", which lowercases to "int16" and hits the numeric
                // case, so an empty cell reads as 0. A stored 1 becomes "1" and Convert.ToInt16
                // returns 1.
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToInt16(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_CHECKED], typeof(short)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            // The short is boxed straight into the short column, so no conversion or range check
            // is needed here.
            set { Tables[QUOTMAST_TABLE].Rows[Index][QUOT_CHECKED] = value; }
        } // public short QuotChecked

        /// <summary>
        /// QUOTMAST.QUOT_AUDI
        /// </summary>
        public string QuotAudi
        {
            get
            {
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_AUDI], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // Same 18-character limit as the checker field.
                if ((null != value) && (value.Length > 18))
                    throw new ArgumentOutOfRangeException("Invalid value for QuotAudi", value, value.ToString());
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_AUDI] = value;
            }
        } // public string QuotAudi

        /// <summary>
        /// QUOTMAST.QUOT_DSCN_RATE
        /// </summary>
        public short QuotDscnRate
        {
            get 
            {
                // Read like QuotChecked: an empty cell gives 0, and a stored 15 round-trips
                // through "15" back to 15.
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToInt16(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_DSCN_RATE], typeof(short)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set { 
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_DSCN_RATE] = value; 
            }
        } // public short QuotDscnRate

        /// <summary>
        /// QUOTMAST.QUOT_SALES_TAX_AMT
        /// </summary>
        public decimal QuotSalesTaxAmt
        {
            get 
            {
                // Decimal read path: an empty cell gives 0m, so an unset tax amount cannot be told
                // apart from a zero one.
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToDecimal(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_SALES_TAX_AMT], typeof(decimal)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set { 
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_SALES_TAX_AMT] = value; 
            }
        } // public decimal QuotSalesTaxAmt

        /// <summary>
        /// QUOTMAST.QUOT_COST_AMT
        /// </summary>
        public decimal QuotCostAmt
        {
            get 
            {
                // Cost amount follows the same decimal path and empty-cell rule as the total and
                // tax amount.
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToDecimal(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_COST_AMT], typeof(decimal)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set { 
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_COST_AMT] = value; 
            }
        } // public decimal QuotCostAmt

        /// <summary>
        /// QUOTMAST.QUOT_CHECK_MEMO
        /// </summary>
        public string QuotCheckMemo
        {
            get
            {
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_CHECK_MEMO], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // Memo fields allow up to 500 characters; 501 throw.
                if ((null != value) && (value.Length > 500))
                    throw new ArgumentOutOfRangeException("Invalid value for QuotCheckMemo", value, value.ToString());
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_CHECK_MEMO] = value;
            }
        } // public string QuotCheckMemo

        /// <summary>
        /// QUOTMAST.QUOT_AUDI_MEMO
        /// </summary>
        public string QuotAudiMemo
        {
            get
            {
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_AUDI_MEMO], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // Same 500-character limit as the check memo.
                if ((null != value) && (value.Length > 500))
                    throw new ArgumentOutOfRangeException("Invalid value for QuotAudiMemo", value, value.ToString());
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_AUDI_MEMO] = value;
            }
        } // public string QuotAudiMemo

        /// <summary>
        /// QUOTMAST.QUOT_REMARK
        /// </summary>
        public string QuotRemark
        {
            get
            {
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_REMARK], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // The remark shares the 500-character memo limit.
                if ((null != value) && (value.Length > 500))
                    throw new ArgumentOutOfRangeException("Invalid value for QuotRemark", value, value.ToString());
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_REMARK] = value;
            }
        } // public string QuotRemark

        /// <summary>
        /// QUOTMAST.QUOT_DEFAULT
        /// </summary>
        public string QuotDefault
        {
            get
            {
                if ( (_index < QuotmastTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[QUOTMAST_TABLE].Rows[Index][QUOT_DEFAULT], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // The last column also allows 500 characters, like the memo fields.
                if ((null != value) && (value.Length > 500))
                    throw new ArgumentOutOfRangeException("Invalid value for QuotDefault", value, value.ToString());
                Tables[QUOTMAST_TABLE].Rows[Index][QUOT_DEFAULT] = value;
            }
        } // public string QuotDefault
//--------------------------Export Public Properties---------------------------

        public int Index
        {
            // Any int is accepted, including negative or past-the-end values. Getters reject those
            // later with ArgumentOutOfRangeException, and setters fail in the row indexer.
            get { return _index; }
            set { _index = value; }
        }

        private void BuildDataTables()
        {
            // The columns get no MaxLength or AllowDBNull settings. The character limits exist
            // only in the property setters, so rows filled directly through the DataTable bypass
            // them.
            DataTable Quotmast = new DataTable(QUOTMAST_TABLE);
            Quotmast.Columns.Add(QUOT_NO,               typeof(string));
            Quotmast.Columns.Add(QUOT_CUST_KEY,         typeof(string));
            Quotmast.Columns.Add(QUOT_CUST_NAME,        typeof(string));
            Quotmast.Columns.Add(QUOT_ADDR,             typeof(string));
            Quotmast.Columns.Add(QUOT_STATE,            typeof(string));
            Quotmast.Columns.Add(QUOT_CITY,             typeof(string));
            Quotmast.Columns.Add(QUOT_ZIP,              typeof(string));
            Quotmast.Columns.Add(QUOT_PHONE,            typeof(string));
            Quotmast.Columns.Add(QUOT_CREATE_BY,        typeof(string));
            Quotmast.Columns.Add(QUOT_CREATE_DT,        typeof(DateTime));
            Quotmast.Columns.Add(QUOT_LST_MAINT_BY,     typeof(string));
            Quotmast.Columns.Add(QUOT_LST_MAINT_DT,     typeof(DateTime));
            Quotmast.Columns.Add(QUOT_TOTAL,            typeof(decimal));
            Quotmast.Columns.Add(QUOT_CHECKER,          typeof(string));
            // The two short columns match the Int16 casts in their getters and the short values
            // their setters box.
            Quotmast.Columns.Add(QUOT_CHECKED,          typeof(short));
            Quotmast.Columns.Add(QUOT_AUDI,             typeof(string));
            Quotmast.Columns.Add(QUOT_DSCN_RATE,        typeof(short));
            Quotmast.Columns.Add(QUOT_SALES_TAX_AMT,    typeof(decimal));
            Quotmast.Columns.Add(QUOT_COST_AMT,         typeof(decimal));
            Quotmast.Columns.Add(QUOT_CHECK_MEMO,       typeof(string));
            Quotmast.Columns.Add(QUOT_AUDI_MEMO,        typeof(string));
            Quotmast.Columns.Add(QUOT_REMARK,           typeof(string));
            Quotmast.Columns.Add(QUOT_DEFAULT,          typeof(string));

            // The table is added once, from the default constructor. Adding a second table with
            // this name would throw DuplicateNameException.
            Tables.Add(Quotmast);
        }
        public void NewRow()
        {
            // The new row has DBNull in every column, since no defaults are set, and Index is left
            // unchanged. After two calls on an empty table Index is still 0, so it must be set to
            // 1 to fill the second row.
            DataRow row = Tables[QUOTMAST_TABLE].NewRow();
            Tables[QUOTMAST_TABLE].Rows.Add(row);
        }

        /// <summary>
        /// 轉換成字串
        /// </summary>
        /// <param name="o"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        private string ObjectToString(object o, Type t)
        {
            // Turns a cell into text for the Convert call in each getter. An empty cell gets a
            // type-specific default so that call always has something it can parse.
            if (o is System.DBNull || o == null)
            {
                // Matching uses the lowercased Type.Name. For example, typeof(string) gives
                // "string", typeof(decimal) gives "decimal", typeof(DateTime) gives "datetime" and
                // typeof(short) gives "int16".
                switch (t.Name.ToLower())
                {
                    case "string":      { return "";}
                    case "int":
                    case "int32":
                    case "int16":
                    case "short":
                    case "folat":
                    case "decimal":
                    // Numeric empty cells become "0", which Convert.ToDecimal and Convert.ToInt16
                    // both parse to zero.
                    case "double":      { return "0";}
                    case "byte[]":      { byte[] bytes = new byte[1]; return bytes.ToString();}
                    // This text is parsed by the date getters' Convert.ToDateTime into 1 January
                    // 1900.
                    case "datetime":    { return "1900-1-1";}
                    // An empty boolean cell reads as "True".
                    case "boolean":     { return true.ToString();}
                }
            }
            // Values that are present go through their own ToString, so each getter parses text
            // rather than unboxing the stored object. A DBNull of a type not listed falls through
            // here and gives "".
            return o.ToString();
        }
    }
}
