/*
 * Business layer for expense sheets over SalesCostDA. GetModel maps the first row of the cost
 * query onto a CostModel by column name, and most other members pass straight through. Document
 * status and audit status share one data-layer update, chosen by a boolean flag. GetCondition
 * builds the " AND ..." filter that callers hand to GetList as its condition.
 */
using System.Configuration;
using System.Data;
using System.Text;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SalesBehavior;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    /// <summary>
    /// 业务逻辑类 CostBL (费用清单 SALES_COSTS)
    /// </summary>
    public class CostBL
    {
        private readonly SalesCostDA dal = new SalesCostDA();

        /// <summary>
        /// 按费用编号取费用单，没有时返回null
        /// </summary>
        public CostModel GetModel(string key)
        {
            DataTable dt = dal.GetCost(key);
            // A null or empty result yields null. If several rows come back, only the first is
            // mapped.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            CostModel model = new CostModel();
            // Some columns are read through SalesCostData name constants and others by literal
            // names. Every name must exist in the data layer's result, because DataRow's string
            // indexer throws ArgumentException for an unknown column.
            model.SCS_KEY = Method.FixToString(row[SalesCostData.SCS_KEY]);
            model.SCS_EMP_NO = Method.FixToString(row[SalesCostData.SCS_EMP_NO]);
            model.SCS_CREATE_DT = Method.FixToDateTime(row[SalesCostData.SCS_CREATE_DT]);
            model.SCS_STATUS = Method.FixToInt(row[SalesCostData.SCS_STATUS]);
            // The audit status column maps onto AuditStatus, not onto an SCS_-prefixed property.
            model.AuditStatus = Method.FixToInt(row["SCS_AUDIT_STATUS"]);
            model.SCS_CREATE_BY = Method.FixToString(row["SCS_CREATE_BY"]);
            model.SCS_LST_MAINT_BY = Method.FixToString(row["SCS_LST_MAINT_BY"]);
            model.SCS_LST_MAINT_DT = Method.FixToDateTime(row["SCS_LST_MAINT_DT"]);
            model.SCS_REMARK = Method.FixToString(row["SCS_REMARK"]);
            // FixToDec converts the stored total; the amount is taken as stored and not recomputed
            // from the detail lines.
            model.SCS_TOTAL_AMT = Method.FixToDec(row["SCS_TOTAL_AMT"]);
            return model;
        }

        /// <summary>
        /// 费用单的明细 (费用编号为空时为空表，供新增时填写)
        /// </summary>
        public DataTable GetCostDetail(string key)
        {
            return dal.GetCostDetail(key);
        }

        public void Add(CostModel model)
        {
            dal.AddCost(model);
        }

        public void Update(CostModel model)
        {
            dal.UpdateCost(model);
        }

        /// <summary>
        /// 删除费用单
        /// </summary>
        public void Delete(string key)
        {
            dal.DeleteCost(key);
        }

        /// <summary>
        /// 删除费用单的一笔明细
        /// </summary>
        public void Delete(string key, int itemId)
        {
            // This removes one line, identified by itemId, within the sheet given by key, and
            // leaves the sheet header in place.
            dal.DeleteCostItem(key, itemId);
        }

        public bool UpdateCostStatus(string key, int status)
        {
            // The boolean picks the column: false updates the document status here, while
            // UpdateCostAuditStatus passes true to update the audit status. Both pass the status
            // number through unchanged.
            return dal.UpdateCostColumn(key, false, status);
        }

        public bool UpdateCostAuditStatus(string key, int status)
        {
            return dal.UpdateCostColumn(key, true, status);
        }

        /// <summary>
        /// 各费用单的审批状态与其最近审批单的状态
        /// </summary>
        public DataTable GetFees()
        {
            return dal.GetFees();
        }

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (费用模块的可查询列：7111 客户名称、7112 费用说明、7113 业务员)
        /// </summary>
        public void GetCondition(UserQuery userQuery, int moduleId)
        {
            // The result is empty when no values are filled in, and otherwise a run of " AND ...
            // LIKE" clauses, one per filled value.
            StringBuilder where = new StringBuilder();
            if (userQuery.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in userQuery.ListUserQueryDetail)
                {
                    if (string.IsNullOrEmpty(detail.UQD_ColumnValue))
                    {
                        continue;
                    }
                    // Doubling single quotes keeps each value inside its N'...' literal.
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    // IDs other than the three listed are ignored.
                    switch (detail.UQD_ColumnID)
                    {
                        case 7111:
                            where.Append(" AND c.CUS_NM_LINE LIKE N'%" + value + "%'");
                            break;
                        case 7112:
                            where.Append(" AND i.SCI_REMARK LIKE N'%" + value + "%'");
                            break;
                        case 7113:
                            where.Append(" AND e.EMP_NAME LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            // Any earlier UQ_WhereString is replaced, not extended.
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 费用明细列表第 pageIndex 页 (condition 已含资料权限)
        /// </summary>
        public DataTable GetList(string condition, string sortField, string sortDirection, int pageSize, int pageIndex, string empNo, out int totalRecords)
        {
            // The sort field and direction travel separately, and the total row count comes back
            // from the data layer through totalRecords.
            return dal.GetCostList(condition, sortField, sortDirection, pageSize, pageIndex, out totalRecords);
        }
    }
}
