/*
 * Holds records of a single AUTOID table in a DataSet with five columns, using the same
 * current-row pattern as the other typed sets. The default constructor builds the table, NewRow
 * appends blank rows, and Index picks the row every property reads or writes. Getters range-check
 * Index and map empty cells through ObjectToString to "" or 1 January 1900. String setters enforce
 * per-column length limits.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// AutoID typed dataset.
    /// </summary>
    [Serializable()]
    public class AutoIDData : DataSet
    {
        /// <summary>
        /// These constants are both the column names built in BuildDataTables and the keys the
        /// properties look up by.
        /// </summary>
        public const string AUTOID_TABLE = "AUTOID";
        public const string AID_CLASS = "AID_CLASS";
        public const string AID_PER = "AID_PER";
        public const string AID_ID = "AID_ID";
        public const string AID_DATE = "AID_DATE";
        public const string AID_DEFAULT = "AID_DEFAULT";

        /// <summary>
        /// The current row shared by all properties; it starts at 0 and changes only when a caller
        /// sets Index.
        /// </summary>
        private int _index = 0;

        /// <summary>
        /// Constructor
        /// </summary>
        public AutoIDData() 
        {
            // 導致方法建置資料集架構。
            BuildDataTables();
        }
        
        /// <summary>
        /// Constrcutor
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        public AutoIDData( SerializationInfo info,
                           StreamingContext context ) : base( info, context ) { }

        public DataTable AutoidTable
        {
            get {
                // Guards only against a set with no tables; a set built by the default constructor
                // always has this one.
                if (Tables.Count > 0) {
                    return Tables[AUTOID_TABLE];
                }
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }

//--------------------------BEGIN: Public Properties---------------------------

        /// <summary>
        /// AUTOID.AID_CLASS
        /// </summary>
        public string AidClass
        {
            get 
            {
                // Index outside 0 to Rows.Count-1 throws here. An empty cell reads as "" rather
                // than null.
                if ( (_index < AutoidTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[AUTOID_TABLE].Rows[Index][AID_CLASS], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // Only one character is allowed: "A" is stored, "AB" throws, and the empty string
                // or null pass.
                if ((null != value) && (value.Length > 1))
                    throw new ArgumentOutOfRangeException("Invalid value for AidClass", value, value.ToString());
                Tables[AUTOID_TABLE].Rows[Index][AID_CLASS] = value;
            }
        }

        /// <summary>
        /// AUTOID.AID_PER
        /// </summary>
        public string AidPer
        {
            get {
                if ( (_index < AutoidTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[AUTOID_TABLE].Rows[Index][AID_PER], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // Up to 6 characters; a 7-character value throws before the row is changed.
                if ((null != value) && (value.Length > 6))
                    throw new ArgumentOutOfRangeException("Invalid value for AidPer", value, value.ToString());
                Tables[AUTOID_TABLE].Rows[Index][AID_PER] = value;
            }
        }

        /// <summary>
        /// AUTOID.AID_ID
        /// </summary>
        public string AidId
        {
            get {
                if ( (_index < AutoidTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[AUTOID_TABLE].Rows[Index][AID_ID], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // Same 6-character limit as the preceding field.
                if ((null != value) && (value.Length > 6))
                    throw new ArgumentOutOfRangeException("Invalid value for AidId", value, value.ToString());
                Tables[AUTOID_TABLE].Rows[Index][AID_ID] = value;
            }
        }

        /// <summary>
        /// AUTOID.AID_DATE
        /// </summary>
        public DateTime AidDate
        {
            get {
                // An empty date cell reads as 1 January 1900. A stored date comes back through its
                // default ToString text, so fractional seconds are lost.
                if ( (_index < AutoidTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToDateTime(ObjectToString(Tables[AUTOID_TABLE].Rows[Index][AID_DATE], typeof(System.DateTime)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            // No validation. A value type cannot clear the cell back to DBNull.
            set { Tables[AUTOID_TABLE].Rows[Index][AID_DATE] = value; }
        }

        /// <summary>
        /// AUTOID.AID_DEFAULT
        /// </summary>
        public string AidDefault
        {
            get {
                if ( (_index < AutoidTable.Rows.Count) && (_index >= 0) )
                    return Convert.ToString(ObjectToString(Tables[AUTOID_TABLE].Rows[Index][AID_DEFAULT], typeof(string)));
                else {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // Allows up to 500 characters.
                if ((null != value) && (value.Length > 500))
                    throw new ArgumentOutOfRangeException("Invalid value for AidDefault", value, value.ToString());
                Tables[AUTOID_TABLE].Rows[Index][AID_DEFAULT] = value;
            }
        }
//--------------------------Export Public Properties---------------------------
        public int Index
        {
            // Not range-checked when set; bad values surface in the getters or the row indexer.
            get { return _index; }
            set { _index = value; }
        }

        private void BuildDataTables()
        {
            // No MaxLength is set on the columns, so the length limits apply only through the
            // property setters.
            DataTable autoid = new DataTable(AUTOID_TABLE);
            autoid.Columns.Add(AID_CLASS,   typeof(string));
            autoid.Columns.Add(AID_PER,     typeof(string));
            autoid.Columns.Add(AID_ID,      typeof(string));
            autoid.Columns.Add(AID_DATE,    typeof(DateTime));
            autoid.Columns.Add(AID_DEFAULT, typeof(string));

            // Called once, from the default constructor; adding a second table of this name would
            // throw DuplicateNameException.
            Tables.Add(autoid);
        }
        public void NewRow()
        {
            // Appends a row whose columns are all DBNull; Index is not moved to it.
            DataRow row = Tables[AUTOID_TABLE].NewRow();
            Tables[AUTOID_TABLE].Rows.Add(row);
        }

        /// <summary>
        /// 轉換成字串
        /// </summary>
        /// <param name="o"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        private string ObjectToString(object o, Type t)
        {
            if (o is System.DBNull || o == null)
            {
                // Matches on the lowercased Type.Name; the properties here pass only string and
                // DateTime, which map to "" and "1900-1-1".
                switch (t.Name.ToLower())
                {
                    case "string":      { return "";}
                    case "int":
                    case "int32":
                    case "int16":
                    case "short":
                    case "folat":
                    case "decemal":
                    case "double":      { return "0";}
                    case "byte[]":      { byte[] bytes = new byte[1]; return bytes.ToString();}
                    case "datetime":    { return "1900-1-1";}
                    case "boolean":     { return true.ToString();}
                }
            }
            // A present value is passed on as its ToString text for the getter's Convert call to
            // parse.
            return o.ToString();
        }
    }
}
