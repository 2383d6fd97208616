/*
 * Reads and writes sales goal rows in the SALES_GOALS table and computes how much an employee has
 * achieved toward a goal over a date window. Inserts, updates, deletes and existence checks send
 * parameterized SQL through one shared SqlHelper. Filtered reads build a WHERE text, escaping
 * quoted values and checking the sort clause, then hand it to GetList, which joins the period
 * description. GoalRelativeInfo first calls GetDate, which fills the beginDate and endDate fields.
 * It then counts referrals, leads or orders inside that window, so the fields must be set before
 * the query strings are built.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SalesBehavior;
namespace Lorrolio.CRMS.DAL.SalesBehavior
{
	public class SalesGoalDA
	{
		 /// <summary>
		 /// Instance from SqlHelper.GetInstance; every query and command in this class runs through
		 /// it.
		 /// </summary>
		 SqlHelper  database =  SqlHelper.GetInstance(); 
		public SalesGoalDA()
		{}
		#region 业务方法
		#region  银行特色
		/// <summary>
		/// 得到最大SGO_KEY
		/// </summary>
		public int GetMaxId()
		{
            // The value comes from the helper's max lookup on SGO_KEY, and Add uses it directly as
            // the new row's key.
            return database.GetMaxID("SGO_KEY", "SALES_GOALS");  
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int SGO_KEY)
		{
			// The key travels as an Int parameter, never as text in the SQL, and the helper's
			// Exists decides the result from the count.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from SALES_GOALS");
			strSql.Append(" where SGO_KEY= @SGO_KEY");
			SqlParameter[] parameters = {
					new SqlParameter("@SGO_KEY", SqlDbType.Int,4)			};
			parameters[0].Value = SGO_KEY;

			return database.Exists(strSql.ToString(), parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(SalesGoalData model)
		{
            // Overwrites any key already on the model, so the key the caller set is ignored and
            // the returned value is the one stored.
            model.SgoKey = GetMaxId();

			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into SALES_GOALS(");
			strSql.Append("SGO_KEY,SGO_EMP_ID,SGO_GOAL_TYP_CD,SGO_PERIOD,SGO_CALL_CNT,SGO_TRAN_AMT,SGO_START_DT,SGO_CREATE_BY,SGO_CTREATE_DT,SGO_DEFAULT)");
			strSql.Append(" values (");
			strSql.Append("@SGO_KEY,@SGO_EMP_ID,@SGO_GOAL_TYP_CD,@SGO_PERIOD,@SGO_CALL_CNT,@SGO_TRAN_AMT,@SGO_START_DT,@SGO_CREATE_BY,@SGO_CTREATE_DT,@SGO_DEFAULT)");
			SqlParameter[] parameters = {
					new SqlParameter("@SGO_KEY", SqlDbType.Int,4),
					new SqlParameter("@SGO_EMP_ID", SqlDbType.NVarChar),
					new SqlParameter("@SGO_GOAL_TYP_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@SGO_PERIOD", SqlDbType.SmallInt,2),
					new SqlParameter("@SGO_CALL_CNT", SqlDbType.Int,4),
					new SqlParameter("@SGO_TRAN_AMT", SqlDbType.Decimal,9),
					new SqlParameter("@SGO_START_DT", SqlDbType.DateTime),
					new SqlParameter("@SGO_CREATE_BY", SqlDbType.NVarChar),
					new SqlParameter("@SGO_CTREATE_DT", SqlDbType.DateTime),
					new SqlParameter("@SGO_DEFAULT", SqlDbType.NVarChar)};
			// Indexes must match the order of the parameter array above; SgoCtreateDt feeds the
			// column spelled SGO_CTREATE_DT.
			parameters[0].Value = model.SgoKey;
			parameters[1].Value = model.SgoEmpId;
			parameters[2].Value = model.SgoGoalTypCd;
			parameters[3].Value = model.SgoPeriod;
			parameters[4].Value = model.SgoCallCnt;
			parameters[5].Value = model.SgoTranAmt;
			parameters[6].Value = model.SgoStartDt;
			parameters[7].Value = model.SgoCreateBy;
			parameters[8].Value = model.SgoCtreateDt;
			parameters[9].Value = model.SgoDefault;
            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);  
            return model.SgoKey;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(SalesGoalData model)
		{
			// Sets the maintenance columns instead of the create columns, so the creator and
			// create date stay as inserted. Every other listed column is overwritten from the
			// model, including fields the caller left unset.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update SALES_GOALS set ");
			strSql.Append("SGO_KEY=@SGO_KEY,");
			strSql.Append("SGO_EMP_ID=@SGO_EMP_ID,");
			strSql.Append("SGO_GOAL_TYP_CD=@SGO_GOAL_TYP_CD,");
			strSql.Append("SGO_PERIOD=@SGO_PERIOD,");
			strSql.Append("SGO_CALL_CNT=@SGO_CALL_CNT,");
			strSql.Append("SGO_TRAN_AMT=@SGO_TRAN_AMT,");
			strSql.Append("SGO_START_DT=@SGO_START_DT,");
			strSql.Append("SGO_LST_MAINT_BY=@SGO_LST_MAINT_BY,");
			strSql.Append("SGO_LST_MAINT_DT=@SGO_LST_MAINT_DT,");
			strSql.Append("SGO_DEFAULT=@SGO_DEFAULT");
			strSql.Append(" where SGO_KEY=@SGO_KEY");
			SqlParameter[] parameters = {
					new SqlParameter("@SGO_KEY", SqlDbType.Int,4),
					new SqlParameter("@SGO_EMP_ID", SqlDbType.NVarChar),
					new SqlParameter("@SGO_GOAL_TYP_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@SGO_PERIOD", SqlDbType.SmallInt,2),
					new SqlParameter("@SGO_CALL_CNT", SqlDbType.Int,4),
					new SqlParameter("@SGO_TRAN_AMT", SqlDbType.Decimal,9),
					new SqlParameter("@SGO_START_DT", SqlDbType.DateTime),
					new SqlParameter("@SGO_LST_MAINT_BY", SqlDbType.NVarChar),
					new SqlParameter("@SGO_LST_MAINT_DT", SqlDbType.DateTime),
					new SqlParameter("@SGO_DEFAULT", SqlDbType.NVarChar)};
			parameters[0].Value = model.SgoKey;
			parameters[1].Value = model.SgoEmpId;
			parameters[2].Value = model.SgoGoalTypCd;
			parameters[3].Value = model.SgoPeriod;
			parameters[4].Value = model.SgoCallCnt;
			parameters[5].Value = model.SgoTranAmt;
			parameters[6].Value = model.SgoStartDt;
			parameters[7].Value = model.SgoLstMaintBy;
			parameters[8].Value = model.SgoLstMaintDt;
			parameters[9].Value = model.SgoDefault;
            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);  
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int SGO_KEY)
		{
			
			// Removes only the row whose key matches; the key is bound as a parameter.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete SALES_GOALS ");
			strSql.Append(" where SGO_KEY=@SGO_KEY");
			SqlParameter[] parameters = {
					new SqlParameter("@SGO_KEY", SqlDbType.Int,4)			};
			parameters[0].Value = SGO_KEY;

            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);  
		}



		/// <summary>
		/// 获得数据列表
		/// </summary>
		public SalesGoalData GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();

            // The inner join drops any goal whose SGO_PERIOD has no CODE_DESCR row of type
            // 'SGO_PERIOD'. For the rest it adds CDE_CODE_DESCR as an extra column.
            strSql.Append("select SALES_GOALS.*,CODE_DESCR.CDE_CODE_DESCR from SALES_GOALS inner join dbo.CODE_DESCR on SALES_GOALS.sgo_period = ");
            strSql.Append(" CODE_DESCR.cde_code and CODE_DESCR.cde_int_typ_cd = 'SGO_PERIOD' ");
			// Blank or whitespace text means no filter; a null strWhere throws on Trim. Non-blank
			// text is appended verbatim, so callers must build it from escaped or checked values
			// as GetInfroByCondition does.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
           
            SalesGoalData ds = new SalesGoalData();
            // Rows load into the table named SALES_GOALS, the name GetInfroByCondition reads back.
            database.LoadData(strSql.ToString(), ds, "SALES_GOALS");

           // The exact SQL text that ran is handed to a Service set up for Function.SalesTask.
           Service service = new Service("", Function.SalesTask);  
            service.SetReportSQL(SQLType.Text, strSql.ToString());  
            
			return ds;
		}

        public System.Data.DataTable GetInfroByCondition(string salesManNo, string Taskpriod,int salesType, string showOrder)
        {
            try
            {
                // Starting with " 1=1" lets every optional filter begin with " and", whether or
                // not an earlier one was added. The ORDER BY is also placed in this text, so it
                // lands after the WHERE that GetList adds.
                StringBuilder strWhere = new StringBuilder();

                strWhere.Append(" 1=1");

                // EscapeSql doubles single quotes so the employee number stays inside its quoted
                // literal.
                if (!string.IsNullOrEmpty(salesManNo)) strWhere.AppendFormat(" and SGO_EMP_ID = '{0}' ", EscapeSql(salesManNo));

                if (!string.IsNullOrEmpty(Taskpriod.ToString()))
                {
                    // "-1" means all periods; anything else must parse as an integer, or int.Parse
                    // throws and the catch below handles it.
                    if (Taskpriod != "-1")
                        strWhere.AppendFormat(" and SGO_PERIOD = {0}", int.Parse(Taskpriod));
                }

                // An int's ToString is never empty, so only the -1 check decides whether the goal
                // type filter is added.
                if (!string.IsNullOrEmpty(salesType.ToString()))
                {
                    if (salesType != -1)
                        strWhere.AppendFormat(" and SGO_GOAL_TYP_CD = {0}", salesType);
                }
                // The order text is used only if IsSafeOrderClause accepts it; otherwise it is
                // dropped silently and rows come back unsorted.
                if (!string.IsNullOrEmpty(showOrder) && IsSafeOrderClause(showOrder)) strWhere.AppendFormat(" order by {0} ", showOrder);

                return this.GetList(strWhere.ToString()).Tables["SALES_GOALS"];
            }

            catch (Exception e)
            {
                // Rethrows when the exception manager asks for it; otherwise the method falls
                // through and returns null.
                if (ExceptionManager.HandleException(e, "CRMS")) throw;
            }
            return null;
        }

         /// <summary>
         /// Start of the window filled by GetDate and read by GoalRelativeInfo.
         /// </summary>
         private DateTime beginDate;

	    /// <summary>
	    /// End of that window; GoalRelativeInfo stretches it to the last second of its day.
	    /// </summary>
	    private DateTime endDate;


        /// <summary>
        /// Maps a period type to a date window: 1 is today, 2 follows a three-day cycle counted
        /// from effDate, 3 is the current week, 4 the current month, 5 the current quarter. Any
        /// other value gives a window of effDate alone.
        /// </summary>
        public void GetDate(int periodType,DateTime effDate)
        {
            switch (periodType)
            {
                case 1:
                    this.beginDate = DateTime.Now;
                    this.endDate = DateTime.Now;
                    break;
                case 2:
                    GetDateDiff(effDate);
                    break;
                case 3:
                    this.beginDate = DateTimeEx.GetFristDateOfWeek(DateTime.Now);
                    this.endDate = DateTimeEx.GetLastDateOfWeek(DateTime.Now);
                    break;
                case 4:
                    this.beginDate = DateTimeEx.GetFirstofMonthDate(DateTime.Now);
                    this.endDate = DateTimeEx.GetEndofMonthDate(DateTime.Now);
                    break;
                case 5:
                    GetQuartter();
                    break;
                default:
                    this.beginDate = effDate;
                    this.endDate = effDate;
                    break;
            }

        }
        /// <summary>
        /// 差
        /// </summary>
        /// <param name="dateEff"></param>
        private void GetDateDiff(DateTime dateEff)
        {
            // Days between effDate and now, reduced modulo 3 to find the position in the three-day
            // cycle.
            long diff = DateTimeEx.DateDiff(DateInterval.Day, dateEff, DateTime.Now);

            long n = diff % Convert.ToInt64(3);

            // Example: a difference of 4 gives n = 1 and a window of today only; 5 gives n = 2,
            // from yesterday; 3 gives n = 0, from two days back. A negative difference leaves a
            // negative remainder in C#, so no case matches and both fields keep their previous
            // values.
            switch (n)
            { 
                case 0:
                    this.beginDate = DateTime.Now.AddDays(-2);
                    this.endDate = DateTime.Now;
                    break;
                case 1:
                    this.beginDate = DateTime.Now;
                    this.endDate = DateTime.Now;
                    break;
                case 2:
                    this.beginDate = DateTime.Now.AddDays(-1);
                    this.endDate = DateTime.Now;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 季
        /// </summary>
        private void GetQuartter()
        {
            // Quarters 1 to 4 map to their first and last months; any other value leaves the
            // fields as they were.
            switch (DateTimeEx.Quarter(DateTime.Now))
            {
                case 1 :
                    SetQuarterDate(1, 3);

                    break;
                    
                case 2:
                    SetQuarterDate(4, 6);
                    break;
                case 3:
                    SetQuarterDate(7, 9);
                    break;
                case 4:
                    SetQuarterDate(10, 12);
                    break;
                default:
                    break;
            }
        }



        private void SetQuarterDate(int begin,int end)
        {
            StringBuilder str = new StringBuilder();
            // The first day of the start month in the current year, parsed from text built as
            // year-month-01.
            this.beginDate = Convert.ToDateTime(str.Append(DateTime.Now.Year).Append("-").Append(begin).Append("-").Append("01").ToString());
            // Clears the builder so the end date text starts fresh.
            str.Length = 0;
            int year = DateTime.Now.Year;
            // The end is the first day of the month after the quarter, minus one second. For end 6
            // that is July 1 minus a second, the last second of June 30. For end 12 it rolls to
            // January 1 of the next year, giving the last second of December 31.
            if (end == 12)
            {
                year += 1;
                end = 1;
            }
            else
            {
                end += 1;
            }
            this.endDate = Convert.ToDateTime(str.Append(year).Append("-").Append(end).Append("-").Append("01").ToString()).AddSeconds(-1);

        }
        
        /// <summary>
        /// Returns the achievement for one employee in the window set by periodType. Goal type "0"
        /// counts referrals, "1" counts leads, and "2" gives the order count and order total joined
        /// as "count:sum". An empty or unknown goal type, or no result row, returns an empty
        /// string.
        /// </summary>
        public string GoalRelativeInfo(string goalType, string salesManNo, string effDay, int periodType)
        {
            string YesORNo = "";
            string sqlString = "";
      
                if (string.IsNullOrEmpty(goalType))
                    return "";
                // effDay must parse as a date, or Convert.ToDateTime throws; nothing here catches
                // it.
                GetDate(periodType, Convert.ToDateTime(effDay));
                // Moves endDate to 23:59:59 of its own day, so a window of today covers the whole
                // day.
                this.endDate = Convert.ToDateTime(endDate.AddDays(1).Date).AddSeconds(-1);

                switch (goalType)
                {
                    case "0":
                        // Dates compare as yyyy-MM-dd text: the record's date must fall between
                        // the window's start and end days and also on or after effDay. Records
                        // from before the goal's effective day are never counted.
                        sqlString = "select isnull(count(*),0) from SALES_REFERRL where SRF_STATUS =1  and convert(char(10),SRF_LST_MAINT_DT,21)>=convert(char(10),'" + Convert.ToDateTime(this.beginDate).ToString("yyyy-MM-dd") + "',21) and convert(char(10),SRF_LST_MAINT_DT,21)<=convert(char(10),'"
                           + Convert.ToDateTime(this.endDate).ToString("yyyy-MM-dd") + "',21) and convert(char(10),SRF_LST_MAINT_DT,21)>=convert(char(10),'" + Convert.ToDateTime(effDay).ToString("yyyy-MM-dd") + "',21)and SRF_EMP_ID ='" + EscapeSql(salesManNo) + "'";

                        break;
                   
                    case "1":
                        sqlString = @"select isnull(count(*),0) from SALES_LEAD where SL_STATUS =1 
                                     and convert(char(10),SL_RESULT_DT,21)>=convert(char(10),'" + Convert.ToDateTime(this.beginDate).ToString("yyyy-MM-dd") + @"',21) and convert(char(10),SL_RESULT_DT,21)<=convert(char(10),'"
                       + Convert.ToDateTime(this.endDate).ToString("yyyy-MM-dd") + "',21) and convert(char(10),SL_RESULT_DT,21)>=convert(char(10),'" + Convert.ToDateTime(effDay).ToString("yyyy-MM-dd") + "',21) and SL_EMP_NO ='" + EscapeSql(salesManNo) + "'";

                        break;
                  
                    case  "2":
                        // Orders are tied to the employee through the customer's CUS_EMP_ID;
                        // ISNULL turns missing totals into 0 so the sum never comes back null.
                        sqlString = "select isnull(count(*),0),isnull(sum(isnull(o.ODMT_TOTAL,0)),0) from ORDERMAST o inner join  cust c on o.ODMT_CUST_KEY = c.cust_key" +
                                    @" where o.ODMT_STATUS = 1 
                                     and convert(char(10),o.ODMT_EFFICIENT_DT,21)>=convert(char(10),'" + Convert.ToDateTime(this.beginDate).ToString("yyyy-MM-dd") + @"',21) and convert(char(10),o.ODMT_EFFICIENT_DT,21)<=convert(char(10),'"
                       + Convert.ToDateTime(this.endDate).ToString("yyyy-MM-dd") + @"',21) and convert(char(10),o.ODMT_EFFICIENT_DT,21)>=convert(char(10),'" + Convert.ToDateTime(effDay).ToString("yyyy-MM-dd") + @"',21) 
                                                and c.CUS_EMP_ID ='" + EscapeSql(salesManNo) + "'";
                        break;
                    default:
                        break;
                }
           
            if (!string.IsNullOrEmpty(sqlString))
            {
                   DataTable dt = new DataTable();
                  database.LoadData(sqlString, ref dt);
                  if (dt.Rows.Count > 0)
                  {
                      // Two columns occur only for the order query, and both values are joined
                      // with a colon.
                      if (dt.Columns.Count == 2)
                      {
                          YesORNo = dt.Rows[0][0].ToString() + ":" + dt.Rows[0][1].ToString();
                      }
                      else
                          YesORNo = dt.Rows[0][0].ToString();

                  }
            }

            return YesORNo;
        }

        private static string EscapeSql(string value)
        {
            // Doubles each single quote, so O'Neil becomes O''Neil; null is returned unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Accepts a comma-separated list where each item is one column name, made only of letters,
        /// digits, '_' or '.', optionally followed by asc or desc in any case. "SGO_PERIOD desc,
        /// SGO_KEY" passes, while "SGO_KEY;" or an empty item as in "a,,b" fails.
        /// </summary>
        private static bool IsSafeOrderClause(string clause)
        {
            foreach (string item in clause.Split(','))
            {
                string[] tokens = item.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Zero tokens means an empty item; three or more means extra words after the
                // direction.
                if (tokens.Length < 1 || tokens.Length > 2)
                    return false;
                foreach (char c in tokens[0])
                {
                    if (!char.IsLetterOrDigit(c) && c != '_' && c != '.')
                        return false;
                }
                if (tokens.Length == 2
                    && !string.Equals(tokens[1], "asc", StringComparison.OrdinalIgnoreCase)
                    && !string.Equals(tokens[1], "desc", StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            return true;
        }
		#endregion
		#endregion
	}
}
