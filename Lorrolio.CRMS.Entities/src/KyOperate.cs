/*
 * Exposes ConstantEnum.Operate.EXECUTE as a shorter compile-time constant.
 */
namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 操作
    /// </summary>
    public static class KyOperate
    {
        public const ConstantEnum.Operate EXECUTE = ConstantEnum.Operate.EXECUTE;
    }
}
