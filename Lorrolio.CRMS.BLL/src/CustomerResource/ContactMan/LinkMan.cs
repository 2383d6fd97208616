/*
 * Contact operations, passing through one LinkManDal. The only work done here is on the hobby
 * Hashtable for add and update: its keys are joined into a comma-separated string, values are
 * ignored, and null is passed when there are no keys. Searches, deletes, main-contact setting and
 * lookups by customer go to the data layer unchanged.
 */
using System.Collections;
using System.Data;
using Lorrolio.CRMS.DAL.CustomerResource.ContactMan;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.DAL.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource.ContactMan
{
    /// <summary>
    /// 联系人操作
    /// </summary>
    public class LinkMan
    {
        /// <summary>
        /// One data-access object per LinkMan instance, used by every method.
        /// </summary>
        private LinkManDal dal = new LinkManDal();






        #region 添加联系人.


        /// <summary>
        /// 添加联系人
        /// </summary>
        /// <param name="model">联系人基本信息实体</param>
        /// <param name="hobby">联系人兴趣</param>
        /// <returns>是否添加成功</returns>
        public bool AddLinkMan(LinkManData model, Hashtable hobby, out int flag)
        {
            // hobby must not be null; only its keys are read.
            IDictionaryEnumerator inEnumerator = hobby.GetEnumerator();
            string hobbyKeyList = string.Empty;
            while (inEnumerator.MoveNext())
            {
                // Keys come in Hashtable enumeration order, which is not insertion order. For
                // example, keys 3 and 7 may give "7,3,".
                hobbyKeyList += inEnumerator.Key.ToString() + ",";
            }

            // Removes the trailing comma. With no keys, null is passed instead of an empty string.
            if (!string.IsNullOrEmpty(hobbyKeyList)) hobbyKeyList = hobbyKeyList.Substring(0, hobbyKeyList.Length - 1);
            else hobbyKeyList = null;
            // flag is set only by the data layer and returned to the caller unchanged.
            return dal.AddLinkMan(model, hobbyKeyList, out flag);
        }


        ///<summary>
        ///增加一条联系人的记录
        ///</summary>
        ///<param name="model">联系人的数据实体</param>
        public bool Add(LinkManData model)
        {
            return dal.Add(model);
        }


        #endregion 添加联系人.

        #region 更新联系人.

        /// <summary>
        /// 更新联系人.
        /// </summary>
        /// <param name="model">联系人基本信息实体</param>
        /// <returns>是否添加成功</returns>
        public bool Update(LinkManData model)
        {
            return dal.Update(model);
        }


        /// <summary>
        /// 更新联系人
        /// </summary>
        /// <param name="model">联系人基本信息实体</param>
        /// <param name="hobby">联系人兴趣</param>
        /// <returns>是否添加成功</returns>
        public bool Update(LinkManData model, Hashtable hobby)
        {
            // Builds the hobby key list by the same rule as AddLinkMan: keys only,
            // comma-separated, null when there are none.
            IDictionaryEnumerator inEnumerator = hobby.GetEnumerator();
            string hobbyKeyList = string.Empty;
            while (inEnumerator.MoveNext())
            {
                hobbyKeyList += inEnumerator.Key.ToString() + ",";
            }

            if (!string.IsNullOrEmpty(hobbyKeyList)) hobbyKeyList = hobbyKeyList.Substring(0, hobbyKeyList.Length - 1);
            else hobbyKeyList = null;
            return dal.Update(model, hobbyKeyList);
        }

        #endregion 更新联系人.

        #region 删除并修改联系人.


        /// <summary>
        /// 删除一条联系人记录
        /// </summary>
        /// <param name="ccmKey">联系人ID</param>
        public void Delete(string ccmKey)
        {

            dal.Delete(ccmKey);
        }
        /// <summary>
        /// 多个删除
        /// </summary>
        public bool DeleteByKeyList(string list)
        {
            return this.dal.DeleteByKeyList(list);
        }

        #endregion 删除联系人


        #region 搜索联系人.

        /// <summary>
        /// 得到一个联系人的实体对象
        /// </summary>
        /// <param name="ccmKey">联系人key</param>
        public LinkManData GetModel(string ccmKey)
        {
            return dal.GetModel(ccmKey);
        }



        /// <summary>
        /// 得到客户的简单信息，入时间，姓氏，名字，称呼，年龄
        /// </summary>
        /// <param name="ccmKey">联系人key</param>
        /// <returns>DataSet</returns>
        public DataSet GetTranModel(string ccmKey)
        {
            return dal.GetTranCodeModel(ccmKey);
        }
        /// <summary>
        /// 得到联系人列表
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="strWhere">查询条件</param>
        /// <param name="pageCurrent">当前页数</param>
        /// <param name="pageSize">每页显示数据</param>
        /// <param name="recordsCount">返回查询的所有记录数量</param>
        /// <returns>DataSet</returns>
        public System.Data.DataSet GetList(string userID, string strWhere, int pageCurrent, int pageSize, out int recordsCount)
        {
            // This overload also passes userID; the next overload drops it and keeps the same
            // paging arguments.
            return dal.GetTranslateList(userID, strWhere, pageCurrent, pageSize, out recordsCount);
        }

        public System.Data.DataSet GetList(string strWhere, int pageCurrent, int pageSize, out int recordsCount)
        {
            return dal.GetTranslateList(strWhere, pageCurrent, pageSize, out recordsCount);
        }


        /// <summary>
        /// 设置主要联系人
        /// </summary>
        /// <param name="custID">客户Key</param>
        /// <param name="linkManID">联系人Key</param>
        /// <returns>是否添加成功</returns>
        public bool SetMainLinkMan(string custID, string linkManID)
        {
            return dal.SetMainLinkMan(custID, linkManID);
        }



        #endregion 搜索联系人.


        #region GetData.

        /// <summary>
        /// 根据客户CustKey得到联系人
        /// </summary>
        /// <param name="custKey">客户CustKey</param>
        /// <returns>联系人</returns>
        public DataSet GetByCustKey(string custKey)
        {
            // Same data-layer call as GetTranslateListByCustKey below.
            return dal.GetTranslateListByCustKey(custKey);
        }

        /// <summary>
        /// 得到所有列表
        /// </summary>
        public DataSet GetAllList()
        {
            // An empty condition is passed to get every contact.
            return dal.GetTranslateList("");
        }

        /// <summary>
        /// 是否存在联系人代码
        /// </summary>
        /// <param name="ccmKey">联系人ID</param>
        public bool Exists(string ccmKey)
        {
            return dal.Exists(ccmKey);
        }


        /// <summary>
        /// 根据客户ID得到联系人
        /// </summary>
        /// <param name="custKey">客户Key</param>
        /// <returns>DataSet</returns>
        public DataSet GetTranslateListByCustKey(string custKey)
        {
            return dal.GetTranslateListByCustKey(custKey);
        }

        /// <summary>
        /// 得到联系人兴趣
        /// </summary>
        /// <param name="LinkManId">Link ID</param>
        /// <returns>DataSet</returns>
        public DataTable GetLinkManHobbyByKey(string LinkManId)
        {
            return dal.GetLinkManHobbyByKey(LinkManId);
        }

        /// <summary>
        /// 得到联系人byLinkManId
        /// </summary>
        /// <param name="LinkManId">联系人Key</param>
        /// <returns>DataSet</returns>
        public DataTable GetLinkManByKey(string LinkManId)
        {
            return dal.GetLinkManByKey(LinkManId);
        }
        #endregion

        #region 联系人定制
        #region   获取联系人字段
        /// <summary>
        /// 获取联系人固定字段
        /// </summary>
        public DataTable GetLinkManFields()
        {
            return this.dal.GetLinkManFields();
        }
        #endregion
        #endregion

    }
}
