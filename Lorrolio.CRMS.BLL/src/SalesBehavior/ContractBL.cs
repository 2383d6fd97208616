/*
 * Business layer for sales contracts over ContractDAL. Add and Update both write the contract
 * header first and then call SaveItems. SaveItems replays each payment item and attachment
 * according to its status code, and attachments go through AttachmentBl keyed by the contract
 * number. Del removes the contract and then its attachment records by number and type.
 * GetCondition builds the " AND ..." filter used by GetList, which reads its page size from system
 * settings on every call. LessThanRemind reads one position of a comma-separated system setting.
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
    /// 业务逻辑类 ContractBL (销售合同)
    /// </summary>
    public class ContractBL
    {
        private readonly ContractDAL dal = new ContractDAL();

        /// <summary>
        /// 按合同号取合同，没有时返回null
        /// </summary>
        public Contract GetModel(string contractNo)
        {
            return dal.GetModel(contractNo);
        }

        /// <summary>
        /// 订单是否已有合同；condition 为另加的条件 (以 " and " 起首，如排除合同本身)
        /// </summary>
        public bool HasContract(string orderNo, string condition)
        {
            return dal.HasContract(orderNo, condition);
        }

        /// <summary>
        /// 合同列表第 pageIndex 页 (条件以 " and " 起首：合同 a、客户 cst、签约人 c、商机 d)，总笔数填入 recordCount
        /// </summary>
        public DataTable GetList(int pageIndex, string strWhere, string sortStr, ref int recordCount, string empNo)
        {
            // The page size is not a parameter here; ListPageSize reads it on each call, so this
            // list pages the same way as the screen.
            return dal.GetList(pageIndex, ListPageSize, strWhere, sortStr, empNo, out recordCount);
        }

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (合同模块的可查询列：6111 合同号、6112 主题、6113 客户名称)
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
                        case 6111:
                            where.Append(" AND a.SC_NO LIKE N'%" + value + "%'");
                            break;
                        case 6112:
                            where.Append(" AND a.SC_CONT_NAME LIKE N'%" + value + "%'");
                            break;
                        case 6113:
                            where.Append(" AND cst.CUS_NM_LINE LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 合同所属订单的商机编号
        /// </summary>
        public string GetSrfKeyByContractNo(string contractNo)
        {
            return dal.GetSrfKeyByContractNo(contractNo);
        }

        /// <summary>
        /// 新增合同连同其付款条项 (LOAD_STATUS 2 的不写) 与附件 (AT_STATUS 2 的不写)
        /// </summary>
        public bool Add(Contract model)
        {
            // The header is written before SaveItems, which keys new payment items and attachments
            // by model.SC_NO. The method returns true whatever dal.Add reports, and any exception
            // from the data layer propagates.
            dal.Add(model);
            SaveItems(model);
            return true;
        }

        /// <summary>
        /// 修改合同；付款条项按 LOAD_STATUS (0 已保存则改，1 新增，2 删除)，附件按 AT_STATUS (1 新增，2 删除) 写入
        /// </summary>
        public bool Update(Contract model)
        {
            dal.Update(model);
            // Update applies the same item replay as Add, so one status code decides insert,
            // delete or update for each child row.
            SaveItems(model);
            return true;
        }

        /// <summary>
        /// A null PayItems or SC_ATTACHMENTS collection is skipped entirely. Payment items marked
        /// CREATE are inserted under the contract number, items marked DELETE are removed by
        /// SCP_KEY, and every other status is updated.
        /// </summary>
        private void SaveItems(Contract model)
        {
            if (model.PayItems != null)
            {
                foreach (ContractPayItems item in model.PayItems)
                {
                    if (item.LOAD_STATUS == (int)ConstantEnum.DalActionCode.CREATE)
                    {
                        dal.AddPayItem(model.SC_NO, item);
                    }
                    else if (item.LOAD_STATUS == (int)ConstantEnum.DalActionCode.DELETE)
                    {
                        dal.DeletePayItem(item.SCP_KEY);
                    }
                    else
                    {
                        // Any status other than create or delete falls through to here, including
                        // unchanged items, so every such payment item is rewritten on each save.
                        dal.UpdatePayItem(item);
                    }
                }
            }
            if (model.SC_ATTACHMENTS != null)
            {
                // A single AttachmentBl serves the whole loop.
                AttachmentBl attachments = new AttachmentBl();
                foreach (ATTACHMENT at in model.SC_ATTACHMENTS)
                {
                    if (at.AT_STATUS == (int)ConstantEnum.DalActionCode.CREATE)
                    {
                        // A new attachment is linked to the contract number and reset to NORMAL
                        // before it is stored, so the saved row does not keep the create marker.
                        // Attachments with other statuses are left untouched.
                        at.AT_RELATION_KEY = model.SC_NO;
                        at.AT_STATUS = (int)ConstantEnum.DalActionCode.NORMAL;
                        attachments.Add(at);
                    }
                    else if (at.AT_STATUS == (int)ConstantEnum.DalActionCode.DELETE)
                    {
                        attachments.Delete(at.AT_ID);
                    }
                }
            }
        }

        /// <summary>
        /// 删除合同连同其付款条项、回款记录与附件记录
        /// </summary>
        public void Del(string contractNo)
        {
            // The contract goes first, then its attachment records, found by contract number
            // together with the contract-terms attachment type.
            dal.Delete(contractNo);
            new AttachmentBl().DeleteRel(contractNo, (int)ConstantEnum.SalesBehavior.AttachmentType._2_CONTRACTTERMS);
        }

        /// <summary>
        /// 合同的付款条项 (SCP_PAY_PERC、SCP_PAY_AMT、SCP_PAY_DT、SCP_KEY、SCP_SC_NO、LOAD_STATUS、HAS_PAY_AMT、SCP_END_FG)
        /// </summary>
        public DataTable GetContractPayItemsList(string contractNo)
        {
            return dal.GetPayItems(contractNo);
        }

        /// <summary>
        /// 付款条项尚未回款的金额
        /// </summary>
        public decimal PayItemsLessCount(int scpKey)
        {
            return dal.PayItemLeft(scpKey);
        }

        /// <summary>
        /// 付款条项是否已有回款记录
        /// </summary>
        public bool IsHasPayItems(int scpKey)
        {
            return dal.HasRemit(scpKey);
        }

        /// <summary>
        /// 全部合同的审批状态与其审批单的状态 (SC_NO、SC_AUDIT_STATUS、AU_STAT_CD)
        /// </summary>
        public DataTable GetContracts()
        {
            return dal.GetContracts();
        }

        /// <summary>
        /// 是否设了合同低于最低售价的提醒 (SYS_INFO 27 的第三项：订单,报价,合同)
        /// </summary>
        public bool LessThanRemind()
        {
            SysInfo info = new SysInfoBL().Select((int)ConstantEnum.SysInfo.NotAllowOrderPriceLtMinimumPrice);
            if (info == null || string.IsNullOrEmpty(info.Sys_Value))
            {
                return false;
            }
            // Example: the value "1,0,1" splits into three items, and items[2] is "1", so the
            // result is true. The value "1,0" has only two items and gives false. Any third item
            // other than "0", even an empty one, counts as on.
            string[] items = info.Sys_Value.Split(',');
            return items.Length > 2 && items[2] != "0";
        }

        public bool SetStatus(string contractNo, int status)
        {
            // The data layer returns an affected-row count, so false means no contract row with
            // that number was changed.
            return dal.SetStatus(contractNo, status) > 0;
        }

        public bool SetAuditStatus(string contractNo, int auditStatus)
        {
            return dal.SetAuditStatus(contractNo, auditStatus) > 0;
        }

        /// <summary>
        /// 合同生效 (赢单)：状态 2，生效日期为今天
        /// </summary>
        public void Contracteffect(string contractNo, string orderNo)
        {
            dal.Effect(contractNo);
        }

        /// <summary>
        /// 列表每页行数 (SYS_INFO 10，未设时取 appSettings 的 DefaultPageSize)，与画面的分页一致
        /// </summary>
        private static int ListPageSize
        {
            get
            {
                // A missing setting row, or a value that FixToInt turns into 0, falls back to the
                // DefaultPageSize app setting. A setting of "20" gives 20. Nothing is cached, so
                // each read queries SysInfoBL again.
                SysInfo info = new SysInfoBL().Select((int)ConstantEnum.SysInfoEnum.PageSize);
                int size = info == null ? 0 : Method.FixToInt(info.Sys_Value);
                return size == 0 ? Method.FixToInt(ConfigurationManager.AppSettings["DefaultPageSize"]) : size;
            }
        }
    }
}
