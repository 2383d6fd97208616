/*
 * Business layer for bulletins: bulletins are read, saved and deleted through BulletinDA. Each
 * bulletin's chosen receivers are kept in the MULTI_SELECT store under RECEIVER_CLASS and the
 * bulletin key. Add and Update write the bulletin first and touch receivers only when that write
 * returns true. Delete removes receivers before the bulletin. The home page list is cut down to
 * ERRAND_COUNT rows here, not in the query.
 */
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.Studio;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.Studio;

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

        /// <summary>
        /// 指定接收人的多选类别 (MULTI_SELECT)
        /// </summary>
        private const string RECEIVER_CLASS = "BULLETIN";

        private readonly BulletinDA dal = new BulletinDA();
        private readonly MultiSelectDA msDal = new MultiSelectDA();

        /// <summary>
        /// 首页的公告：最多 ERRAND_COUNT 条，还有更多时 more 为 true
        /// </summary>
        public DataTable GetErrandBulltins(string empNo, ref bool more)
        {
            DataTable dt = dal.GetErrandBulltins(empNo);
            // more is set before trimming, because afterwards the count can no longer exceed
            // ERRAND_COUNT. For example, 8 rows gives more = true and removes the last 3, keeping
            // the first 5 in query order.
            more = dt.Rows.Count > ERRAND_COUNT;
            while (dt.Rows.Count > ERRAND_COUNT)
            {
                dt.Rows.RemoveAt(dt.Rows.Count - 1);
            }
            return dt;
        }

        public Bulletin GetModel(string key)
        {
            return dal.GetModel(key);
        }

        public bool Add(Bulletin model)
        {
            if (!dal.Add(model))
            {
                return false;
            }
            SaveReceivers(model);
            return true;
        }

        public bool Update(Bulletin model)
        {
            if (!dal.Update(model))
            {
                return false;
            }
            SaveReceivers(model);
            return true;
        }

        public void Delete(string key)
        {
            // Receiver rows go first, under the same key as the bulletin row.
            msDal.Delete(RECEIVER_CLASS, key);
            dal.Delete(key);
        }

        /// <summary>
        /// 记下员工已读公告
        /// </summary>
        public void BulletinReaded(string key, string empNo)
        {
            dal.BulletinReaded(key, empNo);
        }

        public void Delete_BulletinReaded(string key)
        {
            dal.DeleteBulletinReaded(key);
        }

        public DataTable GetList(int pageIndex, string[] parm, string strSort, string empNo, bool errand, bool remind, out int rowCount)
        {
            // The page size comes from Method.GetDefaultPageSize, not the caller, and rowCount is
            // filled by the data layer.
            return dal.GetList(pageIndex, Method.GetDefaultPageSize(), parm, strSort, empNo, errand, remind, out rowCount);
        }

        /// <summary>
        /// 发给指定人时记下接收人，发给全部员工时清除
        /// </summary>
        private void SaveReceivers(Bulletin model)
        {
            // Any send type other than 2 clears the stored receivers, so switching a bulletin to
            // everyone drops the old list. With type 2 and a null BUL_ACP_EMP, the stored
            // receivers stay as they are.
            if (model.BUL_SEND_TYPE != 2)
            {
                msDal.Delete(RECEIVER_CLASS, model.BUL_KEY);
            }
            else if (model.BUL_ACP_EMP != null)
            {
                msDal.Save(RECEIVER_CLASS, model.BUL_KEY, 0, model.BUL_ACP_EMP);
            }
        }
    }
}
