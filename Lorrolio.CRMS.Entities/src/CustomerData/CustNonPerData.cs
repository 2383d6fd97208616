/*
 * Wraps a one-table DataSet that describes a non-personal customer and exposes each column of one
 * chosen row as a typed property. The parameterless constructor builds the CUST_NON_PERS schema
 * and NewRow appends blank rows. The Index cursor picks the row that every property reads or
 * writes, so callers set Index before using the properties. Each getter checks Index against the
 * row count, turns the cell into text with ObjectToString and converts that text back to the
 * property type. This maps DBNull to placeholders such as "", -1 or 1 January 1900, and string
 * setters refuse text over a per-column length before storing it.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.CustomerData
{
    /// <summary>
    /// Summary description for CustNonPerData.
    /// </summary>
    [Serializable()]
    public class CustNonPerData : DataSet
    {
        /// <summary>
        /// Table and column names; the accessors look cells up by these strings, so they must stay
        /// equal to the names BuildDataTables gives the columns.
        /// </summary>
        public const string CUST_NON_PERS_TABLE = "CUST_NON_PERS";
        public const string NP_CUST_KEY = "NP_CUST_KEY";
        public const string NP_BUS_REG_NO = "NP_BUS_REG_NO";
        public const string NP_PRIMARY_SIC_CD = "NP_PRIMARY_SIC_CD";
        public const string NP_SECOND_SIC_CD = "NP_SECOND_SIC_CD";
        public const string NP_SIC_STATUS_CD = "NP_SIC_STATUS_CD";
        public const string NP_CORP_SIZE_CD = "NP_CORP_SIZE_CD";
        public const string NP_NO_LOCALEMP = "NP_NO_LOCALEMP";
        public const string NP_BUS_REVENUE_AMT = "NP_BUS_REVENUE_AMT";
        public const string NP_CUST_DOI = "NP_CUST_DOI";
        public const string NP_LEAD_BANK_NM = "NP_LEAD_BANK_NM";
        public const string NP_OPERATION_AREA = "NP_OPERATION_AREA";
        public const string NP_TAX_REG_NO = "NP_TAX_REG_NO";
        public const string NP_BUS_PFT_LOS_AMT = "NP_BUS_PFT_LOS_AMT";
        public const string NP_DIR_BOR_POWER = "NP_DIR_BOR_POWER";
        public const string NP_COMP_BOR_POWER = "NP_COMP_BOR_POWER";
        public const string NP_OWN_FG = "NP_OWN_FG";
        public const string NP_LEASE_FG = "NP_LEASE_FG";
        public const string NP_STOCK_TRD_SYM = "NP_STOCK_TRD_SYM";
        public const string NP_SALE_BS_YR_AMT = "NP_SALE_BS_YR_AMT";
        public const string NP_NET_GROWTH_AMT = "NP_NET_GROWTH_AMT";
        public const string NP_LEAD_BACK_NO = "NP_LEAD_BACK_NO";
        public const string NP_OWN_VALUE = "NP_OWN_VALUE";
        /// <summary>
        /// Row cursor shared by every typed property; it starts at 0, so after the first NewRow on
        /// an empty set the properties already address that row.
        /// </summary>
        private int _index = 0;

        /// <summary>
        /// Builds the empty schema once, so a fresh instance has the table but no rows until NewRow
        /// is called.
        /// </summary>
        public CustNonPerData()
        {
            // 建立資料表的 Schema ...
            this.BuildDataTables();
        }

        /// <summary>
        /// Deserialization constructor: the base constructor restores the tables from the stream,
        /// and BuildDataTables is not called because adding a second table named CUST_NON_PERS to
        /// the collection would fail on the duplicate name.
        /// </summary>
        public CustNonPerData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        /// <summary>
        /// NP_LEAD_BACK_NO of the row at Index as text; unlike most string properties here, its
        /// setter applies no length limit.
        /// </summary>
        public string NpLeadBackNo
        {
            get
            {
                // The valid range is 0 to Rows.Count - 1; with 3 rows, an Index of 3 or -1 throws
                // here before the row indexer is reached.
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToString(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_LEAD_BACK_NO], typeof(string)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                // The setter has no bounds check of its own, so a bad Index is rejected only by
                // the row collection's indexer, which raises IndexOutOfRangeException rather than
                // the getter's ArgumentOutOfRangeException.
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_LEAD_BACK_NO] = value;
            }
        }
        /// <summary>
        /// NP_OWN_VALUE as decimal; an empty cell reads as -1 because ObjectToString maps DBNull
        /// for Decimal to "-1".
        /// </summary>
        public decimal NpOwnValue
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToDecimal(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_OWN_VALUE], typeof(decimal)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_OWN_VALUE] = value;
            }
        }
        /// <summary>
        /// Throws only when the set holds no tables at all; every getter reads its row count from
        /// this table to validate Index.
        /// </summary>
        public DataTable CustNonPerTable
        {
            get
            {
                if (this.Tables.Count > 0)
                {
                    return this.Tables[CUST_NON_PERS_TABLE];
                }
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
        }

        /// <summary>
        /// NP_CUST_KEY as text; this table defines no primary key, so several rows may carry the
        /// same key.
        /// </summary>
        public string NpCustKey
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToString(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_CUST_KEY], typeof(string)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                // Keys longer than 18 characters are refused before the row is touched; null skips
                // the length check and is assigned as given.
                if (value != null && value.Length > 18)
                    throw new ArgumentOutOfRangeException("Invalid value for NpCustKey", value, value.ToString());
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_CUST_KEY] = value;
            }
        }

        /// <summary>
        /// NP_BUS_REG_NO as int; a cell holding 12345 becomes the text "12345", and Convert.ToInt32
        /// returns 12345.
        /// </summary>
        public int NpBusRegNo
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToInt32(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_BUS_REG_NO], typeof(int)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_BUS_REG_NO] = value;
            }
        }

        public string NpPrimarySicCd
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToString(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_PRIMARY_SIC_CD], typeof(string)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                // Primary SIC code is capped at 6 characters: "123456" is stored, "1234567" throws
                // and leaves the cell unchanged.
                if (value != null && value.Length > 6)
                    throw new ArgumentOutOfRangeException("Invalid value for NpPrimarySicCd", value, value.ToString());
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_PRIMARY_SIC_CD] = value;
            }
        }

        public string NpSecondSicCd
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToString(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_SECOND_SIC_CD], typeof(string)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                // Same 6-character cap as the primary code.
                if (value != null && value.Length > 6)
                    throw new ArgumentOutOfRangeException("Invalid value for NpSecondSicCd", value, value.ToString());
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_SECOND_SIC_CD] = value;
            }
        }

        /// <summary>
        /// NP_SIC_STATUS_CD as short; typeof(short) has the type name Int16, so an empty cell comes
        /// back as -1.
        /// </summary>
        public short NpSicStatusCd
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_SIC_STATUS_CD], typeof(short)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_SIC_STATUS_CD] = value;
            }
        }

        public string NpCorpSizeCd
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToString(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_CORP_SIZE_CD], typeof(string)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                // Corporate size code is capped at 10 characters.
                if (value != null && value.Length > 10)
                    throw new ArgumentOutOfRangeException("Invalid value for NpCorpSizeCd", value, value.ToString());
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_CORP_SIZE_CD] = value;
            }
        }

        /// <summary>
        /// Count of local employees; an empty cell reads as -1, which keeps it apart from a stored
        /// count of 0.
        /// </summary>
        public int NpNoLocalemp
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToInt32(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_NO_LOCALEMP], typeof(int)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_NO_LOCALEMP] = value;
            }
        }

        /// <summary>
        /// Revenue as decimal; 2500.75m becomes "2500.75" and then 2500.75m again, because
        /// decimal.ToString and Convert.ToDecimal both use the current culture.
        /// </summary>
        public decimal NpBusRevenueAmt
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToDecimal(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_BUS_REVENUE_AMT], typeof(decimal)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_BUS_REVENUE_AMT] = value;
            }
        }

        /// <summary>
        /// An empty cell yields "1900-1-1", which Convert.ToDateTime parses as midnight on 1
        /// January 1900. A stored value passes through DateTime.ToString, whose default format has
        /// no fractional seconds, so milliseconds are not returned.
        /// </summary>
        public DateTime NpCustDoi
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToDateTime(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_CUST_DOI], typeof(DateTime)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_CUST_DOI] = value;
            }
        }

        public string NpLeadBankNm
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToString(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_LEAD_BANK_NM], typeof(string)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                // Lead bank name is capped at 100 characters.
                if (value != null && value.Length > 100)
                    throw new ArgumentOutOfRangeException("Invalid value for NpLeadBankNm", value, value.ToString());
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_LEAD_BANK_NM] = value;
            }
        }

        /// <summary>
        /// Operation area as short; an empty cell reads as -1.
        /// </summary>
        public short NpOperationArea
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_OPERATION_AREA], typeof(short)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_OPERATION_AREA] = value;
            }
        }

        public string NpTaxRegNo
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToString(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_TAX_REG_NO], typeof(string)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                // Tax registration number is capped at 50 characters.
                if (value != null && value.Length > 50)
                    throw new ArgumentOutOfRangeException("Invalid value for NpTaxRegNo", value, value.ToString());
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_TAX_REG_NO] = value;
            }
        }

        /// <summary>
        /// Profit or loss can be negative, so the -1 returned for an empty cell cannot be told
        /// apart from a stored amount of -1.
        /// </summary>
        public decimal NpBusPftLosAmt
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToDecimal(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_BUS_PFT_LOS_AMT], typeof(decimal)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_BUS_PFT_LOS_AMT] = value;
            }
        }

        public decimal NpDirBorPower
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToDecimal(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_DIR_BOR_POWER], typeof(decimal)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_DIR_BOR_POWER] = value;
            }
        }

        public decimal NpCompBorPower
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToDecimal(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_COMP_BOR_POWER], typeof(decimal)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_COMP_BOR_POWER] = value;
            }
        }

        /// <summary>
        /// Ownership flag as short; an empty cell reads as -1, not 0.
        /// </summary>
        public short NpOwnFg
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_OWN_FG], typeof(short)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_OWN_FG] = value;
            }
        }

        /// <summary>
        /// Lease flag as short; an empty cell reads as -1, as with NpOwnFg.
        /// </summary>
        public short NpLeaseFg
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_LEASE_FG], typeof(short)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_LEASE_FG] = value;
            }
        }

        public string NpStockTrdSym
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToString(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_STOCK_TRD_SYM], typeof(string)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                // Stock trading symbol is capped at 10 characters.
                if (value != null && value.Length > 10)
                    throw new ArgumentOutOfRangeException("Invalid value for NpStockTrdSym", value, value.ToString());
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_STOCK_TRD_SYM] = value;
            }
        }

        public decimal NpSaleBsYrAmt
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToDecimal(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_SALE_BS_YR_AMT], typeof(decimal)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_SALE_BS_YR_AMT] = value;
            }
        }

        public decimal NpNetGrowthAmt
        {
            get
            {
                if (_index < CustNonPerTable.Rows.Count && _index >= 0)
                    return Convert.ToDecimal(this.ObjectToString(this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_NET_GROWTH_AMT], typeof(decimal)));
                else
                {
                    throw (new ArgumentOutOfRangeException("Index"));
                }
            }
            set
            {
                this.Tables[CUST_NON_PERS_TABLE].Rows[this.Index][NP_NET_GROWTH_AMT] = value;
            }
        }
        /// <summary>
        /// Any int is accepted on set; the value is checked only when a getter runs, or by the row
        /// indexer when a setter runs.
        /// </summary>
        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }
        /// <summary>
        /// Adds 22 columns whose types match the conversions the getters use. No primary key or
        /// default values are set, so every new row starts with DBNull in each column.
        /// </summary>
        private void BuildDataTables()
        {
            // 建立資料表, CUST_NON_PERS....
            DataTable table = new DataTable(CUST_NON_PERS_TABLE);

            // 建立 CUST_NON_PERS 資料表的欄位
            table.Columns.Add(NP_CUST_KEY, typeof(string));
            table.Columns.Add(NP_BUS_REG_NO, typeof(int));
            table.Columns.Add(NP_PRIMARY_SIC_CD, typeof(string));
            table.Columns.Add(NP_SECOND_SIC_CD, typeof(string));
            table.Columns.Add(NP_SIC_STATUS_CD, typeof(short));
            table.Columns.Add(NP_CORP_SIZE_CD, typeof(string));
            table.Columns.Add(NP_NO_LOCALEMP, typeof(int));
            table.Columns.Add(NP_BUS_REVENUE_AMT, typeof(decimal));
            table.Columns.Add(NP_CUST_DOI, typeof(DateTime));
            table.Columns.Add(NP_LEAD_BANK_NM, typeof(string));
            table.Columns.Add(NP_OPERATION_AREA, typeof(short));
            table.Columns.Add(NP_TAX_REG_NO, typeof(string));
            table.Columns.Add(NP_BUS_PFT_LOS_AMT, typeof(decimal));
            table.Columns.Add(NP_DIR_BOR_POWER, typeof(decimal));
            table.Columns.Add(NP_COMP_BOR_POWER, typeof(decimal));
            table.Columns.Add(NP_OWN_FG, typeof(short));
            table.Columns.Add(NP_LEASE_FG, typeof(short));
            table.Columns.Add(NP_STOCK_TRD_SYM, typeof(string));
            table.Columns.Add(NP_SALE_BS_YR_AMT, typeof(decimal));
            table.Columns.Add(NP_NET_GROWTH_AMT, typeof(decimal));
            table.Columns.Add(NP_LEAD_BACK_NO, typeof(string));
            table.Columns.Add(NP_OWN_VALUE, typeof(decimal));

            // 將資料表加入集合
            this.Tables.Add(table);
        }

        /// <summary>
        /// Appends one blank row but leaves Index unchanged. With two rows already present, the new
        /// row sits at position 2, so set Index to Rows.Count - 1 before filling it in.
        /// </summary>
        public void NewRow()
        {
            DataRow newRow = this.Tables[CUST_NON_PERS_TABLE].NewRow();
            this.Tables[CUST_NON_PERS_TABLE].Rows.Add(newRow);
        }

        /// <summary>
        /// Converts a cell to text for the getters. A non-null cell uses its own ToString, and null
        /// or DBNull becomes a placeholder chosen by the lower-cased Type.Name of the requested
        /// type.
        /// </summary>
        private string ObjectToString(object o, Type t)
        {
            if (o is System.DBNull || o == null)
            {
                // Type.Name gives CLR names, so typeof(int) arrives as "int32", typeof(short) as
                // "int16" and typeof(decimal) as "decimal"; each of these maps to "-1".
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
                        return "-1";
                    case "byte[]":
                        byte[] b = { new byte() };
                        return b.ToString();
                    case "datetime":
                        // The getter's Convert.ToDateTime turns this text into 1 January 1900.
                        return "1900-1-1";
                    case "boolean":
                        return false.ToString();

                }
            }
            return o.ToString();

        }
    }
}
