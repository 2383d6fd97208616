using System;
using System.Data;
using System.Data.SqlClient;

namespace Lorrolio.CRMS.Common
{
	/// <summary>
	/// 对当前用户的权限进行验证
	/// </summary>
	public class Authorization
	{
		/// <summary>
		/// 验证
		/// </summary>
		/// <param name="userName">用户名</param>
		/// <param name="function">功能</param>
		/// <param name="operate">操作</param>
		/// <returns></returns>
		public static bool Validate(string userName, Function function, Operate operate)
		{
			SqlHelper sqlHelper = SqlHelper.GetInstance();

			SqlParameter[] parameters ={
									   new SqlParameter("@userName", SqlDbType.VarChar, 20),
									   new SqlParameter("@function", SqlDbType.VarChar, 10),
									   new SqlParameter("@operate", SqlDbType.Int),
									   new SqlParameter("@result", SqlDbType.Int)
								   };
			parameters[0].Value = userName;
			parameters[1].Value = (int)function;
			parameters[2].Value = (int)operate;
			//设置返回参数
			parameters[3].Direction = ParameterDirection.Output;

			sqlHelper.ExecuteNonqueryWithParam(CommandType.StoredProcedure, "Validate", parameters);

			return Convert.ToBoolean(parameters[3].Value);
		}

		//验证是否是业务员
		public static bool ValidateSales(string userID)
		{
			if (Validate(userID, Function.ZP, Operate.Execute))
				return false;
			else
				if (Validate(userID, Function.FPXSJH, Operate.Execute))
				return true;
			else
				return false;
		}

		//验证是否是销售经理
		public static bool VaildateSalesManager(string userID)
		{
			if (Validate(userID, Function.ZP, Operate.Execute))
				return true;
			else
				return false;
		}

		//是否是市场专员
		public static bool VaildateMarketing(string userID)
		{
			if (Validate(userID, Function.ZP, Operate.Execute))
				return false;
			else
				if (!Validate(userID, Function.FPXSJH, Operate.Execute))
				return true;
			else
				return false;
		}
	}
}
