using System;
using System.Configuration;
using System.Data;
using System.Text;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.MarketAnalysis.Promotion;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.MarketAnalysis
{
    /// <summary>
    /// 业务逻辑类 PromotionBL (产品推广 PROMOTION，客制查询模块 ConstUtil.MODULE_ID.MARKETANALYSIS_PROMOTION)
    /// </summary>
    public class PromotionBL
    {
        private readonly PromotionDA dal = new PromotionDA();

        /// <summary>
        /// 按编号取推广，没有时返回 null
        /// </summary>
        public Entities.MarketAnalysis.Promotion GetPromotionByID(int promotionID)
        {
            DataTable dt = dal.GetPromoMasterData(promotionID);
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            Entities.MarketAnalysis.Promotion model = new Entities.MarketAnalysis.Promotion();
            model.PRO_PROM_ID = Convert.ToInt32(row["PRO_PROM_ID"]);
            model.PRO_PROM_NM = row["PRO_PROM_NM"].ToString();
            model.PRO_START_DT = row["PRO_START_DT"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(row["PRO_START_DT"]);
            model.PRO_END_DT = row["PRO_END_DT"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(row["PRO_END_DT"]);
            model.PRO_STAT_CD = Convert.ToInt32(row["PRO_STAT_CD"]);
            model.PRO_PROMOTION_DESC = row["PRO_PROMOTION_DESC"].ToString();
            model.PRO_TEST_FG = row["PRO_TEST_FG"] != DBNull.Value && Convert.ToBoolean(row["PRO_TEST_FG"]);
            model.PRO_EXEC_DT = row["PRO_EXEC_DT"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(row["PRO_EXEC_DT"]);
            model.PRO_EXEC_END_DT = row["PRO_EXEC_END_DT"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(row["PRO_EXEC_END_DT"]);
            return model;
        }

        /// <summary>
        /// 删除新建状态的推广及其产品、客户群
        /// </summary>
        public bool Delete(int promotionID)
        {
            return dal.DeletePromotion(promotionID.ToString());
        }

        /// <summary>
        /// 到期的执行中推广置为已完成
        /// </summary>
        public void AutoEnd()
        {
            dal.AutoFinishPromotion();
        }

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (推广模块的可查询列：4002001 推广名称)
        /// </summary>
        public void GetCondition(ref UserQuery userQuery, int moduleId)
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
                        case 4002001:
                            where.Append(" AND PRO_PROM_NM LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 推广列表第 pageIndex 页 (where 为整个 WHERE 子句)
        /// </summary>
        public DataTable Search(int pageIndex, string where, string order, ref int recordCount)
        {
            return dal.Search(pageIndex, ListPageSize, where, order, out recordCount);
        }

        /// <summary>
        /// 列表每页行数 (SYS_INFO 10，未设时取 appSettings 的 DefaultPageSize)，与画面的分页一致
        /// </summary>
        private static int ListPageSize
        {
            get
            {
                SysInfo info = new SysInfoBL().Select(10);
                int size = info == null ? 0 : Method.FixToInt(info.Sys_Value);
                return size == 0 ? Method.FixToInt(ConfigurationManager.AppSettings["DefaultPageSize"]) : size;
            }
        }
    
        /// <summary>
        /// 客户当前的交叉销售提示
        /// </summary>
        public DataTable GetXsellByCustKey(string custKey)
        {
            return dal.GetXsellByCustKey(custKey);
        }

        /// <summary>
        /// 交叉销售提示 xsellID 是否还可处理：1 仍开放，0 已不在，2 已关闭
        /// </summary>
        public int StatusChanged(int xsellID)
        {
            object flag = dal.GetXsellFlag(xsellID);
            if (flag == null)
            {
                return 0;
            }
            return Method.FixToInt(flag) == 0 ? 1 : 2;
        }

        /// <summary>
        /// 交叉销售提示 xsellID 的处理结果 (状态、拒绝原因、备注)
        /// </summary>
        public bool UpdateXsell(int xsellID, int status, int? rejectReason, int version, string remarks, string empNo)
        {
            return dal.UpdateXsell(xsellID.ToString(), status.ToString(), rejectReason == null ? "" : rejectReason.ToString(), "", remarks);
        }
}
}
