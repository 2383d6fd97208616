using System;
using System.Data;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.DAL.CustomerResource;


namespace Lorrolio.CRMS.BLL.CustomerResource
{
	/// <summary>
	/// CustIncome 的業務邏輯。
	/// 【功能主要描述】:
	///    客戶收入信息相關的資料操作類
	/// </summary>
	public class CustIncome
	{
		#region  數據成员变量
		CustIncomeDA dal=new CustIncomeDA();
		#endregion

		/// <summary>
		/// 客戶收入的添加
		/// </summary>
		/// <param name="model">客戶收入實體</param>
		public void InsertCustIncome(Lorrolio.CRMS.Entities.CustomerData.CustIncomeData model)
		{
			dal.InsertCustIncome(model);
		}


		/// <summary>
		/// 客戶收入的修改
		/// </summary>
		/// <param name="model">客戶收入實體</param>
		public void ModifCustIncomInfo(Lorrolio.CRMS.Entities.CustomerData.CustIncomeData model)
		{
			dal.ModifCustIncomInfo(model);
		}


		/// <summary>
		/// 批量刪除客戶收入
		/// </summary>
		/// <param name="ciKey">ciKey</param>
		public void Delete(System.Text.StringBuilder ciKey,string custKey)
		{
			// ciKey carries several keys in one builder, deleted together for that customer.
			dal.Delete(ciKey,custKey);
		}


		/// <summary>
		/// 通過ciKey獲取客戶收入實體信息
		/// </summary>
		public Lorrolio.CRMS.Entities.CustomerData.CustIncomeData GetCustIncomeInfoByKey(int ciKey )
		{
			 return dal.GetModel(ciKey);
		}


		/// <summary>
		/// 根據custKey獲得數據集DataSet
		/// </summary>
		public DataSet GetCustIncomeList(string custKey)
		{
			return dal.GetCustIncomeList(custKey);
		}


		/// <summary>
		/// 獲取用戶年收入
		/// </summary>
		public decimal GetCustIncomeAmount(string custKey)
		{
			// Single quotes are stripped, not escaped, so a key containing one is looked up
			// without it; a null key throws.
			custKey = custKey.Replace("'","");
			return dal.GetCustIncomeAmount(custKey);
		}
	}
}
