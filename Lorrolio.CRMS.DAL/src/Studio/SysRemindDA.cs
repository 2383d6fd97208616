/*
 * Reads and writes reminder rows in SYS_REMIND by building SQL text and passing it to one shared
 * SqlHelper instance. String values go through SqlText before being placed inside quotes, while
 * type numbers and the read flag are written unquoted and dates as yyyy-MM-dd HH:mm:ss text.
 * Insert takes its new RMD_NO from GetMaxId before writing. UpdateTrueDate reads a lead-day count
 * from SetRemidDA, and UdpateAllRemind moves overdue unread reminders forward, using GetDate and
 * getDay with each customer's contact-cycle code read through CustomerDA.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.Entities.CustomerData;

namespace Lorrolio.CRMS.DAL.Studio
{
	/// <summary>
    /// 客户提醒数据访问类。
	/// </summary>
    public class SysRemindDA
	{

        /// <summary>
        /// One static helper shared by every instance and every method here, so all queries go
        /// through the same SqlHelper object.
        /// </summary>
        public static SqlHelper database=SqlHelper.GetInstance();
		public SysRemindDA()
		{}

		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
            // RMD_NO is cast to INT so the value is taken numerically rather than as text; Insert
            // uses the returned number as the new record's RMD_NO.
            return SysRemindDA.database.GetMaxID(" CAST(RMD_NO AS INT) ","SYS_REMIND");
		}

		/// <summary>
        /// 是否存在客户提醒
		/// </summary>
		public bool Exists(string rmdNO)
		{
			StringBuilder strSql=new StringBuilder();
			// Counts rows with this exact RMD_NO; the helper's Exists turns that count into the
			// bool.
			strSql.Append("select count(1) from SYS_REMIND where RMD_NO='"+SqlText(rmdNO)+"'");
            return SysRemindDA.database.Exists(strSql.ToString());
		}


        /// <summary>
        /// 增加一条客户提醒记录。
        /// </summary>
        public string Insert(SysRemindData model)
		{
            // The number is set on the model before the SQL is built, so the same value is both
            // inserted and returned to the caller.
            model.RmdNo = GetMaxId().ToString();

			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into SYS_REMIND(");     
            strSql.Append("RMD_NO,RMD_TYPE,RMD_START_DT,RMD_TRUE_DT,RMD_EMP_ID,RMD_RECEIVED_FG,RMD_KEY,RMD_TEXT,RMD_CUSK_KEY");
			strSql.Append(")");
			strSql.Append(" values (");
			strSql.Append("'"+model.RmdNo+"',");
			// RmdType is written without quotes, so its text must be a plain number.
			strSql.Append(""+model.RmdType+",");
			strSql.Append("'"+model.RmdStartDt.ToString("yyyy-MM-dd HH:mm:ss")+"',");
            strSql.Append("'" + model.RmdTrueDt.ToString("yyyy-MM-dd HH:mm:ss") + "',");
			strSql.Append("'"+SqlText(model.RmdEmpId)+"',");
            // The bool is stored as 1 or 0, the same encoding Update and SetReadFlag use for
            // RMD_RECEIVED_FG.
            string recFg = model.RmdReceivedFg ? "1" : "0";
            strSql.Append("" + recFg + ",");
            strSql.Append("'" + SqlText(model.RmdKey) + "',");
            strSql.Append("'" + SqlText(model.RmdText) + "',");
            strSql.Append("'" + SqlText(model.RmdCuskKey) + "'");
			strSql.Append(")");

            database.ExecuteNonquery(strSql.ToString());
            return model.RmdNo;
		}

		/// <summary>
		/// 更新一条数据。
		/// </summary>
		public void Update(SysRemindData model)
		{
			// Overwrites every column except RMD_NO for the row whose RMD_NO matches the model.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update SYS_REMIND set ");
			strSql.Append("RMD_TYPE=" + model.RmdType + ",");
			strSql.Append("RMD_START_DT='" + model.RmdStartDt.ToString("yyyy-MM-dd HH:mm:ss") + "',");
			strSql.Append("RMD_TRUE_DT='" + model.RmdTrueDt.ToString("yyyy-MM-dd HH:mm:ss") + "',");
			strSql.Append("RMD_EMP_ID='"+SqlText(model.RmdEmpId)+"',");
            string recFg = model.RmdReceivedFg ? "1" : "0";
            strSql.Append("RMD_RECEIVED_FG=" + recFg + ",");
            strSql.Append("RMD_KEY='" + SqlText(model.RmdKey) + "',");
            strSql.Append("RMD_CUSK_KEY='" + SqlText(model.RmdCuskKey) + "',");
            strSql.Append("RMD_TEXT='" + SqlText(model.RmdText) + "'");
			strSql.Append(" where RMD_NO='"+SqlText(model.RmdNo)+"'");   
            database.ExecuteNonquery(strSql.ToString());
		}
        /// <summary>
        /// 更新客户提醒
        /// </summary>
        public void UpdateTrueDate(SysRemindData model)
        {
            // The reminder type selects the SetRemid setting whose SrBefDay gives how many days
            // before the true date the reminder starts.
            SetRemidDA setRemid = new SetRemidDA();
            SetRemidData dataSetRemid = setRemid.GetModel(Convert.ToInt32(model.RmdType));
            int srBefDay = dataSetRemid.SrBefDay;

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update SYS_REMIND set ");
            strSql.Append("RMD_TRUE_DT='" + model.RmdTrueDt.ToString("yyyy-MM-dd HH:mm:ss") + "',");                 
            // Start date is the true date minus SrBefDay days; with SrBefDay 3 a true date of the
            // 10th gives a start on the 7th, same time of day.
            strSql.Append(" RMD_Start_DT='" + model.RmdTrueDt.AddDays(-srBefDay).ToString("yyyy-MM-dd HH:mm:ss") + "' ");
            // Matches on type and key, not on RMD_NO, so every reminder sharing this type and key
            // gets the same new dates.
            strSql.Append(" where RMD_TYPE ='"+model.RmdType+"'");
            strSql.Append(" and RMD_KEY='" + SqlText(model.RmdKey) + "'");
            database.ExecuteNonquery(strSql.ToString());
        }
        /// <summary>
        /// 设置读取状态
        /// </summary>
        public void SetReadFlag(StringBuilder rmdNO, bool readed)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update SYS_REMIND set ");
            string recFg = readed ? "1" : "0";
            strSql.Append("RMD_RECEIVED_FG=" + recFg + " ");
            // The builder's text goes between the parentheses as it stands, so it must already be
            // a comma-separated list of RMD_NO values such as '1','2'.
            strSql.AppendFormat(" where RMD_NO IN ({0}) ", rmdNO.ToString());
            database.ExecuteNonquery(strSql.ToString());      
        }

		/// <summary>
        /// 删除一条客户提醒记录
		/// </summary>
		public void Delete(string rmdNO)
		{			
			StringBuilder strSql=new StringBuilder();
            strSql.Append("delete SYS_REMIND ");
			strSql.Append(" where RMD_NO='"+SqlText(rmdNO) + "'");
            database.ExecuteNonquery(strSql.ToString());
		}


		/// <summary>
        /// 得到一个查询客户提醒的记录对象
		/// </summary>
        public SysRemindData GetModel(string rmdNO)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
            strSql.Append(" [RMD_NO],[RMD_TYPE],[RMD_START_DT],[RMD_TRUE_DT],[RMD_EMP_ID],[RMD_RECEIVED_FG],[RMD_KEY],[RMD_TEXT],[RMD_CUSK_KEY] ");
			strSql.Append(" from SYS_REMIND ");
			strSql.Append(" where RMD_NO='"+SqlText(rmdNO)+"'");

            SysRemindData model = new SysRemindData();
            // LoadData fills the typed model's SYS_REMIND table from the query result.
            database.LoadData(strSql.ToString(),model, "SYS_REMIND");
			return model;
		}


        /// <summary>
        /// 获得客户提醒数据列表
        /// </summary>
        public SysRemindData GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select [RMD_NO],[RMD_TYPE],[RMD_START_DT],[RMD_TRUE_DT],[RMD_EMP_ID],[RMD_RECEIVED_FG],[RMD_KEY],[RMD_TEXT],[RMD_CUSK_KEY] ");
			strSql.Append(" FROM SYS_REMIND ");
			// A blank or whitespace-only filter returns every reminder; strWhere is put in as raw
			// SQL and must not be null, since Trim is called on it.
			if (strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}

            SysRemindData model = new SysRemindData();
            database.LoadData(strSql.ToString(), model, "SYS_REMIND");
			return model;
		}
        /// <summary>
        /// Counts unread reminders per enabled type (SR_FG = 1) for one employee, labelled from
        /// CODE_DESCR, when the reminder window overlaps: it starts by the end of alertDate and its
        /// true date is not before the start of today, which comes from the clock rather than from
        /// alertDate.
        /// </summary>
        public DataSet GetEmployeeMsgStatistic(string employeID,DateTime alertDate)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"SELECT A.RMD_TYPE,B.CDE_CODE_DESCR,COUNT(*) NUMBERS 
                                            FROM SYS_REMIND A INNER JOIN CODE_DESCR B ON A.RMD_TYPE = B.CDE_CODE AND B.CDE_INT_TYP_CD='RMD_TYPE_CD'
                                                 INNER JOIN SETREMID C ON A.RMD_TYPE = C.SR_TYPE 
                                            WHERE RMD_EMP_ID ='{0}' AND RMD_RECEIVED_FG=0 AND C.SR_FG = 1 
		                                            AND RMD_START_DT <= '{1} 23:59:59.000' AND RMD_TRUE_DT >= '{2} 00:00:00.000'
                                            GROUP BY A.RMD_TYPE,B.CDE_CODE_DESCR", SqlText(employeID), alertDate.ToString("yyyy-MM-dd"),DateTime.Now.ToString("yyyy-MM-dd"));
            DataSet ds = new DataSet();
            database.LoadData(strSql.ToString(), ds, "Statistic");
            return ds;
        }

        /// <summary>
        /// 更新所有的历史提醒
        /// </summary>
        public void UdpateAllRemind()
        {
            string strSql = "";
            // For unread types 0 and 5, datediff counts year boundaries between each date and now,
            // and dateadd adds that many years, so a date from two years ago keeps its month, day
            // and time but moves into the current year, even if that still lies earlier in the
            // year.
            strSql = " update sys_remind " + 
                     " set rmd_start_dt = dateadd (year,datediff(year,rmd_start_dt,'"+DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")+"'),rmd_start_dt), " + 
                     " RMD_TRUE_DT = dateadd (year,datediff(year,RMD_TRUE_DT,'"+DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")+"'),RMD_TRUE_DT)  "+
                    " where RMD_RECEIVED_FG =0 " +
                     " and  rmd_true_dt < '{0:yyyy-MM-dd HH:mm:ss}' and (RMD_TYPE = 0 or RMD_TYPE =5) ";

            // The cutoff is today at 23:59:59, so reminders due any time today or earlier qualify.
            strSql = string.Format(strSql,DateTime.Now.Date.AddDays(1).AddSeconds(-1));
            database.ExecuteNonquery(strSql);



            //更新所有生日
             strSql = "select * from  sys_remind " +
                     " where  rmd_true_dt < '{0:yyyy-MM-dd HH:mm:ss}' and rmd_type =6 and RMD_RECEIVED_FG =0";

            strSql = string.Format(strSql, DateTime.Now.Date.AddDays(1).AddSeconds(-1));
            DataTable dt = new DataTable();

            database.LoadData(strSql, ref dt);



            foreach (DataRow row in dt.Rows)
            {
                try
                {
                    int ID = Convert.ToInt32(row["RMD_NO"]);
                    string cust = Convert.ToString(row["RMD_CUSK_KEY"]);
                    DateTime time = Convert.ToDateTime(row["RMD_START_DT"]);
                    // GetDate moves the old start date forward in cycle steps until it is not
                    // before today; the result becomes both start and true date.
                    DateTime updateTime = GetDate(cust, time);
                    strSql = " update SYS_REMIND set RMD_START_DT ='{0:yyyy-MM-dd HH:mm:ss}'  ,RMD_TRUE_DT= '{1:yyyy-MM-dd HH:mm:ss}' where RMD_NO = {2}";
                    strSql = string.Format(strSql, updateTime, updateTime, ID);
                    database.ExecuteNonquery(strSql);
                }
                catch
                { 
                    // Any failure ends the whole method, so rows after the failing one are left
                    // unchanged.
                    return;
                }
            }
        }

        /// <summary>
        /// Looks up the customer's contact-cycle code, using 0 when no customer row is found, and
        /// steps currDate forward with getDay until its date is today or later; a date already
        /// today or later comes back unchanged.
        /// </summary>
        public DateTime GetDate(string custKey,DateTime currDate)
        {

            CustData custData = new CustData();
            Lorrolio.CRMS.DAL.CustomerResource.CustomerDA cons = new DAL.CustomerResource.CustomerDA();
            cons.SearchCustomer("CUST_KEY = '"+SqlText(custKey)+"'",custData);

            int type = 0;

            if(custData.Tables[0].Rows.Count >0)
            {
                type = Convert.ToInt32(custData.CusConCycCd);
            }

            if (currDate.Date >= DateTime.Now.Date)
            {
                return currDate;
            }

            for (; ; )
            {
                // Example with code 3: a date ten days ago becomes three days ago, then four days
                // ahead, which ends the loop; codes getDay does not handle return the current time
                // and end it at once.
                currDate = getDay(type, currDate);
                if (currDate.Date >= DateTime.Now.Date)
                {
                    break;
                }
            }

            return currDate;

        }

        #region Private Method
            

        /// <summary>
        /// Gives the next contact date for a cycle code; dates before 1900 and unknown codes give
        /// the current time, and AddMonths keeps a valid day, so the 31st plus one month lands on
        /// that month's last day.
        /// </summary>
        public static DateTime getDay(int type, DateTime date)
        {
            try
            {
                int t = Convert.ToInt32(type);
            }
            catch
            {
                return DateTime.Now;
            }

            if (date < DateTime.Parse("1900-1-1"))
                return DateTime.Now;

            DateTime next = new DateTime();
            switch (type)
            {
                case 1:
                    //加上一天
                    next = date.AddDays(1);
                    break;
                case 2:
                    //隔2天联系.
                    next = date.AddDays(3);
                    break;
                case 3:
                    //一周联系一次不变，就是隔一周联系.
                    next = date.AddDays(7);
                    break;
                case 4:
                    //隔一个月联系.
                    next = date.AddMonths(1);
                    break;
                case 5:
                    //隔三个月联系.
                    next = date.AddMonths(3);
                    break;
                default:
                    next = DateTime.Now;
                    break;
            }
            return next;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; a null value yields an empty string.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        #endregion

        #endregion  BasicMethod

        #region ExtensionMethod

        /// <summary>
        /// 获取联系周期
        /// </summary>
        public DateTime GetContactPeriod(string custKey)
        {
            // Same customer lookup as GetDate, with 0 as the code when no customer row matches.
            CustData custData = new CustData();
            Lorrolio.CRMS.DAL.CustomerResource.CustomerDA cons = new DAL.CustomerResource.CustomerDA();
            cons.SearchCustomer("CUST_KEY = '" + SqlText(custKey) + "'", custData);

            int type = 0;

            if (custData.Tables[0].Rows.Count > 0)
            {
                type = Convert.ToInt32(custData.CusConCycCd);
            }

            return Lorrolio.CRMS.Common.DateTimeEx.getDays(type);
        }

        /// <summary>
        /// 获取提醒信息
        /// </summary>
        public DataSet SearchRemindMsg(string type, string hasReceived, string employeeID, DateTime startDate, DateTime endDate, string content)
        {
            StringBuilder strSql = new StringBuilder();
            // The inner joins drop reminders without a type description, a matching employee or an
            // enabled SETREMID setting; the left join keeps reminders whose customer key has no
            // CUST row.
            strSql.Append(@"SELECT A.RMD_NO,A.RMD_TYPE,A.RMD_START_DT,A.RMD_TRUE_DT,A.RMD_EMP_ID,A.RMD_RECEIVED_FG,A.RMD_KEY,A.RMD_TEXT,A.[RMD_CUSK_KEY],
                         B.CDE_CODE_DESCR RMD_TYPE_NAME ,CASE RMD_RECEIVED_FG WHEN 1 THEN '是' ELSE '否' END RMD_RECEIVED_FG_NAME,C.EMP_NAME,D.CUS_NM_LINE
                        FROM SYS_REMIND A INNER JOIN CODE_DESCR B ON A.RMD_TYPE = B.CDE_CODE AND B.CDE_INT_TYP_CD='RMD_TYPE_CD' 
                            INNER JOIN EMPLOYEE C ON A.RMD_EMP_ID = C.EMP_EMP_NO 
                            LEFT JOIN CUST D  ON A.RMD_CUSK_KEY = D.CUST_KEY
                            INNER JOIN SETREMID E ON A.RMD_TYPE = E.SR_TYPE AND E.SR_FG = 1
                       ");
            strSql.Append(" WHERE 1=1 ");
            if (!string.IsNullOrEmpty(type))
            {
                // The type filter is used only when given, and must be numeric text, since
                // Convert.ToInt32 throws otherwise.
                strSql.AppendFormat(@" AND A.RMD_TYPE= {0} ", Convert.ToInt32(type));
            }
            // Both dates are inclusive whole days: from the start of startDate to 23:59:59 of
            // endDate, applied to RMD_START_DT.
            strSql.AppendFormat(@" AND (A.RMD_START_DT BETWEEN '{0} 00:00:00.000' AND '{1} 23:59:59.000') ", startDate.ToString("yyyy-MM-dd"), endDate.ToString("yyyy-MM-dd"));
            strSql.AppendFormat(@" AND A.RMD_EMP_ID='{0}' ", SqlText(employeeID));
            if (!string.IsNullOrEmpty(hasReceived))
            {
                // An empty hasReceived matches read and unread alike; otherwise it must be numeric
                // text, compared with the 1 or 0 flag.
                strSql.AppendFormat(@" AND A.RMD_RECEIVED_FG = {0}", Convert.ToInt32(hasReceived));
            }
            if (!string.IsNullOrEmpty(content))
            {
                // Matches the text anywhere inside RMD_TEXT.
                strSql.AppendFormat(@" AND A.RMD_TEXT LIKE '%{0}%'", SqlText(content));
            }
            strSql.Append(" ORDER BY RMD_TRUE_DT DESC");
            DataSet ds = new DataSet();
            database.LoadData(strSql.ToString(), ds, "SearchList");
            return ds;
        }

        #endregion  ExtensionMethod
	}
}
