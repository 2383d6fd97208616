/*
 * Names integer zero as a shared compile-time default value.
 */
namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 常量
    /// </summary>
    public static class Const
    {
        public const int IntDefaultZero = 0;
    }
}
