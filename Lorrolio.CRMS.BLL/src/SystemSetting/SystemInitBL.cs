/*
 * Resets data in one of two ways: by running a full initialization script, or by clearing the
 * tables of chosen modules. Each module's tables are a fixed list of names. The lists are joined
 * in a set order and handed to SystemInitDA.ClearTables in a single call.
 */
using System.Collections.Generic;
using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 SystemInitBL (系统初始化)：全部初始化执行初始化脚本；按模块初始化清空所选模块的业务资料
    /// </summary>
    public class SystemInitBL
    {
        private readonly SystemInitDA dal = new SystemInitDA();

        /// <summary>
        /// The names are passed in the order listed, ending with CUST. Detail tables come ahead of
        /// their header in the other lists too, for example SALES_ORDER_DETAIL before SALES_ORDER.
        /// </summary>
        private static readonly string[] CustomerTables = { "CUST_ADDR", "CUST_ALERTS", "CUST_CCM_REL", "CUST_COMMENTS", "CUST_COMMUNICATION", "CUST_CONTACTMAN_PHONE",
            "CCM_COMMENTS", "CCM_EMAILS", "CCM_HOBBY", "CUST_CONTACTMAN", "CUST_EMAILS", "CUST_EMP_REL", "CUST_HOBBY", "CUST_INCOME", "CUST_NON_PERS", "CUST_OTHER_NAMES",
            "CUST_PERS", "CUST_PHONES", "CUST_PROPERTY", "CUST_VISIT", "RECORDING", "Import_Main_Detail", "Import_Main", "CUST" };
        private static readonly string[] CustServiceTables = { "CUST_COMPLAINTS_OBJECT", "CUST_COMPLAINTS", "COMPLAINT", "ADVISORIES", "CUST_CONSULTATION", "CUST_DEAL_SERVICE", "RETURN_VISIT" };
        private static readonly string[] SalesTables = { "SALES_APPOINTMENT", "SALES_CHANGE_PRODUCT", "SALES_CONT_PAY", "SALES_CONT_REMIT", "SALES_CONTRACT", "SALES_COSTS_ITEM", "SALES_COSTS",
            "SALES_CUST_ATTACHED", "SALES_CUST_QUESTION", "SALES_GOAL_DETAIL", "SALES_GOALS", "SALES_GOAL", "SALES_LEAD", "SALES_ORDER_DETAIL", "SALES_ORDER", "SALES_QUOTATION",
            "SALES_REFERRL", "ORDERITEM", "ORDERMAST", "ORDER_CHECK_RECORD", "QUOTITEM", "QUOTMAST", "TRACK_CONTACT_OUT" };
        private static readonly string[] MarketingTables = { "PROMO_PROD_REL", "PROM_CUST_GRP_REL", "CUST_XSELL_PROMPT", "PROMOTION", "CUST_CUST_GRP_REL", "CUSTOMER_GROUP", "MARKETING_EMP_REL", "MARKETING",
            "RIVALLINK", "RIVALPLOY", "RIVALPROD", "RIVALIFO", "INV_VALUE_ITEM", "INV_QUSTION_VALUE", "INV_QUSTION_ITEM", "INV_QUSTION", "INV_CUST_GRP_REL", "INVESTIGATION" };
        private static readonly string[] OfficeTables = { "MEMO", "MY_CALENDAR", "MY_TASK_EMP_REL", "MY_TASK", "MY_AFFICHE_READER_REL", "MY_AFFICHE", "BULLETIN_READED", "BULLETIN", "REMIND", "SYS_REMIND", "SCHEME", "DOC" };
        private static readonly string[] ActivityTables = { "ACTIVITY" };

        /// <summary>
        /// 全部初始化：执行初始化脚本 sqlPath；返回 1 成功，0 失败
        /// </summary>
        public int SystemInit(string sqlPath, bool isDelEmp, string accessFrom)
        {
            // The data layer's bool becomes 1 or 0 for callers that expect an int.
            return dal.ExecuteScript(sqlPath) ? 1 : 0;
        }

        /// <summary>
        /// 按模块初始化：清空所选模块 (客户、客户服务、销售、市场分析、办公、活动) 的业务资料；返回 1 成功，0 失败
        /// </summary>
        public int SystemInit(bool customer, bool custService, bool sales, bool marketing, bool office, bool activity)
        {
            // Modules are appended with activity first and customer last, so customer tables
            // always end the list. For example, choosing sales and customer gives 23 sales names
            // followed by 24 customer names, 47 in all. Choosing no module passes an empty array.
            List<string> tables = new List<string>();
            if (activity) tables.AddRange(ActivityTables);
            if (office) tables.AddRange(OfficeTables);
            if (marketing) tables.AddRange(MarketingTables);
            if (sales) tables.AddRange(SalesTables);
            if (custService) tables.AddRange(CustServiceTables);
            if (customer) tables.AddRange(CustomerTables);
            return dal.ClearTables(tables.ToArray()) ? 1 : 0;
        }
    }
}
