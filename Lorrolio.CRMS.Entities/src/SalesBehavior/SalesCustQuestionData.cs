/*
 * Wraps one customer demand record in a DataSet that holds a single table, SALES_CUST_QUESTION,
 * whose column names are the string constants. The default constructor builds the empty typed
 * table, while the serialization constructor relies on the base DataSet to restore it. Callers put
 * their record into that table as a row. The read-only properties then pull each column from the
 * row at _index, cast to the column's type. A property read before any row exists throws
 * ArgumentOutOfRangeException rather than returning a default.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.SalesBehavior
{
    ///<summary>
    /// Customer demand (SALES_CUST_QUESTION) of a sales customer; its attachments are in SALES_CUST_ATTACHED.
    ///</summary>
    [Serializable]
    public class SalesCustQuestionData : DataSet
    {
        /// <summary>
        /// The one name used both to create the table and to look it up in every property;
        /// Tables[...] finds the table only by this exact name.
        /// </summary>
        public const string SALES_CUST_QUESTION_TABLE = "SALES_CUST_QUESTION";
        /// <summary>
        /// Each column constant serves twice: in BuildDataTables to add the column, and in the
        /// matching property to read it. That way both always refer to the same column.
        /// </summary>
        public const string SCQ_KEY = "SCQ_KEY";
        public const string SCQ_CUST_KEY = "SCQ_CUST_KEY";
        public const string SCQ_CCM_KEY = "SCQ_CCM_KEY";
        public const string SCQ_QUEST_TITLE = "SCQ_QUEST_TITLE";
        public const string SCQ_QUEST_STATUS_CD = "SCQ_QUEST_STATUS_CD";
        public const string SCQ_QUEST_DT = "SCQ_QUEST_DT";
        public const string SCQ_QUEST_CONTENT = "SCQ_QUEST_CONTENT";
        public const string SCQ_QUEST_LEVEL_CD = "SCQ_QUEST_LEVEL_CD";
        public const string SCQ_LAST_DEAL_DT = "SCQ_LAST_DEAL_DT";
        public const string SCQ_RESULT_DT = "SCQ_RESULT_DT";
        public const string SCQ_RESULT_CONTENT = "SCQ_RESULT_CONTENT";
        public const string SCQ_ATTACHED_FILE_NAME = "SCQ_ATTACHED_FILE_NAME";
        public const string SCQ_ATTACHED_FILE_URL = "SCQ_ATTACHED_FILE_URL";
        public const string SCQ_REMIND_FG = "SCQ_REMIND_FG";
        public const string SCQ_CREATE_BY = "SCQ_CREATE_BY";
        public const string SCQ_CREATE_DT = "SCQ_CREATE_DT";
        public const string SCQ_LST_MAINT_BY = "SCQ_LST_MAINT_BY";
        public const string SCQ_LST_MAINT_DT = "SCQ_LST_MAINT_DT";
        public const string SCQ_REMARK = "SCQ_REMARK";
        public const string SCQ_DEFAULT = "SCQ_DEFAULT";
        /// <summary>
        /// Row read by every field property: the first row, where the callers keep their single record.
        /// </summary>
        private int _index = 0;

        /// <summary>
        /// Builds the single SALES_CUST_QUESTION table with its typed columns, without rows.
        /// </summary>
        public SalesCustQuestionData()
        {
            // Must run so that the properties find the table; without it
            // Tables[SALES_CUST_QUESTION_TABLE] returns null and every property read fails with a
            // NullReferenceException.
            BuildDataTables();
        }

        /// <summary>
        /// Serialization constructor: the table comes from the serialized data.
        /// </summary>
        public SalesCustQuestionData(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #region Field
        /// <summary>
        /// Every property follows one pattern: check that _index points at an existing row, then
        /// cast the cell at that row and column. With _index always 0, the check passes only when
        /// the table has at least one row; with no row it throws ArgumentOutOfRangeException named
        /// Index.
        /// </summary>
        public string ScqKey {
            get {
                // Both bounds are checked, so a row index below zero or past the last row never
                // reaches Rows[_index].
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (string)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_KEY];
                else
                {
                    // Thrown for an empty table, for example when reading ScqKey on a freshly
                    // constructed instance whose table has no rows yet.
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        /// <summary>
        /// A DBNull cell makes the string cast throw InvalidCastException, so a row read here must
        /// have a customer key filled in.
        /// </summary>
        public string ScqCustKey {
            get {
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (string)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_CUST_KEY];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        public string ScqCcmKey {
            get {
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (string)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_CCM_KEY];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        public string ScqQuestTitle {
            get {
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (string)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_QUEST_TITLE];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        /// <summary>
        /// Cast to short to match the short column; the DataTable keeps cell values as the column
        /// type, so the unboxing cast lines up.
        /// </summary>
        public short ScqQuestStatusCd {
            get {
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (short)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_QUEST_STATUS_CD];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        /// <summary>
        /// DateTime is a value type, so an empty cell cannot come back as null; an unfilled date
        /// throws InvalidCastException instead.
        /// </summary>
        public DateTime ScqQuestDt {
            get {
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (DateTime)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_QUEST_DT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        public string ScqQuestContent {
            get {
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (string)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_QUEST_CONTENT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        public short ScqQuestLevelCd {
            get {
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (short)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_QUEST_LEVEL_CD];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        /// <summary>
        /// The last-handled date follows the same DateTime cast and null rule as ScqQuestDt.
        /// </summary>
        public DateTime ScqLastDealDt {
            get {
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (DateTime)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_LAST_DEAL_DT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        /// <summary>
        /// The same rule applies to the result date: a demand whose result is not yet entered must
        /// not be read through this property while the cell is DBNull.
        /// </summary>
        public DateTime ScqResultDt {
            get {
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (DateTime)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_RESULT_DT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        public string ScqResultContent {
            get {
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (string)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_RESULT_CONTENT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        public string ScqAttachedFileName {
            get {
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (string)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_ATTACHED_FILE_NAME];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        public string ScqAttachedFileUrl {
            get {
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (string)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_ATTACHED_FILE_URL];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        /// <summary>
        /// The bool column makes this a direct unbox; a DBNull flag throws instead of reading as
        /// false.
        /// </summary>
        public bool ScqRemindFg {
            get {
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (bool)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_REMIND_FG];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        public string ScqCreateBy {
            get {
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (string)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_CREATE_BY];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        public DateTime ScqCreateDt {
            get {
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (DateTime)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_CREATE_DT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        /// <summary>
        /// String columns accept DBNull too, so any text column left empty throws on read rather
        /// than giving null.
        /// </summary>
        public string ScqLstMaintBy {
            get {
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (string)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_LST_MAINT_BY];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        public DateTime ScqLstMaintDt {
            get {
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (DateTime)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_LST_MAINT_DT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        public string ScqRemark {
            get {
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (string)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_REMARK];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        /// <summary>
        /// Like every other property here it has only a getter; changes go through the DataTable
        /// row itself, using the column constants.
        /// </summary>
        public string ScqDefault {
            get {
                if (this._index < Tables[SALES_CUST_QUESTION_TABLE].Rows.Count && this._index >= 0)
                    return (string)Tables[SALES_CUST_QUESTION_TABLE].Rows[_index][SCQ_DEFAULT];
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        #endregion

        #region "Helper Functions "

        /// <summary>
        /// Builds the table with its 20 columns in a fixed order and adds it to the DataSet. It
        /// runs once per instance, from the default constructor; a second call would fail because
        /// the collection refuses a second table with the same name.
        /// </summary>
        private void BuildDataTables()
        {
            DataTable tmpTable = new DataTable(SALES_CUST_QUESTION_TABLE);
            tmpTable.Columns.Add(SCQ_KEY, typeof(string));
            tmpTable.Columns.Add(SCQ_CUST_KEY, typeof(string));
            tmpTable.Columns.Add(SCQ_CCM_KEY, typeof(string));
            tmpTable.Columns.Add(SCQ_QUEST_TITLE, typeof(string));
            // Status and level codes are stored as short, which is why their properties cast to
            // short and not to int.
            tmpTable.Columns.Add(SCQ_QUEST_STATUS_CD, typeof(short));
            // Date columns are typed DateTime and allow nulls by default, which is where the
            // DBNull cells read by the date properties can come from.
            tmpTable.Columns.Add(SCQ_QUEST_DT, typeof(DateTime));
            tmpTable.Columns.Add(SCQ_QUEST_CONTENT, typeof(string));
            tmpTable.Columns.Add(SCQ_QUEST_LEVEL_CD, typeof(short));
            tmpTable.Columns.Add(SCQ_LAST_DEAL_DT, typeof(DateTime));
            tmpTable.Columns.Add(SCQ_RESULT_DT, typeof(DateTime));
            tmpTable.Columns.Add(SCQ_RESULT_CONTENT, typeof(string));
            tmpTable.Columns.Add(SCQ_ATTACHED_FILE_NAME, typeof(string));
            tmpTable.Columns.Add(SCQ_ATTACHED_FILE_URL, typeof(string));
            // The reminder flag is the only bool column.
            tmpTable.Columns.Add(SCQ_REMIND_FG, typeof(bool));
            tmpTable.Columns.Add(SCQ_CREATE_BY, typeof(string));
            tmpTable.Columns.Add(SCQ_CREATE_DT, typeof(DateTime));
            tmpTable.Columns.Add(SCQ_LST_MAINT_BY, typeof(string));
            tmpTable.Columns.Add(SCQ_LST_MAINT_DT, typeof(DateTime));
            tmpTable.Columns.Add(SCQ_REMARK, typeof(string));
            tmpTable.Columns.Add(SCQ_DEFAULT, typeof(string));
            // Adding the table last means it is only visible through Tables once all of its
            // columns exist.
            Tables.Add(tmpTable);
        }
        #endregion
    }
}
