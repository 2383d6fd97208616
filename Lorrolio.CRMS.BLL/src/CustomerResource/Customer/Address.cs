namespace Lorrolio.CRMS.BLL.CustomerResource.Customer
{
    /// <summary>
    /// Address operations for a customer; every method forwards to the AddressProperty data layer
    /// object.
    /// </summary>
    public class Address
    {

        #region 地址信息表相关操作
        /// <summary>
        /// One data-layer instance is created per Address object and kept for its lifetime.
        /// </summary>
        private readonly DAL.CustomerResource.Customer.AddressProperty dal = new DAL.CustomerResource.Customer.AddressProperty();

        /// <summary>
        /// 查询客户地址信息
        /// </summary>
        /// <param name="custId">客户ID</param>
        /// <returns>查询结果</returns>
        public System.Data.DataTable GetAddrList(string custId)
        {
            return dal.GetAddrList(custId);
        }

        /// <summary>
        /// 插入客户地址信息
        /// </summary>
        /// <param name="custId">客户ID</param>
        /// <param name="addrType">地址类型</param>
        /// <param name="contry">国家</param>
        /// <param name="priv">省</param>
        /// <param name="city">市</param>
        /// <param name="addr">地址</param>
        /// <param name="postId">邮编</param>
        /// <param name="userid">用户ID</param>
        /// <returns></returns>
        public bool Add(string custId, string addrType, string contry, string priv, string city, string addr, string postId, string userid)
        {
            return dal.Add(custId, addrType, contry, priv, city, addr, postId, userid);
        }

        /// <summary>
        /// 更新客户地址信息
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="addrType">地址类型</param>
        /// <param name="contry">国家</param>
        /// <param name="priv">省</param>
        /// <param name="city">市</param>
        /// <param name="addr">地址</param>
        /// <param name="postId">邮编</param>
        /// <param name="userid">用户ID</param>
        /// <param name="CustKey">客户Key编号</param>
        /// <returns>更新结果</returns>
        public bool Update(string key, string addrType, string contry, string priv, string city, string addr, string postId, string userid, string CustKey)
        {
            return dal.Update(key, addrType, contry, priv, city, addr, postId, userid, CustKey);
        }

        /// <summary>
        /// 根据Key获得地址信息
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="CustKey">客户Key编号</param>
        /// <returns>查询结果</returns>
        public System.Data.DataTable GetAddressByKey(int key, string CustKey)
        {
            return dal.GetAddressByKey(key, CustKey);
        }

        /// <summary>
        /// 根绝key值删除
        /// </summary>
        /// <param name="keyList">Key值</param>
        /// <returns>删除结果</returns>
        public bool DeleteByKeyList(string keyList)
        {
            return dal.DeleteByKeyList(keyList);
        }
        #endregion
    }
}
