/*
 * Exposes sales-goal operations over one SalesGoalDA instance, adding a fixed sort order, a
 * key-based filter string and exception routing through ExceptionManager. It also resolves display
 * text for an employee number and for goal type and period codes, using the employee and
 * code-description components.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.DAL.SalesBehavior;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
	/// <summary>
	/// SalesGoal 的摘要说明。
	/// </summary>
	public class SalesGoal
	{
		private Lorrolio.CRMS.DAL.SalesBehavior.SalesGoalDA dal = new Lorrolio.CRMS.DAL.SalesBehavior.SalesGoalDA();

		/// <summary>
		/// 新增一笔目标
		/// </summary>
		/// <param name="scReal"></param>
		/// <returns>返回目标的Id</returns>
		public int Add(Entities.SalesBehavior.SalesGoalData scReal)
		{
			return dal.Add(scReal);
		}

		/// <summary>
		/// 更新实绩资料
		/// </summary>
		/// <param name="scReal"></param>
		public void Update(Entities.SalesBehavior.SalesGoalData scReal)
		{
			dal.Update(scReal);
		}

		public DataTable GetInfroByCondition(string salesManNo, string Taskpriod, int salesType)
		{
			// Results come back sorted by SGO_KEY descending, so the highest key is first.
			string orderby= "SGO_KEY desc";
			return dal.GetInfroByCondition(salesManNo,Taskpriod,salesType,orderby);
		}
		public SalesGoalData GetInforBySalesGoalKey (int key)
		{
			if(!string.IsNullOrEmpty(key.ToString()))
			{
				// Key 42 produces the filter " SGO_KEY = 42 ". Because key is an int, only digits
				// and a minus sign can reach the text.
				string strWhere = string.Format(" SGO_KEY = {0} ",key);
				return dal.GetList(strWhere);
			}
			else
				return null;
		}
		public string GoalRelativeInfo(string goalType,string salesManNo,string effDay,int perionType)
		{
			return dal.GoalRelativeInfo(goalType,salesManNo,effDay,perionType);
		}
		/// <summary>
		/// 删除
		/// </summary>
		/// <param name="keys"></param>
		public void DeleteByKeys(int keys)
		{
			
			if(!string.IsNullOrEmpty(keys.ToString()))
			{
				try
				{
					dal.Delete(keys);
				}
				catch(Exception ex)
				{
					// HandleException decides what happens. True rethrows the original exception
					// with its stack trace, and false swallows it so the delete just ends.
					if (ExceptionManager.HandleException(ex, "CRMS")) throw;
				}
			}
		}
		public string GetEmpNameByEmpNo(string empId)
		{
			Lorrolio.CRMS.DAL.SystemSetting.Employee empDA;
			Lorrolio.CRMS.Entities.SystemSetting.EmployeeData empData;
			string empName;
			try
			{
				empDA = new Lorrolio.CRMS.DAL.SystemSetting.Employee();
				empData = new Lorrolio.CRMS.Entities.SystemSetting.EmployeeData();
				empDA.GetEmployeeById(empData, empId);
				// Only the first EMPLOYEE row is used. No row yields 未知, and a handled exception
				// that is not rethrown yields "".
				if(empData.Tables["EMPLOYEE"].Rows.Count>0)
				{
					empName = empData.Tables["EMPLOYEE"].Rows[0]["EMP_NAME"].ToString();
				}
				else
				{
					empName = "未知";
				}
				
			}
			catch(Exception ex)
			{
				if (ExceptionManager.HandleException(ex, "CRMS")) throw;
				return "";
			}
			return empName;
		}
		public string GetDictionaryNameByNo(string dictionaryNo,string dicScript)
		{
			BLL.SystemSetting.CodeDescription codeBO = new BLL.SystemSetting.CodeDescription();
			string dicDescr = "";
			// "type" passes SCS_SALE_PLAN_CD as the first argument and "period" passes SGO_PERIOD.
			// Any other dicScript returns "" without a lookup.
			if(dicScript == "type")
				dicDescr = codeBO.GetCodeDescrName("SCS_SALE_PLAN_CD",dictionaryNo);
			if(dicScript == "period")
				dicDescr = codeBO.GetCodeDescrName("SGO_PERIOD",dictionaryNo);
			return dicDescr;
		}
	}
}
