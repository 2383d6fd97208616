/*
 * Holds sales cost records in a one-table DataSet and exposes the columns of a single row through
 * typed properties. The default constructor creates the SALES_COSTS table with its eleven columns,
 * while the serialization constructor takes its tables from the serialized data instead. A caller
 * adds rows with NewRow, points Index at a row, and then reads or writes the field properties,
 * which all share that one cursor. Getters check the cursor against the row count and cast the
 * stored value to the column's type. Setters write straight into the row, checking only the length
 * of string fields.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.SalesBehavior
{
    ///<summary>
    /// There are no comments for SalesCost in the schema.
    ///</summary>
		[Serializable]
		public class SalesCostData: DataSet
		{
        /// <summary>
        /// Each name is used both when BuildDataTables creates the column and when a property reads
        /// or writes it, so schema and accessors stay in step as long as both go through these
        /// constants.
        /// </summary>
        public const string SALES_COSTS_TABLE = "SALES_COSTS";
        public const string SCS_KEY = "SCS_KEY";
        public const string SCS_COSTS_DT = "SCS_COSTS_DT";
        public const string SCS_TOTAL_AMT = "SCS_TOTAL_AMT";
        public const string SCS_EMP_NO = "SCS_EMP_NO";
        public const string SCS_STATUS = "SCS_STATUS";
        public const string SCS_CREATE_BY = "SCS_CREATE_BY";
        public const string SCS_CREATE_DT = "SCS_CREATE_DT";
        public const string SCS_LST_MAINT_BY = "SCS_LST_MAINT_BY";
        public const string SCS_LST_MAINT_DT = "SCS_LST_MAINT_DT";
        public const string SCS_REMARK = "SCS_REMARK";
        public const string SCS_DEFAULT = "SCS_DEFAULT";
        /// <summary>
        /// Zero-based row cursor shared by every field property. It starts at row 0 and NewRow
        /// never moves it.
        /// </summary>
        private int _index = 0;
				/// <summary>
				/// Builds the schema only. The table starts with no rows, so every field getter
				/// throws until NewRow has been called.
				/// </summary>
				public SalesCostData()
				{
	        BuildDataTables();
        }

        /// <summary>
        /// BuildDataTables is not called here; the table and its rows come from the serialized data
        /// restored by the DataSet base constructor.
        /// </summary>
        public SalesCostData(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #region "Datatable Generators"

        public DataTable SalesCostTable {
            get {
                // Returns the named table once any table exists. With no tables it throws
                // ArgumentOutOfRangeException instead of returning null.
                if (Tables.Count > 0)
                {
                    return Tables[SALES_COSTS_TABLE];
                }
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }

        #endregion

        #region Field
        /// <summary>
        /// There are no comments for ScsKey in the schema.
        /// </summary>
        public string ScsKey {
            get {
                // Valid rows are 0 through Rows.Count - 1; with three rows, Index 3 or -1 throws
                // here. A row made by NewRow holds DBNull in every column, so reading a field
                // before it has been set fails on the cast instead.
                if (this._index < SalesCostTable.Rows.Count && this._index >= 0)
                		return (string)Tables[SALES_COSTS_TABLE].Rows[Index][SCS_KEY];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            // Setters do not check Index themselves; a cursor outside the rows fails in the
            // DataRowCollection indexer when the value is written.
            set {
            		// Null skips the length check. An 18-character key is stored, and a
            		// 19-character one throws ArgumentOutOfRangeException carrying the rejected
            		// value.
            		if (value != null && value.Length > 18)
                		throw new ArgumentOutOfRangeException("Invalid value for ScsKey", value, value.ToString());
            		
               Tables[SALES_COSTS_TABLE].Rows[Index][SCS_KEY] = value;
            }
        }
        /// <summary>
        /// There are no comments for ScsCostsDt in the schema.
        /// </summary>
        public DateTime ScsCostsDt {
            get {
                if (this._index < SalesCostTable.Rows.Count && this._index >= 0)
                		return (DateTime)Tables[SALES_COSTS_TABLE].Rows[Index][SCS_COSTS_DT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
               // No range check is made, so any DateTime is written as given.
               Tables[SALES_COSTS_TABLE].Rows[Index][SCS_COSTS_DT] = value;
            }
        }
        /// <summary>
        /// There are no comments for ScsTotalAmt in the schema.
        /// </summary>
        public decimal ScsTotalAmt {
            get {
                if (this._index < SalesCostTable.Rows.Count && this._index >= 0)
                		return (decimal)Tables[SALES_COSTS_TABLE].Rows[Index][SCS_TOTAL_AMT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
               // Any decimal is stored unchecked, including zero and negative amounts.
               Tables[SALES_COSTS_TABLE].Rows[Index][SCS_TOTAL_AMT] = value;
            }
        }
        /// <summary>
        /// There are no comments for ScsEmpNo in the schema.
        /// </summary>
        public string ScsEmpNo {
            get {
                if (this._index < SalesCostTable.Rows.Count && this._index >= 0)
                		return (string)Tables[SALES_COSTS_TABLE].Rows[Index][SCS_EMP_NO];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
            		// Same 18-character limit as ScsKey and the two user-name fields.
            		if (value != null && value.Length > 18)
                		throw new ArgumentOutOfRangeException("Invalid value for ScsEmpNo", value, value.ToString());
            		
               Tables[SALES_COSTS_TABLE].Rows[Index][SCS_EMP_NO] = value;
            }
        }
        /// <summary>
        /// There are no comments for ScsStatus in the schema.
        /// </summary>
        public bool ScsStatus {
            get {
                if (this._index < SalesCostTable.Rows.Count && this._index >= 0)
                		return (bool)Tables[SALES_COSTS_TABLE].Rows[Index][SCS_STATUS];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
               Tables[SALES_COSTS_TABLE].Rows[Index][SCS_STATUS] = value;
            }
        }
        /// <summary>
        /// There are no comments for ScsCreateBy in the schema.
        /// </summary>
        public string ScsCreateBy {
            get {
                if (this._index < SalesCostTable.Rows.Count && this._index >= 0)
                		return (string)Tables[SALES_COSTS_TABLE].Rows[Index][SCS_CREATE_BY];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
            		if (value != null && value.Length > 18)
                		throw new ArgumentOutOfRangeException("Invalid value for ScsCreateBy", value, value.ToString());
            		
               Tables[SALES_COSTS_TABLE].Rows[Index][SCS_CREATE_BY] = value;
            }
        }
        /// <summary>
        /// There are no comments for ScsCreateDt in the schema.
        /// </summary>
        public DateTime ScsCreateDt {
            get {
                if (this._index < SalesCostTable.Rows.Count && this._index >= 0)
                		return (DateTime)Tables[SALES_COSTS_TABLE].Rows[Index][SCS_CREATE_DT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
               Tables[SALES_COSTS_TABLE].Rows[Index][SCS_CREATE_DT] = value;
            }
        }
        /// <summary>
        /// There are no comments for ScsLstMaintBy in the schema.
        /// </summary>
        public string ScsLstMaintBy {
            get {
                if (this._index < SalesCostTable.Rows.Count && this._index >= 0)
                		return (string)Tables[SALES_COSTS_TABLE].Rows[Index][SCS_LST_MAINT_BY];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
            		if (value != null && value.Length > 18)
                		throw new ArgumentOutOfRangeException("Invalid value for ScsLstMaintBy", value, value.ToString());
            		
               Tables[SALES_COSTS_TABLE].Rows[Index][SCS_LST_MAINT_BY] = value;
            }
        }
        /// <summary>
        /// There are no comments for ScsLstMaintDt in the schema.
        /// </summary>
        public DateTime ScsLstMaintDt {
            get {
                if (this._index < SalesCostTable.Rows.Count && this._index >= 0)
                		return (DateTime)Tables[SALES_COSTS_TABLE].Rows[Index][SCS_LST_MAINT_DT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
               Tables[SALES_COSTS_TABLE].Rows[Index][SCS_LST_MAINT_DT] = value;
            }
        }
        /// <summary>
        /// There are no comments for ScsRemark in the schema.
        /// </summary>
        public string ScsRemark {
            get {
                if (this._index < SalesCostTable.Rows.Count && this._index >= 0)
                		return (string)Tables[SALES_COSTS_TABLE].Rows[Index][SCS_REMARK];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
            		// Remarks may hold up to 100 characters; 101 characters throw before the row
            		// is touched.
            		if (value != null && value.Length > 100)
                		throw new ArgumentOutOfRangeException("Invalid value for ScsRemark", value, value.ToString());
            		
               Tables[SALES_COSTS_TABLE].Rows[Index][SCS_REMARK] = value;
            }
        }
        /// <summary>
        /// There are no comments for ScsDefault in the schema.
        /// </summary>
        public string ScsDefault {
            get {
                if (this._index < SalesCostTable.Rows.Count && this._index >= 0)
                		return (string)Tables[SALES_COSTS_TABLE].Rows[Index][SCS_DEFAULT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
            		// The longest limit in this table: up to 500 characters are accepted.
            		if (value != null && value.Length > 500)
                		throw new ArgumentOutOfRangeException("Invalid value for ScsDefault", value, value.ToString());
            		
               Tables[SALES_COSTS_TABLE].Rows[Index][SCS_DEFAULT] = value;
            }
        }
        /// <summary>
        /// Assignment is not bounds-checked; a bad value only fails when a field is read or
        /// written. After two NewRow calls Index is still 0, so writes go to the first row until
        /// Index is set to 1 (Rows.Count - 1).
        /// </summary>
        public int Index {
            get {
            		return _index;
            }
            set {
            		_index = value;
            }
        }
        #endregion
        #region "Helper Functions "

        /// <summary>
        /// The getters cast to exactly these column types, so changing a type here makes the
        /// matching getter throw InvalidCastException on every read.
        /// </summary>
        private void BuildDataTables()
        {
            // SalesCost
            DataTable tmpTable;
            tmpTable = new DataTable(SALES_COSTS_TABLE);
            // No primary key or unique constraint is defined, so the table accepts duplicate
            // ScsKey values.
            tmpTable.Columns.Add(SCS_KEY, typeof(string));
            tmpTable.Columns.Add(SCS_COSTS_DT, typeof(DateTime));
            tmpTable.Columns.Add(SCS_TOTAL_AMT, typeof(decimal));
            tmpTable.Columns.Add(SCS_EMP_NO, typeof(string));
            tmpTable.Columns.Add(SCS_STATUS, typeof(bool));
            tmpTable.Columns.Add(SCS_CREATE_BY, typeof(string));
            tmpTable.Columns.Add(SCS_CREATE_DT, typeof(DateTime));
            tmpTable.Columns.Add(SCS_LST_MAINT_BY, typeof(string));
            tmpTable.Columns.Add(SCS_LST_MAINT_DT, typeof(DateTime));
            tmpTable.Columns.Add(SCS_REMARK, typeof(string));
            tmpTable.Columns.Add(SCS_DEFAULT, typeof(string));
            // Registered under SALES_COSTS_TABLE, the name every property and SalesCostTable use
            // to find it.
            Tables.Add(tmpTable);
        }

        /// <summary>
        /// Start a new row for the table
        /// </summary>
        public void NewRow()
        {
            // SalesCost
            DataRow dr = Tables[SALES_COSTS_TABLE].NewRow();
            // Appends an empty row at the end of the table, with every column DBNull because no
            // column has a default value. Index is left where it was.
            Tables[SALES_COSTS_TABLE].Rows.Add(dr);
        }
        #endregion
		}
}
