using System.Data;
using Lorrolio.CRMS.DAL.Studio;

namespace Lorrolio.CRMS.BLL.Studio
{
    /// <summary>
    /// 业务逻辑类 BulletinBL (公告)
    /// </summary>
    public class BulletinBL
    {
        /// <summary>
        /// 首页显示的公告条数
        /// </summary>
        private const int ERRAND_COUNT = 5;

        private readonly BulletinDA dal = new BulletinDA();

        /// <summary>
        /// 首页的公告：最多 ERRAND_COUNT 条，还有更多时 more 为 true
        /// </summary>
        public DataTable GetErrandBulltins(string empNo, ref bool more)
        {
            DataTable dt = dal.GetErrandBulltins(empNo);
            more = dt.Rows.Count > ERRAND_COUNT;
            while (dt.Rows.Count > ERRAND_COUNT)
            {
                dt.Rows.RemoveAt(dt.Rows.Count - 1);
            }
            return dt;
        }
    }
}
