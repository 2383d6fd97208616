namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 排序信息
    /// </summary>
    public class ReverserInfo
    {
        /// <summary>
        /// 排序方向
        /// </summary>
        public enum Direction
        {
            ASC
        }
    }
}
