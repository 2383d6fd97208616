/*
 * Business layer for customer contacts and their other contact methods. Most methods pass straight
 * to CustContactManDAL. GetCondition builds a where fragment for Get_CCM_List, SetMainContactMan
 * unpacks a contact into the DAL's arguments, AllowDelete inverts the DAL's reference check, and
 * GetOtherContactByCoCID maps a DataTable row into a CustOtherContact.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;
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
            // This overload has no row limit, unlike the one taking strTop.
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
            return dal.GetModel(ccmKey);
        }
    
        /// <summary>
        /// 客户的联系人，主联系人在前；strTop 如 "TOP 3"
        /// </summary>
        public DataTable GetList(string custKey, string strTop)
        {
            return dal.GetList(custKey, strTop);
        }

        public bool Add(CustContactMan model)
        {
            return dal.Add(model);
        }

        public bool Update(CustContactMan model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 联系人的其他联系方式 (新联系人 "0" 时为空表)
        /// </summary>
        public List<CustOtherContact> GetOtherContactsByKey(string ccmKey)
        {
            return dal.GetOtherContacts(ccmKey);
        }

        public bool DeleteOtherContact(string cocId)
        {
            // The string id is converted with Method.FixToInt before the delete.
            return dal.DeleteOtherContact(Method.FixToInt(cocId));
        }

        /// <summary>
        /// 客制查询 (模块 10020 联系人) 的条件：7001 客户名称、7002 联系人姓名、7003 联系电话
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
                    // Quotes are doubled for the N'...' literal. The clauses use the alias cc for
                    // the customer and the full table name CUST_CONTACTMAN, which the list query
                    // has to provide.
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    switch (detail.UQD_ColumnID)
                    {
                        case 7001:
                            where.Append(" AND cc.CUS_NM_LINE LIKE N'%" + value + "%'");
                            break;
                        case 7002:
                            where.Append(" AND CUST_CONTACTMAN.CCM_NAME LIKE N'%" + value + "%'");
                            break;
                        case 7003:
                            where.Append(" AND CUST_CONTACTMAN.CCM_TEL LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            // UQ_WhereString is replaced, and is empty when no value was given.
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 联系人列表第 pageIndex 页；isAllView 3 时只列 empNo 负责的客户的联系人
        /// </summary>
        public DataTable Get_CCM_List(int pageSize, int pageIndex, ref int recordCount, string strWhere, string joinTable, string strSort, int isAllView, string empNo)
        {
            // isAllView stays an int here and is passed on as given.
            return dal.Get_CCM_List(pageSize, pageIndex, ref recordCount, strWhere, joinTable, strSort, isAllView, empNo);
        }

        /// <summary>
        /// 设为客户的主联系人 (客户的其他联系人不再是主联系人)
        /// </summary>
        public bool SetMainContactMan(CustContactMan model)
        {
            // Only the key, the customer key and the two maintainer fields are read from the
            // model, so those must be set before the call.
            return dal.SetMainContactMan(model.CCM_KEY, model.CCM_CUST_KEY, model.CCM_LST_MAINT_BY, model.CCM_LST_MAINT_DT);
        }
        /// <summary>
        /// 联系人可否删除：沟通记录、活动、预约、投诉、咨询、销售线索用到他时不可
        /// </summary>
        public bool AllowDelete(string ccmKey, string custKey)
        {
            // Returns true exactly when IsReferenced reports no use of ccmKey; custKey does not
            // affect the answer.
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
            // A null table or one with no rows yields null; otherwise only the first row is used.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            CustOtherContact model = new CustOtherContact();
            // COC_ID comes from the argument and the other fields from the row.
            model.COC_ID = cocId;
            // A DBNull column becomes an empty string through ToString; the type code below is
            // converted with Method.FixToInt.
            model.COC_CCM_KEY = dt.Rows[0]["COC_CCM_KEY"].ToString();
            model.COC_TYPE_CD = Lorrolio.CRMS.Common.Method.FixToInt(dt.Rows[0]["COC_TYPE_CD"]);
            model.COC_TYPE_NAME = dt.Rows[0]["COC_TYPE_NAME"].ToString();
            model.COC_VALUE = dt.Rows[0]["COC_VALUE"].ToString();
            return model;
        }
        public bool AddOtherContact(CustOtherContact model)
        {
            // Only the owner key, type code and value are passed; COC_ID and COC_TYPE_NAME on the
            // model are not used.
            return dal.AddOtherContact(model.COC_CCM_KEY, model.COC_TYPE_CD, model.COC_VALUE);
        }
        public bool UpdateOtherContact(CustOtherContact model)
        {
            // The row is matched by COC_ID, and only the type code and value change; the owning
            // contact key is not passed.
            return dal.UpdateOtherContact(model.COC_ID, model.COC_TYPE_CD, model.COC_VALUE);
        }
}
}
