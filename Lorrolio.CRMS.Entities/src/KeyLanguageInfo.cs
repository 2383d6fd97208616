/*
 * Collects language-key names as string constants whose values repeat their own names, so callers
 * get compile-time checked keys instead of raw literals.
 */
namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 多语言键。Each constant is the language key of the same name (MUTI_LANGUAGE).
    /// </summary>
    public static class KeyLanguageInfo
    {
        /// <summary>
        /// Because these are const, their values are copied into every calling assembly at build
        /// time. Editing one here takes effect only after those assemblies are rebuilt. Keep each
        /// value equal to its name, as every entry does.
        /// </summary>
        public const string Audit_Reaudit = "Audit_Reaudit";
        public const string COMMON_Button_Close = "COMMON_Button_Close";
        public const string COMMON_Cancel_Message = "COMMON_Cancel_Message";
        public const string COMMON_GridView_Paging_Text = "COMMON_GridView_Paging_Text";
        public const string COMMON_Message_HasDelete = "COMMON_Message_HasDelete";
        public const string FlowAudit_Attachment = "FlowAudit_Attachment";
        public const string FlowAudit_AuditCreateDate = "FlowAudit_AuditCreateDate";
        public const string FlowAudit_AuditCurrentStatus = "FlowAudit_AuditCurrentStatus";
        public const string FlowAudit_AuditNodeName = "FlowAudit_AuditNodeName";
        public const string FlowAudit_AuditObjectKey = "FlowAudit_AuditObjectKey";
        public const string FlowAudit_AuditObjectType = "FlowAudit_AuditObjectType";
        public const string FlowAudit_AuditRecord = "FlowAudit_AuditRecord";
        public const string FlowAudit_FlowView = "FlowAudit_FlowView";
        public const string FlowAudit_OBJ_Proposer = "FlowAudit_OBJ_Proposer";
        public const string MarketAnalysis_Market = "MarketAnalysis_Market";
        /// <summary>
        /// Menu-text keys carry their numeric suffixes unchanged in the value.
        /// </summary>
        public const string SMENUFUNC_MENUTEXT_10003_7 = "SMENUFUNC_MENUTEXT_10003_7";
        public const string SMENUFUNC_MENUTEXT_10003_8 = "SMENUFUNC_MENUTEXT_10003_8";
        public const string SMENUFUNC_MENUTEXT_10003_9 = "SMENUFUNC_MENUTEXT_10003_9";
        public const string SMENUFUNC_MENUTEXT_10005_8 = "SMENUFUNC_MENUTEXT_10005_8";
        public const string SalesBehavior_Item = "SalesBehavior_Item";
        public const string SalesBehavior_OrderAudit_DT = "SalesBehavior_OrderAudit_DT";
        public const string SalesBehavior_Quotation = "SalesBehavior_Quotation";
        public const string SalesBehavior_Remark = "SalesBehavior_Remark";
        /// <summary>
        /// Entries run in ordinal string order, which puts this lowercase-suffixed key after
        /// SalesBehavior_Remark; new keys fit in by the same ordering.
        /// </summary>
        public const string SalesBehavior_operate_result = "SalesBehavior_operate_result";
        public const string SystemSetting_OperEmp = "SystemSetting_OperEmp";
    }
}
