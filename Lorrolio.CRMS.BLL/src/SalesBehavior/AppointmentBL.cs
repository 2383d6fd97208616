/*
 * Business layer for appointments. New appointments are written through TrackContactDA, while
 * reads, updates, deletes, contact lists and paging use AppointmentDA. GetCondition turns a user's
 * saved query values into an SQL filter stored on the UserQuery. That filter is meant to come back
 * as the where value for GetList. Both GetList overloads run the same data-layer query and copy
 * its total count onto whichever model carries the paging fields.
 */
using System.Data;
using System.Text;
using Lorrolio.CRMS.DAL.SalesBehavior;
using Lorrolio.CRMS.Entities;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    /// <summary>
    /// 业务逻辑类 AppointmentBL (预约 SALES_APPOINTMENT)
    /// </summary>
    public class AppointmentBL
    {
        /// <summary>
        /// Inserts go through the contact-tracking data class rather than AppointmentDA, so Add
        /// follows TrackContactDA's insert logic.
        /// </summary>
        private readonly TrackContactDA dal = new TrackContactDA();

        public void Add(AppointmentData model)
        {
            dal.AddAppointment(model);
        }

        private readonly AppointmentDA appointmentDal = new AppointmentDA();

        /// <summary>
        /// 按预约编号取预约 (连同客户名称)，没有时返回null
        /// </summary>
        public AppointmentData GetModel(string key)
        {
            return appointmentDal.GetModel(key);
        }

        public void Update(AppointmentData model)
        {
            appointmentDal.Update(model);
        }

        public void Delete(string key)
        {
            appointmentDal.Delete(key);
        }

        /// <summary>
        /// 客户的联系人 (CCM_KEY、CCM_NAME、CCM_TEL、CCM_CHIEFLY_FG)
        /// </summary>
        public DataTable ContactList(string custKey)
        {
            return appointmentDal.ContactList(custKey);
        }

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (预约模块的可查询列：6101 主题、6102 客户名称、6103 业务员)
        /// </summary>
        public void GetCondition(ref UserQuery userQuery, int moduleId)
        {
            // Each filled-in value adds one " AND ..." clause. With no values the result is empty;
            // otherwise it starts with " AND " so it can follow an existing WHERE. Example:
            // subject O'Neil gives " AND a.SA_CONTACT_TITLE LIKE N'%O''Neil%'".
            StringBuilder where = new StringBuilder();
            if (userQuery.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in userQuery.ListUserQueryDetail)
                {
                    if (string.IsNullOrEmpty(detail.UQD_ColumnValue))
                    {
                        continue;
                    }
                    // Doubling each single quote keeps the value inside the N'...' literal.
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    // Column IDs other than the three listed add nothing and are skipped silently.
                    switch (detail.UQD_ColumnID)
                    {
                        case 6101:
                            where.Append(" AND a.SA_CONTACT_TITLE LIKE N'%" + value + "%'");
                            break;
                        case 6102:
                            where.Append(" AND b.CUS_NM_LINE LIKE N'%" + value + "%'");
                            break;
                        case 6103:
                            where.Append(" AND EMP.EMP_NAME LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            // The previous UQ_WhereString is overwritten, so repeated calls do not accumulate
            // clauses.
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 预约列表第 model.PageIndex 页 (条件 model.where)，总笔数填入 model.RecordCount
        /// </summary>
        public DataTable GetList(ref UserQuery model, string strSort, string empNo)
        {
            // The data layer reports the total across all pages through recordCount. Copying it
            // onto the model lets the caller's pager read it next to the returned page of rows.
            int recordCount;
            DataTable dt = appointmentDal.GetList(model.where, strSort, empNo, model.PageIndex, model.PageSize, out recordCount);
            model.RecordCount = recordCount;
            return dt;
        }

        /// <summary>
        /// 客户的预约列表 (AppointmentList_sub) 第 model.PageIndex 页 (条件 model.where)，总笔数填入 model.RecordCount
        /// </summary>
        public DataTable GetList(ref AppointmentData model, string strSort, string empNo)
        {
            int recordCount;
            DataTable dt = appointmentDal.GetList(model.where, strSort, empNo, model.PageIndex, model.PageSize, out recordCount);
            model.RecordCount = recordCount;
            return dt;
        }
    }
}
