/*
 * Holds customer comment records as a DataSet with one CCM_COMMENTS table of eight columns. The
 * parameterless constructor builds that table, and NewRow creates a row and attaches it at once.
 * Each typed property reads or writes one column of the row picked by Index, a cursor they all
 * share, so callers set Index before touching fields. String setters reject over-long text before
 * storing.
 */
namespace Lorrolio.CRMS.Entities.CustomerData
{
    #region Using Directives

    using System;
    using System.Data;
    using System.Runtime.Serialization;

    #endregion Using Directives

    [Serializable]
    public class CcmCommentData : DataSet
    {
        public const string CCO_CCM_KEY = "CCO_CCM_KEY";

        public const string CCO_CMNT_DATE = "CCO_CMNT_DATE";

        public const string CCO_CMNT_LINE = "CCO_CMNT_LINE";

        public const string CCO_EFF_FRM_DT = "CCO_EFF_FRM_DT";

        public const string CCO_EFF_TO_DT = "CCO_EFF_TO_DT";

        public const string CCO_EMP_ID = "CCO_EMP_ID";

        public const string CCO_KEY = "CCO_KEY";

        public const string CCO_LST_MAINT_DT = "CCO_LST_MAINT_DT";

        public const string CCM_COMMENTS_TABLE = "CCM_COMMENTS";

        /// <summary>
        /// Row cursor for every typed property; it starts at 0 and is never checked against the row
        /// count.
        /// </summary>
        private int _index = 0;

        public CcmCommentData()
        {
            // The table must exist before any property or NewRow call, since each looks it up by
            // CCM_COMMENTS_TABLE.
            BuildDataTables();
        }

        /// <summary>
        /// Used when deserializing: the base constructor restores the tables from the serialized
        /// data, so BuildDataTables is not called here.
        /// </summary>
        public CcmCommentData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public int CcoCcmKey
        {
            get
            {
                // Casts the raw cell; a cell never assigned on a new row holds DBNull, so reading
                // it before setting throws InvalidCastException, as in every getter here.
                return (int)Tables[CCM_COMMENTS_TABLE].Rows[Index][CCO_CCM_KEY];
            }
            set
            {
                Tables[CCM_COMMENTS_TABLE].Rows[Index][CCO_CCM_KEY] = value;
            }
        }

        public DateTime CcoCmntDate
        {
            get
            {
                return (DateTime)Tables[CCM_COMMENTS_TABLE].Rows[Index][CCO_CMNT_DATE];
            }
            set
            {
                Tables[CCM_COMMENTS_TABLE].Rows[Index][CCO_CMNT_DATE] = value;
            }
        }

        public string CcoCmntLine
        {
            get
            {
                return (string)Tables[CCM_COMMENTS_TABLE].Rows[Index][CCO_CMNT_LINE];
            }
            set
            {
                // Comment text is capped at 255 characters; null skips the check.
                if (value != null && value.Length > 255)
                    throw new ArgumentOutOfRangeException("Invalid value for CcoCmntLine", value, value.ToString());

                Tables[CCM_COMMENTS_TABLE].Rows[Index][CCO_CMNT_LINE] = value;
            }
        }

        public DateTime CcoEffFrmDt
        {
            get
            {
                return (DateTime)Tables[CCM_COMMENTS_TABLE].Rows[Index][CCO_EFF_FRM_DT];
            }
            set
            {
                Tables[CCM_COMMENTS_TABLE].Rows[Index][CCO_EFF_FRM_DT] = value;
            }
        }

        public DateTime CcoEffToDt
        {
            get
            {
                return (DateTime)Tables[CCM_COMMENTS_TABLE].Rows[Index][CCO_EFF_TO_DT];
            }
            set
            {
                Tables[CCM_COMMENTS_TABLE].Rows[Index][CCO_EFF_TO_DT] = value;
            }
        }

        public string CcoEmpId
        {
            get
            {
                return (string)Tables[CCM_COMMENTS_TABLE].Rows[Index][CCO_EMP_ID];
            }
            set
            {
                // Employee id is capped at 8 characters, so a 9-character value throws before the
                // row changes.
                if (value != null && value.Length > 8)
                    throw new ArgumentOutOfRangeException("Invalid value for CcoEmpId", value, value.ToString());

                Tables[CCM_COMMENTS_TABLE].Rows[Index][CCO_EMP_ID] = value;
            }
        }

        public int CcoKey
        {
            get
            {
                return (int)Tables[CCM_COMMENTS_TABLE].Rows[Index][CCO_KEY];
            }
            set
            {
                Tables[CCM_COMMENTS_TABLE].Rows[Index][CCO_KEY] = value;
            }
        }

        public DateTime CcoLstMaintDt
        {
            get
            {
                return (DateTime)Tables[CCM_COMMENTS_TABLE].Rows[Index][CCO_LST_MAINT_DT];
            }
            set
            {
                Tables[CCM_COMMENTS_TABLE].Rows[Index][CCO_LST_MAINT_DT] = value;
            }
        }

        /// <summary>
        /// Changing Index moves every typed property to another row; a value at or past Rows.Count
        /// makes them throw when used.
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

        private void BuildDataTables()
        {
            DataTable newDataTable = new DataTable(CCM_COMMENTS_TABLE);

            newDataTable.Columns.Add(CCO_KEY, typeof(int));
            newDataTable.Columns.Add(CCO_CCM_KEY, typeof(int));
            newDataTable.Columns.Add(CCO_CMNT_LINE, typeof(string));
            newDataTable.Columns.Add(CCO_CMNT_DATE, typeof(DateTime));
            newDataTable.Columns.Add(CCO_EMP_ID, typeof(string));
            newDataTable.Columns.Add(CCO_EFF_FRM_DT, typeof(DateTime));
            newDataTable.Columns.Add(CCO_EFF_TO_DT, typeof(DateTime));
            newDataTable.Columns.Add(CCO_LST_MAINT_DT, typeof(DateTime));

            Tables.Add(newDataTable);
        }

        /// <summary>
        /// Unlike DataTable.NewRow, the row is added to the table before it is returned, but Index
        /// stays put: after two calls on an empty set the new row is at index 1, and Index must be
        /// set to 1 to edit it through the properties.
        /// </summary>
        public DataRow NewRow()
        {
            DataRow row = Tables[CCM_COMMENTS_TABLE].NewRow();
            Tables[CCM_COMMENTS_TABLE].Rows.Add(row);
            return row;
        }
    }
}
