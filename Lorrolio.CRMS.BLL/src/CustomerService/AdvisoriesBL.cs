/*
 * Business layer for customer advisories. GetModel turns the DAL's single-row DataTable into an
 * Advisories object through Method.FixTo* converters. GetCondition builds the SQL filter text from
 * user query details and stores it back on the query object, and callers then pass it to
 * Get_ADV_List as strWhere. The remaining methods forward to one shared AdvisoriesDA.
 */
using System.Data;
using System.Text;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.CustomerService;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerService;

namespace Lorrolio.CRMS.BLL.CustomerService
{
    /// <summary>
    /// 业务逻辑类 AdvisoriesBL (客户咨询 ADVISORIES)
    /// </summary>
    public class AdvisoriesBL
    {
        private readonly AdvisoriesDA dal = new AdvisoriesDA();

        /// <summary>
        /// 按咨询编号取咨询，没有时返回null
        /// </summary>
        public Advisories GetModel(string key)
        {
            DataTable dt = dal.GetModel(key);
            // A null table and an empty table both return null, so callers need only one check for
            // "not found".
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            Advisories model = new Advisories();
            // Every column named below must exist in the row. The DataRow string indexer throws
            // ArgumentException for a missing column. Each value goes through the Method.FixTo*
            // converter that matches its property type.
            model.ADV_KEY = Method.FixToString(row["ADV_KEY"]);
            model.ADV_TYPE = Method.FixToInt(row["ADV_TYPE"]);
            model.ADV_DATE = Method.FixToDateTime(row["ADV_DATE"]);
            model.ADV_CUST_KEY = Method.FixToString(row["ADV_CUST_KEY"]);
            model.ADV_CUST_NAME = Method.FixToString(row["ADV_CUST_NAME"]);
            model.ADV_CUST_TEL = Method.FixToString(row["ADV_CUST_TEL"]);
            model.ADV_CUST_MAIL = Method.FixToString(row["ADV_CUST_MAIL"]);
            model.ADV_CUST_COUNTRYID = Method.FixToInt(row["ADV_CUST_COUNTRYID"]);
            model.ADV_CUST_PROVINCEID = Method.FixToInt(row["ADV_CUST_PROVINCEID"]);
            model.ADV_CUST_CITYID = Method.FixToInt(row["ADV_CUST_CITYID"]);
            model.ADV_CUST_DETAILADDR = Method.FixToString(row["ADV_CUST_DETAILADDR"]);
            model.ADV_CONTACTS = Method.FixToString(row["ADV_CONTACTS"]);
            model.ADV_PROD_CD = Method.FixToString(row["ADV_PROD_CD"]);
            model.ADV_PROD_PROBLEM_TYPE = Method.FixToInt(row["ADV_PROD_PROBLEM_TYPE"]);
            // The quantity is read as a decimal, not an int.
            model.ADV_PROD_QTY = Method.FixToDec(row["ADV_PROD_QTY"]);
            model.ADV_PROD_CATEGORY = Method.FixToInt(row["ADV_PROD_CATEGORY"]);
            model.ADV_SOURCE = Method.FixToInt(row["ADV_SOURCE"]);
            model.ADV_PRO_SUMMAR = Method.FixToString(row["ADV_PRO_SUMMAR"]);
            model.ADV_PRO_DESC = Method.FixToString(row["ADV_PRO_DESC"]);
            model.ADV_STATUS = Method.FixToInt(row["ADV_STATUS"]);
            model.ADV_CURRENT_PROC_BY = Method.FixToString(row["ADV_CURRENT_PROC_BY"]);
            model.ADV_CREATE_BY = Method.FixToString(row["ADV_CREATE_BY"]);
            model.ADV_ESCOWNER_NAME = Method.FixToString(row["ADV_ESCOWNER_NAME"]);
            model.ADV_CREATE_DT = Method.FixToDateTime(row["ADV_CREATE_DT"]);
            model.ADV_LST_MAINT_BY = Method.FixToString(row["ADV_LST_MAINT_BY"]);
            model.ADV_LST_MAINT_DT = Method.FixToDateTime(row["ADV_LST_MAINT_DT"]);
            return model;
        }

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (咨询模块 26 与选择咨询 20010 的可查询列：
        /// 2601/20011 客户名称，2602/20012 主题)
        /// </summary>
        public void GetCondition(UserQuery userQuery, int moduleId)
        {
            StringBuilder where = new StringBuilder();
            // A null detail list still sets UQ_WhereString, to an empty string.
            if (userQuery.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in userQuery.ListUserQueryDetail)
                {
                    // Blank values add no condition, so an unfilled query field does not filter
                    // anything.
                    if (string.IsNullOrEmpty(detail.UQD_ColumnValue))
                    {
                        continue;
                    }
                    // Quotes are doubled so the value stays inside one N'...' literal. % and _ in
                    // the value keep their LIKE meaning.
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    // Both list and picker column ids map to the same column. Unknown ids add
                    // nothing. Example: column 2601 with the value Acme's appends " AND
                    // ADV_CUST_NAME LIKE N'%Acme''s%'".
                    switch (detail.UQD_ColumnID)
                    {
                        case 2601:
                        case 20011:
                            where.Append(" AND ADV_CUST_NAME LIKE N'%" + value + "%'");
                            break;
                        case 2602:
                        case 20012:
                            where.Append(" AND ADV_PRO_SUMMAR LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            // The stored string is always replaced, even by an empty one. Each piece starts with "
            // AND" so it can follow an existing condition.
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 咨询列表第 pageIndex 页 (各栏及 ADV_TYPE_NAME、ADV_STATUS_NAME、ADV_PROD_NAME、ADV_CREATE_NAME)，recordCount 为总笔数
        /// </summary>
        public DataTable Get_ADV_List(int pageSize, int pageIndex, ref int recordCount, string strWhere, string strColumns, string strJoin, string strSort)
        {
            // recordCount is filled by reference with the total across all pages. strColumns,
            // strJoin and strSort go to the DAL as SQL text.
            return dal.GetList(pageSize, pageIndex, ref recordCount, strWhere, strColumns, strJoin, strSort);
        }

        public bool Add(Advisories model)
        {
            return dal.Add(model);
        }

        public bool Update(Advisories model)
        {
            return dal.Update(model);
        }

        public bool UpdateStatus(Advisories model)
        {
            // Only the status fields of the model are saved, not the full record.
            return dal.UpdateStatus(model);
        }

        public bool Delete(string key)
        {
            return dal.Delete(key);
        }

        /// <summary>
        /// 咨询明细报表 (Reports/RequestDetails)
        /// </summary>
        public DataTable GetRequestDetails(string strWhere, string strOrder)
        {
            // strWhere and strOrder are SQL text that the DAL places in the report query.
            return dal.GetRequestDetails(strWhere, strOrder);
        }
    }
}
