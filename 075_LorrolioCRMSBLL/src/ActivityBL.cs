using System.Configuration;
using System.Data;
using System.Text;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL
{
    /// <summary>
    /// 业务逻辑类 ActivityBL (活动 ACTIVITY)
    /// </summary>
    public class ActivityBL
    {
        private readonly ActivityDA dal = new ActivityDA();

        /// <summary>
        /// 按编号取活动，没有时返回null
        /// </summary>
        public Activity GetModel(string key)
        {
            return dal.GetModel(key);
        }

        public bool Update(Activity model)
        {
            return dal.Update(model);
        }

        public bool Add(Activity model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (活动模块的可查询列：7131 主题、7132 客户名称)
        /// </summary>
        public void GetCondition(UserQuery userQuery, int moduleId)
        {
            StringBuilder where = new StringBuilder();
            if (userQuery.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in userQuery.ListUserQueryDetail)
                {
                    if (string.IsNullOrEmpty(detail.UQD_ColumnValue))
                    {
                        continue;
                    }
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    switch (detail.UQD_ColumnID)
                    {
                        case 7131:
                            where.Append(" AND A.ACT_SUBJECT LIKE N'%" + value + "%'");
                            break;
                        case 7132:
                            where.Append(" AND C.CUS_NM_LINE LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 活动列表第 pageIndex 页 (条件以 " and " 起首)，总笔数填入 recordCount
        /// </summary>
        public DataTable GetList(int pageIndex, string strSort, string empNo, string strWhere, ref int recordCount)
        {
            SysInfo info = new SysInfoBL().Select(10);
            int size = info == null ? 0 : Method.FixToInt(info.Sys_Value);
            return dal.GetList(pageIndex, size == 0 ? Method.FixToInt(ConfigurationManager.AppSettings["DefaultPageSize"]) : size, strSort, empNo, strWhere, out recordCount);
        }

        /// <summary>
        /// 删除活动 (及其成员与提醒)
        /// </summary>
        public bool Delete(string key)
        {
            return dal.Delete(key);
        }

        /// <summary>
        /// 最新的三个活动 (条件以 " and " 起首)：编号、主题、计划开始、建立时间、客户
        /// </summary>
        public DataTable GetTopList(string strWhere)
        {
            return dal.GetTopList(strWhere);
        }
    }
}
