/*
 * Keeps, for one record named by a relation class and key, the list of selected objects in
 * MULTI_SELECT, each row tagged with a select type. GetModels reads one type's list, and Save
 * replaces the list by calling Delete and then inserting one row per item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类：多选的人员/对象 (MULTI_SELECT)
    /// </summary>
    public class MultiSelectDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 某记录某类 (MS_SELECT_TYPE，空作 0) 的选中对象
        /// </summary>
        public List<MultiSelect> GetModels(string relationClass, string relationKey, int selectType)
        {
            DataTable dt;
            // ISNULL maps rows stored with a NULL type to 0, so selectType 0 also returns them.
            database.LoadData(CommandType.Text, @"SELECT MS_SELECT_KEY, MS_SELECT_NM FROM MULTI_SELECT
 WHERE MS_RALATION_CLASS = @CLS AND MS_RALATION_KEY = @KEY AND ISNULL(MS_SELECT_TYPE, 0) = @TYPE",
                out dt, Param("@CLS", relationClass), Param("@KEY", relationKey), Param("@TYPE", selectType));
            List<MultiSelect> list = new List<MultiSelect>();
            foreach (DataRow row in dt.Rows)
            {
                MultiSelect ms = new MultiSelect();
                // ToString on a DBNull cell gives an empty string, so the key and name are never
                // null.
                ms.MS_SELECT_KEY = row["MS_SELECT_KEY"].ToString();
                ms.MS_SELECT_NM = row["MS_SELECT_NM"].ToString();
                list.Add(ms);
            }
            return list;
        }

        /// <summary>
        /// 以 list 替换某记录某类的选中对象
        /// </summary>
        public void Save(string relationClass, string relationKey, int selectType, List<MultiSelect> list)
        {
            // Delete does not filter by type, so saving one selectType also removes this record's
            // rows of every other type. Each insert is its own statement, so an error partway
            // leaves the rows inserted before it in place.
            Delete(relationClass, relationKey);
            foreach (MultiSelect ms in list)
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO MULTI_SELECT (MS_RALATION_CLASS, MS_RALATION_KEY, MS_SELECT_KEY, MS_SELECT_NM, MS_SELECT_TYPE)
 VALUES (@CLS, @KEY, @SEL, @NM, @TYPE)",
                    Param("@CLS", relationClass), Param("@KEY", relationKey), Param("@SEL", ms.MS_SELECT_KEY), Param("@NM", ms.MS_SELECT_NM), Param("@TYPE", selectType));
            }
        }

        /// <summary>
        /// Removes every select type for the record, not just one.
        /// </summary>
        public void Delete(string relationClass, string relationKey)
        {
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM MULTI_SELECT WHERE MS_RALATION_CLASS = @CLS AND MS_RALATION_KEY = @KEY",
                Param("@CLS", relationClass), Param("@KEY", relationKey));
        }
    }
}
