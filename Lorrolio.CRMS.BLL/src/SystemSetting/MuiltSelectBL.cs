/*
 * Reads the objects selected for a relation class, key and select type, either as MultiSelect
 * models or as their MS_SELECT_NM names joined with ";".
 */
using System.Collections.Generic;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 MuiltSelectBL (多选的人员/对象, MULTI_SELECT)
    /// </summary>
    public class MuiltSelectBL
    {
        private readonly MultiSelectDA dal = new MultiSelectDA();

        /// <summary>
        /// 选中对象的名称，以 ";" 相连
        /// </summary>
        public string GetSelectString(string relationClass, string relationKey, int selectType)
        {
            List<string> names = new List<string>();
            foreach (MultiSelect ms in dal.GetModels(relationClass, relationKey, selectType))
            {
                names.Add(ms.MS_SELECT_NM);
            }
            // Names A and B give "A;B", one name gives just that name, and no selections give an
            // empty string.
            return string.Join(";", names.ToArray());
        }

        public List<MultiSelect> GetSelectModels(string relationClass, string relationKey, int selectType)
        {
            return dal.GetModels(relationClass, relationKey, selectType);
        }
    }
}
