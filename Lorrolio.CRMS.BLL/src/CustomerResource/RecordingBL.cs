/*
 * Business layer for phone recordings, built on one shared OutlookDA. Most methods forward
 * unchanged. The extended GetRecordList first narrows the SQL condition to one customer, then uses
 * the DA's ref count and hands it back through out.
 */
using System.Data;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 RecordingBL (电话录音)
    /// </summary>
    public class RecordingBL
    {
        private readonly OutlookDA dal = new OutlookDA();

        public void SendRecording(RECORDING model)
        {
            dal.AddRecording(model);
        }

        public DataTable GetRecordList(int pageSize, int pageIndex, string sortExp, string empNo, string conditions, ref int totalCount)
        {
            // conditions is SQL text appended by the DA. totalCount is filled with the total
            // across all pages.
            return dal.GetRecordList(pageSize, pageIndex, sortExp, empNo, conditions, ref totalCount);
        }

        public bool Delete(int key)
        {
            return dal.DeleteRecording(key);
        }

        public RECORDING GetModel(int key)
        {
            return dal.GetRecording(key);
        }

        /// <summary>
        /// 客户的录音 (strTop 如 "TOP 3")
        /// </summary>
        public System.Collections.Generic.List<RECORDING> GetListByCustKey(string strTop, string custKey, string empNo)
        {
            // strTop is passed into the query unchanged, for example "TOP 3" or empty.
            return dal.GetRecordingsByCustKey(strTop, custKey);
        }

        /// <summary>
        /// 录音列表第 pageIndex 页；recordingType 为 CUST 时只列客户 custKey 的录音
        /// </summary>
        public DataTable GetRecordList(int pageSize, int pageIndex, string sortExp, string empNo, string conditions, out int totalCount, string custKey, int recordingType)
        {
            int total = 0;
            // Only the CUST recording type adds the customer filter. Other types use conditions as
            // given.
            if (recordingType == (int)Lorrolio.CRMS.Entities.ConstantEnum.RECORDINGTYPE.CUST)
            {
                // Doubling single quotes keeps custKey inside one N'...' literal. Example: O'Neil
                // becomes N'O''Neil'. conditions must be empty or a sequence of " AND ..." pieces
                // so that the appended text stays valid.
                conditions += " AND a.RE_CUST_KEY = N'" + custKey.Replace("'", "''") + "'";
            }
            // The DA takes a ref count but this method exposes out, so the count goes through the
            // local total.
            DataTable dt = dal.GetRecordList(pageSize, pageIndex, sortExp, empNo, conditions, ref total);
            totalCount = total;
            return dt;
        }

        /// <summary>
        /// 录音不再关联客户与联系人
        /// </summary>
        public bool ClearCustMan(int key)
        {
            // The recording itself is kept. Only its customer and contact links are removed.
            return dal.ClearCustMan(key);
        }

        public bool Update(RECORDING model, string empNo)
        {
            return dal.UpdateRecording(model);
        }
    }
}
