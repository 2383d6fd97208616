/*
 * Goal-and-plan logic that passes calls to TargetAndPlanDA. GetList reads the filter, employee and
 * page from the model, adds the configured page size, and writes the total row count back into the
 * same model.
 */
using System.Configuration;
using System.Data;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SalesBehavior;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    /// <summary>
    /// 业务逻辑类 TargetAndPlanBL (任务计划 SALES_GOALS)
    /// </summary>
    public class TargetAndPlanBL
    {
        private readonly TargetAndPlanDA dal = new TargetAndPlanDA();

        /// <summary>
        /// 任务计划列表第 model.PageIndex 页 (条件 model.CondStr，只列 model.SGO_EMP_NO 建立的或他的任务)，总笔数带回 model.RecordCount
        /// </summary>
        public DataTable GetList(ref TargetAndPlanData model, string strSort)
        {
            int recordCount;
            // The total arrives through the out parameter and is copied to model.RecordCount so
            // the caller's pager sees it.
            DataTable dt = dal.GetList(model.CondStr, strSort, model.SGO_EMP_NO, model.PageIndex, ListPageSize, out recordCount);
            model.RecordCount = recordCount;
            return dt;
        }

        /// <summary>
        /// 按编号取任务计划 (连同任务人姓名、完成与未完成的次数)，没有时返回null
        /// </summary>
        public TargetAndPlanData GetModel(int key)
        {
            return dal.GetModel(key);
        }

        public int Add(TargetAndPlanData model)
        {
            return dal.Add(model);
        }

        public void Update(TargetAndPlanData model)
        {
            dal.Update(model);
        }

        public void Delete(TargetAndPlanData model)
        {
            // Only SGO_KEY is used; the rest of the model is ignored.
            dal.Delete(model.SGO_KEY);
        }

        /// <summary>
        /// 列表每页行数 (SYS_INFO 10，未设时取 appSettings 的 DefaultPageSize)，与画面的分页一致
        /// </summary>
        private static int ListPageSize
        {
            get
            {
                // Uses the SYS_INFO page size, or DefaultPageSize when that gives 0, so the page
                // size can change between calls without a restart.
                SysInfo info = new SysInfoBL().Select((int)ConstantEnum.SysInfoEnum.PageSize);
                int size = info == null ? 0 : Method.FixToInt(info.Sys_Value);
                return size == 0 ? Method.FixToInt(ConfigurationManager.AppSettings["DefaultPageSize"]) : size;
            }
        }
    }
}
