/*
 * Holds code and description records of a single CODE_DESCR table in a DataSet, using the same
 * Index-selected current row as the other typed sets. The default constructor builds the table and
 * NewRow appends blank rows. Unlike the other sets, the getters here cast the cell directly to the
 * property type instead of converting through text. A cell that was never set holds DBNull, and
 * reading it throws InvalidCastException. Every field a caller will read must therefore be
 * assigned first.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    [Serializable()]
    public class CodeDescrData : DataSet
    {
        public CodeDescrData()
        {
            BuildDataTables();
        }

        public CodeDescrData(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Returns the table by name. It throws only when the set holds no tables, which the
        /// default constructor prevents.
        /// </summary>
        public DataTable CodeDescrTable
        {
            get
            {
                if (Tables.Count > 0)
                {
                    return Tables[CODE_DESCR_TABLE];
                }
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }

        /// <summary>
        /// These names are used both to build the columns and to look them up. Being declared below
        /// their first use makes no difference in C#.
        /// </summary>
        public const string CODE_DESCR_TABLE = "CODE_DESCR";
        public const string CDE_INT_TYP_CD = "CDE_INT_TYP_CD";
        public const string CDE_CODE = "CDE_CODE";
        public const string CDE_CODE_NUM = "CDE_CODE_NUM";
        public const string CDE_CODE_DESCR = "CDE_CODE_DESCR";
        public const string CDE_STAT_CD = "CDE_STAT_CD";
        public const string CDE_CAPTION = "CDE_CAPTION";
        public const string CDE_MAINT_DT = "CDE_MAINT_DT";
        public const string CDE_CLASS = "CDE_CLASS";

        /// <summary>
        /// The current row for all properties; it starts at 0 and is never moved by the class.
        /// </summary>
        private int _index = 0;
        #region Public properties

        public string CdeIntTypCd
        {
            get
            {
                // The cast returns the stored string unchanged, so a value set to "" reads as "".
                // A DBNull cell throws InvalidCastException.
                if ((_index < CodeDescrTable.Rows.Count) && (_index >= 0))
                    return ((string)Tables[CODE_DESCR_TABLE].Rows[Index][CDE_INT_TYP_CD]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // Up to 50 characters; 51 throw before the row is changed, and null passes the
                // check.
                if ((null != value) && (value.Length > 50))
                    throw new ArgumentOutOfRangeException("Invalid value for CdeIntTypCd", value, value.ToString());
                Tables[CODE_DESCR_TABLE].Rows[Index][CDE_INT_TYP_CD] = value;
            }
        }

        public string CdeCode
        {
            get
            {
                if ((_index < CodeDescrTable.Rows.Count) && (_index >= 0))
                    return ((string)Tables[CODE_DESCR_TABLE].Rows[Index][CDE_CODE]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // Same 50-character limit as the type code.
                if ((null != value) && (value.Length > 50))
                    throw new ArgumentOutOfRangeException("Invalid value for CdeCode", value, value.ToString());
                Tables[CODE_DESCR_TABLE].Rows[Index][CDE_CODE] = value;
            }
        }

        public int CdeCodeNum
        {
            get
            {
                // Unboxing needs the stored object to be exactly an int. The column is typed int,
                // so values set through this property or converted by the column satisfy that.
                if ((_index < CodeDescrTable.Rows.Count) && (_index >= 0))
                    return ((int)Tables[CODE_DESCR_TABLE].Rows[Index][CDE_CODE_NUM]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            // No validation; any int is stored.
            set
            { Tables[CODE_DESCR_TABLE].Rows[Index][CDE_CODE_NUM] = value; }
        }

        public string CdeCodeDescr
        {
            get
            {
                if ((_index < CodeDescrTable.Rows.Count) && (_index >= 0))
                    return ((string)Tables[CODE_DESCR_TABLE].Rows[Index][CDE_CODE_DESCR]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // The description is also limited to 50 characters.
                if ((null != value) && (value.Length > 50))
                    throw new ArgumentOutOfRangeException("Invalid value for CdeCodeDescr", value, value.ToString());
                Tables[CODE_DESCR_TABLE].Rows[Index][CDE_CODE_DESCR] = value;
            }
        }

        public byte CdeStatCd
        {
            get
            {
                // The column is typed byte, so the unboxing cast matches; values stay within 0 to
                // 255.
                if ((_index < CodeDescrTable.Rows.Count) && (_index >= 0))
                    return ((byte)Tables[CODE_DESCR_TABLE].Rows[Index][CDE_STAT_CD]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            { Tables[CODE_DESCR_TABLE].Rows[Index][CDE_STAT_CD] = value; }
        }

        public string CdeCaption
        {
            get
            {
                if ((_index < CodeDescrTable.Rows.Count) && (_index >= 0))
                    return ((string)Tables[CODE_DESCR_TABLE].Rows[Index][CDE_CAPTION]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // The caption shares the 50-character limit.
                if ((null != value) && (value.Length > 50))
                    throw new ArgumentOutOfRangeException("Invalid value for CdeCaption", value, value.ToString());
                Tables[CODE_DESCR_TABLE].Rows[Index][CDE_CAPTION] = value;
            }
        }

        public DateTime CdeMaintDt
        {
            get
            {
                // Cast directly, so the stored DateTime comes back with full precision, unlike the
                // text round trip in the other sets. An unset date throws instead of defaulting.
                if ((_index < CodeDescrTable.Rows.Count) && (_index >= 0))
                    return ((DateTime)Tables[CODE_DESCR_TABLE].Rows[Index][CDE_MAINT_DT]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            { Tables[CODE_DESCR_TABLE].Rows[Index][CDE_MAINT_DT] = value; }
        }

        public int CdeClass
        {
            get
            {
                if ((_index < CodeDescrTable.Rows.Count) && (_index >= 0))
                    return ((int)Tables[CODE_DESCR_TABLE].Rows[Index][CDE_CLASS]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            { Tables[CODE_DESCR_TABLE].Rows[Index][CDE_CLASS] = value; }
        }
        #endregion

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        private void BuildDataTables()
        {
            // No MaxLength or defaults are set; the length limits exist only in the setters, and
            // new rows start with every cell DBNull.
            DataTable codeDescr = new DataTable(CODE_DESCR_TABLE);
            codeDescr.Columns.Add(CDE_INT_TYP_CD, typeof(string));
            codeDescr.Columns.Add(CDE_CODE, typeof(string));
            codeDescr.Columns.Add(CDE_CODE_NUM, typeof(int));
            codeDescr.Columns.Add(CDE_CODE_DESCR, typeof(string));
            codeDescr.Columns.Add(CDE_STAT_CD, typeof(byte));
            codeDescr.Columns.Add(CDE_CAPTION, typeof(string));
            codeDescr.Columns.Add(CDE_MAINT_DT, typeof(DateTime));
            codeDescr.Columns.Add(CDE_CLASS, typeof(int));

            // Added once, from the default constructor; adding this name again would throw
            // DuplicateNameException.
            Tables.Add(codeDescr);
        }
        public void NewRow()
        {
            // The appended row leaves Index unchanged. Its cells are DBNull until set, and the
            // direct-cast getters throw on those.
            DataRow row = Tables[CODE_DESCR_TABLE].NewRow();
            Tables[CODE_DESCR_TABLE].Rows.Add(row);
        }
    }
}
