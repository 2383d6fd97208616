using System.Collections.Generic;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 MULTI_SELECT (一条记录所选的多个人员/对象)
    /// </summary>
    public class MuiltSelectDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 记录 (relationClass, relationKey) 所选的 selectType 类对象
        /// </summary>
        public List<MultiSelect> GetSelectModels(string relationClass, string relationKey, int selectType)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT MS_SELECT_KEY, MS_SELECT_NM FROM MULTI_SELECT WHERE MS_RALATION_CLASS = @CLS AND MS_RALATION_KEY = @KEY AND ISNULL(MS_SELECT_TYPE, 0) = @TYPE",
                ref dt, SqlHelperExtensions.Param("@CLS", relationClass), SqlHelperExtensions.Param("@KEY", relationKey ?? ""), SqlHelperExtensions.Param("@TYPE", selectType));
            List<MultiSelect> list = new List<MultiSelect>();
            foreach (DataRow row in dt.Rows)
            {
                MultiSelect ms = new MultiSelect();
                ms.MS_SELECT_KEY = row["MS_SELECT_KEY"].ToString();
                ms.MS_SELECT_NM = row["MS_SELECT_NM"].ToString();
                list.Add(ms);
            }
            return list;
        }
    }
}
