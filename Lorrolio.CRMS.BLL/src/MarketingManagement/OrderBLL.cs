using System.Data;
using Lorrolio.CRMS.DAL.MarketingManagement;
using Lorrolio.CRMS.Entities.MarketingManagement;

namespace Lorrolio.CRMS.BLL.MarketingManagement
{
   /// <summary>
   /// Thin layer over OrderDA. Every method forwards its arguments unchanged and returns the data
   /// layer's result, so validation, paging and status rules live in OrderDA or the caller.
   /// </summary>
   public class OrderBLL
    {
        /// <summary>
        /// Each OrderBLL instance creates one OrderDA, and every call made through that instance
        /// shares it.
        /// </summary>
        OrderDA order = new OrderDA();
       /// <summary>
       /// 调用获取订单的方法
       /// </summary>
       /// <param name="strWhere"></param>
       /// <param name="pageCurrent"></param>
       /// <param name="pageSize"></param>
       /// <param name="recordsCount"></param>
       /// <returns></returns>
       public DataTable searchOrder(string strWhere, int pageCurrent, int pageSize, out int recordsCount)
       {
           // recordsCount is filled in by the data layer and returned alongside the page chosen by
           // pageCurrent and pageSize.
           return order.getOrders(strWhere,pageCurrent,pageSize,out recordsCount);
       }

       public DataTable searchOrder(string strWhere, int pageCurrent, int pageSize,string custKey, out int recordsCount)
       {
           // Same search as above, but custKey is also handed to the data layer.
           return order.getOrders(strWhere, pageCurrent, pageSize, custKey,out recordsCount);
       }
       //获取订单
       public DataTable getOrder(string orderNumber)
       {
           return order.getOrder(orderNumber);
       }
       /// <summary>
       /// 删除没有提交的订单逻辑删除
       /// </summary>
       /// <param name="orderNumberList"></param>
       /// <returns></returns>
       public bool deleteOrder(string orderNumberList)
       {
           // orderNumberList is handed over whole as one string, so OrderDA decides how several
           // order numbers are separated.
           return order.deleteOrder(orderNumberList);
       }
       /// <summary>
       /// 查询订单中所有的产品
       /// </summary>
       /// <param name="orderNumber"></param>
       /// <returns></returns>
       public DataTable getOrderItem(string orderNumber)
       {
           return order.getOrderItem(orderNumber);
       }
       /// <summary>
       /// 新建订单没有检查1
       /// </summary>
       /// <param name="orderNumber"></param>
       /// <param name="quotNumber"></param>
       /// <param name="refNumber"></param>
       /// <param name="customerKey"></param>
       /// <param name="customerName"></param>
       /// <param name="address"></param>
       /// <param name="state"></param>
       /// <param name="city"></param>
       /// <param name="zip"></param>
       /// <param name="phone"></param>
       /// <param name="createBy"></param>
       /// <param name="status"></param>
       /// <param name="complete"></param>
       /// <param name="payMode"></param>
       /// <param name="payTerm"></param>
       /// <param name="checkFlag"></param>
       /// <param name="efficientDate"></param>
       /// <param name="orderItem"></param>
       /// <returns></returns>
       public bool insertOrder(string orderNumber, string quotNumber, string refNumber, string customerKey, string customerName, string address, string state, string city, string zip, string phone, string createBy, int status, int complete, int payMode, int payTerm, int checkFlag,string efficientDate, DataTable orderItem)
       {
           // The arguments are positional and mostly strings, so swapping two of them still
           // compiles. Keep this order identical to the matching OrderDA overload.
           return order.insertOrder(orderNumber, quotNumber, refNumber, customerKey, customerName, address, state, city, zip, phone, createBy, status, complete, payMode, payTerm, checkFlag, efficientDate, orderItem);
       }
       /// <summary>
       /// 新建订单，送审
       /// </summary>
       /// <param name="orderNumber"></param>
       /// <param name="quotNumber"></param>
       /// <param name="refNumber"></param>
       /// <param name="customerKey"></param>
       /// <param name="customerName"></param>
       /// <param name="address"></param>
       /// <param name="state"></param>
       /// <param name="city"></param>
       /// <param name="zip"></param>
       /// <param name="phone"></param>
       /// <param name="createBy"></param>
       /// <param name="status"></param>
       /// <param name="complete"></param>
       /// <param name="payMode"></param>
       /// <param name="payTerm"></param>
       /// <param name="checker"></param>
       /// <param name="checkFlag"></param>
       /// <param name="efficientDate"></param>
       /// <param name="orderItem"></param>
       /// <returns></returns>
       public bool insertOrder(string orderNumber, string quotNumber, string refNumber, string customerKey, string customerName, string address, string state, string city, string zip, string phone, string createBy, int status, int complete, int payMode, int payTerm, string checker, int checkFlag, string efficientDate, DataTable orderItem)
       {
           // The extra checker string between payTerm and checkFlag is what makes the compiler
           // pick this overload over the one above.
           return order.insertOrder(orderNumber, quotNumber, refNumber, customerKey, customerName, address, state, city, zip, phone, createBy, status, complete, payMode, payTerm, checker, checkFlag, efficientDate, orderItem);
       }
       /// <summary>
       /// 新建订单并没有提交
       /// </summary>
       /// <param name="orderNumber"></param>
       /// <param name="quotNumber"></param>
       /// <param name="refNumber"></param>
       /// <param name="customerKey"></param>
       /// <param name="customerName"></param>
       /// <param name="address"></param>
       /// <param name="state"></param>
       /// <param name="city"></param>
       /// <param name="zip"></param>
       /// <param name="phone"></param>
       /// <param name="createBy"></param>
       /// <param name="payMode"></param>
       /// <param name="payTerm"></param>
       /// <param name="status"></param>
       /// <param name="complete"></param>
       /// <param name="checkFlag"></param>
       /// <param name="orderItem"></param>
       /// <returns></returns>
       public bool updateOrder(string orderNumber, string quotNumber, string refNumber, string customerKey, string customerName, string address, string state, string city, string zip, string phone, string createBy, int payMode, int payTerm, int status, int complete, int checkFlag, DataTable orderItem)
        {
            // Unlike insertOrder, payMode and payTerm come before status and complete here.
            // Callers passing arguments by position must follow this order.
            return order.updateOrder(orderNumber, quotNumber, refNumber, customerKey, customerName, address, state, city, zip, phone, createBy, payMode, payTerm, status, complete, checkFlag, orderItem);
        }
        /// <summary>
        /// Here status and complete come after checkFlag, which is a third ordering. They are all
        /// ints, so a mix-up compiles without warning.
        /// </summary>
        public bool updateOrder(string orderNumber, string quotNumber, string refNumber, string customerKey, string customerName, string address, string state, string city, string zip, string phone, string createBy, int payMode, int payTerm, string checker, int checkFlag,int status, int complete, DataTable orderItem)
        {
            // Forwarded in the same order as this overload's parameters, with checker before
            // checkFlag.
            return order.updateOrder(orderNumber, quotNumber, refNumber, customerKey, customerName, address, state, city, zip, phone, createBy, payMode, payTerm, checker, checkFlag,status, complete, orderItem);
        }
        /// <summary>
        /// 查询所有报价信息
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="recordsCount"></param>
        /// <returns></returns>
        public DataTable searchQuotMast(string strWhere, int pageCurrent, int pageSize, out int recordsCount)
       {
           // Quotation search uses the same paging contract as searchOrder, with recordsCount
           // filled in by the data layer.
           return order.getQuotMast(strWhere, pageCurrent, pageSize, out recordsCount);
       }
        /// <summary>
        /// 获取一份报价中所有的产品
        /// </summary>
        /// <param name="quitNumber"></param>
        /// <returns></returns>
        public DataTable getquitItem(string quitNumber)
       {
           return order.getquitItem(quitNumber);
       }
        /// <summary>
        /// 查询客户对应单位状态为1的业务员
        /// </summary>
        /// <param name="custNO"></param>
        /// <returns></returns>
        public string getSaleReferrl(string custNO)
        {
            //获取数据
            return order.getSaleReferrl(custNO).Rows.Count > 0 ? order.getSaleReferrl(custNO).Rows[0]["SRF_NO"].ToString() : "";
        }

        /// <summary>
        /// 判断订单中业务员是否能对应
        /// </summary>
        /// <param name="saleNo">业务员编号</param>
        /// <param name="orderNo">订单号</param>
        /// <returns>true:对应 false:不对应</returns>
        public bool GetSaleRefInOrder(string saleNo, string orderNo)
        {
            // The true or false result is decided entirely in OrderDA and returned as is.
            return order.GetSaleRefInOrder(saleNo, orderNo);
        }

        /// <summary>
        /// 订单审核时提交
        /// </summary>
        /// <param name="orderNumber"></param>
        /// <param name="checkFlag"></param>
        /// <param name="checkContent"></param>
        /// <param name="audiName"></param>
        /// <param name="complete"></param>
        /// <param name="status"></param>
        /// <param name="efficientDate"></param>
        /// <param name="refNumber"></param>
        /// <returns></returns>
        public bool updateOrderCheck(string orderNumber, int checkFlag, string checkContent, string audiName, int complete, int status,string efficientDate, string refNumber, string empNo)
        {
            // Review step: unlike updateOrderAudi, it also takes the reviewer name audiName, and
            // empNo is passed last.
            return order.updateOrderCheck(orderNumber, checkFlag, checkContent, audiName, complete, status, efficientDate, refNumber, empNo);
        }

        /// <summary>
        /// 订单审批时提交
        /// </summary>
        /// <param name="orderNumber"></param>
        /// <param name="checkFlag"></param>
        /// <param name="audiContent"></param>
        /// <param name="complete"></param>
        /// <param name="status"></param>
        /// <param name="efficientDate"></param>
        /// <param name="refNumber"></param>
        /// <returns></returns>
        public bool updateOrderAudi(string orderNumber, int checkFlag, string audiContent, int complete, int status, string efficientDate, string refNumber, string empId)
        {
            // Approval step: it takes no reviewer name, only empId as the last argument.
            return order.updateOrderAudi(orderNumber, checkFlag, audiContent, complete, status, efficientDate, refNumber, empId);
        }

        /// <summary>
        /// 绑定DDL获取单号
        /// </summary>
        /// <param name="orderStatus"></param>
        /// <returns></returns>
        public bool GetNoCompleteOrder(int orderStatus)
        {
            // Returns the data layer's bool unchanged for the given orderStatus.
            return order.GetNoCompleteOrder(orderStatus);
        }

        /// <summary>
        /// 从订单意见历史表中获取意见（OPINIONS_HISTORY_ORDER）
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="type">0表示批复，1表示审批，2表示审核</param>
        /// <returns></returns>
        public DataTable GetOrderOpinion(string orderNo, string type)
        {
            // type is a string code, 0, 1 or 2 per the summary, and is forwarded unchecked, so any
            // other value reaches OrderDA unchanged.
            return order.GetOrderOpinion(orderNo, type);
        }


    }
}
