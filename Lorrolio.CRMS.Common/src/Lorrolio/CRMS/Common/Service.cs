/*
 * Keeps per-user, per-report query state for report pages. An XML index file on disk maps each
 * user and report to five child elements, and a static in-memory Hashtable holds the SQL text,
 * parameters, filter string and grid header under the keys those elements contain. SetReportSQL
 * creates or updates the index entry, building it through CreateReportNode when it is absent.
 * SetFilter, ClearFilter and SetGridviewHead change stored values for an existing entry, and
 * GetReportSQL reads them all back. BuildGridviewHead and SetGridviewTemplateField build the
 * header string that SetGridviewHead stores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Data.SqlClient;

namespace Lorrolio.CRMS.Common
{
    public class Service
    {
        /// <summary>
        /// Shared by every instance in the process and held only in memory, so after a process
        /// restart the index file still names keys this table no longer contains.
        /// </summary>
        private static Hashtable warehouse;
        /// <summary>
        /// Serializes the load, edit and save sequence on the index file, together with the edits
        /// to warehouse, across concurrent requests.
        /// </summary>
        private static readonly object _syncRoot = new object();
        private string _userID;
        private Function _reportID;

        public string UserID { get { return _userID; } set { _userID = value; } }
        public Function ReportID { get { return _reportID; } set { _reportID = value; } }
        #region Services
        public Service()
        {
            // Created on first construction so every later instance reuses the same table.
            if (warehouse == null)
            {
                warehouse = new Hashtable();
            }
        }
        /// <summary>
        /// 初始化文档对象
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="reportID"></param>
        public Service(string userID, Function reportID)
        {
            if (warehouse == null)
            {
                warehouse = new Hashtable();
            }
            // An empty user ID falls back to the session's USER_ID, so this path needs a current
            // HTTP context with a session; a null userID is kept as it is.
            if (userID == "")
            {
                userID = System.Web.HttpContext.Current.Session["USER_ID"].ToString();
            }
            UserID = userID;
            ReportID = reportID;
        }
        /// <summary>
        /// 生成内存中的Report SQL
        /// </summary>
        /// <param name="sqlType">SQL类型</param>
        /// <param name="sql">SQL风格的代码</param>
        /// <param name="parms">SQL参数</param>
        public bool SetReportSQL(SQLType sqlType, string sql, SqlParameter[] parms = null)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // The user is looked up first; if the user is absent, a user element is appended and
            // the report is created beneath it.
            string xpath = "index/user[@name = \"{0}\"]";
            xpath = string.Format(xpath, UserID);
            XmlNode node;
            lock (_syncRoot)
            {
                doc.Load(System.Web.HttpContext.Current.Server.MapPath("~/Files/ReportIndex.xml"));
                node = doc.SelectSingleNode(xpath);
                if (node != null)
                {
                    xpath = "index/user[@name = \"{0}\"]/report[@id=\"{1}\"]";
                    xpath = string.Format(xpath, UserID, ReportID.ToString("D"));
                    node = doc.SelectSingleNode(xpath);
                    if (node != null)
                    {
                        XmlElement rep = node as XmlElement;

                        rep.Attributes["id"].Value = ((int)ReportID).ToString("D");

                        // Children are read by position: 0 sqltype, 1 sqltext key, 2 sqlparameter
                        // key, 3 filter key, 4 gvhead key, which is the order CreateReportNode
                        // appends them.
                        XmlNodeList rep_nodes = node.ChildNodes;
                        rep_nodes[0].InnerText = ((int)sqlType).ToString("D");
                        // Only the SQL key is tested; when it is present, both the SQL and the
                        // parameters are overwritten in place, otherwise both are added.
                        if (warehouse[rep_nodes[1].InnerText] != null)
                        {
                            warehouse[rep_nodes[1].InnerText] = sql;
                            warehouse[rep_nodes[2].InnerText] = parms;
                        }
                        else
                        {
                            warehouse.Add(rep_nodes[1].InnerText, sql);
                            warehouse.Add(rep_nodes[2].InnerText, parms);
                        }
                    }
                    else
                    {
                        // The user exists but has no node for this report, so a fresh report node
                        // with all five children is built.
                        CreateReportNode(doc, ((int)sqlType).ToString("D"), sql, parms, UserID, ((int)ReportID).ToString("D"));
                    }
                }
                else
                {
                    xpath = "index";
                    node = doc.SelectSingleNode(xpath);
                    // The user element must be appended before CreateReportNode runs, because that
                    // method finds the user by XPath and would otherwise get null.
                    XmlElement user = node.OwnerDocument.CreateElement("user");
                    user.SetAttribute("name", UserID);
                    node.AppendChild(user);
                    CreateReportNode(doc, ((int)sqlType).ToString("D"), sql, parms, UserID, ((int)ReportID).ToString("D"));
                }
                // Saved while the lock is still held, so no other request can load the file
                // between this edit and its write.
                doc.Save(System.Web.HttpContext.Current.Server.MapPath("~/Files/ReportIndex.xml"));
            }
            return true;
        }
        /// <summary>
        /// 设置筛选条件
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetFilter(string filter, string value)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            string xpath = "index/user[@name = \"{0}\"]/report[@id= \"{1}\"]";
            xpath = string.Format(xpath, UserID, ReportID.ToString("D"));
            XmlNode node;
            lock (_syncRoot)
            {
                doc.Load(System.Web.HttpContext.Current.Server.MapPath("~/Files/ReportIndex.xml"));
                node = doc.SelectSingleNode(xpath);
                // If there is no report node, the filter is dropped; SetReportSQL has to run first
                // for this user and report.
                if (node != null)
                {
                    XmlNodeList xnl = node.ChildNodes;
                    if (warehouse[xnl[3].InnerText] != null)
                    {
                        warehouse[xnl[3].InnerText] = warehouse[xnl[3].InnerText] + filter + "\a" + value + "\u0006";
                    }
                    else
                    {
                        warehouse.Add(xnl[3].InnerText, filter + "\a" + value + "\u0006");
                    }
                }
            }
            doc = null;
            return false;
        }
        /// <summary>
        /// 清空此用户的此报表的筛选条件
        /// </summary>
        /// <returns></returns>
        public bool ClearFilter()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            string xpath = "index/user[@name = \"{0}\"]/report[@id = \"{1}\"]";
            xpath = string.Format(xpath, UserID, ReportID.ToString("D"));
            XmlNode node;
            lock (_syncRoot)
            {
                doc.Load(System.Web.HttpContext.Current.Server.MapPath("~/Files/ReportIndex.xml"));
                node = doc.SelectSingleNode(xpath);
                if (node != null)
                {
                    XmlNodeList xnl = node.ChildNodes;
                    if (warehouse[xnl[3].InnerText] != null)
                    {
                        // The filter is set to an empty string rather than removed, so a later
                        // SetFilter takes the append branch and starts from "".
                        warehouse[xnl[3].InnerText] = "";
                    }
                }
            }
            doc = null;
            return false;
        }
        /// <summary>
        /// 设置GridView的样式
        /// </summary>
        /// <param name="head"></param>
        /// <returns></returns>
        public bool SetGridviewHead(string head)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            string xpath = "index/user[@name = \"{0}\"]/report[@id = \"{1}\"]";
            xpath = string.Format(xpath, UserID, ReportID.ToString("D"));
            XmlNode node;
            lock (_syncRoot)
            {
                doc.Load(System.Web.HttpContext.Current.Server.MapPath("~/Files/ReportIndex.xml"));
                node = doc.SelectSingleNode(xpath);
                if (node != null)
                {
                    XmlNodeList xnl = node.ChildNodes;
                    // The header is overwritten, not appended, so each call replaces the whole
                    // header string.
                    if (warehouse[xnl[4].InnerText] != null)
                    {
                        warehouse[xnl[4].InnerText] = head;
                    }
                    else
                    {
                        warehouse.Add(xnl[4].InnerText, head);
                    }
                }
                doc.Save(System.Web.HttpContext.Current.Server.MapPath("~/Files/ReportIndex.xml"));
            }
            doc = null;
            return false;
        }

        /// <summary>
        /// 获取此用户的此报表的SQL、参数、筛选条件和表头
        /// </summary>
        /// <returns></returns>
        public ReportSQL GetReportSQL()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // Only the file load is locked; the lookup and the Hashtable reads run after the lock
            // is released.
            lock (_syncRoot)
            {
                doc.Load(System.Web.HttpContext.Current.Server.MapPath("~/Files/ReportIndex.xml"));
            }
            string xpath = "index/user[@name = \"{0}\"]/report[@id = \"{1}\"]";
            xpath = string.Format(xpath, UserID, ReportID.ToString("D"));

            ReportSQL result = new ReportSQL();
            XmlNode node = doc.SelectSingleNode(xpath);
            // When no node matches, the freshly constructed ReportSQL is returned unchanged.
            if (node != null)
            {
                result.SQLType = node.ChildNodes[0].InnerText;
                result.SQLText = Method.GetStringVaule(warehouse[node.ChildNodes[1].InnerText]);
                // Values are stored as object, so the parameter array is cast back; a missing key
                // yields null.
                result.Parameters = warehouse[node.ChildNodes[2].InnerText] == null ? null : (SqlParameter[])warehouse[node.ChildNodes[2].InnerText];
                result.Filter = Method.GetStringVaule(warehouse[node.ChildNodes[3].InnerText]);
                result.GridViewHead = Method.GetStringVaule(warehouse[node.ChildNodes[4].InnerText]);
                result.ReportID = node.Attributes["id"].Value;
            }
            doc = null;
            return result;
        }

        /// <summary>
        /// Appends a report element under an existing user and fills warehouse with its four
        /// values; callers must make sure the user element exists and must save the document
        /// themselves.
        /// </summary>
        private void CreateReportNode(XmlDocument doc, string sqlType, string sql, SqlParameter[] parms, string userID, string reportID)
        {
            string xpath = "index/user[@name = \"{0}\"]";
            xpath = string.Format(xpath, userID);
            XmlNode node = doc.SelectSingleNode(xpath);

            //新建报表节点
            XmlElement rep = node.OwnerDocument.CreateElement("report");
            rep.SetAttribute("id", reportID);
            node.AppendChild(rep);

            xpath = "index/user[@name = \"{0}\"]/report[@id=\"{1}\"]";
            xpath = string.Format(xpath, userID, reportID);
            node = doc.SelectSingleNode(xpath);

            //保存SQLType
            rep = node.OwnerDocument.CreateElement("sqltype");
            rep.InnerText = sqlType;
            node.AppendChild(rep);
            //保存SQLText
            rep = node.OwnerDocument.CreateElement("sqltext");
            // Keys join the user ID, the report id and a suffix, e.g. user "u1" with report "3"
            // gives "u13sqltext".
            rep.InnerText = userID + reportID + "sqltext";
            node.AppendChild(rep);
            // Remove does nothing for a missing key and clears any stale entry, so the following
            // Add does not throw on a duplicate key.
            warehouse.Remove(rep.InnerText);
            warehouse.Add(rep.InnerText, sql);
            //保存Parameters
            rep = node.OwnerDocument.CreateElement("sqlparameter");
            rep.InnerText = userID + reportID + "sqlparameter";
            node.AppendChild(rep);
            warehouse.Remove(rep.InnerText);
            warehouse.Add(rep.InnerText, parms);
            //保存filter
            rep = node.OwnerDocument.CreateElement("filter");
            rep.InnerText = userID + reportID + "filter";
            node.AppendChild(rep);
            warehouse.Remove(rep.InnerText);
            // The filter and the header both start empty.
            warehouse.Add(rep.InnerText, "");
            //保存gridviewhead
            rep = node.OwnerDocument.CreateElement("gvhead");
            rep.InnerText = userID + reportID + "gvhead";
            node.AppendChild(rep);
            warehouse.Remove(rep.InnerText);
            warehouse.Add(rep.InnerText, "");
        }
        #endregion

        #region Methods
        /// <summary>
        /// 生成Gridview行标题样式
        /// </summary>
        /// <param name="gv">GridView控件</param>
        /// <param name="startColumn">起始列</param>
        /// <returns></returns>
        public string BuildGridviewHead(GridView gv, int startColumn)
        {
            string result = "";
            // Walks from startColumn to the last column; hidden columns are skipped, but
            // placeholders still use the absolute column index rather than the position among
            // visible columns.
            for (int i = startColumn; i <= gv.Columns.Count - 1; i++)
            {
                if (gv.Columns[i].Visible)
                {
                    // Dispatch is on the exact runtime type name, so subclasses of these field
                    // types fall through and add nothing.
                    switch (gv.Columns[i].GetType().Name)
                    {
                        case "BoundField":
                            BoundField bf = (BoundField)gv.Columns[i];
                            // BoundFields that carry a header CSS class are left out of the
                            // string.
                            if (string.IsNullOrEmpty(bf.HeaderStyle.CssClass))
                            {
                                result = result + bf.HeaderText + "," + bf.DataField + ";";
                            }
                            break;
                        case "TemplateField":
                        case "HyperLinkField":
                            // The placeholder is later replaced by SetGridviewTemplateField, e.g.
                            // a BoundField ("Name","name") followed by a TemplateField at index 1
                            // gives "Name,name;template1;".
                            result = result + "template" + i + ";";
                            break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 设置模板列显示的样式
        /// </summary>
        /// <param name="context"></param>
        /// <param name="order"></param>
        /// <param name="orgHead"></param>
        /// <returns></returns>
        public string SetGridviewTemplateField(string context, int order, string orgHead)
        {
            // Example: "Name,name;template1;" with context "Link" and order 1 becomes
            // "Name,name;Link;"; with an empty context, the placeholder and its semicolon are
            // removed, giving "Name,name;".
            if (context != "")
            {
                orgHead = orgHead.Replace("template" + order + ";", context + ";");
            }
            else
            {
                orgHead = orgHead.Replace("template" + order + ";", context);
            }
            return orgHead;
        }
        #endregion
    }
}
