///This object represents the properties and methods of a CUST_INCOME.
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
    /// Wraps a DataSet holding one CUST_INCOME table and exposes a cursor over its rows: Index
    /// selects a row, and each typed property reads or writes one column of that row. Getters first
    /// check that Index lies from 0 to the row count minus one, then turn DBNull into a type
    /// default through ObjectToString and convert the result back to the property type. Setters
    /// write straight into the row at Index, and the string setters reject values longer than 18
    /// characters. NewRow adds rows, and the caller must move Index to the new row before setting
    /// its fields.
    /// </summary>
    [System.Serializable]
    public class CustIncomeData : DataSet
    {
        public const string CUST_INCOME_TABLE = "CUST_INCOME";
        public const string CI_KEY = "CI_KEY";
        public const string CI_CUST_KEY = "CI_CUST_KEY";
        public const string CI_INC_TYP_CD = "CI_INC_TYP_CD";
        public const string CI_INC_TOT_AMT = "CI_INC_TOT_AMT";
        public const string CI_INC_HIGH_AMT = "CI_INC_HIGH_AMT";
        public const string CI_INC_LOW_AMT = "CI_INC_LOW_AMT";
        public const string CI_INC_SRC_CD = "CI_INC_SRC_CD";
        public const string CI_INC_EFF_DT = "CI_INC_EFF_DT";
        public const string CI_LST_MAINT_DT = "CI_LST_MAINT_DT";
        public const string CI_LST_MAINT_BY = "CI_LST_MAINT_BY";
        public const string CI_CREATE_BY = "CI_CREATE_BY";
        public const string CI_CREATE_DT = "CI_CREATE_DT";

        /// <summary>
        /// Row cursor shared by every typed property; it starts at the first row and is
        /// range-checked only by the getters, never when assigned.
        /// </summary>
        private int _index = 0;

        /// <summary>
        /// Builds the CUST_INCOME schema with no rows, so every getter throws until NewRow has
        /// added one.
        /// </summary>
        public CustIncomeData()
        {
            // Calls local method
            BuildDataTables();
        }

        /// <summary>
        /// Initializes a new class instanc from serialization.
        /// </summary>
        /// <param name="info">Serialization Information</param>
        /// <param name="context">Serialization Context< /param >
        public CustIncomeData(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            // Calls inherited Dataset Serialization
        }

        /// <summary>
        /// Looks up the CUST_INCOME table by name. The Tables.Count check only guards an empty
        /// DataSet, and reports it with the same "Index" exception the row getters use.
        /// </summary>
        public DataTable CustIncomeTable
        {
            get
            {
                if (this.Tables.Count > 0)
                {
                    return this.Tables[CUST_INCOME_TABLE];
                }
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }

        public System.Int32 CiKey
        {
            get
            {
                // Valid only for 0 <= Index < Rows.Count, so on an empty table even Index 0 fails
                // here; the stored value is converted back from its string form.
                if ((this._index < CustIncomeTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToInt32(ObjectToString(this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_KEY], typeof(System.Int32)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            // Setters skip the range check, so an Index outside the rows fails in the
            // DataRowCollection indexer instead of with ArgumentOutOfRangeException.
            set
            {
                this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_KEY] = value;
            }
        }

        public System.String CiCustKey
        {
            get
            {
                // A DBNull customer key reads back as an empty string, not null.
                if ((this._index < CustIncomeTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToString(ObjectToString(this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_CUST_KEY], typeof(System.String)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // A null value skips the length check and is written as given. Values up to 18
                // characters are accepted; a 19-character value throws, and the exception carries
                // the value as both its actual value and its message.
                if (value != null)
                    if (value.Length > 18)
                        throw new ArgumentOutOfRangeException("Invalid value for CiCustKey", value, value.ToString());
                this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_CUST_KEY] = value;
            }
        }

        public System.Int16 CiIncTypCd
        {
            get
            {
                // A DBNull code reads as 0 through the "int16" default, the same as a stored 0.
                if ((this._index < CustIncomeTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToInt16(ObjectToString(this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_INC_TYP_CD], typeof(System.Int16)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_INC_TYP_CD] = value;
            }
        }

        public System.Decimal CiIncTotAmt
        {
            get
            {
                // An empty amount reads as 0 through ObjectToString, as the other numeric fields do.
                if ((this._index < CustIncomeTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToDecimal(ObjectToString(this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_INC_TOT_AMT], typeof(System.Decimal)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_INC_TOT_AMT] = value;
            }
        }

        public System.Decimal CiIncHighAmt
        {
            get
            {
                // Same conversion as CiIncTotAmt: an empty amount reads as 0.
                if ((this._index < CustIncomeTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToDecimal(ObjectToString(this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_INC_HIGH_AMT], typeof(System.Decimal)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_INC_HIGH_AMT] = value;
            }
        }

        public System.Decimal CiIncLowAmt
        {
            get
            {
                // Same conversion as CiIncTotAmt: an empty amount reads as 0.
                if ((this._index < CustIncomeTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToDecimal(ObjectToString(this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_INC_LOW_AMT], typeof(System.Decimal)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_INC_LOW_AMT] = value;
            }
        }

        public System.Int16 CiIncSrcCd
        {
            get
            {
                if ((this._index < CustIncomeTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToInt16(ObjectToString(this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_INC_SRC_CD], typeof(System.Int16)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_INC_SRC_CD] = value;
            }
        }

        public System.DateTime CiIncEffDt
        {
            get
            {
                // A DBNull date reads as 1 January 1900, from the "1900-1-1" default parsed by
                // Convert.ToDateTime. Stored dates pass through their current-culture string form
                // and back.
                if ((this._index < CustIncomeTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToDateTime(ObjectToString(this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_INC_EFF_DT], typeof(System.DateTime)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_INC_EFF_DT] = value;
            }
        }

        public System.DateTime CiLstMaintDt
        {
            get
            {
                if ((this._index < CustIncomeTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToDateTime(ObjectToString(this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_LST_MAINT_DT], typeof(System.DateTime)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_LST_MAINT_DT] = value;
            }
        }

        public System.String CiLstMaintBy
        {
            get
            {
                if ((this._index < CustIncomeTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToString(ObjectToString(this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_LST_MAINT_BY], typeof(System.String)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // Same 18-character limit and null handling as CiCustKey.
                if (value != null)
                    if (value.Length > 18)
                        throw new ArgumentOutOfRangeException("Invalid value for CiLstMaintBy", value, value.ToString());
                this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_LST_MAINT_BY] = value;
            }
        }

        public System.String CiCreateBy
        {
            get
            {
                if ((this._index < CustIncomeTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToString(ObjectToString(this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_CREATE_BY], typeof(System.String)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // Same 18-character limit and null handling as CiCustKey.
                if (value != null)
                    if (value.Length > 18)
                        throw new ArgumentOutOfRangeException("Invalid value for CiCreateBy", value, value.ToString());
                this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_CREATE_BY] = value;
            }
        }

        public System.DateTime CiCreateDt
        {
            get
            {
                if ((this._index < CustIncomeTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToDateTime(ObjectToString(this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_CREATE_DT], typeof(System.DateTime)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                this.Tables[CUST_INCOME_TABLE].Rows[this.Index][CI_CREATE_DT] = value;
            }
        }

        /// <summary>
        /// Any int is accepted on set: -1 or Rows.Count is stored, and only the next getter call
        /// reports it.
        /// </summary>
        public int Index
        {
            get
            {
                return this._index;
            }
            set
            {
                this._index = value;
            }
        }

        /// <summary>
        /// Creates the twelve CUST_INCOME columns with no primary key, so duplicate CI_KEY values
        /// are allowed. The column types match the property types, so the setters store their
        /// values without conversion.
        /// </summary>
        private void BuildDataTables()
        {
            // CUST_INCOME
            DataTable mCustIncomeTable = new DataTable(CUST_INCOME_TABLE);
            mCustIncomeTable.Columns.Add(CI_KEY, typeof(System.Int32));
            mCustIncomeTable.Columns.Add(CI_CUST_KEY, typeof(System.String));
            mCustIncomeTable.Columns.Add(CI_INC_TYP_CD, typeof(System.Int16));
            mCustIncomeTable.Columns.Add(CI_INC_TOT_AMT, typeof(System.Decimal));
            mCustIncomeTable.Columns.Add(CI_INC_HIGH_AMT, typeof(System.Decimal));
            mCustIncomeTable.Columns.Add(CI_INC_LOW_AMT, typeof(System.Decimal));
            mCustIncomeTable.Columns.Add(CI_INC_SRC_CD, typeof(System.Int16));
            mCustIncomeTable.Columns.Add(CI_INC_EFF_DT, typeof(System.DateTime));
            mCustIncomeTable.Columns.Add(CI_LST_MAINT_DT, typeof(System.DateTime));
            mCustIncomeTable.Columns.Add(CI_LST_MAINT_BY, typeof(System.String));
            mCustIncomeTable.Columns.Add(CI_CREATE_BY, typeof(System.String));
            mCustIncomeTable.Columns.Add(CI_CREATE_DT, typeof(System.DateTime));
            this.Tables.Add(mCustIncomeTable);
        }

        /// <summary>
        /// Adds a row with every field DBNull without moving Index.
        /// </summary>
        public void NewRow()
        {
            DataRow dr;
            // Example: on a table that already has two rows, the new row lands at position 2 while
            // Index stays at 0. Set Index to 2 before using the setters, or they overwrite row 0.
            dr = this.Tables[CUST_INCOME_TABLE].NewRow();
            this.Tables[CUST_INCOME_TABLE].Rows.Add(dr);
        }

        // Convert Default Value
        private string ObjectToString(object o, System.Type t)
        {
            // Only DBNull or null are replaced. Any other value is returned via ToString and
            // parsed back by the getter, so 1500.25m becomes "1500.25" and then 1500.25 again
            // under the current culture.
            if (((o is System.DBNull) || (o == null)))
            {
                // Matches the type's short name in lower case: typeof(System.Int32).Name is
                // "Int32", which gives "int32". Callers here pass only String, Int32, Int16,
                // Decimal and DateTime, so only those cases are reached.
                switch (t.Name.ToLower())
                {
                    case "string":
                        return "";
                    case "int":
                    case "int32":
                    case "int16":
                    case "short":
                    case "folat":
                    case "decimal":
                    case "double":
                        return "0";
                    case "byte[]":
                        byte[] by = new byte[1];
                        return by.ToString();
                    case "datetime":
                        return "1900-1-1";
                    case "boolean":
                        return true.ToString();
                }
            }
            return o.ToString();
        }
    }
}
