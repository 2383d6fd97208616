namespace Lorrolio.CRMS.BLL.Studio
{
    /// <summary>
    /// Members have no explicit values, so they number 0 to 7 in declaration order; inserting or
    /// reordering changes any stored number.
    /// </summary>
    public enum RemindMessageType
    {
        /// <summary>
        /// 客户生日
        /// </summary>
        CustomerBirthday,
        /// <summary>
        /// 服务流程
        /// </summary>
        ServiceProcess,
        /// <summary>
        /// 今日缴费
        /// </summary>
        TodayPayment,
        /// <summary>
        /// 客户投诉
        /// </summary>
        CustomerProblem ,
        /// <summary>
        /// 客户预约
        /// </summary>
        CustomerBooking,
        /// <summary>
        /// 重要告警
        /// </summary>
        ImportantAlert,
        /// <summary>
        /// 循环告警
        /// </summary>
        CircleAlertMessage,
        /// <summary>
        /// 客户需求待解决
        /// </summary>
        NeedForDeal,
        // The name NewComplain uses for the reminder to the employee a complaint is handed to.
        CustomerService = ServiceProcess,
        // The name the consultation form uses for the reminder that hands a consultation to
        // an employee; its reminders open through Responsepage as the service-flow ones do.
        TextPopUp = ServiceProcess,
        // The names the customer's detail controls use: a person's birthday or a business's
        // founding day, its important day (CUS_IMPORTANT_DT) and the contact cycle.
        CUSTOMER_BIRTH = CustomerBirthday,
        CUSTOMERBIRTHDAY = CustomerBirthday,
        ANNIVERSARY = ImportantAlert,
        CUST_CYCLE = CircleAlertMessage,
        LINKCYC = CircleAlertMessage
         
    }
}
