/*
 * Contact interaction records, handled through one CcmCommentsDA. The write methods turn success
 * into true. On failure they pass the exception to ExceptionManager under the CRMS policy, rethrow
 * it when that call returns true, and otherwise return false. Reads and Update go straight to the
 * data layer with no exception handling.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.DAL.CustomerResource.ContactMan;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.BLL.CustomerResource.ContactMan
{
    /// <summary>
    /// 联系人交互
    /// </summary>
    public class CcmComments
    {
        // 访问CCM_COMMENTs表.
        private CcmCommentsDA dal = new CcmCommentsDA();

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="CustomerId">客户Key</param>
        /// <param name="Comments">内容</param>
        /// <param name="User_ID">User</param>
        /// <returns>是否成功</returns>
        public bool Add(string CustomerId, string Comments, string User_ID)
        {
            bool result = false;

            try
            {
                dal.Add(CustomerId, Comments, User_ID);
                result = true;
            }
            catch (Exception ex)
            {
                // The exception manager decides whether the error is rethrown to the caller or
                // reduced to a false result.
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
                result = false;
            }

            return result;
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="dr">交互信息</param>
        /// <returns>是否成功</returns>
        public bool Add(DataRow dr)
        {
            bool result = false;

            try
            {
                dal.Add(dr);
                result = true;
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
                result = false;
            }

            return result;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ccoKey">"Key值" </param>
        /// <returns>是否成功</returns>
        public bool Delete(int ccoKey)
        {
            bool result = false;

            try
            {
                dal.Delete(ccoKey);
                result = true;
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 查询联系人交互
        /// </summary>
        /// <param name="ccmKey">"cmmKey"</param>
        /// <returns>结果集</returns>
        public DataTable GetList(string ccmKey)
        {
            return dal.GetList(ccmKey);
        }

        /// <summary>
        /// 得到最大的ID
        /// </summary>
        /// <returns>key</returns>
        public int GetMaxKey()
        {
            int iMaxKey = 0;
            try
            {
                // The data layer's value goes through Convert.ToInt32, so a null result becomes 0.
                // A handled exception that is not rethrown also leaves 0.
                iMaxKey = Convert.ToInt32(dal.GetMaxKey());
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
            }
            return iMaxKey;
        }

        /// <summary>
        /// update
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="text">联系人交互</param>
        public bool Update(int key, string text, string userId)
        {
            return dal.Update(key, text, userId);
        }


        /// <summary>
        /// 通过主键得到
        /// </summary>
        /// <param name="key">"Key值"</param>
        /// <returns>查询结果</returns>
        public DataTable GetListByKey(string key)
        {
            return dal.GetListByKey(key);
        }
    }
}
