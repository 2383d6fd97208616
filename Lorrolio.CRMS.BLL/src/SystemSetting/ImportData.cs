/*
 * Exports a configured import table to Excel and passes rows on for insertion. ImportOutData takes
 * the header rows from GetTableHead and the data from GetTableBody, uses the table name from the
 * data layer as the file name, and hands all three to ExcelHelper along with the page.
 * GetTableBody builds its SELECT from the ITC_COLUMN_NAME rows of GetImportTableColumn, so the
 * exported columns follow those rows in order. The other methods forward straight to ImportDataDa.
 */
using System.Data;
using System.Collections;
using System.Web.UI;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Common.Fucntions;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    public class ImportData
    {
        /// <summary>
        /// One data-access instance per ImportData object, shared by every method.
        /// </summary>
        ImportDataDa dalImportData = new ImportDataDa();

        /// <summary>
        /// 获取数据表列别的名称
        /// </summary>
        /// <returns></returns>
        public DataTable GetImportTable()
        {

            return dalImportData.GetImportTable();
           
        }


        /// <summary>
        /// 获取指定的制作列的名称
        /// </summary>
        /// <param name="intImportTableId"></param>
        /// <returns></returns>
        public DataTable GetImportTableColumn(int ImportTableId)
        {
            return dalImportData.GetImportTableColumn(ImportTableId);
        }

        /// <summary>
        /// 获取制作列的Count
        /// </summary>
        /// <param name="intImportTableId"></param>
        /// <returns></returns>
        public int GetImportTableColumnsCount(int intImportTableId)
        {
            return dalImportData.GetImportTableColumnsCount(intImportTableId);
        }
       

        /// <summary>
        /// 导出指定表到excel里面
        /// </summary>
        /// <param name="ImportTableId"></param>
        /// <param name="page"></param>
        /// <param name="strHeader"></param>
        public void ImportOutData(int ImportTableId, Page page, string strHeader)
        {
            DataTable dtTableHead = GetTableHead(ImportTableId);
            DataTable dtTableBody = GetTableBody(ImportTableId);
            string strFileName = dalImportData.GetImportTableNameById(ImportTableId);
            // The workbook is named after the table: a table named CUSTOMER gives "CUSTOMER.xls".
            // The last argument is passed as an empty string.
            ExcelHelper.DataTableToExcel(dtTableHead, dtTableBody, page, strFileName + ".xls", strHeader, "");
        }

        /// <summary>
        /// 获取指定的制作列的表头的名称
        /// </summary>
        /// <param name="intImportTableId"></param>
        /// <returns></returns>
        public DataTable GetTableHead(int ImportTableId)
        {
            return dalImportData.GetTableHead(ImportTableId);
        }

        /// <summary>
        /// 获取指定的制作列的表里面的内容
        /// </summary>
        /// <param name="intImportTableId"></param>
        /// <returns></returns>
        public DataTable GetTableBody(int ImportTableId)
        {
            // Requires at least one configured column row, because the trailing-comma trim below
            // assumes a column name was appended.
            DataTable dtColumns = null;
            //获取数据表列的名称
            dtColumns =GetImportTableColumn(ImportTableId);
            // Builds "Select col1,col2," and then drops the trailing comma. For columns NAME and
            // PHONE on table T, the text becomes "Select NAME,PHONE From T".
            string strSql = "Select ";

            foreach (DataRow dr in dtColumns.Rows)
            {
                // Column names are appended as raw text, in the order the data layer returns the
                // rows.
                strSql += dr["ITC_COLUMN_NAME"].ToString() + ",";
            }
            //获取表头之后

            strSql = strSql.Substring(0, strSql.Length - 1);
            //获取指定的数据表名称
            strSql += " From " + dalImportData.GetImportTableNameById(ImportTableId);
            // The data layer runs the assembled text as is and returns its result table.
            return dalImportData.GetTableBody(strSql);

        }

        /// <summary>
        /// 执行制作sql语句
        /// </summary>
        /// <param name="intImportTableId"></param>
        /// <returns></returns>
        public string GetInsertIntoTableSql(int intImportTableId)
        {
        
            return dalImportData.GetInsertIntoTableSql(intImportTableId);
        }

        /// <summary>
        /// 执行向库中插入数据的操作
        /// </summary>
        /// <param name="htBody"></param>
        /// <param name="intImportTableId"></param>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public bool InsertIntoTable(Hashtable htBody, int intImportTableId, string strSql)
        {
           // strSql and htBody are passed through unchanged. How the keys and values of htBody are
           // used is decided entirely by the data layer.
           return  dalImportData.InsertIntoTable(htBody, intImportTableId, strSql);

        }
       
    }
}
