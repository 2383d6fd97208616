/*
 * Business-layer access to personal plans and tasks. Most methods forward directly to the single
 * MyTaskDA created in the constructor, often passing a dataset for it to fill. A few add logic of
 * their own: GetEmpByTaskId joins a task's employee rows with employee records into an "ids:names"
 * string, and SearchPlanOrTask builds a WHERE clause from optional filters. GetNameByCode maps a
 * flag to a code category, and TaskComeFrom decides whether a task came from the given user or
 * from its creator. The data-access object is the only shared state.
 */
using System;
using System.Data;
using System.Text;
using Lorrolio.CRMS.DAL.Studio;
using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.BLL.Studio
{
	/// <summary>
	/// MyTask 的摘要说明。
	/// </summary>
	public class myTask
	{
		/// <summary>
		/// Created once per instance; every database call in this class goes through it.
		/// </summary>
		private MyTaskDA dal;

		public myTask()
		{
			dal=new MyTaskDA();
		}
		/// <summary>
		/// 获取个人计划 任务表的最大序号
		/// </summary>
		public int GetMaxId()
		{
			return dal.GetMaxId();
		}

		/// <summary>
		/// 添加
		/// </summary>
		public int Add(MyTaskData planOrTask,MyTaskEmpRelData taskEmpReal)
		{
			return dal.Add(planOrTask,taskEmpReal);
		}

		/// <summary>
		/// 更新
		/// </summary>
		public void Update(MyTaskData taskReal,MyTaskEmpRelData taskEmpReal)
		{
			dal.Update(taskReal,taskEmpReal);
		}

		/// <summary>
		/// 判断当前数据是否存在的依据
		/// </summary>
		public bool Exists(string pUserId, DateTime startDate, DateTime endDate, string theme, string content)
		{
			return dal.Exists(pUserId,startDate,endDate,theme,content);
		}

		/// <summary>
		/// 雇员列表是否改变
		/// </summary>
		public bool  ExistEmpList(string newEmpList,int taskId)
		{
			return dal.ExistEmpList(newEmpList,taskId);
		}
		/// <summary>
		/// 删除计划或任务
		/// </summary>
		/// <param name="PlanId">任务ID</param>
		public bool DelPlanOrTask(int PlanId)
		{
			return dal.Delete(PlanId);
		}

		/// <summary>
		/// 获取员工ID和Name
		/// </summary>
		public string GetEmpByTaskId(int taskId)
		{
			string empNo=string.Empty;
			StringBuilder estrEmpId=new StringBuilder();
			StringBuilder estrEmpName=new StringBuilder();
			Lorrolio.CRMS.DAL.SystemSetting.Employee employeeDA = new Lorrolio.CRMS.DAL.SystemSetting.Employee();
			MyTaskEmpRelData recEmp=new MyTaskEmpRelData();
			// Fills recEmp with the task's MY_TASK_EMP_REL rows, and each row's MTER_EMP_NO is
			// then looked up one at a time.
			dal.GetEmpByTaskId(taskId,recEmp);
			DataTable taskEmps=recEmp.Tables["MY_TASK_EMP_REL"];
			if (taskEmps.Rows.Count>0)
			{
				for(int i=0;i<taskEmps.Rows.Count;i++)
				{                    
				    EmployeeData empData = new EmployeeData();
                    try
                    {
                        empNo = taskEmps.Rows[i]["MTER_EMP_NO"].ToString();
                        employeeDA.GetEmployeeById(empData,empNo);
                        // A name is appended only when the employee record is found, but the id is
                        // appended either way, so the id and name lists can differ in length.
                        if (empData.Tables["EMPLOYEE"].Rows.Count > 0)
                        {
                            estrEmpName.Append(empData.EmpName);
                            estrEmpName.Append(",");
                        }

					 if (i==0)
					 {  
						estrEmpId.Append(taskEmps.Rows[i]["MTER_EMP_NO"]);
					 }
					 else
					 {
						estrEmpId.Append(taskEmps.Rows[i]["MTER_EMP_NO"]);
					 }
					 // Every entry, including the last, gets a trailing comma, so employees E1 and
					 // E2 named A and B give "E1,E2,:A,B,".
					 estrEmpId.Append(","); 
					}
					catch (Exception ex)
					{
						// A failure on one row goes to ExceptionManager; the loop moves on to the
						// next row unless that call returns true, in which case the exception is
						// rethrown.
						if (ExceptionManager.HandleException(ex, "CRMS"))
						{
							throw ex;
						}
					}
				}
			}
			// Returns an empty string unless at least one id and at least one name were collected.
			if (estrEmpId.ToString()!=""&&estrEmpName.ToString()!="")
				return (estrEmpId.ToString()+":"+estrEmpName.ToString());
			else
				return "";
		}

		/// <summary>
		/// 通过条件（匹配）查询计划或任务
		/// </summary>
		/// <param name="pUserId">员工编号</param>
		/// <param name="title">主题</param>
		/// <param name="content">内容</param>
		/// <param name="startDate1">开始时间1</param>
		/// <param name="startDate2">开始时间2</param>
		/// <returns>任务表</returns>
		public MyTaskData SearchPlanOrTask(string pUserId, string title, string content, string startDate1, string startDate2)
		{
			MyTaskData planOrTask = new MyTaskData();
			StringBuilder strWhere = new StringBuilder();
			// Each empty filter adds a single space, and single quotes in values are doubled
			// before they are embedded in SQL literals.
			strWhere.Append(string.IsNullOrEmpty(pUserId) ? " " : "MT_CREATE_BY = '" + pUserId.Replace("'", "''") + "'");
			strWhere.Append(string.IsNullOrEmpty(title) ? " " : " AND MT_TITLE like '%" + title.Replace("'", "''") + "%'");
			strWhere.Append(string.IsNullOrEmpty(content) ? " " : " AND MT_CONTENT like '%" + content.Replace("'", "''") + "%'");
			// The start date bound is inclusive and the end bound in the next line is exclusive,
			// and both are compared as quoted literals.
			strWhere.Append(string.IsNullOrEmpty(startDate1) ? " " : " AND MT_BEGIN_DT >= '"+startDate1.Replace("'", "''")+"'");
			strWhere.Append(string.IsNullOrEmpty(startDate2) ? " " : " AND MT_BEGIN_DT < '" + startDate2.Replace("'", "''") + "'");
			// Trim removes the spacer padding at the ends, so with pUserId "u1" and title "x"
			// only, the clause is "MT_CREATE_BY = 'u1' AND MT_TITLE like '%x%'".
			dal.SearchPlanOrTask(strWhere.ToString().Trim(), planOrTask);
			return planOrTask;
		}

		/// <summary>
		/// 查询个人任务或计划
		/// </summary>
		/// <param name="pUserId">员工编号</param>
		/// <param name="planOrTask">任务表集</param>
		/// <returns>0为正常</returns>
		public int SearchPlanOrTask(string pUserId, int getNum, MyTaskData planOrTask)
		{
			return dal.SearchPlanOrTask(pUserId, getNum, planOrTask);
		}

		/// <summary>
		/// 按条件(任务类型，优先级)查询员工任务信息
		/// </summary>
		/// <param name="userId">员工编号</param>
		/// <param name="title">主题</param>
		/// <param name="content">内容</param>
		/// <param name="creator">创建者</param>
		/// <param name="state">任务类型</param>
		/// <param name="beginDt1">起始时间1</param>
		/// <param name="beginDt2">起始时间2</param>
		/// <returns>0为正常</returns>
		public int GetListByUserId(string userId, string title, string content, string creator, int state, string beginDt1, string beginDt2, MyTaskData taskDS)
		{
			return dal.GetListByUserId(userId, title, content, creator, state, beginDt1, beginDt2, taskDS);
		}

		/// <summary>
		/// 按MY_TASK表的MT_ID查询个人计划或任务
		/// </summary>
		/// <param name="planId">ID</param>
		/// <returns>个人任务和计划集合</returns>
		public MyTaskData SearchPlanOrTaskById(int planId)
		{
			MyTaskData planOrTask = new MyTaskData();
			dal.SearchPlanOrTaskById(planId, planOrTask);
			return planOrTask;
		}

		/// <summary>
		/// 获取状态和优先级的中文名称
		/// </summary>
		public string GetNameByCode(string codeID,string flagStr)
		{
			string codeName="";
			Lorrolio.CRMS.BLL.SystemSetting.CodeDescription cd=new  Lorrolio.CRMS.BLL.SystemSetting.CodeDescription();
			// "state" reads the STD_FINISH_STAT_CD category and "prior" reads STD_PRIORITY; any
			// other flag returns an empty string.
			switch (flagStr)
			{
				case "state":
					codeName=cd.GetCodeDescrName("STD_FINISH_STAT_CD",codeID);
					break;
				case "prior":
					codeName=cd.GetCodeDescrName("STD_PRIORITY",codeID);
					break;
			}
			return codeName;
		}
       
		/// <summary>
		/// 获取个人计划工作的来源
		/// </summary>
		public string TaskComeFrom(int taskId, string userId)
		{
			// Keeps this default text when no MY_TASK row has the given id.
			string strFrom = "未知";
			MyTaskData data = SearchPlanOrTaskById(taskId);
			DataTable taskTable = data.Tables["MY_TASK"];
			if (taskTable.Rows.Count > 0)
			{
				// The task counts as the user's own if they either created it or last maintained
				// it; otherwise the creator id goes to the string overload to build the source
				// text.
				if (taskTable.Rows[0]["MT_CREATE_BY"].ToString() != userId && taskTable.Rows[0]["MT_LST_MAINT_BY"].ToString() != userId)
				{
					strFrom = "来源于" + TaskComeFrom(taskTable.Rows[0]["MT_CREATE_BY"].ToString());
				}
				else
				{
					strFrom = "来源于自己";
				}
			}
			return strFrom;
		}
		/// <summary>
		/// 获取个人计划工作的来源
		/// </summary>
		public string TaskComeFrom(string comeUserId)
		{
			// Returns what the data layer gives for that creator id, which the int overload places
			// after its prefix.
			return dal.TaskComeFrom(comeUserId);
		}
	}
}
