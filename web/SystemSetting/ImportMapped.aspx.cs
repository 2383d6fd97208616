/*
 * Maps the columns of an uploaded spreadsheet to customer fields and imports its rows. The first
 * load reads the file named by the session's ImportSetting, renders the mapping table from the two
 * HTML templates, and fills the saved-mapping list. On import, a hidden field built by client
 * script gives one mapping entry per column. The mapping is saved under a name if requested. Each
 * row is then validated column by column and turned into INSERT statements for CUST,
 * CUST_CONTACTMAN, CUST_ADDR, CUST_PHONES and CUST_EMP_REL, run once per row. Counts and the error
 * log are stored as an ImportMain record before redirecting to ImportTip.aspx.
 */
using System;
using System.Web.Profile;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Common.Controls;
using System.Collections.Generic;
using Lorrolio.CRMS.BLL;
using System.Text;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;
using static Lorrolio.CRMS.Entities.ConstantEnum;


public partial class ImportMapped : PageBase
{
    /// <summary>
    /// Read again from Session on every request, postbacks included, because the import handler
    /// needs the module id, file names, error limit and owner it carries.
    /// </summary>
    protected ImportSetting modelIS;
    /// <summary>
    /// Filled separately on first load for display and in the import handler, since page fields do
    /// not survive a postback.
    /// </summary>
    protected DataTable dtExcel;
    protected ImportColumnBL bllIC = new ImportColumnBL();
    protected ImportMapperBL bllIM = new ImportMapperBL();
    protected ImportMainBL bllIMN = new ImportMainBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        modelIS = Session["modelIS"] as ImportSetting;
        if (!IsPostBack)
        {
            AuthorizationReview(UserControl.Mapping_Setting);
            // Reads the upload from the ExcelImport folder under UploadPath by its stored real
            // name; the import handler reads the same file again with the two flags swapped.
            dtExcel = bllIM.ExecleDs(modelIS, Server.MapPath(UploadPath + "\\ExcelImport\\" + modelIS.RealName), false, true);
            this.MapperBoxContent.InnerHtml = bllIM.BindMapperBoxContent(dtExcel, modelIS, titleTemplate, rowTemplate);
            bindMapperField();
            // Gives the client script the required fields for this module.
            hiddenReqField.Value = bllIM.bindReqField(modelIS.IM_MODULE_ID);
            chkUserMapper.Attributes.Add("onclick", "chkMapper();");
            ddlMapper.Attributes.Add("onchange", "selectMapperName();");
            chkIsMapper.Attributes.Add("onclick", "chkMapperName();");
        }
    }

    /// <summary>
    /// These four properties hand script-escaped localized messages to the page markup.
    /// </summary>
    protected string deleteTipText
    {
        get
        {
            return GetMutillanguageForScript("COMMON_Message_IsSureToDelete");
        }
    }

    protected string undefineTipText
    {
        get
        {
            return GetMutillanguageForScript("Cust_Import_System_field");
        }
    }

    protected string undefineMapperNameTipText
    {
        get
        {
            return GetMutillanguageForScript("Cust_Import_Underfine_MapperName");
        }
    }

    protected string undefineRepeatselectText
    {
        get
        {
            return GetMutillanguageForScript("Cust_Import_Repeat_selectText");
        }
    }

    /// <summary>
    /// Row markup with four 25% cells; BindMapperBoxContent receives it together with
    /// titleTemplate.
    /// </summary>
    private string rowTemplate
    {
        get
        {
            return " <tr bgcolor='white'><td align='center' width='25%' class='lvtCol'>{0}</td><td bgcolor='#e1e1e1' width='25%'>{1}</td><td width='25%'>{2}</td><td width='25%'>{3}</td></tr>";
        }
    }

    /// <summary>
    /// 设置Tip模板
    /// </summary>
    private string titleTemplate
    {
        get
        {
            return "<table cellspacing='1' cellpadding='5' border='0' width='100%' class='small' style='background-color: rgb(204, 204, 204);'><tr bgcolor='white'><td align='center' width='25%' class='lvtCol'><b>{0}</b></td><td><b>{1}</b></td><td width='25%'><b>{2}</b></td><td width='25%'><b>{3}</b></td>";
        }
    }

    protected void btnPreStep_Click(object sender, EventArgs e)
    {
        Response.Redirect("ImportConfig.aspx?ModuleName=CUST");
    }

    private bool saveMapperName(string[] arr)
    {
        // Returns true when no mapping name is to be saved or the save ran; it returns false only
        // when ImportData throws, and that exception is logged.
        string[] colMapping = null;
        bool isSave = false;
        StringBuilder sbSQL = new StringBuilder();
        if (chkIsMapper.Checked)
        {
            List<string> list = new List<string>();
            // The header template declares @IMR_MAP_ID and stores the new mapper's identity in it.
            // Every detail statement refers to that variable, so all of them are appended to one
            // string and sent as a single batch. Quotes in the name are doubled because {1}
            // appears twice in the template.
            sbSQL.Append(string.Format(SQLImport_MapperTemplate, modelIS.IM_MODULE_ID, txtMapName.Value.Trim().Replace("'", "''"), UserInfo.EMP_EMP_NO, DateTime.Now.ToString(DateTimeEx.DATETIME_FORMAT)));
            for (int i = 0; i < arr.Length; i++)
            {
                colMapping = arr[i].ToString().Split('|');
                // Entry part 2 fills {0} (IMD_CSV_Col) and part 0 fills {1} (IMD_Sys_Col).
                sbSQL.Append(string.Format(SQLImport_Mapper_DetailTemplate, colMapping[2].ToString().Replace("'", "''"), colMapping[0].ToString().Replace("'", "''")));
            }
            list.Add(sbSQL.ToString());
            try
            {
              // The return value is ignored; only an exception counts as failure.
              bllIC.ImportData(list);
                isSave = true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog(ex);
            }
        }
        else
        {
            isSave = true;
        }
        return isSave;

    }

    /// <summary>
    /// Each '#'-separated entry of hiddenField is '|'-separated. Part 0 is the zero-based sheet
    /// column (messages add 1). Part 2 is the target column name. Part 3 is a code where 3, 4 or 5
    /// means a country, province or city lookup. Part 4 is the target table. Part 5 is the type:
    /// "1" number, "3" date, "4" money. Part 6 is the length given to InputText. Part 1 is not read
    /// here.
    /// </summary>
    protected void btnImport_Click(object sender, EventArgs e)
    {
        dtExcel = bllIM.ExecleDs(modelIS, Server.MapPath(UploadPath + "\\ExcelImport\\" + modelIS.RealName), true, false);
        string strHidden = hiddenField.Value;  
        string[] cols = strHidden.Split('#');  
        string[] colMapping = null;  
        //map名称  
        if(!saveMapperName(cols))  
        {  
            return;  
        }  
        List<string> list = null;  
        // custKey is the customer that the current row's inserts attach to. custKey1 remembers the
        // last customer created, so a later row with a blank name column is added to that
        // customer.
        string custKey = "";  
        string custKey1 = "";  
        string lineText = string.Empty;  
        //导入ID  
        string mainID = IDGenerator.GetID(AutoIDType.CRT_Cust_Import);
        //字段变量  
        string colCust = "";  
        string colCustContactMan = "";  
        string colCustAddr = "";  
        string colCustPhone = "";  
        //字段值  
        string valCust = "";  
        string valCustContactMan = "";  
        string valCustAddr = "";  
        string valCustPhone = "";  
        //获取联系人接收短信、邮件的配置  
        string acceptSmsFG = GetSysInfo("4");  
        string acceptEmailFG = GetSysInfo("3");  
        //动态生成csv文件中相关的字段变量  
        string colContactManBase = ",CCM_ACCEPT_SMS,CCM_ACCEPT_EMAIL ";  
        //计数变量  
        int commTotalCount = dtExcel.Rows.Count;  
        int sucCount = 0;  
        int rowCount = 0;  
        int errCount = 0;  
        int startIndex = 0;
        //其他变量  
        bool isNewCust = true;  
        bool isMatch = false;  
        bool exit_flag = false;  
        bool recordTime = false;  
        bool isRowError = false;  
        string custNM = "";  
        string custeMail = "";  
        string custPhone_no = "";  
        bool isFinish = false;
  
        //日志  
        StringBuilder errLineOut = new StringBuilder();
        // With a title row, rowCount starts at 1, so messages give sheet line numbers: the first
        // data row is reported as 2.
        if (modelIS.ExcleWithTitle) { rowCount = 1; }  
        //遍历datareader,根据csv的每行数据封装data  
        foreach (DataRow dr in dtExcel.Rows)
        {
            // errCount goes back to 0 after every successful row, so this stops after ErrorCount
            // errors in a row; an ErrorCount of 0 turns the limit off. Example: ErrorCount 3 with
            // failures at rows 5, 6 and 7 leaves rowCount at 7 when checked, so the message names
            // 7-3+1 = 5 as the first failing row.
            if ((modelIS.ErrorCount <= errCount) && (modelIS.ErrorCount > 0))
            {
                errLineOut.Append(string.Format(GetMutillanguage("Cust_Import_ContinueErr_Tip"), rowCount - modelIS.ErrorCount + 1) + "");
                exit_flag = true;
                break;
            }
            rowCount += 1;
            startIndex = 0;
            colCust = "";   
            valCust = "";   
            // The contact values start with the two flag values so they line up with
            // colContactManBase.
            colCustContactMan = colContactManBase;  
            valCustContactMan = ",N'" + acceptSmsFG + "' ";  
            valCustContactMan += ",N'" + acceptEmailFG + "' ";  
            colCustAddr = "";   
            valCustAddr = "";   
            colCustPhone = "";   
            valCustPhone = "";  
            isMatch = false;  
            isRowError = false;  
            // A fresh list per row means each row's statements run as their own ImportData call.
            list = new List<string>();  
            custNM = "";  
            custeMail = "";  
            custPhone_no = "";  
            // A do-while, so cols must hold at least one entry.
            do  
            {  
                //excel列对应字列的对应关系  
                colMapping = cols[startIndex].ToString().Split('|');  
                // Remark columns keep their raw text; every other value goes through
                // FilterSpecialChar first.
                if (colMapping[2] == "CCM_REMARK")  
                {  
                    lineText = dr[int.Parse(colMapping[0].ToString())].ToString();  
                }  
                else if (colMapping[2] == "CUS_REMARK")  
                {  
                    lineText = dr[int.Parse(colMapping[0].ToString())].ToString();  
                }  
                else  
                {  
                    lineText = Method.FilterSpecialChar(dr[int.Parse(colMapping[0].ToString())].ToString());  
                }  
                //文件字符的超长截取处理  
                lineText = bllIM.InputText(lineText, int.Parse(colMapping[6].ToString()), colMapping[5].ToString());  
  
                // CUS_STAT_CD must parse as an int whatever its type, so an empty status cell is
                // always rejected. custNM holds only the name read so far in this row, so it is
                // blank when the name column is mapped after the status column.
                if (colMapping[2].ToString() == "CUS_STAT_CD" && !IsNumber(lineText))
                {
                    errLineOut.Append(string.Format(GetMutillanguage("CUST_IMPORT_STATUS_ERROR"), (rowCount), custNM) + newLine);
                    errCount += 1;
                    // An error in a CUST column sets isFinish, which makes later continuation rows
                    // of the same customer skip their contact, address and phone inserts.
                    if (colMapping[4].ToString() == "CUST")
                    {
                        isFinish = true;
                    }
                    isRowError = true;
                    break;
                }
                if (colMapping[5].ToString() == "1")  
                {  
                    //类型为数字  
                    if (colMapping[3].ToString() != "3" && colMapping[3].ToString() != "4" && colMapping[3].ToString() != "5")  
                    {  
                        if (lineText.Length > 0 && !UIHelper.IsNumber(lineText))  
                        {  
                            errLineOut.Append(string.Format(GetMutillanguage("Cust_Import_Type_Number"), (rowCount), (int.Parse(colMapping[0].ToString()) + 1)) + newLine);  
                            errCount += 1;  
                            if (colMapping[4].ToString() == "CUST")  
                            {  
                                isFinish = true;  
                            }
                            isRowError = true;
                            break;
                        }  
                    }
                    int tempInt = Method.FixToInt(lineText);  
                    lineText = tempInt.ToString();  
                    // After FixToInt, a numeric status must be exactly 0 or 1; for example, "2" is
                    // rejected.
                    if (colMapping[2].ToString() == "CUS_STAT_CD") 
                    {
                        var temp = lineText;
                        if (temp != "1" && temp != "0")
                        {
                            errLineOut.Append(string.Format(GetMutillanguage("CUST_IMPORT_STATUS_ERROR"), (rowCount), custNM) + newLine);
                            errCount += 1;
                            if (colMapping[4].ToString() == "CUST")
                            {
                                isFinish = true;
                            }
                            isRowError = true;
                            break;
                        }
                    }
                }  
                else if (colMapping[5].ToString() == "3")  
                {  
                    //日期类型的合法性判断  
                    if (UIHelper.isDateTime(lineText) == false)  
                    {  
                        errLineOut.Append(string.Format(GetMutillanguage("Cust_Import_Type_Datetime"), (rowCount), (int.Parse(colMapping[0].ToString()) + 1)) + newLine);  
                        errCount += 1;  
  
                        if (colMapping[4].ToString() == "CUST")  
                        {  
                            isFinish = true;  
                        }
                        isRowError = true;
                        break;
                    }  
                    else  
                    {  
                        if (lineText.Length > 0)  
                        {  
                            //把数据转换为固定格式  
                            DateTime tempDate = DateTime.Parse(lineText);  
                            lineText = tempDate.ToString(DateTimeEx.DATETIME_FORMAT);  
  
                        }  
                    }  
                }  
                else if (colMapping[5].ToString() == "4")  
                {  
                    if (UIHelper.IsMoney(lineText) == false)  
                    {  
                        errLineOut.Append(string.Format(GetMutillanguage("Cust_Import_Type_Decimal"), (rowCount), (int.Parse(colMapping[0].ToString()) + 1)) + newLine);  
                        errCount += 1;  
  
                        if (colMapping[4].ToString() == "CUST")  
                        {  
                            isFinish = true;  
                        }
                        isRowError = true;
                        break; 
                    }  
                }  
  
                //取出判断重复的数据  
                if (colMapping[2].ToString() == "CUS_NM_LINE")  
                {  
                    if (lineText == "")  
                    {  
                        custKey = custKey1;  
                        CustBLL custBll = new CustBLL();  
                        Cust cust = custBll.SearchCustByKey(custKey);  
                        if (cust != null)  
                        {  
                            custNM = cust.CUS_NM_LINE;                          
                        }  
                        isNewCust = false;  
                    }  
                    else  
                    {  
                        isNewCust = true;  
                        custNM = lineText;  
                    }  
                }  
                else if (colMapping[2].ToString() == "CUS_EMAIL")  
                {  
                    custeMail = lineText;  
                }  
                else if (colMapping[2].ToString() == "CUS_PHONE_NO")  
                {  
                    custPhone_no = lineText;  
                }  
                // Only non-empty values become columns, so empty cells leave those columns out of
                // the insert.
                if (lineText.Length > 0)  
                {  
                    if (colMapping[4].ToString() == "CUST")  
                    {  
                        colCust += "," + quoteColumnName(colMapping[2]);  
                        // Codes 3, 4 and 5 replace the text with the id returned by the country,
                        // province or city lookup.
                        if (int.Parse(colMapping[3].ToString()) == 3)  
                        {  
                            valCust += ", N'" + bllIC.getCountryID(ColCountryTemplate, lineText) + "' ";  
                        }  
                        else if (int.Parse(colMapping[3].ToString()) == 4)  
                        {  
                            valCust += ", N'" + bllIC.getProvinceID(ColProvinceTemplate, lineText) + "' ";  
                        }  
                        else if (int.Parse(colMapping[3].ToString()) == 5)  
                        {  
                            valCust += ", N'" + bllIC.getCityID(ColCityTemplate, lineText) + "' ";  
                        }  
                        else if (colMapping[5].ToString() == "3")  
                        {  
                            valCust += ", N'" + lineText + "' ";  
                        }  
                        else if (colMapping[5].ToString() == "4")  
                        {  
                            valCust += ",N'" + lineText.Replace("'", "''") + "' ";  
                        }  
                        else  
                        {  
                            valCust += ",N'" + lineText.Replace("'", "''") + "' ";  
                        }  
                    }  
                    else if (colMapping[4].ToString() == "CUST_CONTACTMAN")  
                    {  
                        // Continuation rows of a customer whose earlier row failed (isFinish set,
                        // not new) add no contact, address or phone values.
                        if (isFinish == false || isNewCust)  
                        {  
                            colCustContactMan += "," + quoteColumnName(colMapping[2]);  
                            valCustContactMan += ",N'" + lineText.Replace("'", "''") + "' ";  
                        }  
                    }  
                    else if (colMapping[4].ToString() == "CUST_ADDR")  
                    {  
                        if (isFinish == false || isNewCust)  
                        {  
                            colCustAddr += "," + quoteColumnName(colMapping[2]);  
                            if (int.Parse(colMapping[3].ToString()) == 3)  
                            {  
                                valCustAddr += ", N'" + bllIC.getCountryID(ColCountryTemplate, lineText) + "' ";  
                            }  
                            else if (int.Parse(colMapping[3].ToString()) == 4)  
                            {  
                                valCustAddr += ", N'" + bllIC.getProvinceID(ColProvinceTemplate, lineText) + "' ";  
                            }  
                            else if (int.Parse(colMapping[3].ToString()) == 5)  
                            {  
                                valCustAddr += ", N'" + bllIC.getCityID(ColCityTemplate, lineText) + "' ";  
                            }  
                            else  
                            {  
                                valCustAddr += ",N'" + lineText.Replace("'", "''") + "' ";  
                            }  
                        }  
                    }  
                    else if (colMapping[4].ToString() == "CUST_PHONES")  
                    {  
                        if (isFinish == false || isNewCust)  
                        {  
                            colCustPhone += "," + quoteColumnName(colMapping[2]);  
                            valCustPhone += ", N'" + lineText.Replace("'", "''") + "' ";  
                        }  
                    }  
                }  
                startIndex++;  
            } while (startIndex < cols.Length);  
  
            // A row with any validation error inserts nothing; errCount was already raised.
            if (isRowError)  
            {  
                continue;  
            }  
            // Only new customers are checked for duplicates, by name, email and phone. A duplicate
            // counts as an error and sets isFinish, so its continuation rows are dropped.
            if (isNewCust)  
            {  
                isMatch = bllIM.isCustomerRepeated(modelIS, custNM, custeMail, custPhone_no);  
                if (isMatch)  
                {  
                    errCount += 1;  
                    recordTime = true;  
                    isFinish = true;  
  
                    errLineOut.Append(string.Format(GetMutillanguage("Cust_Import_Repeat_LogTip"), rowCount, custNM, custPhone_no, custeMail + newLine));  
                    continue;  
                }  
            }  
            if (!isNewCust)  
            {  
                // recordTime is never cleared, so after any duplicate, a continuation row whose
                // customer values give an empty getImportLineStr is skipped as matched.
                if (recordTime && bllIM.getImportLineStr(valCust) == "")  
                {  
                    isMatch = true;  
                }  
            }  
            if (!isMatch)  
            {  
                // Customer values without a name are logged but not added to errCount; a new
                // customer is also marked isFinish.
                if (bllIM.getImportLineStr(valCust) != "" && custNM == "")  
                {  
                    errLineOut.Append(string.Format(GetMutillanguage("Cust_Import_CUST_NULL"), (rowCount), custNM) + newLine);  
                    if (isNewCust)  
                    {  
                        isFinish = true;  
                    }  
                }  
                else if (isFinish == false || isNewCust)  
                {  
                    //导入客户信息  
                    if (isNewCust && colCust != "")  
                    {  
                        // custKey1 is updated so that following blank-name rows attach to this
                        // customer.
                        custKey = IDGenerator.GetID(AutoIDType.CUST_CST_Key);  
                        custKey1 = custKey;  
                        string strCustNameKey = GetCustNameKey(custNM.ToString());  
                        // colCust already begins with a comma, so for example ",[CUS_NM_LINE]"
                        // becomes
                        // "CUST_KEY,CUS_CREATE_BY,CUS_CREATE_DT,CUS_LST_ACTIVITY_DT,CUS_NAME_KEY,[CUS_NM_LINE]".
                        colCust = "CUST_KEY,CUS_CREATE_BY,CUS_CREATE_DT,CUS_LST_ACTIVITY_DT,CUS_NAME_KEY" + colCust;
                        valCust = "'" + custKey + "',N'" + UserInfo.EMP_EMP_NO + "','" + DateTime.Now.ToString(DateTimeEx.DATETIME_FORMAT) + "','" + DateTime.Now.ToString(DateTimeEx.DATETIME_FORMAT) + "',N'" + strCustNameKey.Replace("'", "''") + "'" + valCust;  
                        list.Add(string.Format(SQLCUSTInsertTemplate, colCust, valCust));  
                        list.Add(string.Format(SQLImport_Main_DetailTemplate, mainID, custKey));  
                    }  
                    //导入联系人  
                    if (colCustContactMan != colContactManBase)  
                    {  
                        colCustContactMan = "CCM_CUST_KEY,CCM_KEY,CCM_CREATE_BY,CCM_CREATE_DT" + colCustContactMan; 
                        valCustContactMan = "'" + custKey + "','" + IDGenerator.GetID(AutoIDType.CRT_CustContact_Key) + "',N'" + UserInfo.EMP_EMP_NO + "','" + DateTime.Now.ToString(DateTimeEx.DATETIME_FORMAT) + "'" + valCustContactMan; 
                        // Only a contact on the customer's own first row gets CCM_CHIEFLY_FG = 1;
                        // contacts from continuation rows do not.
                        if (isNewCust)  
                        {  
                            //第一联系人  
                            colCustContactMan = colCustContactMan + ",CCM_CHIEFLY_FG";
                            valCustContactMan = valCustContactMan + ",1";  
                        }  
                        list.Add(string.Format(SQLCUST_CONTACTMANInsertTemplate, colCustContactMan, valCustContactMan));  
                    }  
                    //导入地址  
                    if (colCustAddr != "")  
                    {  
                        colCustAddr = "CA_CUST_KEY,CA_CREATE_BY,CA_CREATE_DT" + colCustAddr;  
                        valCustAddr = "N'" + custKey + "',N'" + UserInfo.EMP_EMP_NO + "','" + DateTime.Now.ToString(DateTimeEx.DATETIME_FORMAT) + "'" + valCustAddr;  
                        list.Add(string.Format(SQLCUST_ADDRInsertTemplate, colCustAddr, valCustAddr));  
                    }  
                    //导入电话  
                    if (colCustPhone != "")  
                    {  
                        colCustPhone = "CPH_CUST_KEY,CPH_CREATE_BY,CPH_CREATE_DT" + colCustPhone;  
                        valCustPhone = "'" + custKey + "',N'" + UserInfo.EMP_EMP_NO + "','" + DateTime.Now.ToString(DateTimeEx.DATETIME_FORMAT) + "'" + valCustPhone;  
                        list.Add(string.Format(SQLCUST_PHONESInsertTemplate, colCustPhone, valCustPhone));  
                    }  
                    //导入客户负责人  
                    if (modelIS.Owner != null)  
                    {  
                        if (isNewCust)  
                        {  
                            string strRel = string.Format(SQLCUST_REL_Template, custKey, modelIS.CER_REL_CD.ToString(), modelIS.Owner, UserInfo.EMP_EMP_NO, DateTime.Now.ToString(DateTimeEx.DATETIME_FORMAT));  
                            list.Add(strRel);  
                        }  
                    }  
                    // A row with nothing to insert is counted as neither a success nor an error.
                    if (list.Count == 0) { continue; }  
                    // A result below 1 is logged as an SQL error. Success clears the run of
                    // consecutive errors and the isFinish mark.
                    if (bllIC.ImportData(list) < 1)  
                    {  
                        //导入SQL错误  
                        errCount += 1;  
                        errLineOut.Append(string.Format(GetMutillanguage("Cust_Import_SQLError_Tip"), rowCount, custNM, custPhone_no, custeMail + newLine));  
                    }  
                    else  
                    {  
                        sucCount += 1;  
                        errCount = 0;  
                        isFinish = false;  
                    }  
                }  
            }  
        }  
        // Runs once after all rows, so name keys of customers inserted in this run can be
        // rewritten.
        this.CheckCustNameKey();
        ImportMain modelIM = new ImportMain();  
        // mainID must be numeric text because it is parsed into the int id.
        modelIM.IMN_MAINID = int.Parse(mainID);  
        modelIM.IMN_MODULE_ID = this.modelIS.IM_MODULE_ID;  
        modelIM.IMN_ATTA_ORIG_NAME = modelIS.OrgiFile;  
        modelIM.IMN_ATTA_FILENAME = modelIS.RealName;  
        // Status 1 for a run that went through every row, 3 when the consecutive-error limit
        // stopped it.
        modelIM.IMN_STATUS = 1;  
        if (exit_flag)  
        {  
            modelIM.IMN_STATUS = 3;  
        }  
        modelIM.IMN_TOTAL_COUNT = commTotalCount;  
        modelIM.IMN_SUCCESS_COUNT = sucCount;  
        // Skipped, empty and unreached rows all count as failures; for example, 10 rows with 6
        // successes gives 4.
        modelIM.IMN_FAIL_COUNT = commTotalCount - sucCount;  
        modelIM.IMN_REMARK = errLineOut.ToString();  
        modelIM.IMR_CREATE_BY = UserInfo.EMP_EMP_NO;  
        modelIM.IMR_CREATE_DT = DateTime.Now;  
        // The log file is written and the redirect happens only if the ImportMain record was
        // added.
        if (bllIMN.Add(modelIM) > 0)  
        {  
            bllIM.writeLog(mainID, errLineOut.ToString(), Server.MapPath(UploadPath + "\\ImportLogTemp\\"));  
            Response.Redirect("ImportTip.aspx?successCount=" + sucCount + "&failCount=" + (commTotalCount - sucCount) + "&IMN_MAINID=" + mainID);  
        } 

    }

    private string SQLCUST_REL_Template
    {
        get
        {
            return "INSERT INTO CUST_EMP_REL(CER_CUST_KEY,CER_REL_CD,CER_EMP_NO,CER_LST_MAINT_BY,CER_LST_MAINT_DT)VALUES(N'{0}',N'{1}',N'{2}',N'{3}',N'{4}')";
        }
    }

    private string SQLImport_Main_DetailTemplate
    {
        get
        {
            return "INSERT INTO Import_Main_Detail(IMD_MAIN_ID,IMD_CUST_KEY) VALUES('{0}','{1}')";
        }
    }

    /// <summary>
    /// The three lookup templates come from getCOL_EXT for country, province and city and are read
    /// again on every use.
    /// </summary>
    private string ColCountryTemplate
    {
        get
        {
            return bllIC.getCOL_EXT(colType.country);
        }
    }

    private string ColProvinceTemplate
    {
        get
        {
            return bllIC.getCOL_EXT(colType.provice);
        }
    }

    private string ColCityTemplate
    {
        get
        {
            return bllIC.getCOL_EXT(colType.city);
        }
    }

    /// <summary>
    /// Each insert template leaves {0} for the column list and {1} for the values.
    /// </summary>
    private string SQLCUSTInsertTemplate
    {
        get
        {
            return getSQLInsertTemplate("CUST");
        }
    }

    private string SQLCUST_CONTACTMANInsertTemplate
    {
        get
        {
            return getSQLInsertTemplate("CUST_CONTACTMAN");
        }
    }

    private string SQLCUST_ADDRInsertTemplate
    {
        get
        {
            return getSQLInsertTemplate("CUST_ADDR");
        }
    }

    private string SQLCUST_PHONESInsertTemplate
    {
        get
        {
            return getSQLInsertTemplate("CUST_PHONES");
        }
    }

    private string SQLImport_MapperTemplate
    {
        get
        {
            return "  EXEC UP_Import_MapperName_Check '{1}'   declare @IMR_MAP_ID int   insert into Import_Mapper(IMR_MODULE_ID,IMR_NAME,IMR_CREATE_BY,IMR_CREATE_DT) values(N'{0}',N'{1}',N'{2}',N'{3}')     select @IMR_MAP_ID=@@identity   ";
        }
    }

    private string SQLImport_Mapper_DetailTemplate
    {
        get
        {
            return "INSERT INTO Import_Mapper_Detail(IMD_Mapper_ID,IMD_CSV_Col,IMD_Sys_Col) VALUES(@IMR_MAP_ID, '{0}', '{1}' )";
        }
    }

    private string getSQLInsertTemplate(string tableName)
    {
        return "insert into "+tableName+"({0}) values({1})";
    }

    private static string quoteColumnName(string name)
    {
        // Wraps the name in brackets and doubles any closing bracket; for example, "A]B" becomes
        // "[A]]B]".
        return "[" + name.Replace("]", "]]") + "]";
    }

    private string newLine
    {
        get
        {
            return "\r\n";
        }
    }

    /// <summary>
    /// 绑定mapper
    /// </summary>
    public void bindMapperField()
    {
        // Saved mappings for this module; the prompt item with an empty value is inserted after
        // DataBind so the binding does not remove it.
        this.ddlMapper.DataSource = bllIM.GetMapperField(modelIS.IM_MODULE_ID);
        this.ddlMapper.DataTextField = "IMR_NAME";
        this.ddlMapper.DataValueField = "IMR_MAP_ID";
        this.ddlMapper.DataBind();
        this.ddlMapper.Items.Insert(0, new System.Web.UI.WebControls.ListItem(GetMutillanguage("Cust_Import_Mapper_Select"), ""));

    }

    /// <summary>
    /// 根据key获取vlue
    /// </summary>
    public string GetSysInfo(string words)
    {

        // This default is returned when the table is null or has no rows. With several rows, the
        // last row's SYS_VALUE, lowercased and trimmed, wins.
        string kv = "0,0,9,9,9,9,9";
        DataTable dt = bllIC.GetSysInfo(words);
        if (dt != null)
        {
            foreach (DataRow dr in dt.Rows)
            {
                kv = dr["SYS_VALUE"].ToString().ToLower().Trim();
            }
        }
        return kv;

    }

    /// <summary>
    /// 生成客户名称关键字（去除无效词及空格）
    /// </summary>
    public string GetCustNameKey(string custname)
    {
        // Null or empty names give an empty key.
        if (string.IsNullOrEmpty(custname))
        {
            return string.Empty;
        }
        CustNameIlgAnalysisBL custnameilgbl = new CustNameIlgAnalysisBL();
        DataTable dt = custnameilgbl.GetList();
        string nameKey = custname;
        if (dt != null)
        {
            foreach (DataRow dr in dt.Rows)
            {
                // Each ignored word is lowercased but the name is not, so the replacement is
                // case-sensitive. For example, with the word "co", "abc co ltd" becomes "abc
                // ltd", and removing spaces then gives "abcltd".
                nameKey = nameKey.Replace(dr["CNIA_NAME_KEY"].ToString().ToLower().Trim(), "").Trim();
            }
        }
        nameKey = nameKey.Replace(" ", "");
        return nameKey;

    }
    /// <summary>
    /// 检查并更新客户名称关键字
    /// </summary>
    public void CheckCustNameKey()
    {
        // Only when getCustNamaKey returns true is every name from GetCustName turned into a key
        // again. The space-stripped name is passed to UpdateCustNamaKey along with its new key.
        if (this.bllIC.getCustNamaKey())
        {
            CustNameIlgAnalysisBL custnameilgbl = new CustNameIlgAnalysisBL();
            DataTable dt = custnameilgbl.GetCustName();
            string tempname = "";
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    tempname = dr["CUS_NM_LINE"].ToString().Trim();
                    tempname = tempname.Replace(" ", "");
                    string nameKey = this.GetCustNameKey(tempname);
                    this.bllIC.UpdateCustNamaKey(nameKey, tempname);
                }
            }
        }


    }
    /// <summary>
    /// 有关数字判断
    /// </summary>
    private bool IsNumber(string value)
    {
        // int.TryParse accepts surrounding whitespace and a sign but rejects decimals and empty
        // text, so "1.5" and "" both return false.
        int valInt;
        if (int.TryParse(value, out valInt))
        {
            return true;
        }
        return false;
    }
}
