/*
 * Business layer for two office features. MyCalendar handles one employee's dated calendar
 * entries, and MyAffiche handles notices and the employees who receive them. Each class builds SQL
 * filter text from the caller's values and hands it, or the values themselves, to its data-access
 * objects. Quoted string values first pass through a local EscapeSql. The notice list queries run
 * only after Authorization.Validate approves the requesting user for the notice query function,
 * and they return null when it refuses. Receiver lookups all read the same MY_AFFICHE_READER_REL
 * table and flatten its employee numbers or names into comma-separated strings.
 */
namespace Lorrolio.CRMS.BLL.Studio
{
    using System;
    using System.Text;
    using System.Data;
    using System.Data.SqlClient;
    using Lorrolio.CRMS.DAL.Studio;
    using Lorrolio.CRMS.Entities.Studio;
    using Lorrolio.CRMS.Common;
    using Lorrolio.CRMS.DAL.SystemSetting;
    using Lorrolio.CRMS.BLL.SystemSetting;
    using Lorrolio.CRMS.Entities.SystemSetting;
    using Lorrolio.CRMS.DAL.SMSService;
    using Employee = Lorrolio.CRMS.DAL.SystemSetting.Employee;

    /// <summary>
    /// 时间管理类
    /// </summary>
    public class MyCalendar
    {
        /// <summary>
        /// Created once per MyCalendar instance in the constructor, and every member uses it.
        /// </summary>
        private CalendarDA dal;

        public MyCalendar()
        {
            dal = new CalendarDA();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, so O'Neil
        /// becomes O''Neil. Null is returned unchanged, and concatenating null into a string adds
        /// nothing.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 时间管理是否存在
        /// </summary>
        public bool Exists(DateTime calendarDate, string userId, string calendarTitle)
        {
            return dal.Exists(calendarDate, userId, calendarTitle);
        }

        /// <summary>
        /// 增加一条时间管理
        /// </summary>
        public void AddCalendar(MyCalendarData calendarReal)
        {
            dal.Add(calendarReal);
        }

        /// <summary>
        /// 更新一条时间管理
        /// </summary>
        public void UpdateCalendar(MyCalendarData calendarReal)
        {
            dal.Update(calendarReal);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void DeleteCalendar(int calendarId)
        {
            if (calendarId.ToString() != "")
            {
                dal.Delete(calendarId);
            }
        }

        /// <summary>
        /// 查询某年的某月的时间管理
        /// </summary>
        public DataSet GetListOfMonth(int year, int month, string userId)
        {
            DataSet ds = new DataSet();
            string where = "";
            // The int-to-string checks never see an empty string, so the filter is always built.
            // Year and month go in unquoted because they are ints; only userId is quoted and
            // escaped.
            if (year.ToString() != "" && month.ToString() != "")
            {
                where = " year(MC_DT) = " + year + " and month(MC_DT) = " + month + " and MC_EMP_NO = '" + EscapeSql(userId) + "'";
                ds = dal.GetList(where);
            }
            return ds;
        }

        /// <summary>
        /// 查询某年的某月某日的时间管理
        /// </summary>
        public DataSet GetListByDate(int year, int month, int day, string userId)
        {
            // Starts with an empty DataSet, so a skipped query still returns a non-null result
            // with no tables.
            DataSet ds = new DataSet();
            string where = "";
            if (year.ToString() != "" && month.ToString() != "" && day.ToString() != "")
            {
                where = " year(MC_DT) = " + year + " and month(MC_DT) = " + month + " and day(MC_DT) = " + day + " and MC_EMP_NO = '" + EscapeSql(userId) + "'";
                ds = dal.GetList(where);
            }
            return ds;
        }

        /// <summary>
        /// 查询某个时间段的时间管理
        /// </summary>
        public DataTable FilterData(string startDate, string endDate, string employeeID)
        {
            return dal.FilterData(startDate, endDate, employeeID);
        }

        /// <summary>
        /// 构建一个时间表的实体类
        /// </summary>
        public MyCalendarData GetRealByCalendarId(int id)
        {
            // The data layer fills this object in place rather than returning one.
            MyCalendarData calendarReal = new MyCalendarData();
            dal.GetRealByCalendarId(id, calendarReal);
            return calendarReal;
        }
    }

    /// <summary>
    /// 公告管理类
    /// </summary>
    public class MyAffiche
    {
        /// <summary>
        /// Notice rows are read and written through afficheDal, and the notice-to-employee receiver
        /// rows through readerRelDal.
        /// </summary>
        private MyAfficheDA afficheDal;
        private MyAfficheReaderRelDA readerRelDal;

        public MyAffiche()
        {
            afficheDal = new MyAfficheDA();
            readerRelDal = new MyAfficheReaderRelDA();
        }

        /// <summary>
        /// Same quote doubling as MyCalendar's copy; each class keeps its own.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取自增长id
        /// </summary>
        public int GetMaxId()
        {
            return afficheDal.GetMaxId();
        }

        /// <summary>
        /// 是否存在该公告
        /// </summary>
        public bool ExistAffiche(string title, string effdt)
        {
            return afficheDal.Exists(title, effdt);
        }

        /// <summary>
        /// 员工是否已存在接收列表中
        /// </summary>
        public bool receiverListExist(string newReceiveList, int afficheId)
        {
            return afficheDal.receiverListExist(newReceiveList, afficheId);
        }

        /// <summary>
        /// 增加一条公告管理
        /// </summary>
        public void AddAffiche(MyAfficheData afficheReal)
        {
            afficheDal.Add(afficheReal);
        }

        /// <summary>
        ///更新一条公告管理
        /// </summary>
        public void UpdateAffiche(MyAfficheData afficheReal, MyAfficheReaderRelData readerReal)
        {
            afficheDal.Update(afficheReal, readerReal);
        }

        /// <summary>
        /// 该方法只发布公告，且公告状态为1
        /// </summary>
        public void IssueAffiche(int afficheId)
        {
            afficheDal.IssueAffiche(afficheId);
        }

        /// <summary>
        /// 删除一条公告
        /// </summary>
        public void DeleteAffiche(int afficheId, string empId)
        {
            if (afficheId.ToString() != "")
            {
                afficheDal.DelteAfficheAndReciver(afficheId, empId);
            }
        }

        /// <summary>
        ///删除某天的公告
        /// </summary>
        public void DelAfficheByEffDate(string dateStr, string empId)
        {
            // The data layer returns the matching notice ids as one comma-separated string,
            // trimmed here so that an all-space result counts as empty.
            string afficheIds = afficheDal.GetAfficheIdByEffDate(dateStr, empId).Trim();
            try
            {
                if (afficheIds != "")
                {
                    // With no comma (IndexOf returns -1) the whole string is parsed as one id. For
                    // example, "12, 15" goes to the loop, which trims " 15" before parsing and
                    // deletes notices 12 and 15 one after another.
                    if (afficheIds.IndexOf(',') <= 0)
                    {
                        afficheDal.DelteAfficheAndReciver(int.Parse(afficheIds), empId);
                    }
                    else
                    {
                        for (int i = 0; i < afficheIds.Split(',').Length; i++)
                        {
                            afficheDal.DelteAfficheAndReciver(int.Parse(afficheIds.Split(',')[i].Trim()), empId);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A parse or delete failure stops the remaining deletes. It is rethrown only when
                // the exception manager returns true; otherwise it is swallowed and the method
                // returns normally.
                if (ExceptionManager.HandleException(e, "ECRM"))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 根据某用户获取相关的公告信息列表
        /// </summary>
        public DataSet GetAfficheListByUserId(string userId, string authorUserId)
        {
            if (Authorization.Validate(authorUserId, Function.OfficeAffiche_Query, Operate.Search))
            {
                StringBuilder sb = new StringBuilder();
                // Four OR'd branches: notices the user created, notices the user last edited,
                // published (status 1) notices of type 0 for everyone, and published type 1
                // notices whose reader row b names this user. The alias b is assumed to be a
                // reader-relation join inside GetAuthorList.
                sb.Append(" (MA_CREATE_BY = '" + EscapeSql(userId) + "') ");
                sb.Append(" or (MA_LST_MAINT_BY = '" + EscapeSql(userId) + "') ");
                sb.Append(" or (a.MA_STATUS_CD = 1 and MA_TYPE_CD = 0) ");
                sb.Append(" or (a.MA_STATUS_CD = 1 and a.MA_TYPE_CD=1 and '" + EscapeSql(userId) + "' =b.MARR_EMP_NO )");

                return afficheDal.GetAuthorList(sb.ToString(), 0);
            }
            else return null;
        }

        /// <summary>
        /// 根据某用户获取最近几天的公告信息列表
        /// </summary>
        public DataSet GetAfficheListByUserId(string userId, int showNum, string authorUserId)
        {
            if (Authorization.Validate(authorUserId, Function.OfficeAffiche_Query, Operate.Search))
            {
                StringBuilder sb = new StringBuilder();
                // The outer parentheses group the four OR branches so that the date condition
                // appended below applies to all of them. Without them AND binds tighter than OR,
                // and only the last branch would be limited by date.
                sb.Append("(");
                // Unlike the other overload, the creator and editor branches also require status
                // 1, so unpublished drafts are excluded here.
                sb.Append(" (MA_CREATE_BY = '" + EscapeSql(userId) + "' and a.MA_STATUS_CD = 1) ");
                sb.Append(" or (MA_LST_MAINT_BY = '" + EscapeSql(userId) + "' and a.MA_STATUS_CD = 1) ");
                sb.Append(" or (a.MA_STATUS_CD = 1 and MA_TYPE_CD = 0) ");
                sb.Append(" or (a.MA_STATUS_CD = 1 and a.MA_TYPE_CD=1 and '" + EscapeSql(userId) + "' =b.MARR_EMP_NO )");
                sb.Append(")");
                // The current time is written in the invariant yyyy-MM-dd HH:mm:ss form, which
                // SQL Server parses in every language.
                // datediff(...) <= 0 keeps notices whose effective day is today or later, e.g.
                // effective on the 12th, today the 10th gives 12 - 10 = 2 days ahead... the
                // expression returns -2, so it passes.
                sb.Append("and datediff(day,convert(char(10),MA_EFF_DT,21),convert(char(10),'" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "',21))<=0 ");
                // showNum is passed through to the data layer where the other overload passes 0.
                return afficheDal.GetAuthorList(sb.ToString(), showNum);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 根据条件条件获取公告列表
        /// </summary>
        public DataSet GetAfficheListBy(string userId, string tilte, string content, string issueTime1, string issueTime2, string isEff, string issueMan, string afficheState, string authorUserId)
        {
            if (Authorization.Validate(authorUserId, Function.OfficeAffiche_Query, Operate.Search))
            {
                StringBuilder sb = new StringBuilder();
                // Opens a double parenthesis that closes at the end of the fourth branch, so every
                // optional AND filter after it applies to the whole visibility group.
                sb.Append(" ((MA_CREATE_BY = '" + EscapeSql(userId) + "') ");
                sb.Append(" or (MA_LST_MAINT_BY = '" + EscapeSql(userId) + "') ");
                sb.Append(" or (a.MA_STATUS_CD = 1 and MA_TYPE_CD = 0) ");
                // The type 1 branch checks membership with a subquery on the reader table for this
                // notice's key, rather than a direct match on b.MARR_EMP_NO.
                sb.Append(" or (a.MA_STATUS_CD = 1 and a.MA_TYPE_CD=1 and '" + EscapeSql(userId) + "' in(select MARR_EMP_NO from MY_AFFICHE_READER_REL where MARR_MA_KEY=a.MA_KEY and a.MA_KEY = b.MARR_MA_KEY)) )");

                // Each optional text filter is skipped when its input is blank after Trim. The
                // untrimmed value is what goes into the SQL, and a null argument throws at Trim.
                if (tilte.Trim() != "") sb.Append(" and MA_TITLE like '%" + EscapeSql(tilte) + "%'"); //标题
                if (content.Trim() != "") sb.Append(" and MA_CONTENT like '%" + EscapeSql(content) + "%'");  //内容
                if (issueTime1.Trim() != "") sb.Append(" and convert(char(10),MA_ISSUE_DT,21) >= convert(char(10),'" + EscapeSql(issueTime1) + "',21)");  //开始日期
                if (issueTime2.Trim() != "") sb.Append(" and convert(char(10),MA_ISSUE_DT,21) <= convert(char(10),'" + EscapeSql(issueTime2) + "',21)"); //结束日期
                // isEff "-1" means no validity filter, "0" keeps notices whose effective date is
                // today or later, and "1" keeps those already past. Any other value adds nothing.
                if (isEff.Trim() != "-1")//有效性
                {
                    switch (isEff)
                    {
                        case ("0"):
                            // The date is written with the server's current culture short-date
                            // format, so how SQL Server reads it depends on that culture and the
                            // database language.
                            sb.Append(" and MA_EFF_DT >= '" + DateTime.Now.ToShortDateString() + "'");
                            break;
                        case ("1"):
                            sb.Append(" and MA_EFF_DT < '" + DateTime.Now.ToShortDateString() + "'");
                            break;
                    }
                }
                if (issueMan.Trim() != "") sb.Append(" and MA_CREATE_BY = '" + EscapeSql(issueMan) + "'");//发布人
                // "-1" means any state; otherwise the state code is compared as a quoted string.
                if (afficheState.Trim() != "-1") sb.Append(" and MA_STATUS_CD = '" + EscapeSql(afficheState) + "'");  //公告状态

                return afficheDal.GetAuthorList(sb.ToString(), 0);
            }
            else return null;
        }

        /// <summary>
        /// 构建一个公告表的实体类
        /// </summary>
        public MyAfficheData GetRealByAfficheId(int id)
        {
            // Filled in place by the data layer, as with calendar entries.
            MyAfficheData afficheReal = new MyAfficheData();
            afficheDal.GetRealByAfficheId(id, afficheReal);
            return afficheReal;
        }

        /// <summary>
        /// 增加一条我和公告的关系
        /// </summary>
        public void AddAfficheReceive(MyAfficheReaderRelData afficheReaderRelReal)
        {
            readerRelDal.Add(afficheReaderRelReal);
        }

        /// <summary>
        /// 更新一条我和公告的关系
        /// </summary>
        public void UpdateAfficheReceive(MyAfficheReaderRelData afficheReaderRelReal)
        {
            readerRelDal.Update(afficheReaderRelReal);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void DelReciverListById(int afficheReciverId)
        {
            readerRelDal.Delete(afficheReciverId);
        }

        /// <summary>
        /// 删除指定公告的全部接收人
        /// </summary>
        /// <param name="afficheId"></param>
        public void DelReciverListByAfficheId(int afficheId)
        {
            // Deletes the receiver rows one at a time by their own key MARR_KEY. A failure partway
            // leaves the earlier rows already deleted.
            DataTable dt = new DataTable();
            dt = readerRelDal.GetReceiveList(afficheId).Tables["MY_AFFICHE_READER_REL"];
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DelReciverListById(int.Parse(dt.Rows[i]["MARR_KEY"].ToString()));
                }
            }
        }

        /// <summary>
        /// 判断是否可以修改和删除
        /// </summary>
        public int isUpdateAndDelete(string userId, int id, Operate action, string authorUserId)
        {
            // Result codes: 0 when not authorized, when no data comes back, or when the user did
            // not create the notice; 1 when the user created it and it is published (status "1");
            // 2 when the user created it and it has any other status.
            int result = 0;

            StringBuilder sb = new StringBuilder();
            // The filter is passed along with userId and id; how the data layer combines them is
            // decided there.
            sb.AppendFormat(" where MA_KEY = {0} ", id);
            string allowFunc = sb.ToString();

            if (Authorization.Validate(authorUserId, Function.OfficeAffiche_Query, action))
            {
                DataSet ds = afficheDal.isUpdateAndDelete(allowFunc, userId, id);
                if (ds != null)
                {
                    DataTable dt = ds.Tables["MY_AFFICHE"];
                    // Requires at least one row in MY_AFFICHE, because an empty table makes
                    // Rows[0] throw.
                    if (dt.Rows[0]["MA_CREATE_BY"].ToString() == userId)
                    {
                        if (dt.Rows[0]["MA_STATUS_CD"].ToString() == "1") result = 1;
                        else result = 2;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 通过公告id返回接收人列表字符串
        /// </summary>
        public string GetAfficheReceiveList(int afficheId)
        {
            string list = string.Empty;
            DataTable dt = new DataTable();
            dt = readerRelDal.GetReceiveList(afficheId).Tables["MY_AFFICHE_READER_REL"];
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Each employee number is prefixed with a comma, so receivers E1 and E2 give
                    // ",E1,E2". No receivers gives the empty string.
                    list += "," + dt.Rows[i]["MARR_EMP_NO"].ToString();
                }
            }
            return list;
        }

        //获取指定公告所有接收人姓名列表
        public string GetAfficheReceiveNameList(int afficheId)
        {
            string reList = "";
            string empId = string.Empty;
            Employee emp = new Employee();
            DataTable dt = new DataTable();
            // Builds receiver names in row order, skipping employees the lookup does not find.
            dt = readerRelDal.GetReceiveList(afficheId).Tables["MY_AFFICHE_READER_REL"];
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    EmployeeData empReal = new EmployeeData();
                    try
                    {
                        empId = dt.Rows[i]["MARR_EMP_NO"].ToString();
                        emp.GetEmployeeById(empReal, empId);
                        if (empReal.Tables["EMPLOYEE"].Rows.Count > 0)
                        {
                            if (reList != "") reList = reList + "," + empReal.EmpName;
                            else reList = empReal.EmpName;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (ExceptionManager.HandleException(ex, "CRMS"))
                        {
                            throw ex;
                        }
                    }
                }
                // A trailing comma is added only when at least one name was found, so two names
                // give "A,B," and none gives "".
                if (reList != "") reList = reList + ",";
            }

            return reList;
        }

        //获取指定公告所有接收人工号列表
        public string GetAfficheReceiveNameIDList(int afficheId)
        {
            string reList = "";
            Employee emp = new Employee();
            DataTable dt = new DataTable();
            dt = readerRelDal.GetReceiveList(afficheId).Tables["MY_AFFICHE_READER_REL"];
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    try
                    {
                        // Every number is followed by a comma, so E1 and E2 give "E1,E2,".
                        reList = reList + dt.Rows[i]["MARR_EMP_NO"].ToString() + ",";
                    }
                    catch (Exception ex)
                    {
                        if (ExceptionManager.HandleException(ex, "CRMS"))
                        {
                            throw ex;
                        }
                    }
                }
            }

            return reList;
        }

        public string GetAfficheReceiveByEmpNameIDList(int afficheId)
        {
            string reList = "";
            string reName = "";
            Employee emp = new Employee();
            DataTable dt = new DataTable();
            dt = readerRelDal.GetReceiveList(afficheId).Tables["MY_AFFICHE_READER_REL"];

            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    try
                    {
                        // The name is looked up before either string is extended. A failed lookup
                        // therefore leaves out both that row's name and its number, and the two
                        // lists stay aligned by position.
                        SMSFunctions smsfun = new SMSFunctions();
                        reName = reName + smsfun.GetEmployeeName(dt.Rows[i]["MARR_EMP_NO"].ToString()) + ",";
                        reList = reList + dt.Rows[i]["MARR_EMP_NO"].ToString() + ",";
                    }
                    catch (Exception ex)
                    {
                        if (ExceptionManager.HandleException(ex, "CRMS"))
                        {
                            throw ex;
                        }
                    }
                }
            }
            // Names and numbers are joined by a semicolon, for example "A,B,;E1,E2,", or just ";"
            // when there are no receivers.
            return reName + ";" + reList;
        }

        /// <summary>
        /// 根据员工号获取员工姓名
        /// </summary>
        public string GetAfficheIssueNameById(string issueId)
        {
            Employee emp = new Employee();
            try
            {
                // Any failure here, including no matching user row, returns the fallback text "未知"
                // instead of throwing.
                return emp.GetUserInfoByEmployeeId(issueId).Rows[0]["USER_NAME"].ToString();
            }
            catch { return "未知"; }
        }

        public string GetAfficheReceiveListToName(int afficheId)
        {
            return "";
        }

        public string GetIssueNameByUserId(string empId)
        {
            Employee emp;
            EmployeeData empReal;
            try
            {
                emp = new Employee();
                empReal = new EmployeeData();
                emp.GetEmployeeById(empReal, empId);
                // An employee that is not found returns "未知". An exception that the manager does
                // not rethrow falls through to the empty string at the end.
                if (empReal.Tables["EMPLOYEE"].Rows.Count > 0)
                {
                    return empReal.Tables["EMPLOYEE"].Rows[0]["EMP_NAME"].ToString();
                }
                else { return "未知"; }
            }
            catch (Exception ex)
            {
                if (ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw;
                }
            }
            return "";
        }

        public string GetAfficheStateName(string stateId)
        {
            string sName = "";
            // A blank stateId returns "" without a lookup; a null stateId throws at ToString.
            if (stateId.ToString() != "")
            {
                CodeDescription code = new CodeDescription();
                // Looks up the display text for stateId under the code type STD_ISSUE_STATE_CD.
                sName = code.GetCodeDescrName("STD_ISSUE_STATE_CD", stateId);
            }
            return sName;
        }
    }
}
