/*
 * Customer contact-method records: exists, add, update, fetch and delete, each forwarded to one
 * CustPhoneDA created with the instance.
 */
using System.Data;
using Lorrolio.CRMS.Entities.CustomerData; 
using Lorrolio.CRMS.DAL.CustomerResource;
using System.Text;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 客户联系方式
    /// </summary>
    public class CustPhone
    {
        /// <summary>
        /// 客户联系方式的数据访问类型的对象
        /// </summary>
        private readonly CustPhoneDA dal =  new CustPhoneDA();


        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int phoneKey)
        {
            return dal.Exists(phoneKey);
        }

        ///<summary>
        ///增加一条数据
        ///</summary>
        ///<param name="model">客户联系方式的数据实体对象</param>
        public void Add(CustPhoneData model)
        {
            dal.Add(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        /// <param name="model">客户联系方式的数据实体对象</param>
        public void Update(CustPhoneData model)
        {
            dal.Update(model);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        /// <param name="phoneKey">客户联系方式的唯一性字段</param>
        /// <returns>客户联系方式的数据实体对象</returns>
        public CustPhoneData GetModel(int phoneKey, string CustKey)
        {           
            // A record is looked up by both the phone key and the customer key.
            return dal.GetModel(phoneKey,CustKey);
        }

        /// <summary>
        /// 根据客户key得到客户联系方式信息
        /// </summary>
        /// <param name="custKey">Customer Key</param>
        /// <returns>Cust Phone Param</returns>
        public DataSet GetListByCustKey(string custKey)
        {
            return dal.GetListByCustKey(custKey);
        }
        /// <summary>
        /// 删除联系方式信息
        /// </summary>
        /// <param name="consNO">联系方式编号列表</param>
        public void Delete(StringBuilder consNO, string custKey)
        {
            // The list of contact numbers is passed as a StringBuilder together with the customer
            // key, and both go to the data layer as they stand.
            dal.Delete(consNO,custKey);
        }

    }
}
