/*
 * Wraps one personal task record in a DataSet with a single MY_TASK table whose column names are
 * the string constants. The default constructor builds the empty typed table, and the
 * serialization constructor lets the base DataSet restore it. Properties read the row at _index,
 * always the first, cast to the column type, and throw ArgumentOutOfRangeException when the table
 * has no rows. MtKey alone also has a setter, so a key can be written back into an existing row.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.Studio
{
    ///<summary>
    /// Personal plan or task (MY_TASK); its responsible employees are in MyTaskEmpRelData.
    ///</summary>
    [Serializable]
    public class MyTaskData : DataSet
    {
        /// <summary>
        /// The same name builds the table and looks it up in every property, so the two stay tied.
        /// </summary>
        public const string MY_TASK_TABLE = "MY_TASK";
        /// <summary>
        /// Each column constant is used both when its column is created and when its property reads
        /// it.
        /// </summary>
        public const string MT_KEY = "MT_KEY";
        public const string MT_BEGIN_DT = "MT_BEGIN_DT";
        public const string MT_END_DT = "MT_END_DT";
        public const string MT_TITLE = "MT_TITLE";
        public const string MT_EMP_NO = "MT_EMP_NO";
        public const string MT_CONTENT = "MT_CONTENT";
        public const string MT_STATUS_CD = "MT_STATUS_CD";
        public const string MT_LEVEL_CD = "MT_LEVEL_CD";
        public const string MT_REMARK = "MT_REMARK";
        public const string MT_CREATE_BY = "MT_CREATE_BY";
        public const string MT_CREATE_DT = "MT_CREATE_DT";
        public const string MT_LST_MAINT_BY = "MT_LST_MAINT_BY";
        public const string MT_LST_MAINT_DT = "MT_LST_MAINT_DT";
        /// <summary>
        /// Row read by every field property: the first row, where the callers keep their single record.
        /// </summary>
        private int _index = 0;

        /// <summary>
        /// Builds the single MY_TASK table with its typed columns, without rows.
        /// </summary>
        public MyTaskData()
        {
            // Needed so the properties find a table; without it Tables[MY_TASK_TABLE] returns null
            // and every read fails with a NullReferenceException.
            BuildDataTables();
        }

        /// <summary>
        /// Serialization constructor: the table comes from the serialized data.
        /// </summary>
        public MyTaskData(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #region Field
        /// <summary>
        /// The key column is typed int, so the unboxing cast to int matches it; a DBNull key throws
        /// InvalidCastException.
        /// </summary>
        public int MtKey {
            get {
                // With _index fixed at 0, this only tests that at least one row exists.
                if (this._index < Tables[MY_TASK_TABLE].Rows.Count && this._index >= 0)
                    return (int)Tables[MY_TASK_TABLE].Rows[_index][MT_KEY];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            // Unlike the getter, the setter does no bounds check: on an empty table Rows[0] throws
            // IndexOutOfRangeException, not ArgumentOutOfRangeException. The row must already
            // exist before a key can be set, for example one added to Tables[MY_TASK_TABLE] by the
            // caller.
            set {
                Tables[MY_TASK_TABLE].Rows[_index][MT_KEY] = value;
            }
        }
        /// <summary>
        /// Begin and end dates are independent; nothing here checks that the begin date comes
        /// first.
        /// </summary>
        public DateTime MtBeginDt {
            get {
                if (this._index < Tables[MY_TASK_TABLE].Rows.Count && this._index >= 0)
                    return (DateTime)Tables[MY_TASK_TABLE].Rows[_index][MT_BEGIN_DT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        /// <summary>
        /// A DBNull end date throws InvalidCastException on read, since DateTime cannot hold null.
        /// </summary>
        public DateTime MtEndDt {
            get {
                if (this._index < Tables[MY_TASK_TABLE].Rows.Count && this._index >= 0)
                    return (DateTime)Tables[MY_TASK_TABLE].Rows[_index][MT_END_DT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        public string MtTitle {
            get {
                if (this._index < Tables[MY_TASK_TABLE].Rows.Count && this._index >= 0)
                    return (string)Tables[MY_TASK_TABLE].Rows[_index][MT_TITLE];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        public string MtEmpNo {
            get {
                if (this._index < Tables[MY_TASK_TABLE].Rows.Count && this._index >= 0)
                    return (string)Tables[MY_TASK_TABLE].Rows[_index][MT_EMP_NO];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        public string MtContent {
            get {
                if (this._index < Tables[MY_TASK_TABLE].Rows.Count && this._index >= 0)
                    return (string)Tables[MY_TASK_TABLE].Rows[_index][MT_CONTENT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        /// <summary>
        /// Status and level are short columns, matching the short casts here.
        /// </summary>
        public short MtStatusCd {
            get {
                if (this._index < Tables[MY_TASK_TABLE].Rows.Count && this._index >= 0)
                    return (short)Tables[MY_TASK_TABLE].Rows[_index][MT_STATUS_CD];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        public short MtLevelCd {
            get {
                if (this._index < Tables[MY_TASK_TABLE].Rows.Count && this._index >= 0)
                    return (short)Tables[MY_TASK_TABLE].Rows[_index][MT_LEVEL_CD];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        /// <summary>
        /// A remark left as DBNull throws on read instead of giving null.
        /// </summary>
        public string MtRemark {
            get {
                if (this._index < Tables[MY_TASK_TABLE].Rows.Count && this._index >= 0)
                    return (string)Tables[MY_TASK_TABLE].Rows[_index][MT_REMARK];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        public string MtCreateBy {
            get {
                if (this._index < Tables[MY_TASK_TABLE].Rows.Count && this._index >= 0)
                    return (string)Tables[MY_TASK_TABLE].Rows[_index][MT_CREATE_BY];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        /// <summary>
        /// Create and maintenance dates follow the same rule: DBNull cannot be cast to DateTime.
        /// </summary>
        public DateTime MtCreateDt {
            get {
                if (this._index < Tables[MY_TASK_TABLE].Rows.Count && this._index >= 0)
                    return (DateTime)Tables[MY_TASK_TABLE].Rows[_index][MT_CREATE_DT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        public string MtLstMaintBy {
            get {
                if (this._index < Tables[MY_TASK_TABLE].Rows.Count && this._index >= 0)
                    return (string)Tables[MY_TASK_TABLE].Rows[_index][MT_LST_MAINT_BY];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        public DateTime MtLstMaintDt {
            get {
                if (this._index < Tables[MY_TASK_TABLE].Rows.Count && this._index >= 0)
                    return (DateTime)Tables[MY_TASK_TABLE].Rows[_index][MT_LST_MAINT_DT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        #endregion

        #region "Helper Functions "

        /// <summary>
        /// Builds the table with its 13 columns and adds it once, from the default constructor. A
        /// second call would be refused, because a table named MY_TASK already exists in the
        /// DataSet.
        /// </summary>
        private void BuildDataTables()
        {
            DataTable tmpTable = new DataTable(MY_TASK_TABLE);
            // The key is the only int column; the two code columns are short.
            tmpTable.Columns.Add(MT_KEY, typeof(int));
            tmpTable.Columns.Add(MT_BEGIN_DT, typeof(DateTime));
            tmpTable.Columns.Add(MT_END_DT, typeof(DateTime));
            tmpTable.Columns.Add(MT_TITLE, typeof(string));
            tmpTable.Columns.Add(MT_EMP_NO, typeof(string));
            tmpTable.Columns.Add(MT_CONTENT, typeof(string));
            // Typed short, which the MtStatusCd and MtLevelCd casts depend on; changing the type
            // here means changing those casts too.
            tmpTable.Columns.Add(MT_STATUS_CD, typeof(short));
            tmpTable.Columns.Add(MT_LEVEL_CD, typeof(short));
            tmpTable.Columns.Add(MT_REMARK, typeof(string));
            tmpTable.Columns.Add(MT_CREATE_BY, typeof(string));
            tmpTable.Columns.Add(MT_CREATE_DT, typeof(DateTime));
            tmpTable.Columns.Add(MT_LST_MAINT_BY, typeof(string));
            tmpTable.Columns.Add(MT_LST_MAINT_DT, typeof(DateTime));
            // The table joins the DataSet only after all of its columns exist.
            Tables.Add(tmpTable);
        }
        #endregion
    }
}
