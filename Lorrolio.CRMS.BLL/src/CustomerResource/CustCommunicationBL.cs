/*
 * Business layer for customer communication records. List, get, add and update pass through to
 * CustCommunicationDAL, and Delete also removes the record's attachment links. GetCondition builds
 * the where fragment that GetCommunicationList later receives as strWhere.
 */
using System.Data;
using System.Text;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 CustCommunicationBL (客户的联络记录 CUST_COMMUNICATION)
    /// </summary>
    public class CustCommunicationBL
    {
        /// <summary>
        /// One DAL instance is shared by all methods of this object.
        /// </summary>
        private readonly CustCommunicationDAL dal = new CustCommunicationDAL();

        /// <summary>
        /// 沟通记录，最近的在前；strWhere 如 " AND CC_CUST_KEY=N'...'"，strTop 如 "TOP 3"
        /// </summary>
        public DataTable GetList(string strWhere, string strTop)
        {
            return dal.GetList(strWhere, strTop);
        }

        public CUST_COMMUNICATION GetModel(string ccKey)
        {
            return dal.GetModel(ccKey);
        }

        public bool Add(CUST_COMMUNICATION model)
        {
            return dal.Add(model);
        }

        public bool Update(CUST_COMMUNICATION model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 删除沟通记录与其附件记录
        /// </summary>
        public bool Delete(string ccKey)
        {
            // The record is deleted first; when the DAL reports failure, attachments are left
            // alone and false is returned.
            if (!dal.Delete(ccKey))
            {
                return false;
            }
            // Attachment links of type CommunicationDoc keyed by ccKey are removed. The result of
            // DeleteRel is not checked, so true only means the record itself was deleted.
            new AttachmentBl().DeleteRel(ccKey, (int)ConstantEnum.AttachmentType.CommunicationDoc);
            return true;
        }

        /// <summary>
        /// 客制查询 (模块 1 联系记录) 的条件：7011 主题、7012 客户名称、7013 联系内容
        /// </summary>
        public void GetCondition(UserQuery userQuery, int moduleId)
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
                    // Quotes are doubled to keep the value inside its N'...' literal, and empty
                    // values add nothing. The aliases CC and C have to exist in the list query.
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    switch (detail.UQD_ColumnID)
                    {
                        case 7011:
                            where.Append(" AND CC.CC_TITLE LIKE N'%" + value + "%'");
                            break;
                        case 7012:
                            where.Append(" AND C.CUS_NM_LINE LIKE N'%" + value + "%'");
                            break;
                        case 7013:
                            where.Append(" AND CC.CC_CONTENT LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            // The previous UQ_WhereString is replaced, and becomes empty when no column has a
            // value.
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 沟通记录列表第 pageIndex 页 (countJoin 为计数时的关联，与 strJoin 同表，不另用)
        /// </summary>
        public DataTable GetCommunicationList(int pageSize, int pageIndex, ref int recordCount, string strWhere, string strJoin, string strSort, int authority, string empNo, string countJoin)
        {
            // authority and empNo are passed on unchanged.
            return dal.GetCommunicationList(pageSize, pageIndex, ref recordCount, strWhere, strJoin, strSort, authority, empNo);
        }
    }
}
