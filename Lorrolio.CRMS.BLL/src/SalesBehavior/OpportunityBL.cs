/*
 * Business layer for sales opportunities over OpportunityDA. Most members pass straight through.
 * AutoCreateREFERRL fills a new OpportunityData from its arguments and inserts it. GetOppBySales
 * scans a salesperson's opportunities for the first in-progress one and reloads it in full.
 * GetList folds two permission flags into one restriction flag for the data layer. GetCondition is
 * static here but builds the same kind of " AND ..." fragment as the other modules, and the list
 * page size is read from system settings on every GetList call.
 */
using System.Configuration;
using System.Data;
using System.Text;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SalesBehavior;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    /// <summary>
    /// 业务逻辑类 OpportunityBL (销售机会)
    /// </summary>
    public class OpportunityBL
    {
        private readonly OpportunityDA dal = new OpportunityDA();

        /// <summary>
        /// 按编号取销售机会，没有时返回null
        /// </summary>
        public OpportunityData GetModel(string key)
        {
            return dal.GetModel(key);
        }

        /// <summary>
        /// 销售机会编号是否存在 (condition 非空时为客户编号)
        /// </summary>
        public bool SalesExistsOpp(string key, string condition)
        {
            return dal.SalesExistsOpp(key, condition);
        }

        public void Add(OpportunityData model)
        {
            dal.Add(model);
        }

        public void Update(OpportunityData model)
        {
            dal.Update(model);
        }

        public void Delete(OpportunityData model)
        {
            // Only the model's SRF_KEY is used for the delete.
            dal.Delete(model.SRF_KEY);
        }

        /// <summary>
        /// 由该机会成立的订单号，没有时为空
        /// </summary>
        public string GetOrderKeyByRefKey(string refKey)
        {
            return dal.GetOrderKeyByRefKey(refKey);
        }

        /// <summary>
        /// 客户由该业务员负责的机会 (SRF_KEY、SRF_SUBJECT、SRF_STATUS)
        /// </summary>
        public DataTable GetOpperBySales(string custKey, string empNo)
        {
            return dal.GetOpperBySales(custKey, empNo);
        }

        /// <summary>
        /// 为接触记录自动建立的机会 (进行中，商机阶段)：key 为其编号，subject 为主题 (createdSubject 带回所存的主题)，byType 为其来源
        /// </summary>
        public void AutoCreateREFERRL(string custKey, string key, string subject, int byType, ref string createdSubject, string createBy, string empNo)
        {
            // Only the fields set below are filled; everything else keeps OpportunityData's
            // defaults or whatever dal.Add assigns.
            OpportunityData model = new OpportunityData();
            model.SRF_KEY = key;
            model.SRF_SUBJECT = subject;
            model.SRF_CUST_KEY = custKey;
            model.SRF_EMP_NO = empNo;
            model.SRF_BY_TYPE = byType;
            // The source key is stored as an empty string rather than null.
            model.SRF_BY_KEY = "";
            model.SRF_CREATE_BY = createBy;
            // DateTime.Now is read twice, in local time, so the creation and last-maintained times
            // can differ by a few ticks.
            model.SRF_CREATE_DT = System.DateTime.Now;
            model.SRF_LST_MAINT_BY = createBy;
            model.SRF_LST_MAINT_DT = System.DateTime.Now;
            dal.Add(model);
            // createdSubject is read after the insert, so it reflects any change dal.Add makes to
            // model.SRF_SUBJECT; otherwise it equals subject.
            createdSubject = model.SRF_SUBJECT;
        }

        /// <summary>
        /// 接触之后，进行中的机会从商机阶段转到跟踪阶段
        /// </summary>
        public void ChangeStatus(string key)
        {
            dal.ChangeStatus(key);
        }

        /// <summary>
        /// 客户进行中的机会 (SRF_KEY、SRF_SUBJECT)；strTop 如 " top 10 "
        /// </summary>
        public DataTable GetCustAllOpportunity(string custKey, string strTop)
        {
            return dal.GetCustAllOpportunity(custKey, strTop);
        }

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (机会模块的可查询列：7101 主题、7102 客户名称、7103 业务员)
        /// </summary>
        public static void GetCondition(UserQuery userQuery, int moduleId)
        {
            // Every searchable column is read from the alias c. Empty values are skipped, and no
            // filled values leaves an empty string.
            StringBuilder where = new StringBuilder();
            if (userQuery.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in userQuery.ListUserQueryDetail)
                {
                    if (string.IsNullOrEmpty(detail.UQD_ColumnValue))
                    {
                        continue;
                    }
                    // Doubling single quotes keeps the value inside the N'...' literal.
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    switch (detail.UQD_ColumnID)
                    {
                        case 7101:
                            where.Append(" AND c.SRF_SUBJECT LIKE N'%" + value + "%'");
                            break;
                        case 7102:
                            where.Append(" AND c.CUS_NM_LINE LIKE N'%" + value + "%'");
                            break;
                        case 7103:
                            where.Append(" AND c.EMP_NAME LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            // This overwrites the previous condition rather than appending to it.
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 机会列表第 pageIndex 页；不能看全部客户 (viewAll) 又不是列客户的全部机会 (showCustAll) 时只列 empNo 负责的客户的机会
        /// </summary>
        public DataTable GetList(string strWhere, string sortStr, string empNo, bool showCustAll, bool viewAll, int pageIndex, out int recordCount)
        {
            // The restriction flag is true only when both permissions are false. Example: viewAll
            // false and showCustAll true gives false, so no restriction applies. Both false gives
            // true, limiting the list to empNo's customers.
            return dal.GetList(strWhere, sortStr, empNo, !viewAll && !showCustAll, pageIndex, ListPageSize, out recordCount);
        }

        /// <summary>
        /// 列表每页行数 (SYS_INFO 10，未设时取 appSettings 的 DefaultPageSize)，与画面的分页一致
        /// </summary>
        private static int ListPageSize
        {
            get
            {
                SysInfo info = new SysInfoBL().Select((int)ConstantEnum.SysInfoEnum.PageSize);
                int size = info == null ? 0 : Method.FixToInt(info.Sys_Value);
                // A missing setting, or one that converts to 0, falls back to DefaultPageSize. The
                // value is looked up again on every access.
                return size == 0 ? Method.FixToInt(ConfigurationManager.AppSettings["DefaultPageSize"]) : size;
            }
        }

        /// <summary>
        /// 把机会设为 status (2 流失)，remark 为其原因
        /// </summary>
        public bool ChangeLostStatus(string key, int status, string remark)
        {
            return dal.ChangeLostStatus(key, status, remark);
        }

        /// <summary>
        /// 客户与业务员的进行中 (SRF_STATUS 0) 的机会，没有时返回null
        /// </summary>
        public OpportunityData GetOppBySales(string custKey, string empNo)
        {
            // Rows are checked in the order the data layer returns them, and the first one whose
            // status text is "0" wins. Its key then drives a second query through GetModel. A null
            // status converts to an empty string and never matches.
            foreach (DataRow row in GetOpperBySales(custKey, empNo).Rows)
            {
                if (row["SRF_STATUS"].ToString() == "0")
                {
                    return GetModel(row["SRF_KEY"].ToString());
                }
            }
            // This is reached when no row is in progress; a null can also come from GetModel if
            // the matched key no longer loads.
            return null;
        }
    }
}
