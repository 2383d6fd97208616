/*
 * Forwards complaint-object records to one CustComplaintsObjectDA instance and returns its results
 * unchanged, with no checks, conversion or state of its own. Records are addressed either by their
 * own key string or by a complaint number, and Add returns the data layer's string result.
 */
namespace Lorrolio.CRMS.BLL.CustomerServiceCenter {
	/// <summary>
	/// 客电系统 -- 投诉对象
	/// </summary>
	public class CustComplaintsObject {
        #region 变量定义

        /// <summary>
        /// Created with the instance and shared by all calls; readonly, so it cannot be replaced
        /// after construction.
        /// </summary>
        private readonly Lorrolio.CRMS.DAL.CustomerServiceCenter.CustComplaintsObjectDA dal = new Lorrolio.CRMS.DAL.CustomerServiceCenter.CustComplaintsObjectDA();

        #endregion

        #region 相关方法

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId() {
            return dal.GetMaxId();
        }

        /// <summary>
        /// 是否存在
        /// </summary>
        public bool Exists(string cmoKey) {
            return dal.Exists(cmoKey);
        }

        #endregion

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public string Add(Lorrolio.CRMS.Entities.CustomerServiceCenter.CustComplaintsObjectData model) {
            return dal.Add(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Lorrolio.CRMS.Entities.CustomerServiceCenter.CustComplaintsObjectData model) {
            dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void DeleteByKey(string cmoKey) {
            dal.DeleteByKey(cmoKey);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Lorrolio.CRMS.Entities.CustomerServiceCenter.CustComplaintsObjectData GetModel(string cmoKey) {
            return dal.GetModel(cmoKey);
        }

        /// <summary>
        /// 得到投诉对象通过投诉单号
        /// </summary>
        /// <param name="cmpNO"></param>
        /// <returns></returns>
        public Lorrolio.CRMS.Entities.CustomerServiceCenter.CustComplaintsObjectData GetByCmpNo(string cmpNO) {
            // Forwards to the data layer's GetByCmpNO; note that the casing of the two method
            // names differs.
            return dal.GetByCmpNO(cmpNO);
        }

        /// <summary>
        /// 得到对象名称
        /// </summary>
        /// <param name="cmpNo"></param>
        /// <returns></returns>
        public string GetCompObjectName(string cmpNo) {
            return dal.GetCompObjectName(cmpNo);
        }

    }
}
