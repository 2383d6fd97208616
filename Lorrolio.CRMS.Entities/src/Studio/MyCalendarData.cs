/*
 * Keeps MY_CALENDAR rows in a one-table DataSet with seven columns and exposes one row's fields
 * through typed properties. Default construction builds the empty table, while deserialization
 * restores its tables from the stream instead. Callers append rows with NewRow, move the shared
 * Index cursor, and then use the field properties. The getters range-check the cursor and cast to
 * the column type, and the string setters enforce maximum lengths.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.Studio
{
    ///<summary>
    /// There are no comments for MyCalendar in the schema.
    ///</summary>
		[Serializable]
		public class MyCalendarData: DataSet
		{
        public const string MY_CALENDAR_TABLE = "MY_CALENDAR";
        public const string MC_KEY = "MC_KEY";
        public const string MC_EMP_NO = "MC_EMP_NO";
        public const string MC_DT = "MC_DT";
        public const string MC_TITLE = "MC_TITLE";
        public const string MC_CONTENT = "MC_CONTENT";
        public const string MC_CREATE_DT = "MC_CREATE_DT";
        public const string MC_LST_MAINT_DT = "MC_LST_MAINT_DT";
        /// <summary>
        /// Row cursor for every field property, starting at 0.
        /// </summary>
        private int _index = 0;

        /// <summary>
        /// Builds the table with no rows, so NewRow must come before any field is read or written.
        /// </summary>
        public MyCalendarData()
        {
        	BuildDataTables();
        }

        /// <summary>
        /// Relies on the DataSet base constructor for the schema and data, so BuildDataTables is
        /// not called.
        /// </summary>
        public MyCalendarData(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #region "Datatable Generators"

        public DataTable MyCalendarTable {
            get {
                // Returns the table only when at least one table exists. With none it throws
                // ArgumentOutOfRangeException.
                if (Tables.Count > 0)
                {
                    return Tables[MY_CALENDAR_TABLE];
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
        /// There are no comments for McKey in the schema.
        /// </summary>
        public int McKey {
            get {
                // With two rows only Index 0 or 1 passes. Unset columns of a new row hold DBNull,
                // so the cast throws until McKey is assigned.
                if (this._index < MyCalendarTable.Rows.Count && this._index >= 0)
                		return (int)Tables[MY_CALENDAR_TABLE].Rows[Index][MC_KEY];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
               // Any int is stored. The table has no key constraint, so duplicates are not
               // rejected.
               Tables[MY_CALENDAR_TABLE].Rows[Index][MC_KEY] = value;
            }
        }
        /// <summary>
        /// There are no comments for McEmpNo in the schema.
        /// </summary>
        public string McEmpNo {
            get {
                if (this._index < MyCalendarTable.Rows.Count && this._index >= 0)
                		return (string)Tables[MY_CALENDAR_TABLE].Rows[Index][MC_EMP_NO];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
            		// Up to 18 characters are accepted, and 19 throw ArgumentOutOfRangeException.
            		// Null bypasses the check.
            		if (value != null && value.Length > 18)
                		throw new ArgumentOutOfRangeException("Invalid value for McEmpNo", value, value.ToString());
            		
               Tables[MY_CALENDAR_TABLE].Rows[Index][MC_EMP_NO] = value;
            }
        }
        /// <summary>
        /// There are no comments for McDt in the schema.
        /// </summary>
        public DateTime McDt {
            get {
                if (this._index < MyCalendarTable.Rows.Count && this._index >= 0)
                		return (DateTime)Tables[MY_CALENDAR_TABLE].Rows[Index][MC_DT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
               Tables[MY_CALENDAR_TABLE].Rows[Index][MC_DT] = value;
            }
        }
        /// <summary>
        /// There are no comments for McTitle in the schema.
        /// </summary>
        public string McTitle {
            get {
                if (this._index < MyCalendarTable.Rows.Count && this._index >= 0)
                		return (string)Tables[MY_CALENDAR_TABLE].Rows[Index][MC_TITLE];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
            		// The title limit is 100 characters.
            		if (value != null && value.Length > 100)
                		throw new ArgumentOutOfRangeException("Invalid value for McTitle", value, value.ToString());
            		
               Tables[MY_CALENDAR_TABLE].Rows[Index][MC_TITLE] = value;
            }
        }
        /// <summary>
        /// There are no comments for McContent in the schema.
        /// </summary>
        public string McContent {
            get {
                if (this._index < MyCalendarTable.Rows.Count && this._index >= 0)
                		return (string)Tables[MY_CALENDAR_TABLE].Rows[Index][MC_CONTENT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
            		// Content may hold up to 500 characters.
            		if (value != null && value.Length > 500)
                		throw new ArgumentOutOfRangeException("Invalid value for McContent", value, value.ToString());
            		
               Tables[MY_CALENDAR_TABLE].Rows[Index][MC_CONTENT] = value;
            }
        }
        /// <summary>
        /// There are no comments for McCreateDt in the schema.
        /// </summary>
        public DateTime McCreateDt {
            get {
                if (this._index < MyCalendarTable.Rows.Count && this._index >= 0)
                		return (DateTime)Tables[MY_CALENDAR_TABLE].Rows[Index][MC_CREATE_DT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
               // Dates are stored unchecked and are never filled in automatically; the caller sets
               // both creation and maintenance dates.
               Tables[MY_CALENDAR_TABLE].Rows[Index][MC_CREATE_DT] = value;
            }
        }
        /// <summary>
        /// There are no comments for McLstMaintDt in the schema.
        /// </summary>
        public DateTime McLstMaintDt {
            get {
                if (this._index < MyCalendarTable.Rows.Count && this._index >= 0)
                		return (DateTime)Tables[MY_CALENDAR_TABLE].Rows[Index][MC_LST_MAINT_DT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set {
               Tables[MY_CALENDAR_TABLE].Rows[Index][MC_LST_MAINT_DT] = value;
            }
        }
        /// <summary>
        /// Not range-checked on assignment. After NewRow, set it to Rows.Count - 1 to work on the
        /// row just added.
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
        /// Each type here must equal the cast in its getter, or reads throw InvalidCastException.
        /// </summary>
        private void BuildDataTables()
        {
            // MyCalendar
            DataTable tmpTable;
            tmpTable = new DataTable(MY_CALENDAR_TABLE);
            tmpTable.Columns.Add(MC_KEY, typeof(int));
            tmpTable.Columns.Add(MC_EMP_NO, typeof(string));
            tmpTable.Columns.Add(MC_DT, typeof(DateTime));
            tmpTable.Columns.Add(MC_TITLE, typeof(string));
            tmpTable.Columns.Add(MC_CONTENT, typeof(string));
            tmpTable.Columns.Add(MC_CREATE_DT, typeof(DateTime));
            tmpTable.Columns.Add(MC_LST_MAINT_DT, typeof(DateTime));
            // Registered under MY_CALENDAR_TABLE, the name all accessors use to find it.
            Tables.Add(tmpTable);
        }

        /// <summary>
        /// Start a new row for the table
        /// </summary>
        public void NewRow()
        {
            // MyCalendarTable
            DataRow dr = Tables[MY_CALENDAR_TABLE].NewRow();
            // Appends an all-DBNull row at the end of the table without moving Index.
            Tables[MY_CALENDAR_TABLE].Rows.Add(dr);
        }
        #endregion
		}

}
