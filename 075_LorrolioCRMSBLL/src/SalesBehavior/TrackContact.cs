using System.Data;
using Lorrolio.CRMS.DAL.SalesBehavior;
using Lorrolio.CRMS.Entities;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    /// <summary>
    /// 业务逻辑类 TrackContact (销售接触记录 SALES_LEAD)
    /// </summary>
    public class TrackContact
    {
        private readonly TrackContactDA dal = new TrackContactDA();

        /// <summary>
        /// 接触记录 (连同客户名称、商机的业务员及其姓名) 放入 dt，没有时为空表
        /// </summary>
        public void DtInitValue(string key, ref DataTable dt)
        {
            dt = dal.GetDetail(key);
        }

        public bool Exists(string key)
        {
            return dal.Exists(key);
        }

        public void Add(TrackContactData model)
        {
            dal.Add(model);
        }

        public void Update(TrackContactData model, out int rowsAffected)
        {
            rowsAffected = dal.Update(model);
        }

        /// <summary>
        /// 客户的主要联系人姓名放入 ccmName (没有联系人时不变)
        /// </summary>
        public void getrelation(string custKey, ref string ccmName)
        {
            string name = dal.GetContactName(custKey);
            if (name != string.Empty) ccmName = name;
        }

        /// <summary>
        /// 接触记录及其商机的状态 (SRF_STATUS)，记录不存在时为null
        /// </summary>
        public DataTable EditEnableTrackContact(string key, string empNo)
        {
            DataTable dt = dal.GetDetail(key);
            return dt == null || dt.Rows.Count == 0 ? null : dt;
        }
    }
}
