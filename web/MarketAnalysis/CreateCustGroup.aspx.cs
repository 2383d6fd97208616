/*
 * Builds a customer-group filter step by step and saves it as a customer group. The user picks a
 * category, an attribute row and an operator, and supplies a value. btnOK_Click adds that choice
 * as one condition to a working collection kept in Session. btnAddExpression_Click then commits
 * the collection as one group into a SQLBuilder, also kept in Session, which renders both the
 * readable expression and the SQL. Conditions are joined by the AND/OR in rblAndOr1 and groups by
 * the one in rblAndOr2. Session flags and button enabling force the order condition, connector,
 * condition, commit, every stage rejects an expression over 500 characters or SQL over 4000, and
 * btnComplete_Click saves the group and makes the page read-only.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.MarketAnalysis;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.MarketAnalysis;
using Lorrolio.CRMS.BLL.MarketAnalysis.LogicExpression;
using static Lorrolio.CRMS.Entities.ConstantEnum;

public partial class MarketAnalysis_CreateCustGroup : PageBase
{
    /// <summary>
    /// One set of business-logic objects per page instance; all builder state between requests
    /// lives in Session, not in these fields.
    /// </summary>
    private CategoryUsageBL categoryUsageBL = new CategoryUsageBL();
    private ColumnDefineBL columnDefineBL = new ColumnDefineBL();
    private CustomerGroupBL customerGroupBL = new CustomerGroupBL();
    
    #region ------ Page_Load -----

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Runs only on the first request; postbacks skip this authorization call.
            AuthorizationReview(ConstantEnum.UserControl.CustomerGroup_Add);

            //初始化multi
            InitMulti();

            //绑定主类下拉列表
            BindCategory();

            // The first attribute row is selected before binding so BindOperator and
            // BindValueControl can read its key. The order category, attributes, operators, value
            // control matters because each step reads the selection the previous one set.
            gvColumnDefine.SelectedIndex = 0;

            //绑定属性下拉列表
            BindColumnDefine();

            //绑定运算符列表
            BindOperator();

            //绑定值控件
            BindValueControl();
            
            // Setting both Session-backed properties to null discards any builder left from an
            // earlier visit in the same session; their getters create empty objects on the next
            // read.
            SQLFieldColection = null;
            SQLBuilderObject = null;

            // Client-side handlers are attached to the operator list and to the OK and add
            // buttons; the button handlers return a value that can cancel the postback.
            ddlOperator.Attributes.Add("onchange", "javascript:ddlOperator_SelectedIndexChanged(event, this);");
            btnOK.Attributes.Add("onclick", "javascript:return btnOK_click();");

            // Initial stage: no condition exists yet, so both connectors and every button except
            // OK start disabled.
            rblAndOr1.Enabled = false;
            rblAndOr2.Enabled = false;

            btnDeleteExpression.Enabled = false;
            btnAddExpression.Attributes.Add("onclick", "javascript:return btnAddExpression_click();");
            btnAddExpression.Enabled = false;

            btnDeleteFinalExpression.Enabled = false;
            btnCaculate.Enabled = false;
            btnDisplay.Enabled = false;
            btnComplete.Enabled = false;

            //加载取消时弹出提示
            DisplayClientConfirmByLanKey("MarketAnalysis_AreYouSureToCancel", btnCancel);

            // Gate read at the top of btnOK_Click; the value "1" lets one click be accepted.
            Session["btnOKClickOnce"] = "1";
        }
    }
    
    #endregion ------ Page_Load -----

    private void InitMulti() 
    {
        // Items 0 and 1 of each connector list are treated as AND and OR; only their text is
        // localized and their values are left as they are.
        this.rblAndOr1.Items[0].Text = GetMutillanguage("MarketAnalysis_AND");
        this.rblAndOr1.Items[1].Text = GetMutillanguage("MarketAnalysis_OR");
        this.rblAndOr2.Items[0].Text = GetMutillanguage("MarketAnalysis_AND");
        this.rblAndOr2.Items[1].Text = GetMutillanguage("MarketAnalysis_OR");
    }

    /// <summary>
    /// ddlCategory_SelectedIndexChanged
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
    {
        //绑定属性列表
        gvColumnDefine.SelectedIndex = 0;
        // A new category invalidates the attribute selection, so it is reset to the first row and
        // the operator list and value control are rebuilt for that row.
        BindColumnDefine();

        //绑定运算符列表
        BindOperator();

        //绑定值控件
        BindValueControl();
    }

    /// <summary>
    /// lstColumnDefine_SelectedIndexChanged
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lstColumnDefine_SelectedIndexChanged(object sender, EventArgs e)
    {
        //绑定运算符列表
        BindOperator();

        //绑定值控件
        BindValueControl();
    }
    
    /// <summary>
    /// rblAndOr1_SelectedIndexChanged
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void rblAndOr1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // After a condition is added btnOK stays disabled until a connector is chosen. Choosing
        // one enables it again, reopens the btnOKClickOnce gate and calls the client function for
        // this step.
        if (!btnOK.Enabled)
        {
            btnOK.Enabled = true;
            Session["btnOKClickOnce"] = "1";
            ScriptManager.RegisterStartupScript(btnOK, GetType(), DateTime.Now.Ticks.ToString(), "and_or_1_click();", true);
        }
    }

    /// <summary>
    /// rblAndOr2_SelectedIndexChanged
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void rblAndOr2_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Same unlocking as for rblAndOr1, used after a group has been committed, so the next
        // condition starts a new group joined by this connector.
        if (!btnOK.Enabled)
        {
            btnOK.Enabled = true;
            Session["btnOKClickOnce"] = "1";
            ScriptManager.RegisterStartupScript(btnOK, GetType(), DateTime.Now.Ticks.ToString(), "and_or_2_click();", true);
        }
    }

    /// <summary>
    /// 绑定主类下拉列表
    /// </summary>
    private void BindCategory()
    {
        // Each category's ID becomes the item value that BindColumnDefine converts to an int; its
        // name is a language key localized for display.
        List<CategoryUsage> drCategoryUsageList = categoryUsageBL.GetList();

        ListItem item;
        foreach (CategoryUsage drCategoryUsage in drCategoryUsageList)
        {
            item = new ListItem();
            item.Value = drCategoryUsage.CU_ID.ToString();
            item.Text = GetMutillanguage(drCategoryUsage.CU_NM);
            ddlCategory.Items.Add(item);
        }

    }

    /// <summary>
    /// 绑定属性列表
    /// </summary>
    private void BindColumnDefine()
    {
        // Reads the category chosen in BindCategory or by the user; the list must have items,
        // since Convert.ToInt32 on an empty string throws.
        int intClassCode = Convert.ToInt32(ddlCategory.SelectedValue);

        //获取属性列表
        List<ColumnDefine> drColumnDefineList = columnDefineBL.GetList(intClassCode);
        gvColumnDefine.DataSource = drColumnDefineList;
        gvColumnDefine.DataBind();
    }

    /// <summary>
    /// 绑定运算符列表
    /// </summary>
    private void BindOperator()
    {
        // When the grid has no rows SelectedValue is null and Convert.ToInt32 turns it into 0.
        int intColumnDefineID = Convert.ToInt32(gvColumnDefine.SelectedValue);
        // Cleared first so operators of the previously selected attribute do not remain.
        ddlOperator.Items.Clear();

        //获取运算符列表
        DataTable dtColumnDefineOp = columnDefineBL.GetColumnDefineOperator(intColumnDefineID);

        ListItem item;
        foreach (DataRow drColumnDefineOp in dtColumnDefineOp.Rows)
        {
            item = new ListItem();
            // CDE_CODE is the operator value stored in the condition; btnOK_Click checks it for
            // the text LIKE.
            item.Value = drColumnDefineOp["CDE_CODE"].ToString();
            item.Text = GetMutillanguage(drColumnDefineOp["CDE_CODE_DESCR"].ToString());
            ddlOperator.Items.Add(item);
        }
    }

    /// <summary>
    /// 绑定值控件
    /// </summary>
    private void BindValueControl()
    {
        int iColumnDefineID = Convert.ToInt32(gvColumnDefine.SelectedValue);
        // 0 means no attribute is selected, so the previous value control is left in place.
        if (iColumnDefineID == 0)
        {
            return;
        }

        //获取属性
        ColumnDefine colColumnDefine = columnDefineBL.GetColumnDefineByID(iColumnDefineID);

        // Each branch clears UpdatePanel4 and builds a new input for the attribute's control type;
        // unknown types fall through to the text box. btnOK_Click reads the value from hdfValue
        // and hdfValueDesc, not from these controls.
        switch (colColumnDefine.COL_VALUE_CTRL_TYPE)
        {
            case "DROPDOWNLIST":
                UpdatePanel4.ContentTemplateContainer.Controls.Clear();
                DropDownList drpValue = new DropDownList();
                drpValue.Width = 133;
                if (!string.IsNullOrEmpty(colColumnDefine.COL_SQLFUNC))
                {
                    // COL_SQLFUNC picks a dictionary source; a name matching none of the three
                    // cases leaves the list empty.
                    switch (colColumnDefine.COL_SQLFUNC.ToUpper())
                    {
                        case "COUNTRY":
                            System.Data.DataSet dsCountry = DictionaryHelper.GetAllCountry();
                            // Localization runs before the view is sorted, so the sort uses
                            // whatever text GetMutillanguageDataTable leaves in the name column;
                            // the province and city branches do the same.
                            GetMutillanguageDataTable(dsCountry, new string[] { "COUNTRY" });
                            drpValue.DataTextField = "COUNTRY";
                            drpValue.DataValueField = "COUNTRY_ID";
                            if (dsCountry != null && dsCountry.Tables.Count > 0)
                            {
                                System.Data.DataView dwCountry = dsCountry.Tables["DICT_COUNTRIES"].DefaultView;
                                dwCountry.Sort = "COUNTRY";
                                // ToTable copies the rows in the view's sort order, so the list
                                // binds ordered by display name.
                                drpValue.DataSource = dwCountry.ToTable();
                                drpValue.DataBind();
                            }
                            break;

                        case "PROVINCE":
                            Lorrolio.CRMS.Entities.DictProvinceData dsProvince = DictionaryHelper.GetAllProvinder();
                            GetMutillanguageDataTable(dsProvince, "PROVINCE");
                            drpValue.DataTextField = "PROVINCE";
                            drpValue.DataValueField = "PROVINCE_ID";
                            if (dsProvince != null && dsProvince.Tables.Count > 0)
                            {
                                System.Data.DataView dwProvince = dsProvince.Tables["DICT_PROVINCES"].DefaultView;
                                dwProvince.Sort = "PROVINCE";
                                drpValue.DataSource = dwProvince.ToTable();
                                drpValue.DataBind();
                            }
                            break;

                        case "CITY":
                            Lorrolio.CRMS.Entities.DictCityData dsCity = DictionaryHelper.GetAllCity();
                            GetMutillanguageDataTable(dsCity, "CITY");
                            drpValue.DataTextField = "CITY";
                            drpValue.DataValueField = "CITY_ID";
                            if (dsCity != null && dsCity.Tables.Count > 0)
                            {
                                System.Data.DataView dwCity = dsCity.Tables["DICT_CITIES"].DefaultView;
                                dwCity.Sort = "CITY";
                                drpValue.DataSource = dwCity.ToTable();
                                drpValue.DataBind();
                            }
                            break;
                    }
                }
                else
                {
                    // CUS_TYP_CD uses the CUSTTYPE code set; every other column's name serves as
                    // its own code-set name.
                    if (colColumnDefine.COL_NM == "CUS_TYP_CD")
                    {
                        UIHelper.BindCodesToDdl(drpValue, "CUSTTYPE", false);
                    }
                    else
                    {
                        UIHelper.BindCodesToDdl(drpValue, colColumnDefine.COL_NM, false);
                    }
                }
                UpdatePanel4.ContentTemplateContainer.Controls.Add(drpValue);
                break;

            case "DATEPICKER":
                UpdatePanel4.ContentTemplateContainer.Controls.Clear();
                // Date attributes get a DatePicker plus a warning icon in a span with ID span1,
                // styled hidden; the server never makes it visible.
                DatePicker dpk = new DatePicker();
                UpdatePanel4.ContentTemplateContainer.Controls.Add(dpk);
                Image img1 = new Image();
                img1.ImageUrl = "~/images/Warn.gif";
                img1.ToolTip = GetMutillanguage("COMMON_Validate_Message_9");
                HtmlGenericControl spa1 = new HtmlGenericControl();
                spa1.TagName = "span";
                spa1.ID = "span1";
                spa1.Attributes.Add("style", "visibility:hidden");
                spa1.Controls.Add(img1);
                UpdatePanel4.ContentTemplateContainer.Controls.Add(spa1);
                break;

            case "RADIOBUTTONLIST":
                UpdatePanel4.ContentTemplateContainer.Controls.Clear();
                RadioButtonList rblSendMode = new RadioButtonList();
                rblSendMode.RepeatDirection = RepeatDirection.Horizontal;
                // Options come from the code set named after the column.
                UIHelper.BindCodesToRbl(rblSendMode, colColumnDefine.COL_NM);
                UpdatePanel4.ContentTemplateContainer.Controls.Add(rblSendMode);
                break;

            case "TEXTBOX":
            default:
                UpdatePanel4.ContentTemplateContainer.Controls.Clear();
                TextBox txtValue = new TextBox();
                // Ticks give each rebuilt text box a new ID, so two rebuilds never produce the
                // same one.
                txtValue.ID = "txt" + System.DateTime.Now.Ticks.ToString();
                UpdatePanel4.ContentTemplateContainer.Controls.Add(txtValue);
                Image imgWarn = new Image();
                imgWarn.ImageUrl = "~/images/Warn.gif";
                imgWarn.ToolTip = GetMutillanguage("COMMON_Validate_Message_9");
                HtmlGenericControl spaWarn = new HtmlGenericControl();
                spaWarn.TagName = "span";
                spaWarn.ID = "span1";
                spaWarn.Attributes.Add("style", "visibility:hidden");
                spaWarn.Controls.Add(imgWarn);
                UpdatePanel4.ContentTemplateContainer.Controls.Add(spaWarn);

                //赋予数字格式
                if (colColumnDefine.COL_INT_TYP_CD == "-1" || colColumnDefine.COL_INT_TYP_CD == "131" ||  colColumnDefine.COL_INT_TYP_CD == "2")
                {
                    txtValue.Attributes.Add("style", "text-align:right;");

                    //数字验证
                    txtValue.Attributes.Add("onblur", "javascript:checkIsNumber(event, this);");
                    Image img = new Image();
                    img.ImageUrl = "~/images/Warn.gif";
                    img.ToolTip = GetMutillanguage("MarketAnalysis_Msg_25");
                    HtmlGenericControl spa = new HtmlGenericControl();
                    spa.TagName = "span";
                    spa.ID = "span2";
                    spa.Attributes.Add("style", "visibility:hidden");
                    spa.Controls.Add(img);
                    UpdatePanel4.ContentTemplateContainer.Controls.Add(spa);
                }
                break;
        }
    }

    /// <summary>
    /// btnOK_Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnOK_Click(object sender, EventArgs e)
    {
        // Accepted only while the gate is "1". After a successful add it becomes "", so a repeated
        // click is ignored until a connector choice or deleting every condition reopens it.
        if (Session["btnOKClickOnce"].ToString() != "1")
        {
            return;
        }

        //获属性
        int intColumnDefineID = Convert.ToInt32(gvColumnDefine.SelectedValue);
        // The attribute is reloaded from its ID, so table, column, type and SQL function come from
        // the stored definition rather than the grid row.
        ColumnDefine colColumnDefine = columnDefineBL.GetColumnDefineByID(intColumnDefineID);

        //获取运算符
        string strOperator = ddlOperator.SelectedItem.Value;
        string strOperDesc = ddlOperator.SelectedItem.Text;

        //获取值
        string strValue = string.Empty;
        // Operators containing LIKE pass the value through FilterSql. All others double single
        // quotes before any numeric handling, e.g. O'Neil becomes O''Neil.
        if (strOperator.IndexOf("LIKE") > -1)
        {
            strValue = FilterSql(hdfValue.Value);
        }
        else
        {
            strValue = hdfValue.Value.Replace("'", "''");

            //数字类型的值
            if (colColumnDefine.COL_INT_TYP_CD == "-1" || colColumnDefine.COL_INT_TYP_CD == "131" || colColumnDefine.COL_INT_TYP_CD == "2")
            {
                decimal decValue;
                // Numeric values are reparsed with the invariant culture, e.g. "1,234.50" becomes
                // 1234.50 and is stored as "1234.50". On a failed parse the list is rebound and an
                // alert shown; the Session gate stays "1" and the script resets the client flag so
                // the user can retry.
                if (!decimal.TryParse(hdfValue.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out decValue))
                {
                    BindExpression();

                    ScriptManager.RegisterStartupScript(btnOK, GetType(), DateTime.Now.Ticks.ToString(), string.Format("alert('{0}');btnOKClickOnce = 1;", GetMutillanguage("MarketAnalysis_Msg_25")), true);

                    return;
                }
                strValue = decValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        // The readable value comes from a second hidden field filled on the client and is what the
        // condition list displays.
        string strValueDesc = hdfValueDesc.Value;

        //获取第一个逻辑运算符
        string strLogicValue1 = "";
        string strLogicDesc1 = "";
        // rblAndOr1 is disabled and cleared while the collection is empty, so the first condition
        // gets an empty connector and later ones get the chosen AND or OR.
        ListItem item = rblAndOr1.SelectedItem;
        if (item != null)
        {
            strLogicValue1 = rblAndOr1.SelectedItem.Value;
            strLogicDesc1 = rblAndOr1.SelectedItem.Text;
        }

        //组装一个字段对象
        SQLField objSQLField = new SQLField();
        objSQLField.TableName = colColumnDefine.COL_TBL_NM;
        objSQLField.TableDesc = "";
        objSQLField.FieldName = colColumnDefine.COL_NM;
        objSQLField.FieldDesc = GetMutillanguage(colColumnDefine.COL_BUS_NM);
        objSQLField.FieldType = colColumnDefine.COL_INT_TYP_CD;
        objSQLField.Operator = strOperator;
        objSQLField.OperatorDesc = strOperDesc;
        objSQLField.Value = strValue;
        objSQLField.ValueDesc = strValueDesc;
        objSQLField.LogicValue = strLogicValue1;
        objSQLField.LogicDesc = strLogicDesc1;
        // A null SQL function is stored as an empty string.
        objSQLField.SqlFunc = colColumnDefine.COL_SQLFUNC == null ? "" : colColumnDefine.COL_SQLFUNC;      

        //向集合中添加此制定字段
        SQLFieldColection.Add(objSQLField);

        //获取第二个逻辑运算符
        string strLogicValue2 = "";
        string strLogicDesc2 = "";
        ListItem item2 = rblAndOr2.SelectedItem;
        if (item2 != null)
        {
            strLogicValue2 = item2.Value;
            strLogicDesc2 = item2.Text;
        }

        //设置指定字段的第二个逻辑运算符
        SQLFieldColection.LogicOperate = strLogicValue2;
        SQLFieldColection.LogicOperateDesc = strLogicDesc2;

        //添加最终表达式
        SQLBuilderObject.SQLTerms.Add(SQLFieldColection);
        // The working group was added to the builder only for this trial build and is removed
        // right after. The builder keeps only committed groups while the length of the would-be
        // result is checked.
        string strExpression = SQLBuilderObject.BuildExpressions().ExtendedProperties["strExpression"].ToString();
        string strSQL = SQLBuilderObject.BuildSQL();
        SQLBuilderObject.SQLTerms.Remove(SQLFieldColection);

        //超过表达式允许的最大长度时
        if (strExpression.Length > 500 || strSQL.Length > 4000)
        {
            // Too long: the new condition is taken back out of the Session collection, which the
            // earlier Add had already changed.
            SQLFieldColection.Remove(objSQLField);
            BindExpression();

            ScriptManager.RegisterStartupScript(btnOK, GetType(), DateTime.Now.Ticks.ToString(), string.Format("alert('{0}');btnOKClickOnce = 1;", GetMutillanguage("MarketAnalysis_Msg_24")), true);

            return;
        }

        //自定义条件表达式
        BindExpression();

        //禁用[确定]，启用[删除式子]、[添加条件]，启动[And/or]
        btnOK.Enabled = false;
        btnDeleteExpression.Enabled = true;
        btnAddExpression.Enabled = true;
        if (!rblAndOr1.Enabled)
        {
            rblAndOr1.Enabled = true;
        }
        // Clearing the connector keeps btnOK disabled until the user picks AND or OR for the next
        // condition.
        rblAndOr1.SelectedIndex = -1;
        if (rblAndOr2.Enabled)
        {
            rblAndOr2.Enabled = false;
        }

        // Opens the add gate and closes the OK gate; each is checked at the top of its handler.
        Session["btnAddExpressionClickOnce"] = "1";
        Session["btnOKClickOnce"] = "";
        
        ScriptManager.RegisterStartupScript(btnOK, GetType(), DateTime.Now.Ticks.ToString(), 
            "cancelHightLight();hightLightPart2();", true);
    }

    /// <summary>
    /// btnDeleteExpression_Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDeleteExpression_Click(object sender, EventArgs e)
    {
        //删除指定条件式子
        if (gvExpression.SelectedIndex >= 0)
        {
            // The selected row's key is used as an index into the collection; BindExpression
            // numbers rows 0, 1, 2 in collection order.
            int intValue = Convert.ToInt32(gvExpression.SelectedValue);
            SQLFieldColection.RemoveAt(intValue);
            // Removing the first condition promotes the second, whose connector is cleared so the
            // group does not begin with AND or OR. E.g. [A, AND B, OR C] minus A gives [B, OR C]
            // with B bare.
            if (intValue == 0 && SQLFieldColection.Count > 0)
            {
                SQLFieldColection[intValue].LogicValue = "";
                SQLFieldColection[intValue].LogicDesc = "";
            }
            BindExpression();
        }
        else
        {
            AjaxShowMessage(btnDeleteExpression, GetMutillanguage("COMMON_Message_Delete_Warn"));
        }

        // With no conditions left the page returns to the first stage: OK enabled with its gate
        // reopened, connector and condition buttons disabled.
        if (SQLFieldColection.Count == 0)
        {
            //启用/禁用相关控件
            btnDeleteExpression.Enabled = false;
            btnAddExpression.Enabled = false;
            btnOK.Enabled = true;
            Session["btnOKClickOnce"] = "1";
            rblAndOr1.SelectedIndex = -1;
            rblAndOr1.Enabled = false;

            ScriptManager.RegisterStartupScript(btnDeleteExpression, GetType(), DateTime.Now.Ticks.ToString(), 
                "cancelHightLight();hightLightPart1();btnOKClickOnce = 1;", true);
        }
    }

    /// <summary>
    /// btnAddExpression_Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAddExpression_Click(object sender, EventArgs e)
    {
        // Gate set by btnOK_Click and cleared at the end of this handler, so a second click is
        // ignored.
        if (Session["btnAddExpressionClickOnce"].ToString() != "1")
        {
            return;
        }

        //判断有没有指定条件式子
        if (SQLFieldColection.Count > 0)
        {
            //设置指定字段的第二个逻辑运算符
            string strLogicValue2 = "";
            string strLogicDesc2 = "";
            ListItem item = rblAndOr2.SelectedItem;
            if (item != null)
            {
                strLogicValue2 = item.Value;
                strLogicDesc2 = item.Text;
            }
            // rblAndOr2 supplies the group connector again, overwriting what btnOK_Click stored,
            // so the latest choice wins.
            SQLFieldColection.LogicOperate = strLogicValue2;
            SQLFieldColection.LogicOperateDesc = strLogicDesc2;

            //添加最终表达式
            SQLBuilderObject.SQLTerms.Add(SQLFieldColection);
            // Unlike in btnOK_Click, the group stays in the builder when the check passes. The
            // collection is then set to null, so its getter supplies a fresh empty one for the
            // next group.
            string strExpression = SQLBuilderObject.BuildExpressions().ExtendedProperties["strExpression"].ToString();
            string strSQL = SQLBuilderObject.BuildSQL();

            //超过表达式允许的最大长度时
            if (strExpression.Length > 500 || strSQL.Length > 4000)
            {
                // Too long: only the group is withdrawn from the builder. The Session collection
                // keeps its conditions so the user can delete some and retry.
                SQLBuilderObject.SQLTerms.Remove(SQLFieldColection);

                BindExpression();
                BindFinalExpression();

                ScriptManager.RegisterStartupScript(btnOK, GetType(), DateTime.Now.Ticks.ToString(), string.Format("alert('{0}');btnAddExpressionClickOnce = 1;", GetMutillanguage("MarketAnalysis_Msg_24")), true);

                return;
            }

            //清空
            SQLFieldColection = null;
        }

        //自定义条件表达式
        BindExpression();

        //最终表达式
        BindFinalExpression();

        //启用/禁用相关控件
        btnAddExpression.Enabled = false;
        // Group stage: counting, completing and deleting groups become possible. rblAndOr2 must be
        // chosen before another condition, since btnOK stays disabled until that handler runs.
        btnDeleteExpression.Enabled = false;
        btnOK.Enabled = false;
        btnCaculate.Enabled = true;
        btnDeleteFinalExpression.Enabled = true;
        btnComplete.Enabled = true;
        rblAndOr1.SelectedIndex = -1;
        rblAndOr1.Enabled = false;
        rblAndOr2.SelectedIndex = -1;
        if (!rblAndOr2.Enabled)
        {
            rblAndOr2.Enabled = true;
        }

        // Closes the add gate; the script sets the client flag btnOKClickOnce to null.
        Session["btnAddExpressionClickOnce"] = "";
        
        ScriptManager.RegisterStartupScript(btnAddExpression, GetType(), DateTime.Now.Ticks.ToString(),
            "cancelHightLight();hightLightPart3();btnOKClickOnce = null;", true);
    }

    /// <summary>
    /// btnDeleteFinalExpression_Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDeleteFinalExpression_Click(object sender, EventArgs e)
    {
        //删除指定条件式子
        if (gvFinalExpression.SelectedIndex >= 0)
        {
            // The selected row's key is used as an index into SQLTerms.
            int intValue = Convert.ToInt32(gvFinalExpression.SelectedValue);
            SQLBuilderObject.SQLTerms.RemoveAt(intValue);
            // As with conditions, the new first group loses its connector so the final expression
            // does not start with AND or OR.
            if (intValue == 0 && SQLBuilderObject.SQLTerms.Count > 0)
            {
                SQLBuilderObject.SQLTerms[intValue].LogicOperate = "";
                SQLBuilderObject.SQLTerms[intValue].LogicOperateDesc = "";
            }
            BindFinalExpression();
        }
        else
        {
            AjaxShowMessage(btnDeleteFinalExpression, GetMutillanguage("COMMON_Message_Delete_Warn"));
        }

        // No groups left: back to the first stage with the OK gate reopened and counting and
        // completing disabled.
        if (SQLBuilderObject.SQLTerms.Count == 0)
        {
            //启用/禁用相关控件
            btnDeleteFinalExpression.Enabled = false;
            btnComplete.Enabled = false;
            rblAndOr2.SelectedIndex = -1;
            rblAndOr2.Enabled = false;
            btnOK.Enabled = true;
            Session["btnOKClickOnce"] = "1";

            btnComplete.Enabled = false;
            btnCaculate.Enabled = false;

            ScriptManager.RegisterStartupScript(btnDeleteFinalExpression, GetType(), DateTime.Now.Ticks.ToString(),
                "cancelHightLight();hightLightPart1();btnOKClickOnce = 1;", true);
        }
    }

    protected void btnComplete_Click(object sender, EventArgs e)
    {
        // An empty trimmed name marks Req1 invalid. This and every later early exit rebinds the
        // attribute and both expression grids from Session state before returning.
        if (string.IsNullOrEmpty(txtCustGroup.Text.Trim()))
        {
            Req1.IsValid = false;

            BindColumnDefine();

            BindExpression();
            BindFinalExpression();

            return;
        }

        // Uniqueness is checked on the trimmed name, the same text that is saved.
        bool bIsExist = customerGroupBL.IsCustomerGroupNameExist(txtCustGroup.Text.Trim());
        if (bIsExist)
        {
            lblMessage.Text = GetMutillanguage("MarketAnalysis_CustomerGroupExist");

            BindColumnDefine();

            BindExpression();
            BindFinalExpression();

            return;
        }

        //计算表达式及SQL
        string strExpression = SQLBuilderObject.BuildExpressions().ExtendedProperties["strExpression"].ToString();
        string strSQL = SQLBuilderObject.BuildSQL();

        if (strExpression.Length > 500 || strSQL.Length > 4000)
        {
            lblMessage.Text = GetMutillanguage("MarketAnalysis_Msg_24");
            BindColumnDefine();
            BindExpression();
            BindFinalExpression();

            return;
        }

        //构造CustomerGroup对象
        CustomerGroup objCustomerGroup = new CustomerGroup();
        objCustomerGroup.CG_GRP_DESC = txtCustGroup.Text.Trim();
        objCustomerGroup.CG_EXPRESSION = strExpression;
        objCustomerGroup.CG_SQL = strSQL;
        objCustomerGroup.CG_CREATE_DT = DateTime.Now;
        objCustomerGroup.CG_CREATE_BY = this.UserInfo.EMP_EMP_NO;
        objCustomerGroup.CG_LAST_MAINT_DT = DateTime.Now;
        objCustomerGroup.CG_LAST_MAINT_BY = this.UserInfo.EMP_EMP_NO;

        //保存
        int intResultID = customerGroupBL.Add(objCustomerGroup);

        //新建成功
        if (intResultID > 0)
        {
            //写操作日志
            LogHelper.WriteBusinessLog(LogClass.CustomerGroup_Add_40011, intResultID.ToString(),
                UserInfo.EMP_EMP_NO, LogEditType.C);

            // The new ID is kept in a hidden field; a result of 0 or less counts as failure.
            hdfCustomerGroupID.Value = intResultID.ToString();
            lblMessage.Text = GetMutillanguage("MarketAnalysis_AddCustomerGroupSuccess");
        }
        else
        {
            // On failure the method returns before the read-only switch, so the page stays
            // editable for another attempt.
            lblMessage.Text = GetMutillanguage("MarketAnalysis_AddCustomerGroupFailure");
            return;
        }

        //只读
        ReadOnly = true;

        // ReadOnly is already true here, so this rebinding makes gv_RowDataBound skip hover and
        // click handlers on unselected rows.
        BindColumnDefine();

        BindExpression();
        BindFinalExpression();

        //客户群描述不允许修改
        UIHelper.ChangeControlsEnable(txtCustGroup, false);

        //加载关闭前提示
        base.CloseConfirm(btnCancel, "COMMON_Button_Close", "", false);

        //启用/禁用相应按钮
        btnComplete.Enabled = false;
        // Everything that edits the expression is disabled; only the display button is enabled,
        // wired above to open the profile page of the new group.
        ddlCategory.Enabled = false;
        ddlOperator.Enabled = false;
        btnOK.Enabled = false;
        rblAndOr1.Enabled = false;
        btnDeleteExpression.Enabled = false;
        btnAddExpression.Enabled = false;
        btnDisplay.Enabled = true;

        //实现弹出新页面
        string strURL = "MarketAnalysis/CustomerGroup/CustomerGroupProfile.aspx?custgroupkey={0}&Enabled=false";
        // E.g. ID 42 gives CustomerGroupProfile.aspx?custgroupkey=42&Enabled=false.
        strURL = string.Format(strURL, intResultID);
        PageBase.ShowModalDialog2(btnDisplay, "MarketAnalysis_ViewRelateCust", strURL, 450, 500, true);

        rblAndOr2.Enabled = false;
        btnDeleteFinalExpression.Enabled = false;
        
        // The script also sets window.returnValue to true, reporting to the calling window that a
        // group was created.
        ScriptManager.RegisterStartupScript(btnComplete, GetType(), DateTime.Now.Ticks.ToString(),
            "setValueCotrolEnable();btnOKClickOnce = null;window.returnValue = true;", true);
    }

    protected void btnCaculate_Click(object sender, EventArgs e)
    {
        // Applies the same length check, then counts the customers the current builder SQL matches
        // and puts the count into the {0} of the localized message.
        string strExpression = SQLBuilderObject.BuildExpressions().ExtendedProperties["strExpression"].ToString();
        string strSQL = SQLBuilderObject.BuildSQL();

        if (strExpression.Length > 500 || strSQL.Length > 4000)
        {
            AjaxShowMessage(btnCaculate, GetMutillanguage("MarketAnalysis_Msg_24"));
            return;
        }

        int iCustCount = customerGroupBL.GetCountBySQL(strSQL);
        string strMessage = GetMutillanguage("MarketAnalysis_Msg_21");
        strMessage = string.Format(strMessage, iCustCount);

        AjaxShowMessage(btnCaculate, strMessage);
    }

    protected void btnDisplay_Click(object sender, EventArgs e)
    {
    
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Closes the browser window through a startup script.
        ScriptManager.RegisterStartupScript(btnCancel, GetType(), DateTime.Now.Ticks.ToString(), "window.close();", true);
    }

    #region -------- Session变量定义 ---------

    /// <summary>
    /// 指定条件
    /// </summary>
    private colSQLField SQLFieldColection
    {
        get
        {
            // Creates and stores an empty collection on first read, so this getter never returns
            // null; setting null makes the next read start a new collection. The key is shared by
            // every request in the same Session.
            colSQLField objectValue = (colSQLField)Session["SQLFieldColection"];
            if (objectValue == null)
            {
                objectValue = new colSQLField();
                Session["SQLFieldColection"] = objectValue;
            }
            return objectValue;
        }
        set
        {
            Session["SQLFieldColection"] = value;
        }
    }

    /// <summary>
    /// 自定义条件表达式
    /// </summary>
    private SQLBuilder SQLBuilderObject
    {

        get
        {
            // Same lazy creation as SQLFieldColection: never null on read, and setting null starts
            // a fresh builder on the next read.
            SQLBuilder objectValue = (SQLBuilder)Session["SQLBuilderObject"];
            if (objectValue == null)
            {
                objectValue = new SQLBuilder();
                Session["SQLBuilderObject"] = objectValue;
            }
            return objectValue;
        }
        set
        {
            Session["SQLBuilderObject"] = value;
        }
    }

    #endregion -------- Session变量定义 ----------

    #region -------- 页面显示 ---------

    private void BindExpression()
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("ExpressionNo");
        dt.Columns.Add("ExpressionText");

        if (SQLFieldColection != null)
        {
            // Parentheses are added only when the group has more than one condition. E.g. two
            // conditions render as " ( Age > 30 ) " and "AND ( City = X ) ", while a single one
            // renders as "Age > 30"; index 0 never shows a connector.
            bool isMutiParentheses = false;
            if (SQLFieldColection.Count > 1)
            {
                isMutiParentheses = true;
            }
            for (int i = 0; i < SQLFieldColection.Count; i++)
            {
                SQLField SQLFieldItem = SQLFieldColection[i];
                string w = "";
                if (i != 0)
                {
                    w += SQLFieldItem.LogicDesc;
                }
                if (isMutiParentheses)
                {
                    w += " ( ";
                }
                w += SQLFieldItem.FieldDesc;
                w += " ";
                w += SQLFieldItem.OperatorDesc;
                w += " ";
                w += SQLFieldItem.ValueDesc;
                if (isMutiParentheses)
                {
                    w += " ) ";
                }

                DataRow dr = dt.NewRow();
                // ExpressionNo is the condition's index, which btnDeleteExpression_Click uses to
                // remove it.
                dr[0] = i;
                dr[1] = w;
                dt.Rows.Add(dr);
            }
        }
         
        gvExpression.DataSource = dt;
        gvExpression.DataBind();
    }

    private void BindFinalExpression()
    {
        // BuildExpressions returns the table whose strExpression extended property other handlers
        // read; its rows fill the final-expression grid.
        DataTable dt = SQLBuilderObject.BuildExpressions();
        gvFinalExpression.DataSource = dt;
        gvFinalExpression.DataBind();
    }

    private void AjaxShowMessage(Control ctrl, string msg)
    {
        string strScript = "alert('{0}')";
        strScript = string.Format(strScript, msg);

        // A Ticks-based key keeps this registration from being merged with other scripts
        // registered in the same response.
        ScriptManager.RegisterStartupScript(ctrl, GetType(), DateTime.Now.Ticks.ToString(), strScript, true);
    }

    #endregion -------- 页面显示 ---------

    #region GridView行数据绑定

    protected void gv_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Shared by all three grids.
        GridView gv = (GridView)sender;

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //选中行
            if (e.Row.RowIndex == gv.SelectedIndex)//选中
            {
                foreach (TableCell c in e.Row.Cells)
                {
                    c.Attributes.Add("style", "background-color:#EEEEEE;");
                }
            }
            else
            {//未选中
                if (!ReadOnly)
                {
                    foreach (TableCell c in e.Row.Cells)
                    {
                        c.Attributes.Add("onmouseover", "currentcolor = this.style.backgroundColor;this.style.backgroundColor='#EEEEEE';this.style.cursor='pointer';");
                        c.Attributes.Add("onmouseout", "this.style.backgroundColor = currentcolor");
                    }                    
                    // Replacing underscores with $ turns the ClientID into the postback target
                    // name, e.g. ctl00_gvExpression becomes ctl00$gvExpression.
                    e.Row.Attributes.Add("onclick", "javascript:__doPostBack('" + gv.ClientID.Replace("_", "$")
                        + "','Select$" + e.Row.RowIndex + "');");
                }
            }
        }
    }

    /// <summary>
    /// Rebinding the attribute grid reapplies the selected-row shading; the operator list and value
    /// control then follow the new attribute.
    /// </summary>
    protected void gvColumnDefine_SelectedIndexChanged(object sender, EventArgs e)
    {
        //绑定属性列表
        BindColumnDefine();

        //绑定运算符列表
        BindOperator();

        //绑定值控件
        BindValueControl();
    }

    /// <summary>
    /// Rebinding lets gv_RowDataBound reapply the selected-row shading.
    /// </summary>
    protected void gvExpression_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindExpression();
    }

    /// <summary>
    /// Rebinding from the builder reapplies the selected-row shading.
    /// </summary>
    protected void gvFinalExpression_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindFinalExpression();
    }

    #endregion GridView行数据绑定

    #region ----- ViewState ------

    private bool ReadOnly
    {
        get
        {
            // Defaults to false on first read; ViewState keeps it across postbacks of this page
            // only.
            if (ViewState["__ReadOnly"] == null)
            {
                ViewState["__ReadOnly"] = false;
            }
            return (bool)ViewState["__ReadOnly"];
        }
        set
        {
            ViewState["__ReadOnly"] = value;
        }
    }

    #endregion ----- ViewState ------


    //捕获异步控件引发的错误
    protected void ScriptManager1_AsyncPostBackError(object sender, AsyncPostBackErrorEventArgs e)
    {
    }
}
