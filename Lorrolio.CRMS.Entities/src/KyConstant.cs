namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 审批常量: the audit object types (AUDIT.AU_REL_TYP_CD, the same numbers as
    /// ConstantEnum.AuditRelateType) and the "new" audit status.
    /// </summary>
    public static class KyConstant
    {
        /// <summary>订单 (order)</summary>
        public const int PROJECTINFO = 1;
        /// <summary>订单</summary>
        public const int DINGDAN = 1;
        public const int OBJECT_QUOT = 2;
        public const int OBJECT_CONTRACT = 3;
        public const int OBJECT_SIF_FEE = 4;
        public const int OBJECT_TRACK = 5;
        public const int OBJECT_MARKET = 6;

        /// <summary>未提交审核</summary>
        public const int AU_NEW = 0;
    }
}
