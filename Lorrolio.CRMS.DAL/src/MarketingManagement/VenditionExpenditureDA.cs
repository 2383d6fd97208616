/*
 * Static helpers for quotation data: one builds an empty in-memory DataTable with the quotation
 * master columns, and the other runs a caller-filtered query against CODE_DESCR. No instance is
 * needed, and only the query uses the shared SqlHelper.
 */
namespace Lorrolio.CRMS.DAL.MarketingManagement
{
    using Lorrolio.CRMS.Common;
    using System;
    using System.Data;
    using System.Data.SqlClient;

    public class VenditionExpenditureDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Builds the schema only and reads nothing from the database. When addNullRow is true, one
        /// row is added whose columns are all DBNull, because no column has a default value.
        /// </summary>
        public static DataTable GetQuotmastDataTable(bool addNullRow)
        {
            DataTable dataTable = new DataTable("Quotmast");
            dataTable.Columns.Add("QUOT_NO", typeof(string));
            dataTable.Columns.Add("QUOT_CUST_KEY", typeof(Int32));
            dataTable.Columns.Add("QUOT_CUST_NAME", typeof(string));
            dataTable.Columns.Add("QUOT_ADDR", typeof(string));
            dataTable.Columns.Add("QUOT_STATE", typeof(string));
            dataTable.Columns.Add("QUOT_CITY", typeof(string));
            dataTable.Columns.Add("QUOT_ZIP", typeof(string));
            dataTable.Columns.Add("QUOT_PHONE", typeof(string));
            dataTable.Columns.Add("QUOT_CREATE_BY", typeof(string));
            dataTable.Columns.Add("QUOT_CREATE_DT", typeof(DateTime));
            dataTable.Columns.Add("QUOT_LST_MAINT_BY", typeof(string));
            dataTable.Columns.Add("QUOT_LST_MAINT_DT", typeof(DateTime));
            dataTable.Columns.Add("QUOT_TOTAL", typeof(decimal));
            dataTable.Columns.Add("QUOT_CHECKER", typeof(string));
            dataTable.Columns.Add("QUOT_CHECKED", typeof(Int16));
            dataTable.Columns.Add("QUOT_AUDI", typeof(string));
            dataTable.Columns.Add("QUOT_DSCN_RATE", typeof(Int16));
            dataTable.Columns.Add("QUOT_SALES_TAX_AMT", typeof(decimal));
            dataTable.Columns.Add("QUOT_COST_AMT", typeof(decimal));
            dataTable.Columns.Add("QUOT_CHECK_MEMO", typeof(string));
            dataTable.Columns.Add("QUOT_AUDI_MEMO", typeof(string));
            dataTable.Columns.Add("QUOT_REMARK", typeof(string));
            dataTable.Columns.Add("QUOT_DEFAULT", typeof(string));
            if (!addNullRow)
                return dataTable;
            DataRow newRow = dataTable.NewRow();
            dataTable.Rows.Add(newRow);
            return dataTable;
        }

        public static DataTable GetSearcheResult(string sql, SqlParameter[] parameters)
        {
            DataTable dataTable = new DataTable();
            try
            {
                // sql follows WHERE directly, so it must be a non-empty condition, e.g.
                // CDE_INT_TYP_CD=@type with @type supplied in parameters.
                database.LoadData(CommandType.Text, "SELECT * FROM CODE_DESCR WHERE " + sql, out dataTable, parameters);
            }
            catch (Exception)
            {
            }
            // Any exception from LoadData is caught and not rethrown, so callers get this table
            // instead of an error. It is the empty table created above unless LoadData had already
            // assigned it.
            return dataTable;
        }

    }
}
