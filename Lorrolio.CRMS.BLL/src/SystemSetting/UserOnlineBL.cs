namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 UserOnlineBL (在线用户)
    /// </summary>
    public class UserOnlineBL
    {
        private readonly OnlineManagerBA online = new OnlineManagerBA();

        /// <summary>
        /// 使用户退出登录(注销)
        /// </summary>
        public bool ForceExitLoginedUser(string userId)
        {
            return online.ForceExitLoginedUser(userId);
        }
    }
}
