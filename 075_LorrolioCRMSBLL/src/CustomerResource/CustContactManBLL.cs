using System.Data;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 CustContactManBLL (客户联系人)
    /// </summary>
    public class CustContactManBLL
    {
        private readonly CustContactManDAL dal = new CustContactManDAL();

        /// <summary>
        /// 客户的联系人，主联系人在前
        /// </summary>
        public DataTable GetList(string custKey)
        {
            return dal.GetList(custKey);
        }

        /// <summary>
        /// 联系人电话是否已存在
        /// </summary>
        public bool CheckPhoneExists(string phoneNo, string strWhere)
        {
            return dal.CheckPhoneExists(phoneNo, strWhere);
        }

        /// <summary>
        /// 按联系人编号取联系人，没有时返回null
        /// </summary>
        public CustContactMan GetCustContactManByKey(string ccmKey)
        {
            CustContactmanData data = new CustContactmanDA().GetModel(ccmKey);
            if (data == null)
            {
                return null;
            }
            CustContactMan model = new CustContactMan();
            model.CCM_TEL = data.CcmTel;
            model.CCM_KEY = data.CcmKey;
            model.CCM_CUST_KEY = data.CcmCustKey;
            model.CCM_NAME = data.CcmName;
            model.CCM_CHIEFLY_FG = data.CcmChieflyFg;
            model.CCM_Avatar_URL = dal.GetAvatarUrl(ccmKey);
            return model;
        }

        /// <summary>
        /// 设为客户的主联系人 (客户的其他联系人不再是主联系人)
        /// </summary>
        public bool SetMainContactMan(CustContactMan model)
        {
            return dal.SetMainContactMan(model.CCM_KEY, model.CCM_CUST_KEY, model.CCM_LST_MAINT_BY, model.CCM_LST_MAINT_DT);
        }

        /// <summary>
        /// 联系人可否删除：沟通记录、活动、预约、投诉、咨询、销售线索用到他时不可
        /// </summary>
        public bool AllowDelete(string ccmKey, string custKey)
        {
            return !dal.IsReferenced(ccmKey);
        }

        /// <summary>
        /// 删除客户的联系人 (标为已删除)
        /// </summary>
        public bool Delete(string ccmKey, string custKey)
        {
            return dal.Delete(ccmKey, custKey);
        }

        /// <summary>
        /// 联系人的一个其他联系方式；没有时返回null
        /// </summary>
        public CustOtherContact GetOtherContactByCoCID(int cocId)
        {
            DataTable dt = dal.GetOtherContactByCoCID(cocId);
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            CustOtherContact model = new CustOtherContact();
            model.COC_ID = cocId;
            model.COC_CCM_KEY = dt.Rows[0]["COC_CCM_KEY"].ToString();
            model.COC_TYPE_CD = Lorrolio.CRMS.Common.Method.FixToInt(dt.Rows[0]["COC_TYPE_CD"]);
            model.COC_TYPE_NAME = dt.Rows[0]["COC_TYPE_NAME"].ToString();
            model.COC_VALUE = dt.Rows[0]["COC_VALUE"].ToString();
            return model;
        }

        public bool AddOtherContact(CustOtherContact model)
        {
            return dal.AddOtherContact(model.COC_CCM_KEY, model.COC_TYPE_CD, model.COC_VALUE);
        }

        public bool UpdateOtherContact(CustOtherContact model)
        {
            return dal.UpdateOtherContact(model.COC_ID, model.COC_TYPE_CD, model.COC_VALUE);
        }
    }
}
