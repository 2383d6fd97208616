/*
 * Connects server-side text boxes to the client-side autocomplete and validation script, and
 * answers that script's asynchronous requests. The static SetAttribute variants add event
 * attributes to a TextBox; these attributes call script functions such as showdata, CheckData,
 * displaydata, remerbervalue and forbidentre with arguments built into the attribute text. When
 * the script later calls back, GetData reads the type, words and optional condition request values
 * and stores condition in Condition. It then hands words to one handler chosen by the lowercased
 * type and writes that handler's text as the whole response body. Most handlers return one of
 * three shapes: a suggestion list built by datasource, a single value wrapped by FormatValue, or a
 * small hand-built object. A few handlers instead put a looked-up record into Session or set a
 * cookie, and others run BLL update, delete or undo calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerService;
using Lorrolio.CRMS.BLL.CRMSetting;
using Lorrolio.CRMS.BLL.SalesBehavior;

/// <summary>
///AutoCompleteAsyn 的摘要说明
/// </summary>
public class AutoCompleteAsyn
{
    /**
     * 使用startIdx 时请参考 AutoComplete.js 里的autoStart 常量值，使用objFieldCustNMCtrl.js
     * */
    private const int autoStart = 3;
    /*
    <!--            
        //-----------------------------------------服务端技术规范-------------------------------------//
       1、添加文本框时,必须要有ID 和 AutoCompleteType,并且必须要设置CustomType属性,
            属性值要是对应 C#的公共的的枚举中的值
        2、使用服务器控件时必须使用  SetAttribute 做处理
        -->
     * */

    /// <summary>
    /// 文本框自动匹配调用方法
    /// </summary>
    /// <param name="ctr">文本框控件</param>
    /// <param name="CustomerIDHidden">保存选中客户ID值的文本框</param>
    /// <param name="validate">当前文本框的验证函数</param>
    /// <param name="P">当前文本框请求所属的类型如客户，人员，产品</param>
    /// <param name="FunctionName">当前文本框在自动匹配时显示的客户，人员，产品项文本时所带的函数名字</param>
    /// <param name="CheckFunctionName">当前文本框失去焦点时验证文本项文本是否符合规范的函数名</param>
    /// <param name="Do">当检查失败时的处理函数名字</param>
    public static void SetAttribute(Control ctr, string CustomerIDHidden, string validate, ConstantEnum.UserControl P, string FunctionName, string CheckFunctionName, string Do)
    {
        // The test compares the runtime type's simple name, lowercased, with "textbox". Only a
        // control whose class is exactly TextBox gets wired. Any other control, including a class
        // derived from TextBox under a different name, is left without attributes and raises no
        // error.
        if (ctr.GetType().Name.ToLower() == "textbox")
        {
            TextBox txb = (TextBox)ctr;
            // Every variant in this class sets onmouseover to setcomplete and class to
            // AutoCompleteImg, so boxes wired through different variants look and hover the same
            // way.
            txb.Attributes.Add("onmouseover", "setcomplete(this)");
            txb.Attributes.Add("class", "AutoCompleteImg");
            //将此文本框内容改变时调用问建内容，showdata只在当用户输入空格或者字母时起作用
            string str = "showdata(this," + CustomerIDHidden + "," + validate + ",'" + P.ToString() + "','" + FunctionName + "','',3)";
            // In the showdata call, CustomerIDHidden and validate are written without quotes, so
            // the caller must pass text that is valid script as it stands. P and FunctionName go
            // inside single quotes. The empty sixth argument is the filter slot. The literal 3 is
            // the trigger count; it equals autoStart's current value but is not read from it, so
            // changing autoStart leaves this output unchanged.
            txb.Attributes.Add("onkeyup", str);

            // The blur check is wired only when a check function name is given. A null name also
            // compares unequal to the empty string, so it enters this branch and yields a
            // CheckData call whose name argument is empty.
            if (CheckFunctionName != "")
            {
                //如果检查函数，文本框失去焦点时执行客户匹配
                str = "CheckData(this,'" + CheckFunctionName + "',\"" + Do + "\",'" + CustomerIDHidden + "'," + validate + ",'" + P.ToString() + "')";
                // Unlike showdata, CheckData receives CustomerIDHidden as a single-quoted string
                // and Do inside double quotes, so Do may itself contain single-quoted script.
                // validate is again unquoted, and P is the enum member's name.
                txb.Attributes.Add("onblur", str);
                // remerbervalue runs when the box gains focus and CheckData when it loses focus.
                // The two handlers are added together or not at all, so a box never has one
                // without the other.
                txb.Attributes.Add("onfocus", "remerbervalue(this)");
            }

            // forbidentre is bound to key down on every wired box, whether or not the blur check
            // was added.
            txb.Attributes.Add("onkeydown", "forbidentre()");
        }
    }

    /// <summary>
    /// 文本框自动匹配调用方法
    /// </summary>
    /// <param name="ctr">文本框控件</param>
    /// <param name="CustomerIDHidden">保存选中客户ID值的文本框</param>
    /// <param name="validate">当前文本框的验证函数</param>
    /// <param name="P">当前文本框请求所属的类型如客户，人员，产品</param>
    /// <param name="FunctionName">当前文本框在自动匹配时显示的客户，人员，产品项文本时所带的函数名字</param>
    /// <param name="CheckFunctionName">当前文本框失去焦点时验证文本项文本是否符合规范的函数名</param>
    /// <param name="Do">当检查失败时的处理函数名字</param>
    /// <param name="filter">过滤条件(Msg:报价单-客户ID;Order:销售订单-客户ID)</param>
    public static void SetAttribute(Control ctr, string CustomerIDHidden, string validate, string P, string FunctionName, string CheckFunctionName, string Do, string filter)
    {
        // Same wiring as the first overload, except that P arrives as a plain string and filter
        // fills showdata's sixth argument. This is the only variant that reads autoStart, so
        // changing that constant affects only boxes wired through this overload.
        if (ctr.GetType().Name.ToLower() == "textbox")
        {
            TextBox txb = (TextBox)ctr;
            txb.Attributes.Add("onmouseover", "setcomplete(this)");
            txb.Attributes.Add("class", "AutoCompleteImg");
            //将此文本框内容改变时调用问建内容，showdata只在当用户输入空格或者字母时起作用
            string str = "showdata(this," + CustomerIDHidden + "," + validate + ",'" + P.ToString() + "','" + FunctionName + "','" + filter + "'," + autoStart + ")";
            // filter is placed inside single quotes as showdata's sixth argument. The parameter
            // note describes values such as a quotation or sales order customer ID, which the
            // script can send back with its request.
            txb.Attributes.Add("onkeyup", str);

            if (CheckFunctionName != "")
            {
                //如果检查函数，文本框失去焦点时执行客户匹配
                str = "CheckData(this,'" + CheckFunctionName + "',\"" + Do + "\",'" + CustomerIDHidden + "'," + validate + ",'" + P.ToString() + "')";
                txb.Attributes.Add("onblur", str);
                // The onblur and onfocus pair is added under the same condition and with the same
                // arguments as in the first overload.
                txb.Attributes.Add("onfocus", "remerbervalue(this)");
            }

            txb.Attributes.Add("onkeydown", "forbidentre()");
        }
    }

    /// <summary>
    /// 文本框自动匹配调用方法
    /// </summary>
    /// <param name="ctr">文本框控件</param>
    /// <param name="CustomerIDHidden">保存选中客户ID值的文本框</param>
    /// <param name="validate">当前文本框的验证函数</param>
    /// <param name="P">当前文本框请求所属的类型如客户，人员，产品</param>
    /// <param name="FunctionName">当前文本框在自动匹配时显示的客户，人员，产品项文本时所带的函数名字</param>
    /// <param name="CheckFunctionName">当前文本框失去焦点时验证文本项文本是否符合规范的函数名</param>
    /// <param name="Do">当检查失败时的处理函数名字</param>
    public static void SetAttribute(Control ctr, string CustomerIDHidden, string validate, string P, string FunctionName, string CheckFunctionName, string Do)
    {
        // Produces the same markup as the first overload. The only difference is that P is already
        // a string; the enum overload writes P.ToString(), which is the member name, so passing
        // that name here gives identical attributes.
        if (ctr.GetType().Name.ToLower() == "textbox")
        {
            TextBox txb = (TextBox)ctr;
            txb.Attributes.Add("onmouseover", "setcomplete(this)");
            txb.Attributes.Add("class", "AutoCompleteImg");
            //将此文本框内容改变时调用问建内容，showdata只在当用户输入空格或者字母时起作用
            string str = "showdata(this," + CustomerIDHidden + "," + validate + ",'" + P.ToString() + "','" + FunctionName + "','',3)";
            // The fixed count 3 and the empty filter are written here exactly as in the first
            // overload.
            txb.Attributes.Add("onkeyup", str);

            if (CheckFunctionName != "")
            {
                //如果检查函数，文本框失去焦点时执行客户匹配
                str = "CheckData(this,'" + CheckFunctionName + "',\"" + Do + "\",'" + CustomerIDHidden + "'," + validate + ",'" + P.ToString() + "')";
                txb.Attributes.Add("onblur", str);
                txb.Attributes.Add("onfocus", "remerbervalue(this)");
            }

            txb.Attributes.Add("onkeydown", "forbidentre()");
        }
    }

    /// <summary>
    /// 文本框自动匹配调用方法
    /// </summary>
    /// <param name="ctr">文本框控件</param>
    /// <param name="CustomerIDHidden">保存选中客户ID值的文本框</param>
    /// <param name="validate">当前文本框的验证函数</param>
    /// <param name="P">当前文本框请求所属的类型如客户，人员，产品</param>
    /// <param name="FunctionName">当前文本框在自动匹配时显示的客户，人员，产品项文本时所带的函数名字</param>
    /// <param name="CheckFunctionName">当前文本框失去焦点时验证文本项文本是否符合规范的函数名</param>
    /// <param name="Do">当检查失败时的处理函数名字</param>
    /// <param name="startIdx">为文本框输入多上次触发</param>
    public static void SetAttribute(Control ctr, string CustomerIDHidden, string validate, ConstantEnum.UserControl P, string FunctionName, string CheckFunctionName, string Do, int startIdx)
    {
        // The caller chooses showdata's last argument. For example, startIdx 2 writes ...,'',2)
        // where the shorter overloads write the fixed 3. P is the enum, so its member name is what
        // the script receives.
        if (ctr.GetType().Name.ToLower() == "textbox")
        {
            TextBox txb = (TextBox)ctr;
            txb.Attributes.Add("onmouseover", "setcomplete(this)");
            txb.Attributes.Add("class", "AutoCompleteImg");
            //将此文本框内容改变时调用问建内容，showdata只在当用户输入空格或者字母时起作用
            string str = "showdata(this," + CustomerIDHidden + "," + validate + ",'" + P.ToString() + "','" + FunctionName + "','',"+ startIdx +")";
            // The filter slot stays empty in this variant. Only the trigger count differs from the
            // first overload.
            txb.Attributes.Add("onkeyup", str);

            if (CheckFunctionName != "")
            {
                //如果检查函数，文本框失去焦点时执行客户匹配
                str = "CheckData(this,'" + CheckFunctionName + "',\"" + Do + "\",'" + CustomerIDHidden + "'," + validate + ",'" + P.ToString() + "')";
                txb.Attributes.Add("onblur", str);
                txb.Attributes.Add("onfocus", "remerbervalue(this)");
            }
            txb.Attributes.Add("onkeydown", "forbidentre()");
        }
    }

    /// <summary>
    /// 文本框自动匹配调用方法
    /// </summary>
    /// <param name="ctr">文本框控件</param>
    /// <param name="CustomerIDHidden">保存选中客户ID值的文本框</param>
    /// <param name="validate">当前文本框的验证函数</param>
    /// <param name="P">当前文本框请求所属的类型如客户，人员，产品</param>
    /// <param name="FunctionName">当前文本框在自动匹配时显示的客户，人员，产品项文本时所带的函数名字</param>
    /// <param name="CheckFunctionName">当前文本框失去焦点时验证文本项文本是否符合规范的函数名</param>
    /// <param name="Do">当检查失败时的处理函数名字</param>
    /// <param name="startIdx">为文本框输入多上次触发</param>
    public static void SetAttribute(Control ctr, string CustomerIDHidden, string validate, string P, string FunctionName, string CheckFunctionName, string Do, string filter, int startIdx)
    {
        // Combines the filter and start-count variants: both values come from the caller, so
        // neither the literal 3 nor autoStart appears in the output.
        if (ctr.GetType().Name.ToLower() == "textbox")
        {
            TextBox txb = (TextBox)ctr;
            txb.Attributes.Add("class", "AutoCompleteImg");
            txb.Attributes.Add("onmouseover", "setcomplete(this)");
            //将此文本框内容改变时调用问建内容，showdata只在当用户输入空格或者字母时起作用
            string str = "showdata(this," + CustomerIDHidden + "," + validate + ",'" + P.ToString() + "','" + FunctionName + "','"+ filter +"'," + startIdx + ")";
            // With filter "Msg" and startIdx 2, for instance, the call ends ...,'Msg',2). The two
            // values are written in that order after FunctionName.
            txb.Attributes.Add("onkeyup", str);

            if (CheckFunctionName != "")
            {
                //如果检查函数，文本框失去焦点时执行客户匹配
                str = "CheckData(this,'" + CheckFunctionName + "',\"" + Do + "\",'" + CustomerIDHidden + "'," + validate + ",'" + P.ToString() + "')";
                // The blur check is built exactly as in the other CheckData variants and is still
                // gated on a non-empty check function name.
                txb.Attributes.Add("onblur", str);
                txb.Attributes.Add("onfocus", "remerbervalue(this)");
            }

            txb.Attributes.Add("onkeydown", "forbidentre()");
        }
    }

    /// <summary>
    /// 文本框自动匹配调用方法
    /// </summary>
    /// <param name="ctr">文本框控件</param>
    /// <param name="CustomerIDHidden">保存选中客户ID值的文本框</param>
    /// <param name="validate">当前文本框的验证函数</param>
    /// <param name="P">当前文本框请求所属的类型如客户，人员，产品</param>
    /// <param name="FunctionName">当前文本框在自动匹配时显示的客户，人员，产品项文本时所带的函数名字</param>
    /// <param name="CheckFunctionName">当前文本框失去焦点时验证文本项文本是否符合规范的函数名</param>
    /// <param name="Do">当检查失败时的处理函数名字</param>
    /// <param name="startIdx">为文本框输入多上次触发</param>
    public static void SetAttribute(Control ctr, string CustomerIDHidden, string validate, string P, string FunctionName, string CheckFunctionName, string Do, int startIdx)
    {
        // Takes P as a string and a caller-chosen start count, with an empty filter. Otherwise it
        // matches the enum overload that takes startIdx.
        if (ctr.GetType().Name.ToLower() == "textbox")
        {
            TextBox txb = (TextBox)ctr;
            txb.Attributes.Add("class", "AutoCompleteImg");
            txb.Attributes.Add("onmouseover", "setcomplete(this)");
            //将此文本框内容改变时调用问建内容，showdata只在当用户输入空格或者字母时起作用
            string str = "showdata(this," + CustomerIDHidden + "," + validate + ",'" + P.ToString() + "','" + FunctionName + "','',"+ startIdx +")";
            // An empty filter is written as '' so showdata still receives seven arguments, with
            // the count last.
            txb.Attributes.Add("onkeyup", str);

            if (CheckFunctionName != "")
            {
                //如果检查函数，文本框失去焦点时执行客户匹配
                str = "CheckData(this,'" + CheckFunctionName + "',\"" + Do + "\",'" + CustomerIDHidden + "'," + validate + ",'" + P.ToString() + "')";
                txb.Attributes.Add("onblur", str);
                txb.Attributes.Add("onfocus", "remerbervalue(this)");
            }
            // Key down is handled the same way as in every other variant.
            txb.Attributes.Add("onkeydown", "forbidentre()");
        }
    }

    /// <summary>
    /// 文本框自动匹配调用方法
    /// </summary>
    /// <param name="ctr">文本框控件</param>
    /// <param name="CustomerIDHidden">保存选中客户ID值的文本框</param>
    /// <param name="validate">当前文本框的验证函数</param>
    /// <param name="P">当前文本框请求所属的类型如客户，人员，产品</param>
    /// <param name="FunctionName">当前文本框在自动匹配时显示的客户，人员，产品项文本时所带的函数名字</param>
    public static void SetAttribute2(Control ctr, string CustomerIDHidden, string validate, ConstantEnum.UserControl P, string FunctionName)
    {
        // Wires no blur check. Clicking calls displaydata with the same first four arguments
        // showdata gets, and key up still calls showdata with the fixed count 3. The box therefore
        // reacts to a click as well as to typing, and has no onfocus/onblur pair.
        if (ctr.GetType().Name.ToLower() == "textbox")
        {
            TextBox txb = (TextBox)ctr;
            txb.Attributes.Add("class", "AutoCompleteImg");
            txb.Attributes.Add("onmouseover", "setcomplete(this)");
            //将此文本框内容改变时调用问建内容，showdata只在当用户输入空格或者字母时起作用
            string str = "displaydata(this," + CustomerIDHidden + "," + validate + ",'" + P.ToString() + "','" + FunctionName + "')";
            // displaydata receives no filter or count, only the box, the hidden field expression,
            // validate, P's name and FunctionName.
            txb.Attributes.Add("onclick", str);


            //将此文本框内容改变时调用问建内容，showdata只在当用户输入空格或者字母时起作用
            str = "showdata(this," + CustomerIDHidden + "," + validate + ",'" + P.ToString() + "','" + FunctionName + "','',3)";
            // The showdata call here is the same text the first overload writes.
            txb.Attributes.Add("onkeyup", str);

            txb.Attributes.Add("onkeydown", "forbidentre()");
        }
    }

    //自动存储错误不触发错误
    /// <summary>
    /// 文本框自动匹配调用方法(自动存储验证时使用,忽略失去焦点时触发错误)
    /// </summary>
    /// <param name="ctr">文本框控件</param>
    /// <param name="CustomerIDHidden">保存选中客户ID值的文本框</param>
    /// <param name="validate">当前文本框的验证函数</param>
    /// <param name="P">当前文本框请求所属的类型如客户，人员，产品</param>
    /// <param name="FunctionName">当前文本框在自动匹配时显示的客户，人员，产品项文本时所带的函数名字</param>
    /// <param name="CheckFunctionName">当前文本框失去焦点时验证文本项文本是否符合规范的函数名</param>
    /// <param name="Do">当检查失败时的处理函数名字</param>
    public static void SetAttribute3(Control ctr, string CustomerIDHidden, string validate, string P, string FunctionName, string CheckFunctionName, string Do)
    {
        // Differs from the plain string overload in one place. CheckData receives the text box's
        // own server ID (txb.ID) where the others pass CustomerIDHidden. showdata still gets
        // CustomerIDHidden.
        if (ctr.GetType().Name.ToLower() == "textbox")
        {
            TextBox txb = (TextBox)ctr;
            txb.Attributes.Add("class", "AutoCompleteImg");
            txb.Attributes.Add("onmouseover", "setcomplete(this)");
            //将此文本框内容改变时调用问建内容，showdata只在当用户输入空格或者字母时起作用
            string str = "showdata(this," + CustomerIDHidden + "," + validate + ",'" + P.ToString() + "','" + FunctionName + "','',3)";
            txb.Attributes.Add("onkeyup", str);

            if (CheckFunctionName != "")
            {
                //如果检查函数，文本框失去焦点时执行客户匹配
                str = "CheckData(this,'" + CheckFunctionName + "',\"" + Do + "\",'" + txb.ID + "'," + validate + ",'" + P.ToString() + "')";
                // The blur handler's fourth argument is the box's own ID, so the check's reference
                // points back at this box instead of at the hidden field.
                txb.Attributes.Add("onblur", str);
                txb.Attributes.Add("onfocus", "remerbervalue(this)");
            }

            txb.Attributes.Add("onkeydown", "forbidentre()");
        }
    }


    /*******************************************************************/
    /// <summary>
    /// JSON 的数据源解析方法
    /// </summary>
    /// <param name="dt">数据源的Datatable</param>
    /// <param name="TextFiled">对应的文本域的名字 如客户是 CUST_NAME</param>
    /// <param name="valueFiled">要保存的值域是客户是customerID</param>
    /// <returns>string</returns>
    public static string datasource(System.Data.DataTable dt, string TextFiled, string valueFiled)
    {
        // Builds the suggestion payload by hand. Each row becomes an object whose itemid comes
        // from valueFiled and whose text comes from TextFiled, both passed through
        // Method.FilterDisplayMsgChar. A column name missing from the table makes the row indexer
        // throw.
        StringBuilder SbResult = new StringBuilder();
        // A table with no rows returns an empty string, not {"data":[]}, so the client sees an
        // empty body when nothing matches.
        if (dt.Rows.Count > 0)
        {
            DataRowCollection drCollection = dt.Rows;
            SbResult.Append("{\"data\":[");
            for (int i = 0; i < drCollection.Count; i++)
            {
                SbResult.Append("{");
                SbResult.Append("\"itemid\":\"");
                SbResult.Append(Method.FilterDisplayMsgChar(drCollection[i][valueFiled].ToString()));
                SbResult.Append("\",");
                SbResult.Append("\"text\":\"");
                SbResult.Append(Method.FilterDisplayMsgChar(drCollection[i][TextFiled].ToString()));
                SbResult.Append("\"},");
            }
            // Every row ends with "},", so the last comma is cut before the array closes. For
            // example, rows (5,"A") and (7,"B") give
            // {"data":[{"itemid":"5","text":"A"},{"itemid":"7","text":"B"}]}.
            SbResult.Remove(SbResult.Length - 1, 1);
            SbResult.Append("]");
            SbResult.Append("}");
        }
        return SbResult.ToString();
    }


    /// <summary>
    /// Backing field for Condition. It starts as an empty string, so a handler reading Condition
    /// sees "" when the request carried no condition value.
    /// </summary>
    private string _conditon = "";
    /// <summary>
    /// 请求所带的条件 (condition)，各检查取其值，不拼入 SQL
    /// </summary>
    public string Condition
    {
        get
        {
            return _conditon;
        }
        // GetData is the only writer in this class, and it writes before dispatching. A handler
        // therefore sees the condition of the request being answered, or the earlier value if that
        // request sent none.
        set
        {
            _conditon = value;
        }
    }



    /// <summary>
    /// Wraps one value as a parenthesised object literal with an unquoted key; for example, "1"
    /// becomes ({value:"1"}). The parentheses let script evaluate the text as an expression. The
    /// value passes through Method.FilterDisplayMsgChar first.
    /// </summary>
    private string FormatValue(string value)
    {
        return "({value:\"" + Method.FilterDisplayMsgChar(value) + "\"})";

    }
    /// <summary>
    /// 允许注册输入
    /// </summary>
    public void GetData()
    {
        // Entry point for the script's requests: it reads the request values, clears the response,
        // writes exactly one handler's output and ends the response.
        HttpResponse response = HttpContext.Current.Response;
        HttpRequest request = HttpContext.Current.Request;

        // ToString is called on request["type"] and request["words"] directly, so both must be
        // present. A missing one raises NullReferenceException before anything is written. Only
        // type is lowercased, which makes type matching case-insensitive while words reaches
        // handlers unchanged.
        string type = request["type"].ToString().ToLower();
        string words = request["words"].ToString();
        // condition is optional. When it is absent, Condition keeps its value on this instance,
        // which is the empty string for a new instance.
        if (request["condition"] != null)
        {
            this.Condition = request["condition"].ToString();
        }
        // Clearing first drops any output the page had already buffered, so the body holds only
        // the handler's text. UTF-8 is declared so non-ASCII names in the results are encoded as
        // the header says.
        response.Clear();
        response.ContentType = "application/json";
        response.ContentEncoding = System.Text.Encoding.UTF8;
        // Each case maps one lowercased type string to one handler that receives words. Several
        // handlers also read Condition, Session or cookies rather than taking more parameters.
        switch (type)
        {
            case "getcustname":
                response.Write(GetCustName(words));
                break;
            case "checkquotationnoexists":
                response.Write(QuotationNoCheck(words));
                break;
            case "checkordernoexists":
                response.Write(OrderNoCheck(words));
                break;
            case "checkcustdata":
                response.Write(CheckCustData(words));
                break;
            case "custotherinfo":
                response.Write(CustOtherInfo(words));
                break;
            case "getempname":
                response.Write(GetEmpName(words));
                break;
            case "checkempdata":
                response.Write(CheckEmpData(words));
                break;
            case "getproductinfo":
                response.Write(GetProductInfo(words));
                break;
            case "getproductinfobyname":
                response.Write(GetProductInfoByName(words));
                break;
            case "checkproductdata":
                response.Write(CheckProductData(words));
                break;
            case "checkproductnodata":
                response.Write(CheckProductNoData(words));
                break;
            case "prodotherinfo":
                response.Write(ProdOtherInfo(words));
                break;
            case "selectsingleproduct":
                response.Write(SelectSingleProduct(words));
                break;
            case "selectsingleemp":
                response.Write(SelectSingleEmp(words));
                break;
            case "trackdatecheck":
                response.Write(TrackDateCheck(words));
                break;
            case "gettelfromcontacts":
                response.Write(GetTelFromContacts(words));
                break;
            case "existschance":
                response.Write(ExistsChance(words));
                break;
            case "selectsinglecust":
                response.Write(SelectSingleCust(words));
                break;
            case "checkcustphoneexists":
                response.Write(CheckCustPhoneExists(words));
                break;
            case "checkcontactmanphoneexists":
                response.Write(CheckContactManPhoneExists(words));
                break;
            case "checkcustmorephoneexists":
                response.Write(CheckCustMorePhoneExists(words));
                break;
            case "checkcustcontactmanmorephoneexists":
                response.Write(CheckCustContactManMorePhoneExists(words));
                break;
            case "checkcustmoreemailexists":
                response.Write(CheckCustMoreEmailExists(words));
                break;
            case "checkccmmoreemailexists":
                response.Write(CheckCCMMoreEmailExists(words));
                break;
            case "checkexistgroupname":
                response.Write(CheckExistGroupName(words));
                break;
            case "checkprodnoexist":
                response.Write(CheckProdNoExist(words));
                break;
            case "checkexistusers":
                response.Write(CheckExistUsers(words));
                break;
            case "getprovinces":
                response.Write(GetProvinces(words));
                break;
            case "getcities":
                response.Write(GetCities(words));
                break;
            case "getcountryinfobyid":
                response.Write(GetCountryInfoById(words));
                break;
            case "getcityinfobyid":
                response.Write(GetCityInfoById(words));
                break;
            case "getcomplaintobjinfo":
                response.Write(GetComplaintObjInfo(words));
                break;
            case "getsamecustname":
                response.Write(GetSameCustName(words));
                break;
            case "getcountryinfobyname":
                response.Write(GetCountryInfoByName(words));
                break;
            case "getprovincesbyname": 
                response.Write(GetProvincesByName(words));
                break;
            case "checkcountry":
                response.Write(CheckCountry(words));
                break;
            case "checkprovince":
                response.Write(CheckProvince(words));
                break;
            case "getcitiesbyname":
                response.Write(GetCitiesByName(words));
                break;
            case "provinceotherinfo":
                response.Write(ProvinceOtherInfo(words));
                break;
            case "checkcity":
                response.Write(CheckCity(words));
                break;
            case "checksalesgoalexists":
                response.Write(CheckSalesGoalExists(words));
                break;
            case "getuserteamsalesgoaldetail":
                response.Write(GetUserTeamSalesGoalDetail(words));
                break;
            case "getusersalesgoaldetail":
                response.Write(GetUserSalesGoalDetail(words));
                break;
            // Not every case is a query. This one, undoimport and changeregionsort change stored
            // data through the same request path.
            case "deletemappername":
                response.Write(DeleteMapperName(words));
                break;
            // The type string is plural while the handler name is singular; the client has to send
            // "getmapperdetails".
            case "getmapperdetails":
                response.Write(GetMapperDetail(words));
                break;
            case "undoimport":
                response.Write(undoImport(words));
                break;
            case "getenddate":
                response.Write(GetEndDate(words));
                break;
            case "checkserialunique":
                response.Write(CheckSerialUnique(words));
                break;
            case "comparecurrentprice":
                response.Write(CompareCurrentPrice(words));
                break;
            case "getexpiryinfo":
                response.Write(GetExpiryInfo(words));
                break;
            // loginsetcookie writes a cookie to the response in addition to its "{}" body.
            case "loginsetcookie":
                response.Write(LoginSetCookie(words));
                break;
            case "checkreminddata":
                response.Write(CheckRemindData(words));
                break;
            case "changeregionsort":
                response.Write(ChangeRegionSort(words));
                break;
            case "getremindlist":
                response.Write(GetRemindList(words));
                break;
            case "getrelatemodule":
                response.Write(GetRelateModule(words));
                break;
            case "checksearchkeywords":
                response.Write(CheckSearchKeywords(words));
                break;
            // An unknown type writes an empty body rather than an error.
            default:
                response.Write("");
                break;
        }

        // Response.End stops the request after writing, so later page processing does not append
        // to this body. In classic ASP.NET it does this by raising ThreadAbortException, which a
        // catch block around the call would see.
        response.End();
    }

    /// <summary>
    /// 取得提醒列表
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string GetRemindList(string words)
    {
        // words is passed as is to RemindBL.GetRemindList. CheckRemindData makes the same call but
        // reports only whether the list has entries.
        List<Remind> list = new RemindBL().GetRemindList(words);
        StringBuilder sb = new StringBuilder();
        // A null or empty list returns an empty string rather than {"table":[]}.
        if (list != null && list.Count > 0)
        {
            sb.Append("{\"table\":[");
            foreach (Remind model in list)
            {
                sb.Append("{");
                sb.Append("\"title\":\"");
                sb.Append(Method.FilterDisplayMsgChar(model.RmdRmindTitle));
                sb.Append("\",");
                sb.Append("\"time\":\"");
                // time stays an empty string when the plan time is null. Otherwise it is the
                // current culture's short date followed by a 24-hour hour and minute, both taken
                // from the same value.
                if (model.RmdPlanTime != null)
                {
                    sb.Append(Method.FilterDisplayMsgChar(string.Format("{0:d} {0:HH:mm}", model.RmdPlanTime.Value)));
                }
                sb.Append("\"},");
            }
            // Drops the comma after the last item before the array and object are closed.
            sb.Remove(sb.Length - 1, 1);
            sb.Append("]");
            sb.Append("}");
        }
        return sb.ToString();
    }

    /// <summary>
    /// EMAIL是否存在
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string CheckCCMMoreEmailExists(string words)
    {
        // words is converted with Method.FixToInt and Condition is passed along unchanged. The
        // reply is ({value:"1"}) when CCMEmailsBLL reports the email exists and ({value:"0"})
        // otherwise; the else branch only repeats the starting value.
        string result = "0";
        CCMEmailsBLL bll = new CCMEmailsBLL();
        if (bll.CheckEmailExists(Method.FixToInt(words), this.Condition))
        {
            result = "1";
        }
        else
        {
            result = "0";
        }

        return FormatValue(result);

    }

    //报价单编号/订单编号是否正确
    private string QuotationNoCheck(string words)
    {
        // The quotation number is passed untrimmed, and "1" means CheckQuotationNo returned true.
        string result = "0";
        QuotationBL bll = new QuotationBL();

        if (bll.CheckQuotationNo(words))
        {
            result = "1";
        }
        else
        {
            result = "0";
        }

        return FormatValue(result);
    }

    /// <summary>
    /// The order number check also goes through QuotationBL, using OrderExists, and reports "1"
    /// when it returns true.
    /// </summary>
    private string OrderNoCheck(string no)
    {
        string result = "0";
        QuotationBL bll = new QuotationBL();
        if (bll.OrderExists(no))
        {
            result = "1";
        }
        else
        {
            result = "0";
        }

        return FormatValue(result);

    }

    /// <summary>
    /// EMAIL是否存在
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string CheckCustMoreEmailExists(string words)
    {
        // Same shape as the contact-person email check but against CustEmailsBLL. Both take an
        // integer from words and the raw Condition.
        string result = "0";
        CustEmailsBLL bll = new CustEmailsBLL();
        if (bll.CheckEmailExists(Method.FixToInt(words), this.Condition))
        {
            result = "1";
        }
        else
        {
            result = "0";
        }

        return FormatValue(result);

    }

    #region ,客户匹配用的一些方法
    //客户名称联想
    private string GetCustName(string words)
    {
        // Builds a prefix LIKE clause on CUS_NM_LINE. words passes through Method.FilterSql and
        // then loses trailing spaces, so "Acme  " searches for names starting with "Acme". The N
        // prefix makes the literal Unicode.
        string where = " CUS_NM_LINE like N'" + Method.FilterSql(words).TrimEnd(" ".ToCharArray()) + "%' ";

        System.Data.DataTable dt = new System.Data.DataTable();
        // PageBase.GetCustListByAuth receives the clause, a top 10 row limit and an empty order.
        // Its table becomes the suggestion list, with the name as text and CUST_KEY as item id.
        dt = new PageBase().GetCustListByAuth(where, " top 10 ", "");
        return datasource(dt, "CUS_NM_LINE", "CUST_KEY");
    }

    private string CheckCustData(string words)
    {
        // PageBase.CheckCustName's return value is wrapped directly, so the client compares
        // whatever text that method produces.
        return FormatValue(new PageBase().CheckCustName(words));
    }

    /// <summary>
    /// Returns details of one customer and its contacts flagged by CCM_CHIEFLY_FG, for filling
    /// related fields once a customer is picked.
    /// </summary>
    private string CustOtherInfo(string words)
    {
        StringBuilder SbResult = new StringBuilder();
        // Blank or whitespace-only words return an empty string, and so does a key that matches no
        // customer.
        if (words.Trim() != "")
        {
            CustBLL bll = new CustBLL();
            Cust model = bll.SearchCustByKey(words.Trim());
            if (model != null)
            {
                // Keys are unquoted, so the result is a script object literal rather than strict
                // JSON. Each field ends with a comma, and the trailing one is removed further
                // down.
                SbResult.Append("{CustEscOwner:\"" + Method.FilterDisplayMsgChar(model.EMP_NAME) + "\",");
                SbResult.Append("CustEscOwnerID:\"" + model.CUS_EMP_ID + "\",");
                SbResult.Append("CustTel:\"" + Method.FilterDisplayMsgChar(model.CUS_PHONE_NO) + "\",");
                SbResult.Append("CustEmail:\"" + model.CUS_EMAIL + "\",");
                SbResult.Append("CustAddress:\"" + Method.FilterDisplayMsgChar(model.CUS_ADDR_LINE) + "\",");
                SbResult.Append("CustAddressAll:\"" + Method.FilterDisplayMsgChar(model.CUS_ADDRESS_DETAILS) + "\",");
                SbResult.Append("CustCountryID:\"" + model.CUS_ADDR_COUNTRY_ID.ToString() + "\",");
                SbResult.Append("CustProvinceID:\"" + model.CUS_ADDR_STATE_ID.ToString() + "\",");
                SbResult.Append("CustCityID:\"" + model.CUS_ADDR_CITY_ID.ToString() + "\",");

                // Contacts are looked up by the trimmed customer key. Only rows whose
                // CCM_CHIEFLY_FG reads "1" or "true" after trimming and lowercasing are written,
                // so a bit column rendered as "True" also matches.
                System.Data.DataTable dt = new CustContactManBLL().GetList(words.Trim());
                if (dt != null && dt.Rows.Count > 0)
                {
                    SbResult.Append("data:[");
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string CCM_CHIEFLY_FG = dt.Rows[i]["CCM_CHIEFLY_FG"].ToString().Trim().ToLower();
                        if (CCM_CHIEFLY_FG == "1" || CCM_CHIEFLY_FG == "true")
                        {
                            SbResult.Append("{");
                            SbResult.Append("CCM_NAME:\"" + Method.FilterDisplayMsgChar(dt.Rows[i]["CCM_NAME"].ToString().Trim()) + "\",");
                            SbResult.Append("CCM_KEY:\"" + dt.Rows[i]["CCM_KEY"].ToString().Trim() + "\",");
                            SbResult.Append("CCM_CHIEFLY_FG:\"" + dt.Rows[i]["CCM_CHIEFLY_FG"].ToString().Trim() + "\",");
                            SbResult.Append("CCM_TEL:\"" + Method.FilterDisplayMsgChar(dt.Rows[i]["CCM_TEL"].ToString().Trim()) + "\",");
                            SbResult.Append("CCM_EMAIL:\"" + Method.FilterDisplayMsgChar(dt.Rows[i]["CCM_EMAIL"].ToString().Trim()) + "\"");
                            SbResult.Append("},");
                        }
                    }
                    // When no contact qualifies, the last character is still the "[" of "data:[".
                    // Nothing is removed, and an empty array follows.
                    if (SbResult[SbResult.Length - 1] == ',')
                    {
                        SbResult.Remove(SbResult.Length - 1, 1);
                    }
                    SbResult.Append("],");
                }
                // Removes the final comma. That is either the one after "]," or, when no contact
                // rows came back, the one ending CustCityID. For example, a customer without
                // contacts ends ...CustCityID:"12"}.
                SbResult.Remove(SbResult.Length - 1, 1);
                SbResult.Append("}");
            }
        }
        return SbResult.ToString();
    }

    #endregion

    //员工姓名联想
    private string GetEmpName(string words)
    {
        // Same prefix matching as the customer search but on EMP_NAME, capped at 10 rows by the
        // second argument. Suggestions show the name and carry EMP_EMP_NO as item id.
        string where = " EMP_NAME like N'" + Method.FilterSql(words).TrimEnd(" ".ToCharArray()) + "%' ";
        System.Data.DataTable dt = new System.Data.DataTable();
        EmployeeBL bll = new EmployeeBL();
        dt = bll.GetListForautocomplete(where, 10);
        return datasource(dt, "EMP_NAME", "EMP_EMP_NO");
    }

    //判断员工姓名是否正确
    private string CheckEmpData(string words)
    {
        EmployeeBL bll = new EmployeeBL();
        // EmployeeBL.CheckValue's result is wrapped directly, so its text form is what the client
        // receives.
        return FormatValue(bll.CheckValue(words));
    }

    //产品编号  联想
    private string GetProductInfo(string words)
    {
        // Unlike the customer and employee clauses, this one begins with AND. It is passed to
        // GetProductList with top 10 and an explicit ORDER BY, and the product number serves as
        // both text and item id.
        string where = " AND PROD_PROD_NO like N'" + Method.FilterSql(words).TrimEnd(" ".ToCharArray()) + "%' ";
        ProductListBL bll = new ProductListBL();
        System.Data.DataTable dt = new System.Data.DataTable();
        dt = bll.GetProductList(where, " top 10 ", "ORDER BY PROD_PROD_NO");
        return datasource(dt, "PROD_PROD_NO", "PROD_PROD_NO");
    }

    //产品名称  联想
    private string GetProductInfoByName(string words)
    {
        // Matches on product name but still carries the product number as item id, so choosing a
        // name hands the number to the client.
        string where = " AND PROD_NAME like N'" + Method.FilterSql(words).TrimEnd(" ".ToCharArray()) + "%' ";
        ProductListBL bll = new ProductListBL();
        System.Data.DataTable dt = new System.Data.DataTable();
        dt = bll.GetProductList(where, " top 10 ", "ORDER BY PROD_NAME");
        return datasource(dt, "PROD_NAME", "PROD_PROD_NO");
    }

    //判断产品是否正确
    private string CheckProductData(string words)
    {
        ProductListBL bll = new ProductListBL();
        // ProductExists decides the answer, and its result is wrapped as is.
        return FormatValue(bll.ProductExists(words));
    }

    //根据产品编号名称查找是否存在
    private string CheckProductNoData(string words)
    {
        ProductListBL bll = new ProductListBL();
        // Same as the product check above but through ProductNoExists, whose result is also
        // wrapped unchanged.
        return FormatValue(bll.ProductNoExists(words));
    }

    //产品其他辅助信息
    private string ProdOtherInfo(string words)
    {
        // Looks up one product by its trimmed number. Empty words, or no product found, give an
        // empty string.
        StringBuilder SbResult = new StringBuilder();
        if (words.Trim() != "")
        {
            ProductListBL bll = new ProductListBL();
            ProductListE model = bll.GetModel(words.Trim());
            if (model != null)
            {
                SbResult.Append("{ProdClassID:\"" + Method.FilterDisplayMsgChar(model.PROD_CLASS_ID.ToString()) + "\",");
                // The unit price goes through FormatManager.FormatCurrency, so its text follows
                // that formatter. The class ID, spec and unit name pass through
                // FilterDisplayMsgChar, and type and expiry fields use plain ToString.
                SbResult.Append("UnitPrice:\"" + FormatManager.FormatCurrency(model.PROD_UNIT_PRICE) + "\",");
                SbResult.Append("Unit:\"" + Method.FilterDisplayMsgChar(model.PROD_UNIT_NAME) + "\",");
                SbResult.Append("ProdSpecial:\"" + Method.FilterDisplayMsgChar(model.PROD_SPEC.ToString()) + "\",");
                SbResult.Append("ProdType:\"" + model.PROD_TYP_CD.ToString() + "\",");
                SbResult.Append("Expiry:\"" + model.PROD_EXPIRY.ToString() + "\",");
                SbResult.Append("ExpiryUnit:\"" + model.PROD_EXPIRY_UNIT.ToString() + "\"");
                SbResult.Append("}");
            }
        }

        return SbResult.ToString();
    }

    /** 获取投诉对象信息 */
    private string GetComplaintObjInfo(string words)
    {
        string strWhere = string.Empty;
        string result = string.Empty;
        DataTable dt = new DataTable();

        // Condition selects the source. "1" searches multilingual values in the current language,
        // with LAN_VALUE as both text and item id. Any other value, including empty, searches
        // employees by name the same way GetEmpName does.
        if (this.Condition == "1")
        {
            ComplainBL bll = new ComplainBL();
            // The current language ID from MutiLanguageHelper is formatted into the clause ahead
            // of the prefix match.
            strWhere += string.Format(" AND L.LAN_ID={0}", MutiLanguageHelper.GetCurrentLangID());
            strWhere += " AND L.LAN_VALUE like N'" + Method.FilterSql(words).TrimEnd(" ".ToCharArray()) + "%'";
            dt = bll.GetObjList(strWhere);
            result = datasource(dt, "LAN_VALUE", "LAN_VALUE");
        }
        else
        {
            strWhere = " EMP_NAME like N'" + Method.FilterSql(words).TrimEnd(" ".ToCharArray()) + "%'";
            EmployeeBL bll = new EmployeeBL();
            dt = bll.GetListForautocomplete(strWhere, 10);
            result = datasource(dt, "EMP_NAME", "EMP_EMP_NO");
        }

        return result;
    }

    //放入Session里面 单选时
    private string SelectSingleProduct(string words)
    {
        // Stores the product found for words in Session under SearchProd for other server code to
        // read, and returns an empty body. Whatever GetModel returns is stored without a check.
        if (words != null)
        {
            ProductListE model = new ProductListE();
            ProductListBL bll = new ProductListBL();
            model = bll.GetModel(words);
            HttpContext.Current.Session["SearchProd"] = model;
        }

        return "";
    }
    private string SelectSingleEmp(string words)
    {
        // Same pattern for employees: EmployeeBL.GetModel's result goes into Session under
        // SearchEmp.
        if (words != null)
        {
            EmployeeBL bll = new EmployeeBL();
            EMPLOYEE model = bll.GetModel(words);
            HttpContext.Current.Session["SearchEmp"] = model;
        }
        return "";
    }

    /// <summary>
    /// CUST加到SESSION
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string SelectSingleCust(string words)
    {
        // Same pattern for customers: the customer found by key goes into Session under
        // SearchCust.
        if (words != null)
        {
            CustBLL bll = new CustBLL();
            Cust model = bll.SearchCustByKey(words);
            HttpContext.Current.Session["SearchCust"] = model;
        }
        return "";
    }

    /// <summary>
    /// 客户电话是否存在
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string CheckCustPhoneExists(string words)
    {
        // The phone text is trimmed and the second argument is an empty string. "1" means CustBLL
        // found the phone.
        string result = "0";
        CustBLL bll = new CustBLL();
        if (bll.CheckPhoneExists(words.Trim(), ""))
        {
            result = "1";
        }
        else
        {
            result = "0";
        }

        return FormatValue(result);
    }

    /// <summary>
    /// 联系人电话是否存在
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string CheckContactManPhoneExists(string words)
    {
        // Same check against contact persons' phones through CustContactManBLL, also with an empty
        // second argument.
        string result = "0";
        CustContactManBLL bll = new CustContactManBLL();
        if (bll.CheckPhoneExists(words.Trim(), ""))
        {
            result = "1";
        }
        else
        {
            result = "0";
        }

        return FormatValue(result);
    }

    /// <summary>
    /// 客户其他电话是否存在
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string CheckCustMorePhoneExists(string words)
    {
        // Here words goes through FixToInt rather than being used as phone text, so it must be
        // numeric. FixToInt decides what non-numeric text becomes.
        string result = "0";
        CustPhonesBLL bll = new CustPhonesBLL();
        if (bll.CheckPhoneExists(Method.FixToInt(words), ""))
        {
            result = "1";
        }
        else
        {
            result = "0";
        }

        return FormatValue(result);
    }

    /// <summary>
    /// 联系人其他电话是否存在
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string CheckCustContactManMorePhoneExists(string words)
    {
        // Contact-person extra phones are checked by the integer from words, again with an empty
        // second argument.
        string result = "0";
        CustContactManPhoneBL bll = new CustContactManPhoneBL();
        if (bll.CheckContactManPhoneExists(Method.FixToInt(words), ""))
        {
            result = "1";
        }
        else
        {
            result = "0";
        }

        return FormatValue(result);
    }

    /// <summary>
    /// 用户组名称是否存在
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string CheckExistGroupName(string words)
    {
        string result = "0";
        UserGroupBL bll = new UserGroupBL();
        // The reply is ExistGroupName's return value turned into text, which replaces the starting
        // "0". The client therefore receives that value's ToString form rather than a fixed 0/1
        // pair. Condition is passed as the second argument.
        result = bll.ExistGroupName(Method.FixToInt(words), this.Condition).ToString();

        return FormatValue(result);
    }

    /// <summary>
    /// 产品编号是否存在
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string CheckProdNoExist(string words)
    {
        string result = "0";
        ProductListBL bll = new ProductListBL();
        // The product number is trimmed before ProductListBL.Exists is asked.
        if (bll.Exists(words.Trim()))
        {
            result = "1";
        }
        else
        {
            result = "0";
        }

        return FormatValue(result);
    }

    /// <summary>
    /// 用户组下是否存在用户
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string CheckExistUsers(string words)
    {
        string result = "0";
        UserGroupBL bll = new UserGroupBL();
        // words becomes an integer group ID, and "1" means the group still has users.
        if (bll.ExistUsers(Method.FixToInt(words)))
        {
            result = "1";
        }
        else
        {
            result = "0";
        }

        return FormatValue(result);
    }

    //TRACK日期判断
    private string TrackDateCheck(string words)
    {
        // Starts at "1", so a blank entry or a blank Condition counts as acceptable. Otherwise
        // both strings are turned into dates by Method.FixToDateTime.
        string result = "1";
        if (words.Trim() != "" && this.Condition.Trim() != "")
        {
            DateTime conditionDate =Method.FixToDateTime(this.Condition);
            DateTime enteredDate =Method.FixToDateTime(words);
            // CompareTo is at most zero when the Condition date is earlier than or equal to the
            // entered date, which gives "1". An entered date before the Condition date gives "0".
            if (conditionDate.CompareTo(enteredDate) <= 0)
            {
                result = "1";
            }
            else
            {
                result = "0";
            }
        }

        return FormatValue(result);
    }

    /// <summary>
    /// 根据联系人取得电话
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string GetTelFromContacts(string words)
    {

        string result = "";
        CustContactManBLL bll = new CustContactManBLL();
        // words is a contact key. No contact gives ({value:""}); otherwise CCM_TEL is wrapped.
        CustContactMan model = bll.GetCustContactManByKey(words);
        if (model != null)
        {
            result = model.CCM_TEL;
        }

        return FormatValue(result);

    }

    //机会ID是否存在
    private string ExistsChance(string words)
    {
        OpportunityBL bll = new OpportunityBL();
        string result = "0";
        // The negated test sets "0" when SalesExistsOpp is false and "1" when it is true, with
        // Condition passed as its second argument.
        if (!bll.SalesExistsOpp(words, this.Condition))
        {
            result = "0";
        }
        else
        {
            result = "1";
        }

        return FormatValue(result);
    }

    #region 获取国家省，直辖市，城市的尽量
    /// <summary>
    /// 根据国家编号取得其所属的省和直辖市
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string GetProvinces(string words)
    {
        // words is passed as the country ID text, and a null result gives an empty body.
        DictProvinceData pd = DictionaryHelper.GetProvinceListByCountryID(words);

        if (pd != null)
        {
            // Translates the PROVINCE column of the returned data in place before it is copied.
            MutiLanguageHelper.GetMutillanguageDataTable(pd, new string[] { "PROVINCE" });

            DataView dv = pd.Tables[0].DefaultView;
            // DefaultView.ToTable makes a new table, so inserting the extra row below leaves pd
            // unchanged.
            DataTable dt = dv.ToTable();
            DataRow dr = dt.NewRow();
            dr["country_id"] = words;
            dr["province_id"] = 0;
            dr["province"] = MutiLanguageHelper.GetMutillanguage("DICT_PROVINCES_NONE");
            // The placeholder row has province_id 0 and the localized none label, and is inserted
            // at index 0 so it is the first suggestion. DataTable column lookup falls back to a
            // case-insensitive match, so these lowercase names reach PROVINCE and PROVINCE_ID.
            dt.Rows.InsertAt(dr, 0);

            return datasource(dt, "PROVINCE", "PROVINCE_ID");
        }
        return "";
    }

    /// <summary>
    /// 根据国家名称查询国家
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string GetCountryInfoByName(string words)
    {
        // The language ID is the current thread culture's LCID as decimal text. It is compared
        // with Lan_ID as a Unicode literal, next to the same prefix match used elsewhere.
        string lanID = System.Threading.Thread.CurrentThread.CurrentCulture.LCID.ToString();

        string CountryWhere = " Lan_ID=N'" + lanID + "' AND Lan_Value like N'" + Method.FilterSql(words).TrimEnd(" ".ToCharArray()) + "%'";
        // Up to 10 matches ordered by PY_CODE. Lan_Value is shown and COUNTRY_ID is carried as
        // item id.
        DataTable dt = DictionaryHelper.GetCountryListByName(CountryWhere, " TOP 10 ", "PY_CODE");
        return datasource(dt, "Lan_Value", "COUNTRY_ID");
    }

    /// <summary>
    /// 根据省份名称查询省份，直辖市
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string GetProvincesByName(string words)
    {
        string lanID = System.Threading.Thread.CurrentThread.CurrentCulture.LCID.ToString();

        string ProvinceWhere = " Lan_ID=N'" + lanID + "' AND Lan_Value like N'" + Method.FilterSql(words).TrimEnd(" ".ToCharArray()) + "%'";
        // Province names use the same language and prefix clause, with PROVINCE_ID as item id.
        DataTable dt = DictionaryHelper.GetProviceListByName(ProvinceWhere, " TOP 10 ", "PY_CODE");
        return datasource(dt, "Lan_Value", "PROVINCE_ID");
    }

    //根据城市名称查询城市
    private string GetCitiesByName(string words)
    {

        string where = string.Empty;
        string lanID = System.Threading.Thread.CurrentThread.CurrentCulture.LCID.ToString();

        where = " Lan_ID=N'" + lanID + "' AND Lan_Value like N'" + Method.FilterSql(words).TrimEnd(" ".ToCharArray()) + "%'";
        // City names use the same language and prefix clause, with CITY_ID as item id.
        DataTable dt = DictionaryHelper.GetCitiesListByName(where, " TOP 10 ", "PY_CODE");
        return datasource(dt, "Lan_Value", "CITY_ID");
    }

    /// <summary>
    /// 检查国家是否合法
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string CheckCountry(string words)
    {
        // The LCID goes in as an integer together with the raw words, and the helper's return
        // value is wrapped as is.
        return FormatValue(DictionaryHelper.ExistCountryName(System.Threading.Thread.CurrentThread.CurrentCulture.LCID, words));
    }

    /// <summary>
    /// 检查省和直辖市是否合法
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string CheckProvince(string words)
    {
        // Same as the country check, for province names.
        return FormatValue(DictionaryHelper.ExistProvinceName(System.Threading.Thread.CurrentThread.CurrentCulture.LCID, words));
    }

    //检查城市是否合法
    private string CheckCity(string words)
    {
        // Same as the country check, for city names, with an empty third argument.
        return FormatValue(DictionaryHelper.ExistCityName(System.Threading.Thread.CurrentThread.CurrentCulture.LCID, words, ""));
    }

    /// <summary>
    /// 省信息辅助
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string ProvinceOtherInfo(string words)
    {
        StringBuilder SbResult = new StringBuilder();
        // words is a province ID. The result is {CITY_EXISTS:"..."} holding what
        // ExistsCityInCondition returns for it with an empty condition; blank words give an empty
        // body.
        if (words.Trim() != "")
        {
            string CityExists = DictionaryHelper.ExistsCityInCondition(Method.FixToInt(words),"");
            SbResult.Append("{CITY_EXISTS:\"" + CityExists + "\"}");
        }

        return SbResult.ToString();
    }


    /// <summary>
    /// 根据省份的ID取得其所拥有的城市
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string GetCities(string words)
    {
        // Mirrors GetProvinces one level down. words becomes an integer province ID, the CITY
        // column is translated, and a CITY_ID 0 row with the localized none label is put first.
        DictCityData pd = DictionaryHelper.GetCityListByProvinceID(Method.FixToInt(words));
        if (pd != null)
        {
            MutiLanguageHelper.GetMutillanguageDataTable(pd, new string[] { "CITY" });

            DataView dv = pd.Tables[0].DefaultView;
            // Copying through the view keeps the inserted placeholder out of pd.
            DataTable dt = dv.ToTable();
            DataRow dr = dt.NewRow();
            dr["PROVINCE_ID"] = words;
            dr["CITY_ID"] = 0;
            dr["CITY"] = MutiLanguageHelper.GetMutillanguage("DICT_CITIES_NONE");

            dt.Rows.InsertAt(dr, 0);

            return datasource(dt, "CITY", "CITY_ID");
        }
        return "";

    }
    /// <summary>
    /// 根据国家ID查国家区号
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string GetCountryInfoById(string words)
    {
        StringBuilder SbResult = new StringBuilder();
        // Returns {CountryCode:"..."} from the first row only. A missing data set, table or row
        // gives an empty body.
        DictCountryData dt = DictionaryHelper.GetCountryByCountryID(Method.FixToInt(words));
        if (dt != null && dt.Tables.Count > 0 && dt.Tables[0].Rows.Count > 0)
        {
            DataRow dr = dt.Tables[0].Rows[0];
            SbResult.Append("{CountryCode:\"" +dr["COUNTRY_CODE"].ToString()  + "\"}");
        }
        return SbResult.ToString();
    }

    /// <summary>
    /// 根据城市ID取回区号和邮编
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    public string GetCityInfoById(string words)
    {
        StringBuilder SbResult = new StringBuilder();
        // AreaCode and Zip are read from the first matching row. No row gives an empty body.
        DictCityData dt = DictionaryHelper.GetCityListByID(Method.FixToInt(words));
        if (dt != null && dt.Tables.Count > 0 && dt.Tables[0].Rows.Count > 0)
        {
            DataRow dr = dt.Tables[0].Rows[0];
            SbResult.Append("{AreaCode:\"" + dr["Area_Code"].ToString() + "\",");
            SbResult.Append("Zip:\"" + dr["ZIP"].ToString() + "\"}");
        }
        return SbResult.ToString();
    }

    #endregion

    /// <summary>
    /// 取得与指定的客户名称相同的所有客户名称
    /// </summary>
    /// <param name="words">指定客户名称中文全称</param>
    /// <returns></returns>
    public string GetSameCustName(string words)
    {
        // Reduces a customer name to a comparison key and lists customers already stored under
        // that key, returning both the key and a short message.
        CustBLL custBll = new CustBLL();
        
        CustNameIlgAnalysisBL analysisBL = new CustNameIlgAnalysisBL();
        // The list of removable name terms is loaded from CustNameIlgAnalysisBL on each call.
        DataTable ilngTable = analysisBL.GetList();
        
        string CustNameKey = words.Trim().ToLower();
        if (ilngTable != null)
        {
            foreach (DataRow ilg in ilngTable.Rows)
            {
                // Each term is removed wherever it occurs, not only as a whole word, and the
                // result is trimmed after each pass. With a term "ltd", for example, "Acme Ltd "
                // becomes "acme".
                CustNameKey = CustNameKey.Replace(ilg["CNIA_NAME_KEY"].ToString().ToLower().Trim(),
                    "").Trim();
            }
        }
        // Removing every remaining space makes "acme trading" and "acmetrading" the same key.
        CustNameKey = CustNameKey.Replace(" ", "");

        // Single quotes are doubled before the key goes into the SQL text. Four rows are requested
        // so the code can tell whether more than three matches exist.
        ilngTable = custBll.GetList("CUS_NAME_KEY=N'" + CustNameKey.Replace("'", "''") + "'", "TOP 4", "");
        {
            string strMsg = "";
            {
                if (ilngTable != null && ilngTable.Rows.Count > 0)
                {
                    for (int i = 0; i < ilngTable.Rows.Count; i++)
                    {
                        // Only three names are listed. A fourth row adds "......" instead, so four
                        // matches give three numbered lines and then the ellipsis.
                        if (i >= 3)
                        {
                            strMsg += "......";
                            break;
                        }
                        // The C# literal "\\r\\n" puts backslash-r backslash-n characters into the
                        // text, which the client's string literal reads as a line break.
                        strMsg += (i + 1) + ". " + Method.FilterDisplayMsgChar(ilngTable.Rows[i]["CUS_NM_LINE"].ToString()) + "\\r\\n";

                    }
                }
                CustNameKey = Method.FilterDisplayMsgChar(CustNameKey);
                {
                    // The object has unquoted keys custNameKey and Msg. Msg is empty when no
                    // stored customer shares the key.
                    return "{custNameKey:\"" + Method.FilterDisplayMsgChar( CustNameKey) + "\",Msg:\"" + strMsg + "\"}";
                }
            }
        }
    }

    /// <summary>
    /// 是否存在此销售额度设置
    ///     1.自己给自己的
    ///     2.自己给下属员工的
    ///     3.自己给下属团队的
    /// </summary>
    /// <param name="words">员工编号</param>
    /// <returns></returns>
    public string CheckSalesGoalExists(string words)
    {
        // Checks whether a sales goal already exists for the employee in words, in the year and
        // for the logged-in employee given by Condition.
        SalesGoalBL salesGoalBL = new SalesGoalBL();
        string result = "0";

        // Condition must be "year,employeeId", and both parts become integers. A Condition without
        // a comma makes the [1] index throw.
        int year = Method.FixToInt(this.Condition.Split(',')[0]);
        int CurrentLoginEmpId = Method.FixToInt(this.Condition.Split(',')[1]);

        // "1" is returned when SalesGoalBL.Exists finds the goal, and "0" otherwise.
        if (!salesGoalBL.Exists(CurrentLoginEmpId, words, year))
        {
            result = "0";
        }
        else
        {
            result = "1";
        }

        return FormatValue(result);
    }

    /// <summary>
    /// 获取指定员工/部门所有下属的销售额度统计数据
    /// </summary>
    /// <param name="words">员工编号</param>
    /// <returns></returns>
    public string GetUserTeamSalesGoalDetail(string words)
    {
        // -1 is passed as the year when Condition is empty. What that value selects is left to
        // SalesGoalBL.
        int year = -1;
        if (!String.IsNullOrEmpty(this.Condition))
        {
            year = Method.FixToInt(this.Condition);
        }

        SalesGoalBL salesGoalBL = new SalesGoalBL();
        
        DataSet ds = salesGoalBL.GetUserTeamSalesGoalDetail(words,year);

        StringBuilder sb = new StringBuilder();
        // Output is produced only when exactly two tables come back. The first table's first row
        // gives the summary and the second table gives the detail rows.
        if (ds != null && ds.Tables.Count == 2)
        {
            sb.Append("{");
            DataTable dt = ds.Tables[0];
            if (dt != null && dt.Rows.Count > 0)
            {
                sb.Append("\"Items\":");
                sb.Append("{");
                sb.Append("\"Salesperson\":\"" + Method.FilterDisplayMsgChar(dt.Rows[0]["EMP_NAME"].ToString().Trim()) + "\",");
                // Amounts use "##.00": 1234.5 becomes "1234.50", and zero becomes ".00" because
                // the # digits before the point are optional.
                sb.Append("\"MTD\":\"" + Method.FixToDec(dt.Rows[0]["SALES_AMT"].ToString()).ToString("##.00") + "\",");
                sb.Append("\"Goal\":\"" + Method.FixToDec(dt.Rows[0]["SGD_GOAL_AMT"].ToString()).ToString("##.00") + "\",");
                sb.Append("\"RunRate\":\"" + Method.FixToDec(dt.Rows[0]["RUNRATE"].ToString()).ToString("##.00") + "\",");
                sb.Append("\"Scheduled\":\"" + Method.FixToDec(dt.Rows[0]["SCHEDULED"].ToString()).ToString("##.00") + "\",");
                sb.Append("\"MonthExcess\":\"" + Method.FixToDec(dt.Rows[0]["MONTH_EXCESS"].ToString()).ToString("##.00") + "\",");
                sb.Append("\"MonthExcessPercent\":\"" + Method.FixToDec(dt.Rows[0]["MONTH_EXCESS_PERCENT"].ToString()).ToString("##.00") + "\"");
                sb.Append("},");
            }

            dt = ds.Tables[1];
            if (dt.Rows.Count > 0)
            {
                sb.Append("\"Details\":[");
                DataView dv = dt.DefaultView;
                // Details are sorted by SHOW_TYPE and then EMP_NAME through the view, so the
                // table's own row order is untouched.
                dv.Sort = "SHOW_TYPE,EMP_NAME ASC";
                for (int i = 0; i < dv.Count; i++)
                {
                    sb.Append("{");
                    sb.Append("\"Sales\":\"" + Method.FilterDisplayMsgChar(dv[i]["EMP_NAME"].ToString().Trim()) + "\",");
                    sb.Append("\"MTD\":\"" + Method.FixToDec(dv[i]["SALES_AMT"].ToString()).ToString("##.00") + "\",");
                    sb.Append("\"RunRate\":\"" + Method.FixToDec(dv[i]["RUNRATE"].ToString()).ToString("##.00") + "\",");
                    sb.Append("\"Goal\":\"" + Method.FixToDec(dv[i]["SGD_GOAL_AMT"].ToString()).ToString("##.00") + "\",");
                    sb.Append("\"Tracking\":\"" + Method.FixToDec(dv[i]["TRACKING"].ToString()).ToString("##.00") + "\",");
                    sb.Append("\"ShowType\":\"" + dv[i]["SHOW_TYPE"].ToString().Trim() + "\",");
                    sb.Append("\"EmpOrTeamNo\":\"" + dv[i]["SGO_EMP_NO"].ToString().Trim() + "\"");
                    sb.Append("},");
                }
                sb.Remove(sb.Length - 1, 1);
                sb.Append("],");
            }

            // Removes the comma left after whichever section was written last before the object is
            // closed.
            sb.Remove(sb.Length - 1, 1);
            sb.Append("}");
        }

        return sb.ToString();
    }

    //个人主页销售目标,销售参考图表数据源。
    public string GetUserSalesGoalDetail(string words)
    {
        SalesGoalBL salesGoalBL = new SalesGoalBL();
        DataSet ds = salesGoalBL.GetUserSalesGoalDetail(words);

        StringBuilder sb = new StringBuilder();
        // Output is produced only when exactly nine tables come back, read by position: a summary,
        // goal/sale pairs for month, quarter, half year and year, then four count tables.
        if (ds != null && ds.Tables.Count == 9)
        {
            sb.Append("{");

            DataTable dt = ds.Tables[0];
            if (dt != null && dt.Rows.Count > 0)
            {
                sb.Append("\"Items\":");
                sb.Append("{");
                sb.Append("\"Salesperson\":\"" + Method.FilterDisplayMsgChar(dt.Rows[0]["EMP_NAME"].ToString().Trim()) + "\",");
                sb.Append("\"Goal\":\"" + Method.FixToDec(dt.Rows[0]["SGD_GOAL_AMT"].ToString()).ToString("##.00") + "\",");
                sb.Append("\"MTD\":\"" + Method.FixToDec(dt.Rows[0]["SALES_AMT"].ToString()).ToString("##.00") + "\",");
                sb.Append("\"Remain\":\"" + Method.FixToDec(dt.Rows[0]["REMAIN"].ToString()).ToString("##.00") + "\",");
                // RemainDays is an integer without decimals, unlike the "##.00" amounts around it.
                sb.Append("\"RemainDays\":\"" + Method.FixToInt(dt.Rows[0]["REMAIN_DAYS"].ToString()).ToString() + "\",");
                sb.Append("\"RunRate\":\"" + Method.FixToDec(dt.Rows[0]["RUNRATE"].ToString()).ToString("##.00") + "\",");
                sb.Append("\"Scheduled\":\"" + Method.FixToDec(dt.Rows[0]["SCHEDULED"].ToString()).ToString("##.00") + "\",");
                sb.Append("\"MonthExcess\":\"" + Method.FixToDec(dt.Rows[0]["MONTH_EXCESS"].ToString()).ToString("##.00") + "\",");
                sb.Append("\"MonthExcessPercent\":\"" + Method.FixToDec(dt.Rows[0]["MONTH_EXCESS_PERCENT"].ToString()).ToString("##.00") + "\"");
                sb.Append("},");
            }

            dt = ds.Tables[1];
            if (dt != null && dt.Rows.Count > 0)
            {
                // Tables 1 to 4 each give one Goal/Sale pair from their first row, under the key
                // naming that period.
                sb.Append("\"MTD\":");
                sb.Append("{\"Goal\":\"" + Method.FixToDec(dt.Rows[0]["SGD_GOAL_AMT"].ToString()).ToString("##.00") + "\",");
                sb.Append("\"Sale\":\"" + Method.FixToDec(dt.Rows[0]["SALES_AMT"].ToString()).ToString("##.00") + "\"");
                sb.Append("},");
            }

            dt = ds.Tables[2];
            if (dt != null && dt.Rows.Count > 0)
            {
                sb.Append("\"Quarter\":");
                sb.Append("{\"Goal\":\"" + Method.FixToDec(dt.Rows[0]["SGD_GOAL_AMT"].ToString()).ToString("##.00") + "\",");
                sb.Append("\"Sale\":\"" + Method.FixToDec(dt.Rows[0]["SALES_AMT"].ToString()).ToString("##.00") + "\"");
                sb.Append("},");
            }

            dt = ds.Tables[3];
            if (dt != null && dt.Rows.Count > 0)
            {
                sb.Append("\"HalfYear\":");
                sb.Append("{\"Goal\":\"" + Method.FixToDec(dt.Rows[0]["SGD_GOAL_AMT"].ToString()).ToString("##.00") + "\",");
                sb.Append("\"Sale\":\"" + Method.FixToDec(dt.Rows[0]["SALES_AMT"].ToString()).ToString("##.00") + "\"");
                sb.Append("},");
            }

            dt = ds.Tables[4];
            if (dt != null && dt.Rows.Count > 0)
            {
                sb.Append("\"Year\":");
                sb.Append("{\"Goal\":\"" + Method.FixToDec(dt.Rows[0]["SGD_GOAL_AMT"].ToString()).ToString("##.00") + "\",");
                sb.Append("\"Sale\":\"" + Method.FixToDec(dt.Rows[0]["SALES_AMT"].ToString()).ToString("##.00") + "\"");
                sb.Append("},");
            }

            dt = ds.Tables[5];
            if (dt != null && dt.Rows.Count > 0)
            {
                sb.Append("\"Reference\":");
                sb.Append("{");
                // Tables 5 to 8 are read by row position, not by a key column. Rows 0 to 4 fill
                // ComNum, OpportNum, AppointNum, LeadNum and DealDoneNum, so each table needs at
                // least five rows in that order. "#,#0" groups thousands, so 12345 becomes
                // "12,345" and 0 stays "0".
                sb.Append("\"ComNum\":\"" + Method.FixToInt(dt.Rows[0]["Num"].ToString()).ToString("#,#0") + "\",");
                sb.Append("\"OpportNum\":\"" + Method.FixToInt(dt.Rows[1]["Num"].ToString()).ToString("#,#0") + "\",");
                sb.Append("\"AppointNum\":\"" + Method.FixToInt(dt.Rows[2]["Num"].ToString()).ToString("#,#0") + "\",");
                sb.Append("\"LeadNum\":\"" + Method.FixToInt(dt.Rows[3]["Num"].ToString()).ToString("#,#0") + "\",");
                sb.Append("\"DealDoneNum\":\"" + Method.FixToInt(dt.Rows[4]["Num"].ToString()).ToString("#,#0") + "\"");
                sb.Append("},");
            }

            dt = ds.Tables[6];
            if (dt != null && dt.Rows.Count > 0)
            {
                sb.Append("\"Month\":");
                sb.Append("{");
                sb.Append("\"ComNum\":\"" + Method.FixToInt(dt.Rows[0]["Num"].ToString()).ToString("#,#0") + "\",");
                sb.Append("\"OpportNum\":\"" + Method.FixToInt(dt.Rows[1]["Num"].ToString()).ToString("#,#0") + "\",");
                sb.Append("\"AppointNum\":\"" + Method.FixToInt(dt.Rows[2]["Num"].ToString()).ToString("#,#0") + "\",");
                sb.Append("\"LeadNum\":\"" + Method.FixToInt(dt.Rows[3]["Num"].ToString()).ToString("#,#0") + "\",");
                sb.Append("\"DealDoneNum\":\"" + Method.FixToInt(dt.Rows[4]["Num"].ToString()).ToString("#,#0") + "\"");
                sb.Append("},");
            }

            dt = ds.Tables[7];
            if (dt != null && dt.Rows.Count > 0)
            {
                sb.Append("\"Week\":");
                sb.Append("{");
                sb.Append("\"ComNum\":\"" + Method.FixToInt(dt.Rows[0]["Num"].ToString()).ToString("#,#0") + "\",");
                sb.Append("\"OpportNum\":\"" + Method.FixToInt(dt.Rows[1]["Num"].ToString()).ToString("#,#0") + "\",");
                sb.Append("\"AppointNum\":\"" + Method.FixToInt(dt.Rows[2]["Num"].ToString()).ToString("#,#0") + "\",");
                sb.Append("\"LeadNum\":\"" + Method.FixToInt(dt.Rows[3]["Num"].ToString()).ToString("#,#0") + "\",");
                sb.Append("\"DealDoneNum\":\"" + Method.FixToInt(dt.Rows[4]["Num"].ToString()).ToString("#,#0") + "\"");
                sb.Append("},");
            }

            dt = ds.Tables[8];
            if (dt != null && dt.Rows.Count > 0)
            {
                sb.Append("\"Day\":");
                sb.Append("{");
                sb.Append("\"ComNum\":\"" + Method.FixToInt(dt.Rows[0]["Num"].ToString()).ToString("#,#0") + "\",");
                sb.Append("\"OpportNum\":\"" + Method.FixToInt(dt.Rows[1]["Num"].ToString()).ToString("#,#0") + "\",");
                sb.Append("\"AppointNum\":\"" + Method.FixToInt(dt.Rows[2]["Num"].ToString()).ToString("#,#0") + "\",");
                sb.Append("\"LeadNum\":\"" + Method.FixToInt(dt.Rows[3]["Num"].ToString()).ToString("#,#0") + "\",");
                sb.Append("\"DealDoneNum\":\"" + Method.FixToInt(dt.Rows[4]["Num"].ToString()).ToString("#,#0") + "\"");
                sb.Append("},");
            }

            // Drops the comma after the last section written before closing the object.
            sb.Remove(sb.Length - 1, 1);
            sb.Append("}");
        }

        return sb.ToString();
    }

    /// <summary>
    /// 区域排序
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    public string ChangeRegionSort(string words)
    {
        // words must split into at least three comma parts, which are passed in order to
        // UpdateRegionSort. Extra parts are ignored, and fewer than three return false without
        // calling the update.
        string[] strs = words.Split(',');
        if (strs.Length < 3)
        {
            return new StringBuilder("{\"result\": \"false\"}").ToString();

        }
        int result = DictionaryHelper.UpdateRegionSort(strs[0], strs[1], strs[2]);
        // Any positive count counts as success. result is the string "true" or "false", not a JSON
        // boolean.
        if (result > 0)
        {
            return new StringBuilder("{\"result\": \"true\"}").ToString();
        }
        return new StringBuilder("{\"result\": \"false\"}").ToString();
    }

    /// <summary>
    /// 检查是否有提醒数据 + 判断提醒编辑器是否已经存在
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    public string CheckRemindData(string words)
    {
        // Replies {"result": "true"} when the remind list for words has entries and an empty body
        // otherwise; there is no false form.
        RemindBL bll = new RemindBL();
        List<Remind> list = bll.GetRemindList(words);
        StringBuilder sb = new StringBuilder();
        if (list != null && list.Count > 0)
        {
            sb.Append("{\"result\": \"true\"}");
        }
        return sb.ToString();
    }

    /// <summary>
    /// 撤消IMPORT数据
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string undoImport(string words)
    {
        // Returns the text of ImportMainBL.Undo's result without FormatValue wrapping.
        return new ImportMainBL().Undo(words).ToString();
    }


    private string DeleteMapperName(string words)
    {
        // Returns the text of ImportMapperBL.Delete's result for words, also unwrapped.
        return new ImportMapperBL().Delete(words).ToString();
    }

    private string GetMapperDetail(string words)
    {
        string where = "";
        where = " IMD_Mapper_ID =" + Method.FixToInt(words);

        DataTable dt = new DataTable();

        // words becomes an integer mapper ID. In the first table's rows, each CSV column is the
        // text and its system column is the item id.
        dt = new ImportMapperDetailBL().GetList(where).Tables[0];
        return datasource(dt, "IMD_CSV_Col", "IMD_Sys_Col");
    }

    public string GetEndDate(string words)
    {
        // words is "start,amount,unit". Without a comma the result is an empty string.
        string strResult = "";
        if (words.Contains(","))
        {

            string[] parameters = words.Split(',');

            DateTime dtStart;
            // An empty start part means the current time.
            if (!string.IsNullOrEmpty(parameters[0]))
            {
                dtStart = Method.FixToDateTime(parameters[0]);
            }
            else
            {
                dtStart = DateTime.Now;
            }
            DateTime dtEnd = dtStart;
            // parameters[2] is read whenever a comma exists, so input with only two parts makes
            // the index throw.
            int FlagType = Method.FixToInt(parameters[2]);

            // Unit 1 adds days and accepts fractions through FixToDouble, 2 adds months and 3 adds
            // years. Any other unit leaves the end equal to the start; for example ",10,1" gives
            // an end ten days after now.
            if (FlagType == 1)
            {
                dtEnd = dtStart.AddDays(Method.FixToDouble(parameters[1]));

            }
            if (FlagType == 2)
            {
                dtEnd = dtStart.AddMonths(Method.FixToInt(parameters[1]));
            }
            if (FlagType == 3)
            {
                dtEnd = dtStart.AddYears(Method.FixToInt(parameters[1]));
            }

            // Both dates use ToShortDateString, the current culture's short pattern, in an object
            // with unquoted keys.
            strResult = "{sDate:\"" + dtStart.ToShortDateString() + "\",eDate:\"" + dtEnd.ToShortDateString() + "\"}";
        }
        else
            strResult = "";

        return strResult;
    }

    /// <summary>
    /// 检查序列号是否存在
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    public string CheckSerialUnique(string words)
    {
        // Answers "YES" when the serial in words is already in use and "NO" otherwise. Unsaved
        // order lines in Session are checked first, then saved order lines.
        string result = "NO";
        bool flag = false;
        try
        {
            string OrderNo = "";
            // _SOD_ORDER_NO in Session names the order being edited, so its own saved lines are
            // excluded. When it is absent, the order number stays empty.
            if (System.Web.HttpContext.Current.Session["_SOD_ORDER_NO"] != null)
                OrderNo = System.Web.HttpContext.Current.Session["_SOD_ORDER_NO"].ToString();
            // The {0} slot is filled later by string.Format with words after its single quotes are
            // doubled. The order number's quotes are doubled here. Orders whose SO_ORDER_STATUS is
            // 9 are left out of the check.
            string where = " WHERE  SOD_PROD_SERIAL=N'{0}' AND SOD_ORDER_NO<>N'" + OrderNo.Replace("'", "''") + "' "+
                "AND SOD_ORDER_NO NOT IN(SELECT SO_ORDER_NO FROM SALES_ORDER WHERE SO_ORDER_STATUS=9) ";
            // -1 matches no row index, so on a new line every Session row takes part.
            int rowId = -1;//新增时无用

            // Condition holds the index of the line being edited, so that line is not reported as
            // clashing with itself.
            if (!string.IsNullOrEmpty(this.Condition))
            {
                rowId = Method.FixToInt(this.Condition);
            }

            DataTable dt = new DataTable();
            // Unsaved lines come from Session["OrderProduct"] as a DataTable. When it is absent,
            // the empty table skips the loop.
            if (System.Web.HttpContext.Current.Session["OrderProduct"] != null)
            {
                dt = (DataTable)HttpContext.Current.Session["OrderProduct"];
            }

            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // A row matches when its LOAD_STATUS is not "2", its serial is non-empty and
                    // equal to words, and it is not the edited row.
                    if (dt.Rows[i]["LOAD_STATUS"].ToString() != "2"
                        && Method.FixToString(dt.Rows[i]["SOD_PROD_SERIAL"]) != "" &
                        Method.FixToString(dt.Rows[i]["SOD_PROD_SERIAL"]) == words
                        && rowId != i)
                    {
                        result = "YES";
                        flag = true;
                        break;
                    }
                }
            }

            // The database is asked only when no Session row matched, and any count above zero
            // means the serial is taken.
            if (!flag)
            {
                orderBL bll = new orderBL();
                if (bll.CheckProSerialUnqiue(string.Format(where, words.Replace("'", "''"))) > 0)
                {
                    result = "YES";
                }
            }
        }
        catch (Exception e)
        {
            // Any exception is logged and not rethrown. The reply keeps the value reached before
            // the failure, which is "NO" unless a match was already found.
            LogHelper.WriteExceptionLog(e);
        }

        return FormatValue(result);

    }

    /// <summary>
    /// 当前价比较
    /// </summary>
    /// <param name="proNum"></param>
    /// <returns></returns>
    public string CompareCurrentPrice(string proNum)
    {
        // Replies ({value:"min|unit"}); for example, a minimum price of 80 and a unit price of 100
        // give ({value:"80|100"}). An empty product number gives ({value:""}).
        ProductListBL bll = new ProductListBL();
        ProductListE model = new ProductListE();
        StringBuilder str = new StringBuilder("");
        if (proNum != "")
        {
            model = bll.GetModel(proNum);
            str.Append(model.PROD_MINI_PRICE.ToString());
            str.Append("|");
            str.Append(model.PROD_UNIT_PRICE.ToString());
        }
        return FormatValue(str.ToString());
    }

    /// <summary>
    /// 获取过期期限配置输
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    public string GetExpiryInfo(string words)
    {
        SysInfoBL bll = new SysInfoBL();
        // words is an integer SysInfo id, and that row's Sys_Value is wrapped.
        SysInfo model = bll.Select(Method.FixToInt(words));
        return FormatValue(model.Sys_Value);
    }

    /// <summary>
    /// 设置cookie
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    public string LoginSetCookie(string words)
    {
        OnlineReg regModel;

        // Text containing @ is looked up as an email address; anything else goes through
        // GetOnlineRegInfo.
        if (words.Contains("@"))
        {
            regModel = Lorrolio.CRMS.Common.OnlineInfo.GetOnlineRegInfoByEmail(words);
        }
        else
        {
            regModel = Lorrolio.CRMS.Common.OnlineInfo.GetOnlineRegInfo(words);
        }
        // No registration, or an empty access index, returns "{}" and sets no cookie.
        if (regModel == null || (regModel != null && String.IsNullOrEmpty(regModel.OR_ACCESS_INDEX)))
        {
            return "{}";
        }

        // The access index is URL-encoded and becomes the ACCESS_FROM cookie value, lasting one
        // year from now.
        string cookieValue = System.Web.HttpUtility.UrlEncode(regModel.OR_ACCESS_INDEX);
        // Both branches write through Response.Cookies. If the request carried ACCESS_FROM, the
        // response entry of that name is updated; otherwise a new cookie is added. The reply is
        // "{}" either way.
        if (System.Web.HttpContext.Current.Request.Cookies["ACCESS_FROM"] != null)
        {
            System.Web.HttpContext.Current.Response.Cookies["ACCESS_FROM"].Value = cookieValue;
            System.Web.HttpContext.Current.Response.Cookies["ACCESS_FROM"].Expires = System.DateTime.Now.AddYears(1);
        }
        else
        {
            System.Web.HttpCookie Cook_Info = new System.Web.HttpCookie("ACCESS_FROM", cookieValue);
            Cook_Info.Expires = System.DateTime.Now.AddYears(1);
            System.Web.HttpContext.Current.Response.Cookies.Add(Cook_Info);
        }
        return "{}";
    }

    /// <summary>
    /// 获取关联模块
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    private string GetRelateModule(string words)
    {
        Lorrolio.CRMS.BLL.SystemSetting.CodeDescription bll = new Lorrolio.CRMS.BLL.SystemSetting.CodeDescription();
        CodeDescrData model = null;
        //判断是日程安排还是活动
        //日程安排
        if (words == "1")
        {
            // words "1" selects the Activity_RelateModule_CD codes, and any other value selects
            // ACT_LEAD_TYPE_CD.
            model = bll.GetCodeDescrByTypeID("Activity_RelateModule_CD");
        }
        else
        {
            model = bll.GetCodeDescrByTypeID("ACT_LEAD_TYPE_CD");
        }

        StringBuilder sb = new StringBuilder();
        if (model != null)
        {
            sb.Append("{\"table\":[");
            //日程安排
            if (words == "1")
            {
                // For "1", an extra entry with ID 0 and the localized SalesBehavior_Module label
                // is placed first.
                sb.Append("{");
                sb.Append("\"ID\":\"");
                sb.Append("0");
                sb.Append("\",");
                sb.Append("\"Name\":\"");
                sb.Append(MutiLanguageHelper.GetMutillanguage("SalesBehavior_Module"));
                sb.Append("\"},");

            }
            // Each code row gives ID from CDE_CODE and Name from CDE_CODE_DESCR. A null model
            // gives an empty body.
            foreach (DataRow dr in model.CodeDescrTable.Rows)
            {
                sb.Append("{");
                sb.Append("\"ID\":\"");
                sb.Append(Method.FilterDisplayMsgChar(dr["CDE_CODE"].ToString()));
                sb.Append("\",");
                sb.Append("\"Name\":\"");
                sb.Append(Method.FilterDisplayMsgChar(dr["CDE_CODE_DESCR"].ToString()));
                sb.Append("\"},");
            }
            // Drops the comma after the last entry before closing the array and object.
            sb.Remove(sb.Length - 1, 1);
            sb.Append("]");
            sb.Append("}");
        }
        return sb.ToString();
    }

    /// <summary>
    /// 检查关键词是否存在
    /// </summary>
    /// <param name="words"></param>
    /// <returns></returns>
    public string CheckSearchKeywords(string words)
    {
        // words is "flag,word". Fewer than two parts return "{}", and any parts after the second
        // are dropped.
        string[] analysis = words.Split(',');

        if (analysis.Length < 2)
        {
            return "{}";
        }

        int flag = Lorrolio.CRMS.Common.Method.FixToInt(analysis[0]); //标识，0：不匹配；1：匹配;2:需要部边处的内容加入不匹配表
        string words_ = analysis[1];
        Lorrolio.CRMS.BLL.CustomerResource.CustNameIlgAnalysisBL analysisBL = new Lorrolio.CRMS.BLL.CustomerResource.CustNameIlgAnalysisBL();
        bool result = analysisBL.Exist(flag, words_);

        // bool.ToString gives "True" or "False", so the reply is {"success":"True"} or
        // {"success":"False"} with a capitalised value.
        return "{\"success\":\"" + result + "\"}";
    }
}
