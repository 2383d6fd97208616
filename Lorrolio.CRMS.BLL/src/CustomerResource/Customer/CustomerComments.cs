/*
 * Forwards customer comment calls straight to one shared data-access CustomerComments object and
 * returns its result, with no validation, conversion or error handling of its own.
 */
using System.Data;
using System.Data.SqlClient;

namespace Lorrolio.CRMS.BLL.CustomerResource.Customer
{
    public class CustomerComments
    {
        /// <summary>
        /// Readonly, so every call on an instance goes to the same data-access object.
        /// </summary>
        private readonly Lorrolio.CRMS.DAL.CustomerResource.Customer.CustomerComments dal = new Lorrolio.CRMS.DAL.CustomerResource.Customer.CustomerComments();
        
        /// <summary>
        /// 返回客户ID为custId的所有备注的DataTable
        /// </summary>
        /// <param name="custId">客户ID</param>
        /// <returns></returns>
        public DataTable GetCommentsListByCustomerId(string custId)
        {
            return dal.GetCommentsListByCustomerId(custId);
        }

        /// <summary>
        /// 返回ID为Key的所有备注信息的DataTable
        /// </summary>
        /// <param name="Key">唯一ID</param>
        /// <returns></returns>
        public DataTable GetCommentByKey(int Key)
        {
            return dal.GetCommentByKey(Key);
        }

        /// <summary>
        /// 新增客户备注
        /// </summary>
        /// <returns></returns>
        public bool AddComments(string custId, string comment, string userId)
        {
            return dal.AddComments(custId, comment,userId);
        }

        /// <summary>
        /// 删除指定KEY的客户备注
        /// </summary>
        /// <param name="keyList">删除操作的KEY</param>
        /// <returns></returns>
        public bool Delete(string keyList)
        {
            // keyList is one string handed on as it is; its format is defined by the data layer
            // and is not checked here.
            return dal.Delete(keyList);
        }

        /// <summary>
        /// 更新客户备注
        /// </summary>
        /// <returns></returns>
        public bool Update(int key,string text,string userId)
        {
            return dal.Update(key,text,userId);
        }
    }
}
