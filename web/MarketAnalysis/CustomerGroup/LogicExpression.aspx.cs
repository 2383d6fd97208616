/*
 * Lets the user build one group of filter conditions, held in a SQLBuilder kept in the session, by
 * picking a category, a field, an operator and a value. The category and field lists come from
 * CustomerGroupBA, or from a conditions table when the session supplies one. The selected field's
 * key holds the table name, field name, a type code and a function flag. These decide which
 * operators are offered, which value editor is shown and how SaveData checks the input. Each save
 * appends a SQLField to SQLTerms[curindex]. The And and Or buttons add a pending connector so the
 * next save is joined by it, and actionmode in view state carries that state between postbacks.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;

using Lorrolio.CRMS.BLL.MarketAnalysis.CustomerGroup;
using Lorrolio.CRMS.BLL.MarketAnalysis.LogicExpression;


public partial class LogicExpression : PageBase, IRequiresSessionState
{
    /// <summary>
    /// Supplies categories, fields and code lists when no conditions table was passed in, and the
    /// code lists in every case.
    /// </summary>
    private CustomerGroupBA bal = new CustomerGroupBA();
    /// <summary>
    /// Backed by the session key globalSQLBuilder, so the same builder object is shared with
    /// whatever else reads that key. Edits made through SQLTerms change it in place.
    /// </summary>
    private SQLBuilder objSQL
    {
        get { return (SQLBuilder)Session["globalSQLBuilder"]; }
        set { Session["globalSQLBuilder"] = value; }
    }
    /// <summary>
    /// Current mode. The opening modes come from the query string; actEdit, actLogicAnd, actLogicOr
    /// and actInsert are set by the button handlers. It decides the LogicValue SaveData stores and
    /// which buttons lstExpressionBind enables.
    /// </summary>
    private string actionmode
    {
        get { return ViewState["actionmode"] as string; }
        set { ViewState["actionmode"] = value; }
    }
    /// <summary>
    /// Index into objSQL.SQLTerms of the term group this page edits. It reads as 0 when unset.
    /// </summary>
    private int curindex
    {
        get { return ViewState["curindex"] == null ? 0 : (int)ViewState["curindex"]; }
        set { ViewState["curindex"] = value; }
    }
    private short custtype
    {
        get { return ViewState["custtype"] == null ? (short)0 : (short)ViewState["custtype"]; }
        set { ViewState["custtype"] = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // The conditions table is copied into view state once, so every later postback reads
            // the copy made on first load.
            ViewState["globalConds"] = Session["globalConds"];
            // The date box can only be filled through the client calendar script, because it is
            // also made read-only in the browser.
            txtDate.Attributes.Add("onclick", "calendar()");
            txtDate.Attributes.Add("readonly", "readOnly");
            objSQL = (SQLBuilder)Session["globalSQLBuilder"];
            // Convert.ToInt16 gives 0 for a missing CustType. It is only used when no conditions
            // table exists.
            custtype = Convert.ToInt16(Request.QueryString["CustType"]);
            actionmode = Request.QueryString["ActionMode"];
            // A missing or non-numeric TremIndex falls back to group 0.
            if (IsNumeric(Request.QueryString["TremIndex"]))
            {
                curindex = Convert.ToInt32(Request.QueryString["TremIndex"]);
            }
            else
            {
                curindex = 0;
            }

            // actAdd, actAnd and actOr each append a new empty term group and switch curindex to
            // the index Add returns. The And and Or forms also record how the group joins the
            // previous one. Any other mode edits the existing group at curindex.
            if (actionmode == "actAdd")
            {
                colSQLField objTerm = new colSQLField();
                curindex = objSQL.SQLTerms.Add(objTerm);
            }

            if (actionmode == "actAnd")
            {
                colSQLField objTerm = new colSQLField();
                objTerm.LogicOperate = " AND ";
                objTerm.LogicOperateDesc = "并且";
                curindex = objSQL.SQLTerms.Add(objTerm);
            }

            if (actionmode == "actOr")
            {
                colSQLField objTerm = new colSQLField();
                objTerm.LogicOperate = " OR ";
                objTerm.LogicOperateDesc = "或者";
                curindex = objSQL.SQLTerms.Add(objTerm);
            }
            // Binding the categories cascades into the field list, the value editor and the
            // expression list.
            ddlCategoryBind();
        }
    }


    protected void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlFieldBind();
    }

    /// <summary>
    /// Builds the distinct categories from the conditions table. Value and Text are each split on
    /// the character with code 7, and part 0 of each gives the category id and name. For example,
    /// rows whose Values start with 1, 1 and 2 yield two categories. The first row seen names each
    /// id. Rows that split into fewer than two parts still give a category here.
    /// </summary>
    private DataTable BuildCategoryDataTable()
    {
        DataTable CategoryDT = new DataTable();
        if (ViewState["globalConds"] == null)
        {
            return CategoryDT;
        }
        DataTable ConditionDT = (DataTable)ViewState["globalConds"];
        CategoryDT.Columns.Add("CU_NM", typeof(string));
        CategoryDT.Columns.Add("CU_ID", typeof(string));
        for (int i = 0; i < ConditionDT.Rows.Count; i++)
        {
            DataRow RowItem = ConditionDT.Rows[i];

            // Value and Text must split into matching parts; only the first part is used in this
            // method.
            string[] valueKeys = RowItem["Value"].ToString().Split(Convert.ToChar(7));
            string[] textKeys = RowItem["Text"].ToString().Split(Convert.ToChar(7));
            DataRow row;
            // Adding the first row directly gives the same result as the duplicate check below
            // would give on an empty table.
            if (i == 0)
            {
                row = CategoryDT.NewRow();
                row["CU_ID"] = valueKeys[0];
                row["CU_NM"] = textKeys[0];
                CategoryDT.Rows.Add(row);
            }
            else
            {
                bool exists = false;
                foreach (DataRow  item in CategoryDT.Rows)
                {
                    if (item["CU_ID"].ToString().Equals( valueKeys[0].ToString()))
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    row = CategoryDT.NewRow();
                    row["CU_NM"] = textKeys[0];
                    row["CU_ID"] = valueKeys[0];
                    CategoryDT.Rows.Add(row); 
                }
            }
        }
        return CategoryDT;
    }

    /// <summary>
    /// Same idea as BuildCategoryDataTable, but it keeps only rows whose part 0 equals CategoryID.
    /// It then takes part 1 of Value as the field key and part 1 of Text as its label, without
    /// duplicates. Each matching row must split into at least two parts, or indexing part 1 throws.
    /// </summary>
    private DataTable BuildFieldDataTable(string CategoryID)
    {
        DataTable CategoryDT = new DataTable();
        if (ViewState["globalConds"] == null)
        {
            return CategoryDT;
        }
        DataTable ConditionDT = (DataTable)ViewState["globalConds"];
        CategoryDT.Columns.Add("COL_BUS_NM", typeof(string));
        CategoryDT.Columns.Add("Keys", typeof(string));
        for (int i = 0; i < ConditionDT.Rows.Count; i++)
        {
            DataRow RowItem = ConditionDT.Rows[i];

            string[] valueKeys = RowItem["Value"].ToString().Split(Convert.ToChar(7));
            string[] textKeys = RowItem["Text"].ToString().Split(Convert.ToChar(7));

            if (valueKeys[0] == CategoryID)
            {
                if (CategoryDT.Rows.Count == 0)
                {
                    DataRow row = CategoryDT.NewRow();
                    row["Keys"] = valueKeys[1];
                    row["COL_BUS_NM"] = textKeys[1];
                    CategoryDT.Rows.Add(row);
                }
                else
                {
                    bool exists = false;
                    foreach (DataRow item in CategoryDT.Rows)
                    {
                        if (item["Keys"].ToString().Equals(valueKeys[1].ToString()))
                        {
                            exists = true;
                            break;
                        }
                    }
                    if (!exists)
                    {
                        DataRow row = CategoryDT.NewRow();
                        row["COL_BUS_NM"] = textKeys[1];
                        row["Keys"] = valueKeys[1];
                        CategoryDT.Rows.Add(row); 
                    }
                }
            }
        }
        return CategoryDT;
    }

    /// <summary>
    /// With no conditions table, the categories come from the data layer for custtype. When the
    /// list is empty, the field list and expression list are not rebound.
    /// </summary>
    protected void ddlCategoryBind()
    {
        DataTable dt;
        if (ViewState["globalConds"] == null)
        {
            dt = bal.GetExpressionCategory(custtype);
        }
        else
        {
            dt = BuildCategoryDataTable();
        }
        ddlCategory.DataSource = dt;
        ddlCategory.DataTextField = "CU_NM";
        ddlCategory.DataValueField = "CU_ID";
        ddlCategory.DataBind();
        if (ddlCategory.Items.Count > 0)
        {
            // Selecting an item in code raises no change event, so the dependent binds are called
            // directly.
            ddlCategory.Items[0].Selected = true;
            ddlFieldBind();
            lstExpressionBind();
        }
    }

    protected void ddlFieldBind()
    {
        DataTable dt;
        if (ViewState["globalConds"] == null)
        {
            // This path needs category values that parse as Int32.
            dt = bal.GetExpressionField(Convert.ToInt32(ddlCategory.SelectedItem.Value));
        }
        else
        {
            // Category ids are compared as strings here, against part 0 of each condition's Value.
            dt = BuildFieldDataTable(ddlCategory.SelectedItem.Value);
        }
        ddlField.DataSource = dt;
        ddlField.DataTextField = "COL_BUS_NM";
        ddlField.DataValueField = "Keys";
        ddlField.DataBind();
        // The first field is selected and its handler run by hand, so the operators and value
        // editor always match the shown field.
        if (ddlField.Items.Count > 0)
        {
            ddlField.Items[0].Selected = true;
            ddlFieldSelectedIndexChanged();
        }
        else
        {
            ddlField.Text = string.Empty;
        }
    }

    protected void ddlField_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlFieldSelectedIndexChanged();
    }

    /// <summary>
    /// Fits the operator list and value editor to the selected field. The key is split on the
    /// character with code 6 and must have at least five parts: part 2 is the field name, part 3
    /// the type code and part 4 the function flag. Any code list found for the field name turns the
    /// value input into a dropdown.
    /// </summary>
    protected void ddlFieldSelectedIndexChanged()
    {
        if (ddlField.SelectedItem == null)
        {
            return;
        }
        string strkey = ddlField.SelectedItem.Value;
        string[] keys = strkey.Split(Convert.ToChar(6));

        // These two field names look up their code list under a different type name. The change
        // affects only the local lookup, because SaveData splits the key again.
        switch (keys[2])
        {
            case "SLORD_ORDER_STATE":
                keys[2] = "ORDER_STATE";
                break;
            case "CC_COMPLAIN_OBJECT":
                keys[2] = "Complain_Object";
                break;
            default:
                break;
        }
        // Values typed for the previous field are cleared so they can't be saved against the new
        // one.
        txtValue.Text = string.Empty;
        txtDate.Text = string.Empty;
        ChangeOperator(keys[3], keys[4]);
        ddlOperator.SelectedIndex = -1;
        DataTable dt = bal.GetCodeDescbyType(keys[2]);
        ddlValue.SelectedIndex = -1; 
        // With no code list, the type code picks the editor. Codes 7, 64, 133, 134 and 135 get the
        // date box, code 11 gets the radio list, and all others get the free text box. SaveData
        // groups these codes the same way when it reads the value.
        if (dt.Rows.Count == 0)
        {
            ddlValue.Visible = false;
            switch (keys[3])
            {
                case "7":
                case "64":
                case "133":
                case "134":
                case "135":
                    txtDate.Visible = true;
                    txtValue.Visible = false;
                    radlValue.Visible = false;
                    break;
                case "11":
                    txtDate.Visible = false;
                    txtValue.Visible = false;
                    radlValue.Visible = true;
                    break;
                default:
                    txtDate.Visible = false;
                    txtValue.Visible = true;
                    radlValue.Visible = false;
                    break;
            }
        }
        else
        {
            ddlValue.Visible = true;
            txtValue.Visible = false;
            radlValue.Visible = false;
            txtDate.Visible = false;
            ddlValueBind(dt);
        }
    }


    protected void ddlValueBind(DataTable dt)
    {
        ddlValue.Items.Clear();
        ddlValue.DataSource = dt;
        ddlValue.DataTextField = "CDE_CODE_DESCR";
        ddlValue.DataValueField = "CDE_CODE";
        ddlValue.DataBind();
        if (ddlValue.Items.Count > 0)
        {
            ddlValue.Items[0].Selected = true;
        }
        else
        {
            ddlValue.Text = string.Empty;
        }
    }
    /// <summary>
    /// Rebuilds the operator list from the type code. The first group of codes gets equals, not
    /// equals, contains and the two null tests. Code -1 gets the six comparisons only. Every other
    /// code gets the six comparisons, plus the null tests when FuncType is not 1. Each operator's
    /// Value is what SaveData stores in SQLField.Operator.
    /// </summary>
    public void ChangeOperator(string DbType, string FuncType)
    {
        ddlOperator.Items.Clear();      
        ListItem LI;
        switch (DbType)
        {
            case "8":
            case "12":
            case "129":
            case "130":
            case "200":
            case "201":
            case "202":
            case "203":
                LI = new ListItem();
                LI.Text = "等于";
                LI.Value = "=";
                ddlOperator.Items.Add(LI);
                LI = new ListItem();
                LI.Text = "不等于";
                LI.Value = "<>";
                ddlOperator.Items.Add(LI);
                LI = new ListItem();
                LI.Text = "包含";
                // The contains operator carries the marker ~v~ inside its LIKE pattern, where the
                // value belongs. It is stored as is.
                LI.Value = "LIKE '%~v~%'";
                ddlOperator.Items.Add(LI);
                LI = new ListItem();
                LI.Text = "为空";
                LI.Value = "IS NULL";
                ddlOperator.Items.Add(LI);      
                LI = new ListItem();
                LI.Text = "不为空";
                LI.Value = "IS NOT NULL";
                ddlOperator.Items.Add(LI);       
                break;
            case "-1":
                LI = new ListItem();
                LI.Text = "等于";
                LI.Value = "=";
                ddlOperator.Items.Add(LI);
                LI = new ListItem();
                LI.Text = "不等于";
                LI.Value = "<>";
                ddlOperator.Items.Add(LI);
                LI = new ListItem();
                LI.Text = "大于";
                LI.Value = ">";
                ddlOperator.Items.Add(LI);
                LI = new ListItem();
                LI.Text = "大于等于";
                LI.Value = ">=";
                ddlOperator.Items.Add(LI);
                LI = new ListItem();
                LI.Text = "小于";
                LI.Value = "<";
                ddlOperator.Items.Add(LI);
                LI = new ListItem();
                LI.Text = "小于等于";
                LI.Value = "<=";
                ddlOperator.Items.Add(LI);
                break;
            default:
                LI = new ListItem();
                LI.Text = "等于";
                LI.Value = "=";
                ddlOperator.Items.Add(LI);
                LI = new ListItem();
                LI.Text = "不等于";
                LI.Value = "<>";
                ddlOperator.Items.Add(LI);
                LI = new ListItem();
                LI.Text = "大于";
                LI.Value = ">";
                ddlOperator.Items.Add(LI);
                LI = new ListItem();
                LI.Text = "大于等于";
                LI.Value = ">=";
                ddlOperator.Items.Add(LI);

                LI = new ListItem();
                LI.Text = "小于";
                LI.Value = "<";
                ddlOperator.Items.Add(LI);
                LI = new ListItem();
                LI.Text = "小于等于";
                LI.Value = "<=";
                ddlOperator.Items.Add(LI);
                if (FuncType != "1")
                {
                    LI = new ListItem();
                    LI.Text = "为空";
                    LI.Value = "IS NULL";
                    ddlOperator.Items.Add(LI);
                    LI = new ListItem();
                    LI.Text = "不为空";
                    LI.Value = "IS NOT NULL";
                    ddlOperator.Items.Add(LI);
                }
                break;
        }
    }

    protected void ddlOperator_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Copies the chosen code into the text box, and that text box is what the single-quote check
    /// in SaveData reads.
    /// </summary>
    protected void ddlValue_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlValue.SelectedItem == null)
        {
            txtValue.Text = ddlValue.Text;
        }
        else
        {
            txtValue.Text = ddlValue.SelectedItem.Value;
        }

    }
    /// <summary>
    /// SaveData returns an error message, or an empty string on success. After a save the mode
    /// becomes actEdit, which turns Save off while the group has items until And or Or is chosen.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string result = SaveData();      
        if (!string.IsNullOrEmpty(result))
        {
            DisplayClientMessage(result);
        }
        else
        {           
            actionmode = "actEdit"; 
            // ddlCategoryBind already rebuilds the expression list when categories exist. The call
            // after it covers the case where there are none.
            ddlCategoryBind();
            lstExpressionBind();            
        }

    }
    /// <summary>
    /// 保存数据
    /// </summary>
    private string SaveData()
    {
        string Value = string.Empty;
        string ValueDesc = string.Empty;

        if (ddlField.SelectedItem == null)
        {
            return "请选择字段!";
        }
        if (ddlOperator.SelectedItem == null)
        {
            return "请选择操作!";
        }
        string Key = ddlField.SelectedItem.Value;
        string[] Keys = Key.Split(Convert.ToChar(6));
        // The null tests take no value, so the value and text box are blanked and type checks are
        // skipped.
        switch (ddlOperator.SelectedItem.Value)
        {
            case "IS NULL":
            case "IS NOT NULL":
                Value = string.Empty;
                this.txtValue.Text=string.Empty;
                break;
            default:            
            switch (Keys[3])
            {
                // Codes 2, 16, 131 and -1 need a number. The number comes from the code dropdown
                // when it is shown, falling back to the text box when nothing is selected. An
                // empty or non-numeric value is rejected.
                case "2":
                case "16":
                case "131":
                case "-1":
                    if (ddlValue.Visible == true)
                    {
                        if (ddlValue.SelectedItem != null)
                        {
                            Value = ddlValue.SelectedItem.Value;
                            ValueDesc = ddlValue.SelectedItem.Text;
                        }
                        else
                        {
                            Value = txtValue.Text;
                            ValueDesc = Value;
                        }
                    }
                    else
                    {
                        Value = txtValue.Text;
                        ValueDesc = txtValue.Text;                       
                    }
                    if (IsNumeric(Value) == false || Value.Trim() == string.Empty)
                    {
                        return "请输入正确的数字!";                           
                    }
                    txtValue.Text = Value;
                    break;
                // Date-type codes read the calendar box and copy it into txtValue, so the date and
                // quote checks both see it.
                case "7":
                case "64":
                case "133":
                case "134":
                case "135":
                    Value = txtDate.Text;
                    ValueDesc = Value;
                    txtValue.Text = Value;
                    if (IsDate(txtValue.Text) == false)
                    {
                        return "请输入正确的日期!(格式:YYYY-MM-DD)!";
                    }
                    break;
                // The radio list gives both the stored value and its label.
                case "11":
                    Value = radlValue.SelectedValue;
                    ValueDesc = radlValue.SelectedItem.Text;
                    txtValue.Text = Value;
                    break;
                default:
                    // Other types take their value from whichever editor is shown and must not be
                    // empty. With the dropdown, its text is used for both value and label.
                    if ((ddlValue.Visible ? ddlValue.Text : txtValue.Text).Equals(string.Empty))
                    {
                        return "请输入正确的值!";
                       
                    }
                    if (ddlValue.Visible)
                    {
                        Value = ddlValue.Text;
                        ValueDesc = Value;
                        txtValue.Text = Value;
                    }
                    else
                    {
                        Value = txtValue.Text;
                        ValueDesc = txtValue.Text;
                    }
                     break;
            }
            break;
        }

        // This check reads txtValue. Each branch above either copies the value into txtValue, or
        // had it typed there to begin with.
        if (txtValue.Text.IndexOf("'") != -1)
        {
            return "字符‘（单引号）为非法字符,请使用其它字符代替!";
        }
        SQLField objSQLField = new SQLField();
        // The plain modes store an empty connector, and actLogicAnd and actLogicOr store And or Or
        // with its label. Any other mode, such as actUpdate or an unset mode, adds nothing, but
        // the method still reports success.
        switch (actionmode)
        {
            case "actInsert":
            case "actEdit":
            case "actAdd":
            case "actAnd":
            case "actOr":
                // Part 0 of the key is never used; parts 1 to 4 map to the table name, field name,
                // field type and SqlFunc.
                objSQLField.TableName = Keys[1];
                objSQLField.TableDesc = ddlCategory.SelectedItem.Text;
                objSQLField.FieldName = Keys[2];
                objSQLField.FieldType = Keys[3];
                objSQLField.FieldDesc = ddlField.SelectedItem.Text;
                objSQLField.Operator = ddlOperator.SelectedItem.Value;
                objSQLField.OperatorDesc = ddlOperator.SelectedItem.Text;
                objSQLField.Value = Value;
                objSQLField.ValueDesc = ValueDesc;
                objSQLField.LogicValue = string.Empty;
                objSQLField.LogicDesc = string.Empty;
                objSQLField.SqlFunc = Keys[4];              
                objSQL.SQLTerms[curindex].Add(objSQLField);
                break;
            case "actLogicAnd":
                objSQLField.TableName = Keys[1];
                objSQLField.TableDesc = ddlCategory.SelectedItem.Text;
                objSQLField.FieldName = Keys[2];
                objSQLField.FieldType = Keys[3];
                objSQLField.FieldDesc = ddlField.SelectedItem.Text;
                objSQLField.Operator = ddlOperator.SelectedItem.Value;
                objSQLField.OperatorDesc = ddlOperator.SelectedItem.Text;
                objSQLField.Value = Value;
                objSQLField.ValueDesc = ValueDesc;
                objSQLField.LogicValue = " And ";
                objSQLField.LogicDesc = "并且";
                objSQLField.SqlFunc = Keys[4];           
                objSQL.SQLTerms[curindex].Add(objSQLField);
                break;
            case "actLogicOr":
                objSQLField.TableName = Keys[1];
                objSQLField.TableDesc = ddlCategory.SelectedItem.Text;
                objSQLField.FieldName = Keys[2];
                objSQLField.FieldType = Keys[3];
                objSQLField.FieldDesc = ddlField.SelectedItem.Text;
                objSQLField.Operator = ddlOperator.SelectedItem.Value;
                objSQLField.OperatorDesc = ddlOperator.SelectedItem.Text;
                objSQLField.Value = Value;
                objSQLField.ValueDesc = ValueDesc;
                objSQLField.LogicValue = " Or ";
                objSQLField.LogicDesc = "或者";
                objSQLField.SqlFunc = Keys[4];               
                objSQL.SQLTerms[curindex].Add(objSQLField);
                break;
        }
        Session["globalSQLBuilder"] = objSQL;        
        return string.Empty;
    }

    /// <summary>
    /// Lists each SQLField of the current group as (field operator value), with the item's
    /// LogicDesc in front of every item after the first. For example, two items might give "(A =
    /// 1)", then "OrDesc(B &gt; 2)". List positions therefore match positions in
    /// SQLTerms[curindex], which btnRemove relies on.
    /// </summary>
    private void lstExpressionBind()
    {
        try
        {
            lstExpression.Items.Clear();
            int i = 1;
            string strExpress;
            foreach (SQLField item in (CollectionBase)objSQL.SQLTerms[curindex])
            {
                strExpress = "(" + item.FieldDesc + " " + item.OperatorDesc + " " + item.ValueDesc + ")";
                if (i != 1)
                {
                    strExpress = item.LogicDesc + strExpress;
                }
                lstExpression.Items.Add(strExpress);
                i++;
            }
            // In the And and Or modes, a placeholder with value key_0 is appended and Save is
            // enabled for the field to be joined. In actEdit, Save is enabled only while the group
            // is empty.
            switch (actionmode)
            {
                case "actLogicAnd":
                    ListItem LI= new ListItem();
                    LI.Text = "并且";
                    LI.Value = "key_0";
                    lstExpression.Items.Add(LI);
                    btnSave.Enabled = true;
                    break;
                case "actLogicOr":
                    LI = new ListItem();
                    LI.Text = "或者";
                    LI.Value = "key_0";
                    lstExpression.Items.Add(LI);
                    btnSave.Enabled = true;
                    break;
                case "actEdit":
                    if (lstExpression.Items.Count > 0)
                    {
                        btnSave.Enabled = false;
                    }
                    else
                    {
                        btnSave.Enabled = true;
                    }
                    break;
                case "actUpdate":
                    btnSave.Enabled = false;
                    break;
                default:
                    break;
            }

            // The placeholder counts as an item here, so Remove stays enabled to cancel it.
            if (lstExpression.Items.Count > 0)
            {
                btnRemove.Enabled = true;
                btnAnd.Enabled = true;
                btnOr.Enabled = true;
            }
            else
            {
                btnRemove.Enabled = false;
                btnAnd.Enabled = false;
                btnOr.Enabled = false;
            }

        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
        
    }

    /// <summary>
    /// Only the mode and the list change here. The connector is stored on the next successful save.
    /// </summary>
    protected void btnAnd_Click(object sender, EventArgs e)
    {
        actionmode = "actLogicAnd";
        lstExpressionBind();
    }

    protected void btnOr_Click(object sender, EventArgs e)
    {
        actionmode = "actLogicOr";
        lstExpressionBind();
    }
    /// <summary>
    /// Selecting the key_0 placeholder cancels the pending connector. Selecting any other entry
    /// deletes the SQLField at the same position, because the placeholder only ever sits at the
    /// end.
    /// </summary>
    protected void btnRemove_Click(object sender, EventArgs e)
    {
        if (lstExpression.SelectedItem == null)
        {
            return;
        }
        if (lstExpression.SelectedItem.Value == "key_0")
        {
            actionmode = "actEdit";
        }
        else
        {
            objSQL.SQLTerms[curindex].RemoveAt(lstExpression.SelectedIndex); 
            Session["globalSQLBuilder"] = objSQL;
            // Once the group is empty, the mode drops back to actEdit so that Save is enabled
            // again.
            if (objSQL.SQLTerms[curindex].Count == 0)
            {
                actionmode = "actEdit";
            }
        }
        // Rebinding resets the category, field and value inputs as well as the list. The empty
        // check that follows sees the rebuilt list.
        ddlCategoryBind();
        if (lstExpression.Items.Count == 0)
        {
            actionmode = "actInsert";
        }
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        // Closing the window is done by a startup script that runs in the browser on the response.
        this.ClientScript.RegisterStartupScript(typeof(string), "close", "<script>window.close();</script>");
    }
}
