/*
 * Checks permissions by calling the stored procedure Validate with a user name, a Function value
 * and an Operate value, then reading its integer output @result as a boolean. The other overloads
 * convert numeric or ConstantEnum arguments to Function and Operate and pass them to the first
 * one. The role checks combine Validate calls on Function.ZP and Function.FPXSJH. ValidateCustEsc
 * runs the SQL function GetCustEmpRel on its own and returns the result.
 */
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

			// @result is read back from this same array after the call, so its index 3 must match
			// the read in the return statement.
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

			// A nonzero output becomes true and zero becomes false.
			return Convert.ToBoolean(parameters[3].Value);
		}

		/// <summary>
		/// 同上，功能与操作以 Function、Operate 的数值给出
		/// </summary>
		public static bool Validate(string userName, int function, int operate)
		{
			return Validate(userName, (Function)function, (Operate)operate);
		}

		/// <summary>
		/// 按功能(ConstantEnum.UserControl：画面的程序编号)与操作(ConstantEnum.Operate：权限项的编号)验证用户权限，
		/// 与上面的 Validate 相同，比较的是数值
		/// </summary>
		public static bool Validate(string userName, Lorrolio.CRMS.Entities.ConstantEnum.UserControl function, Lorrolio.CRMS.Entities.ConstantEnum.Operate operate)
		{
			// The cast goes through int, so the match is by numeric value, not by enum name: a
			// UserControl value of 5 becomes Function 5.
			return Validate(userName, (Function)(int)function, (Operate)(int)operate);
		}

		/// <summary>
		/// 同上，操作以 ConstantEnum.Operate 的数值给出
		/// </summary>
		public static bool Validate(string userName, Lorrolio.CRMS.Entities.ConstantEnum.UserControl function, int operate)
		{
			return Validate(userName, function, (Lorrolio.CRMS.Entities.ConstantEnum.Operate)operate);
		}

		//验证是否是业务员
		public static bool ValidateSales(string userID)
		{
			// Returns true only when the user lacks Execute on ZP but has Execute on FPXSJH;
			// having Execute on ZP always gives false.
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
			// Returns true only when the user has Execute on neither ZP nor FPXSJH.
			if (Validate(userID, Function.ZP, Operate.Execute))
				return false;
			else
				if (!Validate(userID, Function.FPXSJH, Operate.Execute))
				return true;
			else
				return false;
		}

		/// <summary>
		/// 员工与客户的关系 (函数 GetCustEmpRel，取值同 CustomAuthEnum：1 负责人，2 有关系，0 无)
		/// </summary>
		public static int ValidateCustEsc(string custKey, string empNo)
		{
			DataTable dt = null;
			SqlHelper.GetInstance().LoadData(CommandType.Text, "SELECT dbo.GetCustEmpRel(@CustKey, @EmpNo)", ref dt,
				new SqlParameter("@CustKey", (object)custKey ?? DBNull.Value), new SqlParameter("@EmpNo", (object)empNo ?? DBNull.Value));
			// A null or empty result gives 0; otherwise Method.FixToInt converts the first cell.
			return dt == null || dt.Rows.Count == 0 ? 0 : Method.FixToInt(dt.Rows[0][0]);
		}

	}
}
