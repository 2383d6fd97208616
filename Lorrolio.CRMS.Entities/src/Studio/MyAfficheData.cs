/*
 * Holds MY_AFFICHE records in a one-table DataSet and gives typed access to one row at a time. The
 * parameterless constructor builds the eleven-column table, while the serialization constructor
 * leaves the schema to the serialized data. Rows are appended with NewRow, and the Index cursor
 * picks the row that every field property reads and writes. Reads are bounds-checked and cast to
 * the column's type. Writes go straight to the row, with maximum lengths enforced only for string
 * fields.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.Studio
{
    ///<summary>
    /// There are no comments for MyAffiche in the schema.
    ///</summary>
		[Serializable]
		public class MyAfficheData: DataSet
		{
        /// <summary>
        /// The table and column names are shared by BuildDataTables and the property accessors, so
        /// lookups always use the same spelling as the schema.
        /// </summary>
        public const string MY_AFFICHE_TABLE = "MY_AFFICHE";
        public const string MA_KEY = "MA_KEY";
        public const string MA_TITLE = "MA_TITLE";
        public const string MA_CONTENT = "MA_CONTENT";
        public const string MA_ISSUE_DT = "MA_ISSUE_DT";
        public const string MA_TYPE_CD = "MA_TYPE_CD";
        public const string MA_STATUS_CD = "MA_STATUS_CD";
        public const string MA_EFF_DT = "MA_EFF_DT";
        public const string MA_CREATE_BY = "MA_CREATE_BY";
        public const string MA_CREATE_DT = "MA_CREATE_DT";
        public const string MA_LST_MAINT_BY = "MA_LST_MAINT_BY";
        public const string MA_LST_MAINT_DT = "MA_LST_MAINT_DT";
        /// <summary>
        /// Current row for all field properties. It defaults to 0 and changes only through Index.
        /// </summary>
        private int _index = 0;

        /// <summary>
        /// Creates the empty table. Field getters throw until a row has been added with NewRow.
        /// </summary>
        public MyAfficheData()
        {
        	BuildDataTables();
        }

        /// <summary>
        /// Leaves the tables to the base DataSet deserialization, so BuildDataTables is not called.
        /// </summary>
        public MyAfficheData(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #region "Datatable Generators"

        public DataTable MyAfficheTable {
            get {
                // Throws when the DataSet has no tables at all. Otherwise it looks the table up by
                // MY_AFFICHE_TABLE.
                if (Tables.Count > 0)
                {
                    return Tables[MY_AFFICHE_TABLE];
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
        /// There are no comments for MaKey in the schema.
        /// </summary>
        public int MaKey {
            get {
                // Accepts 0 through Rows.Count - 1. A fresh row from NewRow still holds DBNull, so
                // the int cast fails until MaKey has been written.
                if (this._index < MyAfficheTable.Rows.Count && this._index >= 0)
                		return (int)Tables[MY_AFFICHE_TABLE].Rows[Index][MA_KEY];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            // Any int is accepted. Nothing here assigns or checks keys, and the table has no
            // uniqueness constraint, so duplicate keys can be stored.
            set {
               Tables[MY_AFFICHE_TABLE].Rows[Index][MA_KEY] = value;
            }
        }
        /// <summary>
        /// There are no comments for MaTitle in the schema.
        /// </summary>
        public string MaTitle {
            get {
                if (this._index < MyAfficheTable.Rows.Count && this._index >= 0)
                		return (string)Tables[MY_AFFICHE_TABLE].Rows[Index][MA_TITLE];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
            		// Titles up to 100 characters are stored. A 101-character title throws
            		// ArgumentOutOfRangeException before the row is touched, and null skips the
            		// check.
            		if (value != null && value.Length > 100)
                		throw new ArgumentOutOfRangeException("Invalid value for MaTitle", value, value.ToString());
            		
               Tables[MY_AFFICHE_TABLE].Rows[Index][MA_TITLE] = value;
            }
        }
        /// <summary>
        /// There are no comments for MaContent in the schema.
        /// </summary>
        public string MaContent {
            get {
                if (this._index < MyAfficheTable.Rows.Count && this._index >= 0)
                		return (string)Tables[MY_AFFICHE_TABLE].Rows[Index][MA_CONTENT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
            		// Content may hold up to 500 characters.
            		if (value != null && value.Length > 500)
                		throw new ArgumentOutOfRangeException("Invalid value for MaContent", value, value.ToString());
            		
               Tables[MY_AFFICHE_TABLE].Rows[Index][MA_CONTENT] = value;
            }
        }
        /// <summary>
        /// There are no comments for MaIssueDt in the schema.
        /// </summary>
        public DateTime MaIssueDt {
            get {
                if (this._index < MyAfficheTable.Rows.Count && this._index >= 0)
                		return (DateTime)Tables[MY_AFFICHE_TABLE].Rows[Index][MA_ISSUE_DT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
               Tables[MY_AFFICHE_TABLE].Rows[Index][MA_ISSUE_DT] = value;
            }
        }
        /// <summary>
        /// There are no comments for MaTypeCd in the schema.
        /// </summary>
        public short MaTypeCd {
            get {
                // The column is typed short, so the stored value unboxes as short. If
                // BuildDataTables declared it int, this cast would throw InvalidCastException.
                if (this._index < MyAfficheTable.Rows.Count && this._index >= 0)
                		return (short)Tables[MY_AFFICHE_TABLE].Rows[Index][MA_TYPE_CD];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
               // Written without any range check, so every short value is accepted as a type code.
               Tables[MY_AFFICHE_TABLE].Rows[Index][MA_TYPE_CD] = value;
            }
        }
        /// <summary>
        /// There are no comments for MaStatusCd in the schema.
        /// </summary>
        public short MaStatusCd {
            get {
                if (this._index < MyAfficheTable.Rows.Count && this._index >= 0)
                		return (short)Tables[MY_AFFICHE_TABLE].Rows[Index][MA_STATUS_CD];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
               // As with the type code, any short is stored as the status.
               Tables[MY_AFFICHE_TABLE].Rows[Index][MA_STATUS_CD] = value;
            }
        }
        /// <summary>
        /// There are no comments for MaEffDt in the schema.
        /// </summary>
        public DateTime MaEffDt {
            get {
                if (this._index < MyAfficheTable.Rows.Count && this._index >= 0)
                		return (DateTime)Tables[MY_AFFICHE_TABLE].Rows[Index][MA_EFF_DT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
               Tables[MY_AFFICHE_TABLE].Rows[Index][MA_EFF_DT] = value;
            }
        }
        /// <summary>
        /// There are no comments for MaCreateBy in the schema.
        /// </summary>
        public string MaCreateBy {
            get {
                if (this._index < MyAfficheTable.Rows.Count && this._index >= 0)
                		return (string)Tables[MY_AFFICHE_TABLE].Rows[Index][MA_CREATE_BY];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
            		// The creator field shares the 18-character limit with MaLstMaintBy.
            		if (value != null && value.Length > 18)
                		throw new ArgumentOutOfRangeException("Invalid value for MaCreateBy", value, value.ToString());
            		
               Tables[MY_AFFICHE_TABLE].Rows[Index][MA_CREATE_BY] = value;
            }
        }
        /// <summary>
        /// There are no comments for MaCreateDt in the schema.
        /// </summary>
        public DateTime MaCreateDt {
            get {
                if (this._index < MyAfficheTable.Rows.Count && this._index >= 0)
                		return (DateTime)Tables[MY_AFFICHE_TABLE].Rows[Index][MA_CREATE_DT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
               Tables[MY_AFFICHE_TABLE].Rows[Index][MA_CREATE_DT] = value;
            }
        }
        /// <summary>
        /// There are no comments for MaLstMaintBy in the schema.
        /// </summary>
        public string MaLstMaintBy {
            get {
                if (this._index < MyAfficheTable.Rows.Count && this._index >= 0)
                		return (string)Tables[MY_AFFICHE_TABLE].Rows[Index][MA_LST_MAINT_BY];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
            		if (value != null && value.Length > 18)
                		throw new ArgumentOutOfRangeException("Invalid value for MaLstMaintBy", value, value.ToString());
            		
               Tables[MY_AFFICHE_TABLE].Rows[Index][MA_LST_MAINT_BY] = value;
            }
        }
        /// <summary>
        /// There are no comments for MaLstMaintDt in the schema.
        /// </summary>
        public DateTime MaLstMaintDt {
            get {
                if (this._index < MyAfficheTable.Rows.Count && this._index >= 0)
                		return (DateTime)Tables[MY_AFFICHE_TABLE].Rows[Index][MA_LST_MAINT_DT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
               Tables[MY_AFFICHE_TABLE].Rows[Index][MA_LST_MAINT_DT] = value;
            }
        }
        /// <summary>
        /// Assignment is not validated; a cursor outside the rows fails in the getters with
        /// ArgumentOutOfRangeException and in the setters in the row lookup. To fill a row just
        /// added by NewRow, set this to Rows.Count - 1 first.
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
        /// Column types set here must match the casts in the getters exactly: int for the key,
        /// short for both codes, DateTime for the dates and string for the text.
        /// </summary>
        private void BuildDataTables()
        {
            // MyAffiche
            DataTable tmpTable;
            tmpTable = new DataTable(MY_AFFICHE_TABLE);
            // Plain int column with no AutoIncrement or key constraint, so the caller supplies
            // every MaKey value.
            tmpTable.Columns.Add(MA_KEY, typeof(int));
            tmpTable.Columns.Add(MA_TITLE, typeof(string));
            tmpTable.Columns.Add(MA_CONTENT, typeof(string));
            tmpTable.Columns.Add(MA_ISSUE_DT, typeof(DateTime));
            tmpTable.Columns.Add(MA_TYPE_CD, typeof(short));
            tmpTable.Columns.Add(MA_STATUS_CD, typeof(short));
            tmpTable.Columns.Add(MA_EFF_DT, typeof(DateTime));
            tmpTable.Columns.Add(MA_CREATE_BY, typeof(string));
            tmpTable.Columns.Add(MA_CREATE_DT, typeof(DateTime));
            tmpTable.Columns.Add(MA_LST_MAINT_BY, typeof(string));
            tmpTable.Columns.Add(MA_LST_MAINT_DT, typeof(DateTime));
            // Registered under MY_AFFICHE_TABLE, the name MyAfficheTable and every accessor rely
            // on.
            Tables.Add(tmpTable);
        }

        /// <summary>
        /// Start a new row for the table
        /// </summary>
        public void NewRow()
        {
            // MyAfficheTable
            DataRow dr = Tables[MY_AFFICHE_TABLE].NewRow();
            // Adds a row whose columns are all DBNull at the end of the table. Index is not moved
            // to it.
            Tables[MY_AFFICHE_TABLE].Rows.Add(dr);
        }
        #endregion
		}

}
