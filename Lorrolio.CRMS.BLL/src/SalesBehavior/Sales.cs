/*
 * Business layer for sales records. Most methods forward one call to a SalesDA instance; three
 * first convert their input into SqlParameter arrays. SearchResult copies an ArrayList of prepared
 * parameters. CreateNew and UpdateInfo build one parameter per Hashtable entry: the entry keyed
 * "intending" becomes Money, and every other entry becomes NVarChar(500). Each parameter is named
 * after its key with an @ prefix, and the array follows the Hashtable's enumeration order, which
 * is not defined.
 */
namespace Lorrolio.CRMS.BLL.SalesBehavior
{
	using System;
	using System.Collections;
	using System.Data;
	using Lorrolio.CRMS.DAL.SalesBehavior;
	using System.Data.SqlClient;

	public class Sales 
	{
		/// <summary>
		/// One SalesDA per Sales object, shared by every method below.
		/// </summary>
		private SalesDA da = new SalesDA();

		public Sales()
		{
		}

		/// <summary>
		/// 取得初始页面的客户信息
		/// </summary>
		/// <param name="employeeNum">用户编号</param>
		/// <param name="userName">用户姓名</param>
		/// <returns></returns>
		public DataTable GetDefaultData(string employeeNum, string userName)
		{
			return da.GetDefaultData(employeeNum,userName);
		}

		/// <summary>
		/// 根据业务编号删除该业务以及相关信息
		/// </summary>
		/// <param name="salesNo"></param>
		/// <returns></returns>
		public string DeleteSales(string salesNo)
		{
			return da.DeleteSales(salesNo);
		}

		public string DeleteSalesBySP(string salesNo)
		{
			return da.DeleteSalesBySP(salesNo);
		}

		/// <summary>
		/// 查询客户业务信息
		/// </summary>
		/// <param name="filter">过滤条件</param>
		/// <param name="parms">查询的参数</param>
		/// <returns></returns>
		public DataTable SearchResult(string filter,ArrayList parms)
		{
			// The array length equals the list count; an item that is not a SqlParameter becomes
			// null through the as cast and leaves a null slot.
			SqlParameter[] sqlParms = new SqlParameter[parms.Count];
			for(int i=0;i<=sqlParms.Length -1;i++)
				sqlParms[i] = parms[i] as SqlParameter;
			return da.SearchResult(filter,sqlParms);
		}

		/// <summary>
		/// 取得没有转归为客户的客户名称
		/// </summary>
		/// <param name="empID">雇员代码</param>
		/// <param name="isSaleManger">如果为True，则销售经理可以查询下属职员的客户，否则：只能查询自己客户</param>
		/// <param name="orderNo">订单编号</param>
		/// <returns></returns>
		public DataTable GetHaveRefrlCustomer(string empID,bool isSaleManger,string orderNo)
		{
			return da.GetHaveRefrlCustomer(empID,isSaleManger,orderNo);
		}

		/// <summary>
		/// 根据 userName 和 employeeNum 决定显示哪些客户
		/// </summary>
		/// <param name="employeeNum"></param>
		/// <param name="userName"></param>
		/// <returns></returns>
		public DataTable GetCustDataForDDL(string employeeNum, string userName)
		{
			return da.GetCustDataForDDL(employeeNum,userName);
		}

		/// <summary>
		/// 初始化业务性质
		/// </summary>
		/// <returns></returns>
		public DataTable InitPhaseDDL()
		{
			return da.InitPhaseDDL();
		}

		/// <summary>
		/// 初始化业务重要级别
		/// </summary>
		/// <returns></returns>
		public DataTable InitImportanceDDL()
		{
			return da.InitImportanceDDL();
		}

		/// <summary>
		/// 取得选择客户相关信息
		/// </summary>
		/// <param name="custKey">客户编号</param>
		/// <param name="employeeNum">雇员编号</param>
		/// <returns></returns>
		public DataTable GetCustInfoFormDDL(string custKey, string employeeNum)
		{
			return da.GetCustInfoFormDDL(custKey, employeeNum);
		}

		/// <summary>
		/// 新作业务
		/// </summary>
		/// <param name="parms">业务参数</param>
		/// <param name="userName">操作员</param>
		/// <returns>订单编号</returns>
		public int CreateNew(Hashtable parms,string userName)
		{
			SqlParameter[] sqlParms = new SqlParameter[parms.Count];
			int index =0;
			SqlParameter sqlParm;
			// Example: {"custKey":"C01", "intending":"1500.50"} yields @custKey as NVarChar(500)
			// "C01" and @intending as Money 1500.50.
			foreach(DictionaryEntry de in parms)
			{
				sqlParm = new SqlParameter();
				if(de.Key as string != "intending")
				{
					sqlParm.ParameterName = "@" + de.Key;
					sqlParm.SqlDbType = System.Data.SqlDbType.NVarChar;
					sqlParm.Size = 500;
					// A value that is not a string becomes a null parameter value through the as
					// cast.
					sqlParm.Value = de.Value as string;
				}
				else
				{
					sqlParm.ParameterName = "@" + de.Key;
					sqlParm.SqlDbType = System.Data.SqlDbType.Money;
					// An empty intending value is sent as 0. A null value makes ToString throw,
					// and text that is not a number makes Convert.ToDecimal throw FormatException.
					if(de.Value.ToString()!="")
					{
						sqlParm.Value =  Convert.ToDecimal(de.Value);
					}
					else
					{
						sqlParm.Value = 0;
					}
				}
				sqlParms[index] = sqlParm;
				index++;
			}
			// custKey must be present in parms, since a missing key gives null and ToString
			// throws. Its value goes to the DA both as its own argument and as the @custKey
			// parameter.
			return da.CreateNew(sqlParms,parms["custKey"].ToString(),userName);
		}

		/// <summary>
		/// 更改业务信息
		/// </summary>
		/// <param name="parms">业务参数</param>
		/// <param name="userName">操作员</param>
		/// <returns></returns>
		public int UpdateInfo(Hashtable parms, string userName)
		{
			SqlParameter[] sqlParms = new SqlParameter[parms.Count];
			int index =0;
			SqlParameter sqlParm;
			// Builds the parameters exactly as CreateNew does, so a change to the typing rules
			// belongs in both loops.
			foreach(DictionaryEntry de in parms)
			{
				sqlParm = new SqlParameter();
				if(de.Key as string != "intending")
				{
					sqlParm.ParameterName = "@" + de.Key;
					sqlParm.SqlDbType = System.Data.SqlDbType.NVarChar;
					sqlParm.Size = 500;
					sqlParm.Value = de.Value as string;
				}
				else
				{
					sqlParm.ParameterName = "@" + de.Key;
					sqlParm.SqlDbType = System.Data.SqlDbType.Money;
					if(de.Value.ToString()!="")
					{
						sqlParm.Value =  Convert.ToDecimal(de.Value);
					}
					else
					{
						sqlParm.Value = 0;
					}
				}
				sqlParms[index] = sqlParm;
				index++;
			}
			return da.UpdateInfo(sqlParms, userName);
		}

		/// <summary>
		/// 取得要修改的数据
		/// </summary>
		/// <param name="salesNum">业务编号</param>
		/// <returns></returns>
		public DataTable GetUpdateInfo(string salesNum)
		{
			return da.GetUpdateInfo(salesNum);
		}

		/// <summary>
		/// 取得重要级别，阶段的说明
		/// </summary>
		/// <param name="importance">重要级别</param>
		/// <param name="phase">阶段</param>
		/// <returns></returns>
		public DataTable GetCodeDescription(string importance, string phase)
		{
			return da.GetCodeDescription(importance,phase);
		}

		/// <summary>
		/// 更新客户的最近活动日期
		/// </summary>
		/// <param name="custKey"></param>
		/// <returns></returns>
		public int UpdateCustActiveTime(string custKey)
		{
			return da.UpdateCustActiveTime(custKey);
		}

		public DataTable GetCustofEmployee(string custKey)
		{
			return da.GetCustofEmployee(custKey);
		}
		public int UpdateCustOfEmployee(string custKey,string employeeID)
		{
			return da.UpdateCustOfEmployee(custKey, employeeID);
		}

        public int UpdateCustOfEmployeeAll(string custKey, string employeeID, string salesNo)
        {
            return da.UpdateCustOfEmployeeAll(custKey, employeeID, salesNo);
        }
        public bool ExistNotCompletedSaleChange(string custKey)
		{
			return da.ExistNotCompletedSaleChange(custKey);
		}
	}
}
