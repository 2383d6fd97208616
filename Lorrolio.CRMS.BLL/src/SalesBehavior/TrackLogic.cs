/*
 * Sales tracking (follow-up) records: paged filtering, relation lookups, create, update, delete
 * and view. Each call goes straight to one TrackAccess created with the instance.
 */
using System.Collections;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SalesBehavior;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    /// <summary>                                 
    /// 跟踪
    /// </summary>
    public class TrackLogic
    {
        /// <summary>
        /// One data-access object per TrackLogic instance.
        /// </summary>
        TrackAccess ta = new TrackAccess();

        /// <summary>
        /// FilterTrack
        /// </summary>
        /// <param name="parms">检索条件</param>
        /// <param name="userID">用户ID</param>
        /// <param name="currentPage">当前页数</param>
        /// <param name="recordsCount">总记录数</param>
        /// <param name="pageCount">总页数</param>
        /// <returns>检索结果</returns>
        public DataTable FilterTrack(Hashtable parms, string userID, int currentPage, out int recordsCount, out int pageCount)
        {
            // The total record count and page count come back only through the out parameters set
            // by the data layer.
            return ta.FilterTrack(parms, userID, currentPage, out recordsCount, out pageCount);
        }

        /// <summary>
        /// 根据客户编号取回该客户的联系人编号
        /// </summary>
        /// <param name="custKey">客户编号</param>
        /// <returns>该客户联系人编号</returns>
        public DataSet GetRelationInfo(string custKey)
        {
            return ta.GetRelationInfo(custKey);
        }

        #region <SaveInfo>.

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="parms">跟踪数据</param>
        /// <param name="createBy">创建人</param>
        /// <param name="leadNo">机会编号</param>
        /// <returns>是否成功</returns>
        public bool CreateTrack(Hashtable parms, string createBy, string leadNo)
        {
            // The data layer takes the lead number before the creator, so the two string arguments
            // are swapped from this method's own order.
            return ta.CreateTrack(parms, leadNo, createBy);
        }

        /// <summary>
        /// 根据机会编号查询表单更新需要的信息
        /// </summary>
        /// <param name="leadNo">机会编号</param>
        /// <returns>DataTable</returns>
        public DataTable GetUpdateInfo(string leadNo)
        {
            return ta.GetUpdateInfo(leadNo);
        }

        /// <summary>
        /// 更新跟踪
        /// </summary>
        /// <param name="parms">跟踪数据</param>
        /// <param name="trackID">跟踪编号</param>
        /// <param name="updateBy">更新人</param>
        /// <returns>是否成功</returns>
        public bool UpdateTrack(Hashtable parms, string trackID, string updateBy)
        {
            // Arguments keep the same order as in this method.
            return ta.UpdateTrack(parms, trackID, updateBy);
        }

        /// <summary>
        /// 删除一条客户拜访记录
        /// </summary>
        /// <param name="trackID">客户拜访Key</param>
        public bool DeleteTrack(string trackID)
        {
            return ta.DeleteTrack(trackID);
        }

        /// <summary>
        /// 查看详细
        /// </summary>
        /// <param name="leadNo">机会编号</param>
        public DataSet GetViewInfo(string leadNo)
        {
            return ta.GetViewInfo(leadNo);
        }
        #endregion

        #region <GetInfo>.

        /// <summary>
        /// 得到联系人的电话
        /// </summary>
        /// <param name="ccmKey">联系人Key</param>
        /// <returns>联系人电话</returns>
        public string GetCCMTel(string ccmKey)
        {
            return ta.GetCCMTel(ccmKey);
        }

        /// <summary>
        /// 在添加跟踪的时候得到指定客户的关联联系人
        /// </summary>
        /// <param name="custKey">客户Key</param>
        /// <returns>该客户的关联联系人</returns>
        public DataTable GetLinkManOfCust(string custKey)
        {
            return ta.GetLinkManOfCust(custKey);
        }
        #endregion
    }
}
