using System.Collections.Generic;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 MuiltSelectBL (MULTI_SELECT：一条记录所选的多个人员/对象)
    /// </summary>
    public class MuiltSelectBL
    {
        private readonly MuiltSelectDA dal = new MuiltSelectDA();

        /// <summary>
        /// 所选对象的名称，以 ";" 相隔 (与选人对话框回填的写法相同)
        /// </summary>
        public string GetSelectString(string relationClass, string relationKey, int selectType)
        {
            List<string> names = new List<string>();
            foreach (MultiSelect ms in dal.GetSelectModels(relationClass, relationKey, selectType))
            {
                names.Add(ms.MS_SELECT_NM);
            }
            return string.Join(";", names.ToArray());
        }

        public List<MultiSelect> GetSelectModels(string relationClass, string relationKey, int selectType)
        {
            return dal.GetSelectModels(relationClass, relationKey, selectType);
        }
    }
}
