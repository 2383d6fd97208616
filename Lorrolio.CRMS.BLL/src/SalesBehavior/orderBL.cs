/*
 * Order logic over OrderDAL covering lookups, report queries, custom-query conditions, paged
 * lists, saving an order with its products and attachments, and rendering an order as HTML. The
 * HTML can go to a server file, an Excel download or an email. ADD and UPDATE write the header
 * first, then each product under SO_ORDER_NO, then the attachments through AttachmentBl. OrderHtml
 * is shared by Convert2Html, Export and SendMail and reloads the order each time. DelTempFile,
 * Export, and SendMail with attachments need HttpContext.Current, so they only work inside a web
 * request.
 */
using System.Configuration;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SalesBehavior;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    /// <summary>
    /// 业务逻辑类 orderBL (销售订单)
    /// </summary>
    public class orderBL
    {
        private readonly OrderDAL dal = new OrderDAL();

        /// <summary>
        /// 按订单号取订单，没有时返回null
        /// </summary>
        public orderData GetOrderModel(string orderNo)
        {
            return dal.GetOrderModel(orderNo);
        }

        /// <summary>
        /// 按订单号取订单 (同 GetOrderModel)，没有时返回null
        /// </summary>
        public orderData GetModel(string orderNo)
        {
            return dal.GetOrderModel(orderNo);
        }

        /// <summary>
        /// 订单是否已生成合同
        /// </summary>
        public bool ExistContract(string orderNo)
        {
            return dal.ExistContract(orderNo);
        }

        /// <summary>
        /// 由订单生成的合同号，没有时为空
        /// </summary>
        public string GetContractKey(string orderNo)
        {
            return dal.GetContractKey(orderNo);
        }

        /// <summary>
        /// 合乎条件的订单产品笔数 (检查产品序列号是否已被别的订单使用)
        /// </summary>
        /// <param name="where">以 " WHERE ..." 起首、对 SALES_ORDER_DETAIL 的条件</param>
        public int CheckProSerialUnqiue(string where)
        {
            // The count covers whatever SALES_ORDER_DETAIL rows match the given clause, so the
            // caller writes the serial test into where, and 0 means no matching product row.
            return dal.CountOrderDetail(where);
        }

        /// <summary>
        /// 带该序列号的订单产品
        /// </summary>
        public DataTable GetOrderDetailBySerialNum(string serial)
        {
            return dal.GetOrderDetailBySerialNum(serial);
        }

        /// <summary>
        /// 已完成订单中产品的序列号由 oldSerial 改为 newSerial；改动的笔数
        /// </summary>
        public int UpdateProductSerial(string oldSerial, string newSerial)
        {
            return dal.UpdateProductSerial(oldSerial, newSerial);
        }

        /// <summary>
        /// 记录一次产品序列号的更换
        /// </summary>
        public void ChangeProduct(Lorrolio.CRMS.Entities.SalesBehavior.SalesChangeProduct model)
        {
            dal.ChangeProduct(model);
        }

        /// <summary>
        /// 已成交列表 (Reports/DealDoneList)
        /// </summary>
        public DataTable GetDealDoneList(string strWhere, string strSort)
        {
            return dal.GetDealDoneList(strWhere, strSort);
        }

        /// <summary>
        /// 已售产品清单 (Reports/ProdSoldList)
        /// </summary>
        public DataTable GetProdSoldList(string strWhere, string strSort)
        {
            return dal.GetProdSoldList(strWhere, strSort);
        }

        /// <summary>
        /// 已售产品统计 (Reports/ProdSoldStatistic)
        /// </summary>
        public DataTable GetProdSoldStatistic(string strWhere, string strSort)
        {
            return dal.GetProdSoldStatistic(strWhere, strSort);
        }

        /// <summary>
        /// 销售状况概况 (Reports/SalesSatusProfile)
        /// </summary>
        public DataTable GetSalesSatusProfileList(string strWhere, string strSort)
        {
            return dal.GetSalesSatusProfileList(strWhere, strSort);
        }

        /// <summary>
        /// 销售状况明细 (Reports/SalesSatusStatement)
        /// </summary>
        public DataTable GetSalesSatusStatementList(string strWhere, string strSort)
        {
            return dal.GetSalesSatusStatementList(strWhere, strSort);
        }

        /// <summary>
        /// 回款概况 (Reports/PaidProfile)
        /// </summary>
        public DataTable GetPaidProfile(string strWhere, string strOrder)
        {
            return dal.GetPaidProfile(strWhere, strOrder);
        }

        /// <summary>
        /// 回款明细 (Reports/PaidDetails)；totalAmount 为所列回款之和，receivableAmount 为所列合同的未收金额之和
        /// </summary>
        public DataTable GetPaidDetails(string strWhere, string strOrder, out decimal totalAmount, out decimal receivableAmount)
        {
            // Both totals start at 0, so an empty result gives 0 and 0.
            DataTable dt = dal.GetPaidDetails(strWhere, strOrder);
            totalAmount = 0;
            receivableAmount = 0;
            System.Collections.Generic.List<string> contracts = new System.Collections.Generic.List<string>();
            foreach (DataRow row in dt.Rows)
            {
                // A null remittance counts as 0, so such rows are still listed but add nothing.
                totalAmount += row["SCR_REMIT_AMT"] == System.DBNull.Value ? 0 : System.Convert.ToDecimal(row["SCR_REMIT_AMT"]);
                // A contract's unreceived amount is added only on its first row, so a contract
                // shown on several remittance rows counts once. Example: rows (C1, 100, 500), (C1,
                // 50, 500) and (C2, 30, 200) give a total of 180 and a receivable of 700.
                // UNRECEIVED_AMT must not be DBNull, because Convert.ToDecimal cannot convert it.
                if (!contracts.Contains(row["SC_NO"].ToString()))
                {
                    contracts.Add(row["SC_NO"].ToString());
                    receivableAmount += System.Convert.ToDecimal(row["UNRECEIVED_AMT"]);
                }
            }
            return dt;
        }

            /// <summary>
        /// 没有完成的订单
        /// </summary>
        public System.Data.DataTable GetNoCompleteOrder()
        {
            return dal.GetNoCompleteOrder();
        }

        /// <summary>
        /// 订单是否已生成合同 (同 ExistContract)
        /// </summary>
        public bool ExistContractWithOrderNo(string orderNo)
        {
            return dal.ExistContract(orderNo);
        }

        /// <summary>
        /// 由客制查询的条件值组成查询条件 UQ_WhereString (订单模块的可查询列：7121 订单号、7122 客户名称、7123 业务员)；
        /// isList 为真时条件用订单列表 (GetList) 的订单别名 a，否则用订单选择 (GetListProductForSearch) 的 SO
        /// </summary>
        public void GetCondition(ref UserQuery userQuery, int moduleId, bool isList)
        {
            StringBuilder where = new StringBuilder();
            // Only the order-number column depends on isList. Customer and employee always use the
            // aliases c and e, so both queries must expose those aliases.
            string order = isList ? "a." : "SO.";
            if (userQuery.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in userQuery.ListUserQueryDetail)
                {
                    if (string.IsNullOrEmpty(detail.UQD_ColumnValue))
                    {
                        continue;
                    }
                    // Quotes are doubled. With isList false, column 7121 and value SO1, the clause
                    // is " AND SO.SO_ORDER_NO LIKE N'%SO1%'". Unknown column IDs add nothing.
                    string value = detail.UQD_ColumnValue.Replace("'", "''");
                    switch (detail.UQD_ColumnID)
                    {
                        case 7121:
                            where.Append(" AND " + order + "SO_ORDER_NO LIKE N'%" + value + "%'");
                            break;
                        case 7122:
                            where.Append(" AND c.CUS_NM_LINE LIKE N'%" + value + "%'");
                            break;
                        case 7123:
                            where.Append(" AND e.EMP_NAME LIKE N'%" + value + "%'");
                            break;
                    }
                }
            }
            userQuery.UQ_WhereString = where.ToString();
        }

        /// <summary>
        /// 订单列表第 model.PageIndex 页 (条件 model.where)，总笔数填入 model.RecordCount
        /// </summary>
        public DataTable GetList(ref orderData model, string strSort, string empNo)
        {
            int recordCount;
            // The total arrives through out and is copied into the model for the caller's pager.
            DataTable dt = dal.GetList(model.where, strSort, empNo, model.PageIndex, ListPageSize, out recordCount);
            model.RecordCount = recordCount;
            return dt;
        }

        /// <summary>
        /// 订单选择的第 pageIndex 页 (条件以 " and " 起首)，总笔数填入 totalCount
        /// </summary>
        public DataTable GetListProductForSearch(int pageIndex, string conditions, int moduleId, string strSort, ref int totalCount)
        {
            // The ref totalCount is passed as the out argument, so its incoming value is always
            // overwritten.
            return dal.GetListForSearch(conditions, strSort, pageIndex, ListPageSize, out totalCount);
        }

        /// <summary>
        /// 全部订单的审批状态与其审批单的状态 (SO_ORDER_NO、SO_AUDIT_STATUS、AU_STAT_CD)
        /// </summary>
        public DataTable GetOrders()
        {
            return dal.GetOrders();
        }

        /// <summary>
        /// 是否设了订单低于最低售价的提醒 (SYS_INFO 27 的第一项：订单,报价,合同)
        /// </summary>
        public bool LessThanRemind()
        {
            // Sys_Value holds comma-separated flags for order, quote and contract, and only the
            // first one is read here.
            SysInfo info = new SysInfoBL().Select((int)ConstantEnum.SysInfo.NotAllowOrderPriceLtMinimumPrice);
            if (info == null || string.IsNullOrEmpty(info.Sys_Value))
            {
                return false;
            }
            // Any first item other than "0" turns the reminder on: "1,0,0" gives true and "0,1,1"
            // gives false. A missing or empty setting returns false before Split runs.
            return info.Sys_Value.Split(',')[0] != "0";
        }

        /// <summary>
        /// 订单是否有低于最低售价的产品
        /// </summary>
        public bool HasProduct(string orderNo)
        {
            return dal.HasProductBelowMiniPrice(orderNo);
        }

        /// <summary>
        /// 删除订单的产品
        /// </summary>
        public void DelOrderProduct(string orderNo)
        {
            dal.DelOrderProduct(orderNo);
        }

        /// <summary>
        /// 删除订单
        /// </summary>
        public void DelOrder(string orderNo)
        {
            dal.DelOrder(orderNo);
        }

        /// <summary>
        /// 删除订单画面上传而未随订单保存的附件临时文件 (~/UploadFiles/Order/temp_*)
        /// </summary>
        public void DelTempFile()
        {
            // MapPath needs HttpContext.Current, so this works only within a request. A missing
            // folder means there is nothing to delete.
            string path = HttpContext.Current.Server.MapPath("~/UploadFiles/Order");
            if (!Directory.Exists(path))
            {
                return;
            }
            // Every temp_ file in the folder is removed, regardless of who uploaded it.
            foreach (string file in Directory.GetFiles(path, "temp_*"))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// 订单是否已执行完成 (SO_ORDER_STATUS 8)："True" 或 "False"
        /// </summary>
        public string GetOrderComplete(string orderNo)
        {
            orderData model = dal.GetOrderModel(orderNo);
            // A missing order also gives "False", the same as an order with any other status.
            return (model != null && model.SO_ORDER_STATUS == 8).ToString();
        }

        /// <summary>
        /// 列表每页行数 (SYS_INFO 10，未设时取 appSettings 的 DefaultPageSize)，与画面的分页一致
        /// </summary>
        private static int ListPageSize
        {
            get
            {
                SysInfo info = new SysInfoBL().Select((int)ConstantEnum.SysInfoEnum.PageSize);
                int size = info == null ? 0 : Method.FixToInt(info.Sys_Value);
                return size == 0 ? Method.FixToInt(ConfigurationManager.AppSettings["DefaultPageSize"]) : size;
            }
        }
    
        /// <summary>
        /// 订单，最近的在前；strTop 如 "TOP 3"
        /// </summary>
        public DataTable GetList(string strWhere, string strTop)
        {
            return dal.GetList(strWhere, strTop);
        }

        /// <summary>
        /// 该商机是否已有订单 (where 为另加的条件，以 " and " 起首)
        /// </summary>
        public bool GetRefhasOrder(string refNo, string where)
        {
            return dal.GetRefhasOrder(refNo, where);
        }
        /// <summary>
        /// 订单的产品 (订单画面的产品表，见 OrderDAL.GetListProduct)
        /// </summary>
        public DataTable GetListProduct(string orderNo)
        {
            return dal.GetListProduct(orderNo);
        }
        /// <summary>
        /// 新增订单与其产品、附件
        /// </summary>
        public bool ADD(orderData model)
        {
            // The header is written before the products, which are saved under model.SO_ORDER_NO.
            dal.Add(model);
            foreach (Lorrolio.CRMS.Entities.SalesBehavior.OrderProduct product in model.SO_ORDERPRODUCTS)
            {
                // Products marked DELETE are skipped, and every other product is forced to CREATE,
                // since a new order has no stored products to update or delete. The method returns
                // true once the calls finish.
                if (product.LOAD_STATUS != (int)ConstantEnum.DalActionCode.DELETE)
                {
                    product.LOAD_STATUS = (int)ConstantEnum.DalActionCode.CREATE;
                    dal.SaveProduct(model.SO_ORDER_NO, product);
                }
            }
            SaveAttachments(model);
            return true;
        }
        /// <summary>
        /// 修改订单，按各产品的 LOAD_STATUS 新增、删除或修改其产品，并存附件
        /// </summary>
        public bool UPDATE(orderData model)
        {
            dal.Update(model);
            // Unlike ADD, each product keeps the LOAD_STATUS set by the caller, DELETE included.
            // The method returns true once the calls finish.
            foreach (Lorrolio.CRMS.Entities.SalesBehavior.OrderProduct product in model.SO_ORDERPRODUCTS)
            {
                dal.SaveProduct(model.SO_ORDER_NO, product);
            }
            SaveAttachments(model);
            return true;
        }
        /// <summary>
        /// 新上传的附件 (AT_STATUS 1) 记在订单下，记下的文件名去掉临时前缀 temp_员工编号_
        /// (页面对象的文件名留着前缀，页面随后据它把临时文件移到记下的名字)；删除的 (2) 去掉
        /// </summary>
        private void SaveAttachments(orderData model)
        {
            // No attachment list means nothing to save. Statuses other than CREATE and DELETE are
            // left untouched.
            if (model.SO_ATTACHMENTS == null)
            {
                return;
            }
            AttachmentBl attBl = new AttachmentBl();
            foreach (ATTACHMENT att in model.SO_ATTACHMENTS)
            {
                if (att.AT_STATUS == (int)ConstantEnum.DalActionCode.CREATE)
                {
                    att.AT_RELATION_KEY = model.SO_ORDER_NO;
                    string tempUrl = att.AT_FILE_URL;
                    // Example: uploader "E01" and URL "temp_E01_spec.pdf" are stored as
                    // "spec.pdf". Replace removes every occurrence of the prefix, not only a
                    // leading one.
                    att.AT_FILE_URL = tempUrl.Replace("temp_" + att.AT_UPLOAD_BY + "_", "");
                    attBl.Add(att);
                    att.AT_FILE_URL = tempUrl;
                }
                else if (att.AT_STATUS == (int)ConstantEnum.DalActionCode.DELETE)
                {
                    attBl.Delete(att.AT_ID);
                }
            }
        }
        /// <summary>
        /// 改订单状态 (ConstantEnum.OrderStatus)
        /// </summary>
        public bool ChangeOrderStatus(string orderNo, int status)
        {
            return dal.ChangeOrderStatus(orderNo, status);
        }
        /// <summary>
        /// 改订单的审批状态
        /// </summary>
        public bool ChangeAuditStatus(string orderNo, int status)
        {
            return dal.ChangeAuditStatus(orderNo, status);
        }
        /// <summary>
        /// 订单与其商机的状态 SRF_STATUS (strWhere 以 " AND " 起首，订单别名 a)
        /// </summary>
        public DataTable IsEnableEidt(string strWhere, string empNo)
        {
            return dal.IsEnableEidt(strWhere, empNo);
        }
        /// <summary>
        /// 订单产品的序列号更换记录
        /// </summary>
        public DataTable GetChangeProductList(string orderNo, int sodKey)
        {
            return dal.GetChangeProductList(orderNo, sodKey);
        }
        /// <summary>
        /// 订单的签核记录
        /// </summary>
        public DataTable AuditHistory(string orderNo)
        {
            return dal.AuditHistory(orderNo);
        }
        /// <summary>
        /// 订单最近一次签核的人员编号
        /// </summary>
        public string GetLastAudit(string orderNo)
        {
            return dal.GetLastAudit(orderNo);
        }
        /// <summary>
        /// 订单 (表头与产品) 的 HTML
        /// </summary>
        private string OrderHtml(string orderNo)
        {
            orderData model = dal.GetOrderModel(orderNo);
            // The meta charset matches the UTF-8 used when the HTML is written to a file, sent as
            // a download or mailed.
            StringBuilder html = new StringBuilder("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"/></head><body>");
            // A missing order yields a page with an empty body rather than an error.
            if (model != null)
            {
                // Free text (order number, customer name, product number and name) is
                // HTML-encoded. Labels come from MutiLanguageHelper, and numeric columns are
                // written as they are.
                html.Append("<table border=\"1\"><tr><td>" + MutiLanguageHelper.GetMutillanguage("SalesBehavior_lblorderno") + "</td><td>" + HttpUtility.HtmlEncode(model.SO_ORDER_NO) + "</td>");
                // The date uses the current culture's short format, and the total always has two
                // decimals, so 1234.5 becomes "1234.50".
                html.Append("<td>" + MutiLanguageHelper.GetMutillanguage("SalesBehavior_lblorderdate") + "</td><td>" + model.SO_ORDER_DT.ToShortDateString() + "</td></tr>");
                html.Append("<tr><td>" + MutiLanguageHelper.GetMutillanguage("SalesBehavior_lblCustName") + "</td><td>" + HttpUtility.HtmlEncode(model.SO_CUST_NAME) + "</td>");
                html.Append("<td>" + MutiLanguageHelper.GetMutillanguage("SalesBehavior_TotalAmount") + "</td><td>" + model.SO_TOTAL.ToString("0.00") + "</td></tr></table>");
                html.Append("<table border=\"1\"><tr><th>" + MutiLanguageHelper.GetMutillanguage("SystemSetting_lblProductNumber") + "</th><th>"
                    + MutiLanguageHelper.GetMutillanguage("SystemSetting_lblProductName") + "</th><th>" + MutiLanguageHelper.GetMutillanguage("SalesBehavior_NetPrice") + "</th><th>"
                    + MutiLanguageHelper.GetMutillanguage("SalesBehavior_Qty") + "</th><th>" + MutiLanguageHelper.GetMutillanguage("SalesBehavior_TotalAmount") + "</th></tr>");
                // The product rows must supply SOD_PROD_NO, SOD_PROD_NAME, RealPrice,
                // SOD_ORDER_QTY and Total.
                foreach (DataRow row in dal.GetListProduct(orderNo).Rows)
                {
                    html.Append("<tr><td>" + HttpUtility.HtmlEncode(row["SOD_PROD_NO"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(row["SOD_PROD_NAME"].ToString())
                        + "</td><td>" + row["RealPrice"] + "</td><td>" + row["SOD_ORDER_QTY"] + "</td><td>" + row["Total"] + "</td></tr>");
                }
                html.Append("</table>");
            }
            html.Append("</body></html>");
            return html.ToString();
        }
        /// <summary>
        /// 订单写成 serverPath 下的 HTML 文件 temp_*.htm，返回其文件名
        /// </summary>
        public string Convert2Html(string orderNo, string serverPath)
        {
            // A GUID keeps concurrent conversions from clashing, and the temp_ prefix marks the
            // file as temporary. Only the name is returned, so the caller must combine it with
            // serverPath.
            string fileName = "temp_" + System.Guid.NewGuid().ToString() + ".htm";
            // serverPath must already exist.
            File.WriteAllText(Path.Combine(serverPath, fileName), OrderHtml(orderNo), Encoding.UTF8);
            return fileName;
        }
        /// <summary>
        /// 订单导出为 Excel (HTML 表格) 文件下载
        /// </summary>
        public void Export(string orderNo)
        {
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            // The Excel content type and the .xls name let Excel open the HTML tables as a sheet.
            response.ContentType = "application/vnd.ms-excel";
            response.ContentEncoding = Encoding.UTF8;
            // The order number is URL-encoded so that characters not allowed in the header still
            // reach the file name.
            response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(orderNo) + ".xls");
            response.Write(OrderHtml(orderNo));
            // Response.End stops the request, so no caller code after Export runs.
            response.End();
        }
        /// <summary>
        /// 订单经 empNo 的个人发信服务器寄给订单的邮箱；withAttachments 时带上订单的附件
        /// </summary>
        public bool SendMail(string from, string orderNo, bool withAttachments, string empNo)
        {
            orderData model = dal.GetOrderModel(orderNo);
            // A missing order or an empty email returns false before anything is built or sent.
            if (model == null || string.IsNullOrEmpty(model.SO_EMAIL))
            {
                return false;
            }
            string attachs = string.Empty;
            if (withAttachments)
            {
                foreach (ATTACHMENT att in new AttachmentBl().GetModelList(orderNo, (int)ConstantEnum.ATTACHMENT_TYPE.ORDER))
                {
                    // Each entry is the physical path under ~/UploadFiles followed by ";", so the
                    // list ends with a separator. With no attachments it stays empty.
                    attachs += HttpContext.Current.Server.MapPath("~/UploadFiles/" + att.AT_FILE_URL) + ";";
                }
            }
            // The subject is the localized text plus the order number, and the body is the same
            // HTML as the export. The result is whatever Send reports.
            return SetRemidMsgBL.Send(new PersonalMailSettingBL().GetMailSetting(empNo), model.SO_EMAIL,
                MutiLanguageHelper.GetMutillanguage("SMENUFUNC_MENUTEXT_10003_7") + " " + model.SO_ORDER_NO, OrderHtml(orderNo), attachs);
        }
}
}
