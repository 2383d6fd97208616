using System.Data;
using System.Text;
using Lorrolio.CRMS.Entities;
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
            if (string.IsNullOrEmpty(ccmKey))
            {
                return null;
            }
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
            model.CCM_EMAIL = data.CcmEmail;
            return model;
        }
    

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (联系人模块 10020 的可查询列：1002001 姓名、1002002 客户名称、1002003 电话或手机)
        /// </summary>
        public void GetCondition(ref UserQuery userQuery, int moduleId)
        {
            StringBuilder where = new StringBuilder();
            if (userQuery.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in userQuery.ListUserQueryDetail)
                {
                    if (string.IsNullOrEmpty(detail.UQD_ColumnValue))
                    {
                        continue;
                    }
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    switch (detail.UQD_ColumnID)
                    {
                        case 1002001:
                            where.Append(" AND CUST_CONTACTMAN.CCM_NAME LIKE N'%" + value + "%'");
                            break;
                        case 1002002:
                            where.Append(" AND EXISTS (SELECT 1 FROM CUST cq WHERE cq.CUST_KEY = CUST_CONTACTMAN.CCM_CUST_KEY AND cq.CUS_NM_LINE LIKE N'%" + value + "%')");
                            break;
                        case 1002003:
                            where.Append(" AND (CUST_CONTACTMAN.CCM_TEL LIKE N'%" + value + "%' OR CUST_CONTACTMAN.CCM_MOBILE_PHONE LIKE N'%" + value + "%')");
                            break;
                    }
                }
            }
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 联系人列表第 pageIndex 页 (带客户名称)；useRight 3 时只列 empNo 可看的客户的联系人；recordCount 为总行数
        /// </summary>
        public DataTable Get_CCM_List(int pageSize, int pageIndex, ref int recordCount, string strWhere, string joinStr, string sort, int useRight, string empNo)
        {
            return dal.GetPagedList(pageSize, pageIndex, ref recordCount, strWhere, joinStr, sort, useRight == 3, empNo);
        }
    }
}
