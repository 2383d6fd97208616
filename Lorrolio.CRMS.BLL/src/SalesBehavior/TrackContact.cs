/*
 * Sales-contact logic over TrackContactDA. It reads one record with its customer and lead data,
 * builds custom-query SQL fragments, pages the list with the configured page size, and writes
 * records. The GetCondition fragment starts with AND, while InitGridList takes a clause starting
 * with WHERE, so the fragment has to be placed after such a clause.
 */
using System.Configuration;
using System.Data;
using System.Text;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SalesBehavior;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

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
            // The caller's reference is replaced, not filled, so rows already in the caller's
            // table are not kept.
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
            // Only an exactly empty string keeps the caller's value; any other result, including
            // null, replaces it.
            if (name != string.Empty) ccmName = name;
        }

        /// <summary>
        /// 接触记录及其商机的状态 (SRF_STATUS)，记录不存在时为null
        /// </summary>
        public DataTable EditEnableTrackContact(string key, string empNo)
        {
            DataTable dt = dal.GetDetail(key);
            // Null stands for both a null result and an empty table, so callers need only one
            // check.
            return dt == null || dt.Rows.Count == 0 ? null : dt;
        }

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (接触记录模块 30040 的可查询列：6140 主题、6141 客户名称、6142 接触的人)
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
                    // Quotes are doubled as in the other builders. For 6142 the value X becomes "
                    // AND a.SL_VISIT_PERSON LIKE N'%X%'", and unknown column IDs add nothing.
                    // UQ_WhereString is replaced, not appended to.
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    switch (detail.UQD_ColumnID)
                    {
                        case 6140:
                            where.Append(" AND a.SL_LEAD_TITLE LIKE N'%" + value + "%'");
                            break;
                        case 6141:
                            where.Append(" AND b.CUS_NM_LINE LIKE N'%" + value + "%'");
                            break;
                        case 6142:
                            where.Append(" AND a.SL_VISIT_PERSON LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 接触记录列表第 pageIndex 页；strWhere 以 " where " 起首 (a 接触记录、b 客户、d 商机、EMP 商机的业务员)
        /// </summary>
        public DataTable InitGridList(string strWhere, string strSort, int pageIndex, out int recordCount, string empNo)
        {
            return dal.GetList(strWhere, strSort, empNo, pageIndex, ListPageSize, out recordCount);
        }

        public void Delete(TrackContactData model)
        {
            dal.Delete(model.SL_KEY);
        }

        /// <summary>
        /// 列表每页行数 (SYS_INFO 10，未设时取 appSettings 的 DefaultPageSize)，与画面的分页一致
        /// </summary>
        private static int ListPageSize
        {
            get
            {
                // Uses the SYS_INFO page size, falling back to DefaultPageSize when that gives 0.
                SysInfo info = new SysInfoBL().Select((int)ConstantEnum.SysInfoEnum.PageSize);
                int size = info == null ? 0 : Method.FixToInt(info.Sys_Value);
                return size == 0 ? Method.FixToInt(ConfigurationManager.AppSettings["DefaultPageSize"]) : size;
            }
        }
    }
}
