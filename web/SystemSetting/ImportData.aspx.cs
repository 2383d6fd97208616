/*
 * Imports rows from an uploaded .xls workbook into a chosen import table, exports a chosen table,
 * and serves a template file. An upload is saved under ExcelFile with a time-based name.
 * ExcelToTable opens the file through Excel COM automation, and InsertIntoTable reads the first
 * sheet row by row and hands each row to the business layer. The workbook is released and the file
 * deleted in every outcome. Failures come back as an HTML message string, and an empty string
 * means success.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data;
using System.Security;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using Excel;
using Lorrolio.CRMS.BLL.SystemSetting;

public class SystemSetting_ImportData : PageBase
{
    protected DropDownList ddlImportTable;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected Button btnDownload;
    protected FileUpload fuFile;
    protected Button btnUpload;
    protected Literal ltMsg;
    protected DropDownList ddlImportOut;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected Button btnImportOut;
    protected HtmlForm form1;

    #region 自定义变量

    /// <summary>
    /// Shared business object that supplies the table list, column counts and insert SQL, inserts
    /// rows, and exports data.
    /// </summary>
    private ImportData blImportData = new ImportData();

    #endregion
    #region 页面事件
    /// <summary>
    /// 页面加载事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            DataTable tblImport= blImportData.GetImportTable();
            ddlImportTable.DataSource = tblImport;
            ddlImportTable.DataTextField = "IT_TABLE_DESC";
            ddlImportTable.DataValueField = "IT_TABLE_ID";
            ddlImportTable.DataBind();
            // Each stored description passes through GetMutillanguage for display, while the item
            // values stay table ids.
            foreach (ListItem item in ddlImportTable.Items) item.Text = GetMutillanguage(item.Text);

            // Both lists are bound from the same table, so import and export offer the same
            // choices.
            ddlImportOut.DataSource = tblImport;
            ddlImportOut.DataTextField = "IT_TABLE_DESC";
            ddlImportOut.DataValueField = "IT_TABLE_ID";
            ddlImportOut.DataBind();
            foreach (ListItem item in ddlImportOut.Items) item.Text = GetMutillanguage(item.Text);

            // The client function EnableUpload runs first, and a false return cancels the
            // postback.
            this.btnUpload.Attributes.Add("onclick", "return EnableUpload()");
        }
    }
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        //验证用户选择的文件是否合法
        string strPath = this.fuFile.FileName.Trim();
        string strFilePath = "";
        ltMsg.Text = "";
        // This is a case-insensitive substring check, so "a.XLS" and "a.xlsx" pass while "a.csv"
        // is refused.
        if (strPath.IndexOf(".xls", StringComparison.CurrentCultureIgnoreCase) == -1)
        {
            DisplayClientMessage("只能输入.xls文件！");
            return;
        }

        //存储路径是否存在
        strFilePath = Server.MapPath("ExcelFile");
        if (!System.IO.Directory.Exists(strFilePath))
        {
            System.IO.Directory.CreateDirectory(strFilePath);
        }

        ///获取用户输入的文件路径
        string strSaveFile = "";
        if (strPath != "")
        {
            // The saved name comes from the current time. If another upload produced the same
            // name, the later one is refused.
            strSaveFile = strFilePath + "\\" + DateTime.Now.ToString("yyyyMMddhhmmssms") + ".xls";
            if (System.IO.File.Exists(strSaveFile))
            {
                DisplayClientMessage("文件已经存在!");
                return;
            }
            // The length limit applies to the client's file name, not to the saved path.
            if (strPath.Length >= 50)
            {
                DisplayClientMessage("文件名长度不能超过50！");
                return;
            }

            if (fuFile.HasFile)
            {
                fuFile.SaveAs(strSaveFile);
            }

            //导入数据表
            String msg = this.ExcelToTable(strSaveFile,Convert.ToInt32(this.ddlImportTable.SelectedValue));
            if (msg == "")
            {
                DisplayClientMessage("数据导入成功！");
            }
            else
            {
                this.ltMsg.Text = msg;
            }
        }
    }
    #endregion  

    protected void btnImportOut_Click(object sender, EventArgs e)
    {
        int intImporttableId = Convert.ToInt32(this.ddlImportOut.SelectedValue);
        blImportData.ImportOutData(intImporttableId, this.Page, this.ddlImportOut.SelectedItem.Text);
    }

    #region Excel导入数据
    /*******************************************************************
    * 函 数 名:ExcelToTable
    * 功能描述:Excel导入数据
    * 参 数:
    * filePath- 文件路径
    * intImportTableId - 导入表编号
    * 返回 值:Excel导入数据
    ********************************************************************/
    public string ExcelToTable(string filePath,int intImportTableId)
    {
        Excel.Application ExcelApp = new Excel.Application();
        Excel.Workbook ExcelBook;
        // Missing.Value fills every optional parameter of the COM Workbooks.Open call.
        object oMissiong = System.Reflection.Missing.Value;
        ExcelApp.Visible = false;
        String msg = "";
        //打开流异常时抛出提示
        try
        {
            ExcelBook = ExcelApp.Workbooks.Open(filePath,
                oMissiong, oMissiong, oMissiong, oMissiong, oMissiong,
                oMissiong, oMissiong, oMissiong, oMissiong, oMissiong,
                oMissiong, oMissiong, oMissiong, oMissiong);
        }
        catch
        {
            // The finally block below is never reached on this path, so Excel is quit and the
            // uploaded file deleted here.
            msg = "<font color='red'>打开EXCEL文件出错!请选择正确的EXCEL文件</font>";
            ExcelApp.Quit();
            Marshal.ReleaseComObject(ExcelApp);
            ExcelApp = null;
            System.IO.File.Delete(filePath);
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            return msg;
        }
        // The first open only tests whether the file can be read; the workbook is closed and
        // opened again for the import.
        ExcelBook.Close(false, Type.Missing, Type.Missing);
        Marshal.ReleaseComObject(ExcelBook);
        ExcelBook = ExcelApp.Workbooks.Open(filePath,
               oMissiong, oMissiong, oMissiong, oMissiong, oMissiong,
               oMissiong, oMissiong, oMissiong, oMissiong, oMissiong,
               oMissiong, oMissiong, oMissiong, oMissiong);
        // Sheets is 1-based, so only the first worksheet is imported.
        Excel.Worksheet ThisSheet = (Excel.Worksheet)ExcelBook.Sheets[1];
        try
        {
            // Reading starts at row 3, so rows 1 and 2 are never imported.
            msg = this.InsertIntoTable(ThisSheet, 3, blImportData.GetImportTableColumnsCount(intImportTableId), intImportTableId);
        }
        catch
        {
            // Any exception during insertion replaces the per-row messages gathered so far with a
            // single failure text.
            msg = "<font color='red'>导入失败！</font>";
        }
        finally
        {
            //释放资源并清理进程
            ExcelBook.Save();
            // Each COM object is released and Excel is quit. The forced collection then finalizes
            // the remaining wrappers so the Excel process can exit. The uploaded file is deleted
            // whether or not the import succeeded.
            Marshal.ReleaseComObject(ThisSheet);
            ThisSheet = null;
            ExcelBook.Close(false, Type.Missing, Type.Missing);
            Marshal.ReleaseComObject(ExcelBook);
            ExcelBook = null;
            ExcelApp.Workbooks.Close();
            Marshal.ReleaseComObject(ExcelApp.Workbooks);
            ExcelApp.Quit();
            Marshal.ReleaseComObject(ExcelApp);
            ExcelApp = null;
            System.IO.File.Delete(filePath);
            //清理进程
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }
        return msg;
    }

    /*******************************************************************
    * 函 数 名:InsertIntoTable
    * 功能描述:保存数据
    * 参 数: ThisSheet - Excel表格
    *         intImportTableId - 导入表编号
    * 返回 值:错误信息
    * 备    注:数据导入已列为单位
    ********************************************************************/
    private string InsertIntoTable(Excel.Worksheet ThisSheet, int startNum, int intColumnsCount, int intImportTableId)
    {
        //取起始行数据
        int row = startNum;
        Excel.Range Range = (Excel.Range)ThisSheet.Cells[row, 1];
        String msg = "";

        string strSql = blImportData.GetInsertIntoTableSql(intImportTableId);
        int intErrorDataCount = 0;
        int intMaxErrorCount = 50;

        // The loop ends at the first row whose column 1 is empty, or when the error count passes
        // 50. With 51 consecutive failures it stops after the 51st, and the notice below is added.
        while (Range.Text.ToString() != "" && intErrorDataCount <= intMaxErrorCount)
        {
            //列值
            System.Collections.Hashtable htKeyValue = new System.Collections.Hashtable();
            //下一行数据
            int col;
            for (col = 0; col < intColumnsCount; col++)
            {
                Range = (Excel.Range)ThisSheet.Cells[row, col + 1];
                // Keys are 0-based column indexes, and values are each cell's displayed text, so
                // sheet formatting affects what is inserted.
                htKeyValue.Add(col, Range.Text);
            }
            // strSql is fetched once before the loop and reused for every row.
            bool blnResult = blImportData.InsertIntoTable(htKeyValue, intImportTableId, strSql);
            if (!blnResult)
            {
                string strErrorRow = "";
                for (int i = 0; i < intColumnsCount; i++)
                {
                    // Cell text is HTML-encoded before it enters the markup, and cells are joined
                    // with "|", giving "数据[a|b|c]导入失败".
                    string strCellText = HttpUtility.HtmlEncode(htKeyValue[i].ToString());
                    strErrorRow += strErrorRow == "" ? "<font color='red'>数据[" + strCellText : "|" + strCellText;
                }
                strErrorRow += "]导入失败</font><br />";
                msg += strErrorRow;
                intErrorDataCount += 1;
            }
            row++;
            Range = (Excel.Range)ThisSheet.Cells[row, 1];
        }
        Range = null;
        //intErrorDataCount：错误记录数
        if (intErrorDataCount >= intMaxErrorCount)
        {
            msg += "<font color='red'>导入数据出错大于[" + intMaxErrorCount.ToString() + "]系统终止运行!</font>";
        }
        return msg;
    }

    #endregion
    #region 文件下载
    protected void btnDownload_Click(object sender, EventArgs e)
    {
        string fileName = "";       
        // Streams the fixed template as an attachment with an explicit length. Response.End then
        // stops any further page output.
        fileName = Server.MapPath("Files/CUST.xls");
        if (System.IO.File.Exists(fileName))
        {
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(fileName);
            Response.Clear();
            Response.ClearHeaders();
            Response.Buffer = false;
            Response.AppendHeader("Content-Disposition", "attachment;filename=CUST.Xls");
            Response.AppendHeader("Content-Length", fileInfo.Length.ToString());
            Response.ContentType = "application/octet-stream";
            Response.WriteFile(fileName);
            Response.Flush();
            Response.End();
        }
        else
        {
            // If the template is missing, only an alert script is written.
            Response.Write("<script langauge=javascript>alert('模板文件未找到!');</script>");
            Response.End();
        }
    }
    #endregion

   
}
