namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 操作集合: other names of ConstantEnum.Operate members.
    /// </summary>
    public static class OperateEnumCollection
    {
        public const ConstantEnum.Operate Export = ConstantEnum.Operate.Export;

        /// <summary>
        /// Seeing every customer's rows, the right other pages check as VIEWALL on the same module.
        /// </summary>
        public const ConstantEnum.Operate AccessAll = ConstantEnum.Operate.VIEWALL;
    }
}
