namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 功能 (rights are checked by the UserControl member's name).
    /// </summary>
    public static class KyFunction
    {
        /// <summary>我的审批</summary>
        public const ConstantEnum.UserControl MYAA = ConstantEnum.UserControl.MYAA;
    }
}
