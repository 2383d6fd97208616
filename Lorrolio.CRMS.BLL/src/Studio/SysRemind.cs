/*
 * Creates, updates, deletes and reads reminder messages for employees, using one SysRemindDA per
 * instance. GenerateRemindMessage reads the reminder settings for a message type through SetRemid
 * and builds a reminder row with start and due dates. It then either updates a matching existing
 * row or inserts a new one. Every read through this class first calls UdpateAllRemind on the data
 * layer, so reminders are refreshed before they are queried. Marking reminders read also rolls
 * periodic and contact-cycle reminders forward to their next date.
 */
using System;
using System.Data;
using System.Text;
using Lorrolio.CRMS.DAL.Studio;
using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities.CustomerData;
namespace Lorrolio.CRMS.BLL.Studio
{
	/// <summary>
	/// SysRemind。
	/// </summary>
	public class SysRemind
	{
        private readonly SysRemindDA dal;

        public SysRemind()
        {
            dal = new SysRemindDA();
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal: a'b becomes a''b.
        /// Null stays null, which string.Format renders as empty text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public int GetMaxId()
        {
            return this.dal.GetMaxId();
        }
        public bool Exists(string rmdNO)
        {
            return this.dal.Exists(rmdNO);
        }

        /// <summary>
        /// 添加工作提醒
        /// </summary>
        /// <param name="model"></param>
        public string Add(SysRemindData model)
        {
            return this.dal.Insert(model);
        }

        /// <summary>
        /// 系统发送提醒信息
        /// </summary>
        /// <param name="msgType">提醒类型</param>
        /// <param name="occurDate">信息发生日期（实际日期）</param>
        /// <param name="employeeID">接受提醒信息员工的ID</param>
        /// <param name="reminObjectKey">信息索引</param>
        /// <param name="content">提醒内容</param>
        /// <param name="relCustKey">相关客户</param>
        /// <returns>发送的信息ID；提示信息默认已记录，返回0</returns>
        public string GenerateRemindMessage(RemindMessageType msgType, DateTime occurDate, string employeeID, string reminObjectKey, string content, string relCustKey)
        {
            SetRemid setRemidBll = new SetRemid();
            // The settings row for this message type decides everything below. With no row, or a
            // row whose SrFg is not 1, nothing is stored and "0" is returned.
            SetRemidData warningData = setRemidBll.GetModel(Convert.ToInt32(msgType));
            if (warningData.Tables[0].Rows.Count > 0)
            {
                warningData.Index = 0;
                if (warningData.SrFg == 1) //需要记录
                {
                    //初始化提醒信息
                    SysRemindData remindData = new SysRemindData();
                    remindData.NewRow();
                    // The new row takes whatever GetMaxId returns as its number; on the update
                    // path below, that number is replaced by the existing row's number.
                    remindData.RmdNo = GetMaxId().ToString();
                    remindData.RmdType = Convert.ToInt32(msgType);
                    remindData.RmdTrueDt = occurDate;
                    DateTime trueDt = occurDate;
                    // The start date is pulled back by the type's lead days: an occurrence on day
                    // 10 with SrBefDay 3 gives a start on day 7. trueDt keeps the unshifted date.
                    occurDate = occurDate.AddDays(-warningData.SrBefDay);
                    if (msgType == RemindMessageType.CircleAlertMessage)//联系周期需要特殊处理
                    {
                        // Contact-cycle reminders start on their due date, with no lead days.
                        remindData.RmdStartDt = trueDt;
                        
                    }
                    else
                    {
                        if (msgType == RemindMessageType.ServiceProcess)
                        {
                            // Service-process reminders are due tomorrow. On this insert path,
                            // their start still comes from the original occurrence date minus the
                            // lead days.
                            remindData.RmdTrueDt = DateTime.Now.Date.AddDays(1);//设定为第二天
                        }
                        
                        remindData.RmdStartDt = occurDate;
                    }
                    remindData.RmdEmpId = employeeID;
                    remindData.RmdReceivedFg = false;
                    remindData.RmdKey = reminObjectKey;
                    remindData.RmdText = content;
                    remindData.RmdCuskKey = relCustKey;
                    // A reminder counts as existing when type, employee, object key and customer
                    // key all match. Text values are quote-escaped before going into the filter.
                    string where = string.Format(" RMD_TYPE = {0} AND  RMD_EMP_ID = '{1}' AND RMD_KEY = '{2}' AND RMD_CUSK_KEY='{3}' ", Convert.ToInt32(msgType), EscapeSql(employeeID), EscapeSql(reminObjectKey), EscapeSql(relCustKey));
                    SysRemindData existing = GetList(where);
                    // TodayPayment reminders skip this check and always insert a new row, even
                    // when a match exists.
                    if (existing.Tables["SYS_REMIND"].Rows.Count > 0 && msgType != RemindMessageType.TodayPayment)//已经存在
                    {
                        if (msgType == RemindMessageType.CircleAlertMessage)//联系周期
                        {
                            // For an existing contact-cycle reminder, the next contact date is
                            // worked out from today, using the object key as the customer key.
                            // That date becomes both the start and the due date.
                            remindData.RmdTrueDt = GetContactPeriod(reminObjectKey, DateTime.Now.Date);
                            remindData.RmdStartDt = remindData.RmdTrueDt;
                        }
                        else
                        {
                            // Other types recompute the start from the due date through
                            // CalculateAlertStartDate, which reloads the same settings. For
                            // ServiceProcess that due date is tomorrow, so the start becomes
                            // tomorrow minus the lead days.
                            remindData.RmdStartDt = CalculateAlertStartDate(msgType, remindData.RmdTrueDt);
                        }
                        existing.Index = 0;
                        // Only the first matching row is used. Its number is copied so that the
                        // update targets that row and the method returns it.
                        remindData.RmdNo = existing.RmdNo;//更新以前的ID为了下面返回

                        dal.Update(remindData);
                    }
                    else
                    {
                        dal.Insert(remindData);//更新数据库
                    }
                    return remindData.RmdNo;//返回发送的提醒信息ID
                }
                else
                {
                    return "0";
                }
            }
            else
                return "0";
        }

        public DateTime CalculateAlertStartDate(RemindMessageType msgType, DateTime occurDate)
        {
            SetRemid setRemidBll = new SetRemid();
            SetRemidData warningData = setRemidBll.GetModel(Convert.ToInt32(msgType));
            // With no settings row for the type, the date is returned unchanged. Otherwise it
            // moves back SrBefDay days, so day 20 with 5 lead days gives day 15.
            DateTime startDate = occurDate;
            if (warningData.Tables[0].Rows.Count > 0)
            {
                warningData.Index = 0;
                startDate = occurDate.AddDays(-warningData.SrBefDay);
            }
            return startDate;
        }

        public void Update(SysRemindData model)
        {
            dal.Update(model);
        }

        public void Delete(RemindMessageType msgType, DateTime occurDate,string employeeID,string reminObjectKey)
        {
            // The due date is matched in yyyy-MM-dd HH:mm:ss form, so the value passed must equal
            // the stored due date to the second.
            string where = " RMD_TYPE = {0} AND RMD_TRUE_DT = '{1:yyyy-MM-dd HH:mm:ss}' AND RMD_EMP_ID = '{2}' AND RMD_KEY = '{3}' ";
            SysRemindData existing = GetList(string.Format(where, Convert.ToInt32(msgType), occurDate, EscapeSql(employeeID), EscapeSql(reminObjectKey)));
            if (existing.Tables["SYS_REMIND"].Rows.Count > 0)//已经存在
            {
                existing.Index = 0;
                // Only the first matching reminder is deleted, even if the filter matches several.
                dal.Delete(existing.RmdNo);
            }
        }

        public void Delete(RemindMessageType msgType, string cusKey)
        {
            SysRemindData existing = GetList(string.Format(" RMD_TYPE = {0}  AND RMD_CUSK_KEY = '{1}' ", Convert.ToInt32(msgType), EscapeSql(cusKey)));
            if (existing.Tables["SYS_REMIND"].Rows.Count > 0)//已经存在
            {
                existing.Index = 0;
                // As above, only the first match for this type and customer key is removed.
                dal.Delete(existing.RmdNo);
            }
            
        }
        public SysRemindData GetModel(string rmdNO)
        {
            return dal.GetModel(rmdNO);
        }

        /// <summary>
        /// 更新提醒时间
        /// </summary>
        /// <param name="model"></param>
        public void UpdateTrueDate(SysRemindData model)
        {
            this.dal.UpdateTrueDate(model);
        }

        public SysRemindData GetList(string strWhere)
        {
            // Refreshes all reminders through the data layer before reading. GenerateRemindMessage
            // and both Delete overloads go through here too, so they also trigger the refresh.
            UdpateAllRemind();
            return this.dal.GetList(strWhere);
        }

        public DataSet GetEmployeeMsgStatistic(string employeID, DateTime alertDate)
        {
            UdpateAllRemind();
            return this.dal.GetEmployeeMsgStatistic(employeID, alertDate);
        }

        public SysRemindData GetAllList()
        {
            UdpateAllRemind();
            return this.dal.GetList("");
        }

        public DataSet SearchRemindMsg(string type,string hasReceived, string employeeID, DateTime startDate, DateTime endDate,string content)
        {
            UdpateAllRemind();
            return this.dal.SearchRemindMsg(type, hasReceived,employeeID,startDate,endDate,content);
        }

        public void UdpateAllRemind()
        {
            dal.UdpateAllRemind();
        }


        /// <summary>
        /// 根据IDs将数据标住已处理或取消处理
        /// </summary>
        /// <param name="rmdNO"></param>
        public void SetReadFlag(StringBuilder rmdNO,bool readed)
        {

            // Order matters: the flags are written first, then the same reminders are reloaded and
            // rolled forward. For periodic and contact-cycle types, this sets them back to unread
            // with later dates.
            dal.SetReadFlag(rmdNO, readed);
            GenerateCircleAlertMsgByRmdNO(rmdNO);
        }

        //根据确认的RMDNO来生成联系周期消息 
        public void GenerateCircleAlertMsgByRmdNO(StringBuilder rmdNOs)
        {
            // The IDs are read as a comma-separated list; an empty builder gives a single empty
            // ID.
            string[] rmds = rmdNOs.ToString().Split(',');
            foreach (string rmd in rmds)
            {
                SysRemindData data = new SysRemind().GetModel(rmd);
                // Settings are looked up by the stored reminder type to find out whether the
                // reminder repeats.
                SetRemidData srd = new SetRemid().GetModel(data.RmdType);
                if (data.Tables[0].Rows.Count > 0 )
                {
                    //如果需要周期发生则将标志恢复
                    if (srd.SrPeriodcally == 1)
                    {
                            // Yearly repeat: both dates move forward one year, so a reminder due
                            // in March is next due in the following March.
                            data.RmdStartDt = data.RmdStartDt.AddYears(1);
                            data.RmdTrueDt = data.RmdTrueDt.AddYears(1);
                            data.RmdReceivedFg = false;
                    }
                    if (data.RmdType == Convert.ToInt32(RemindMessageType.CircleAlertMessage))//联系周期消息
                    {
                        // Contact-cycle reminders then take their next date from the customer's
                        // contact cycle, counted from the due date, which may already have been
                        // moved a year above. Start and due dates become equal.
                        data.RmdStartDt = GetContactPeriod(data.RmdKey, data.RmdTrueDt);
                        data.RmdTrueDt = data.RmdStartDt;
                        
                        data.RmdReceivedFg = false;
                    }
                }
                dal.Update(data);
            }
        }

        /// <summary>
        /// 处理不同的发生期间抓取时间或者周期时间
        /// </summary>
        /// <param name="custKey"></param>
        /// <param name="oldDate"></param>
        /// <returns></returns>
        public DateTime GetContactPeriod(string custKey, DateTime oldDate)
        {
            // The customer's contact-cycle code is read from the first customer row, and stays 0
            // when no customer is found. SysRemindDA.getDay turns the code and the base date into
            // the next date.
            CustData cData = new Customer().SearchCustomerByKey(custKey);
            int cusCylCd = 0;
            if (cData.Tables[0].Rows.Count > 0)
            {
                cusCylCd = Convert.ToInt32(cData.CusConCycCd);
            }
            return SysRemindDA.getDay(cusCylCd, oldDate);
        }
	}
}
