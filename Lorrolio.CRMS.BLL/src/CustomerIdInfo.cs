/*
 * Wraps customer-ID record access behind one held CustomerIdInfo instance, and every public method
 * forwards its arguments to that instance and returns its result unchanged. Load methods pass a
 * caller-supplied CustIdData down rather than returning one, and the caller reads its CUST_IDS
 * table afterwards. LoadCustomerIdInfoByCustomerId is the only method with logic of its own. After
 * the full load it fetches the basic record into a separate dataset and puts a copy of that record
 * at the top of the same table.
 */
using System.Data;

using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerData;

using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.BLL
{
	public class CustomerIdInfo
	{		
		#region 私有成员

		/// <summary>
		/// Receives every call made on this object. The constructor assigns it, so it is set before
		/// any method runs.
		/// </summary>
		private CustomerIdInfo customerIdInfo = null;		
		#endregion 私有成员

		public CustomerIdInfo()
		{
			customerIdInfo = new CustomerIdInfo();
		}

		#region 通过证件类型和证件号码从数据库得到CustomerIdInfo的一条记录

		public void LoadCustomerIdInfoByTypeAndNumber(int customerIdType, string customerIdNumber,CustIdData customerIdData)
		{
			customerIdInfo.LoadCustomerIdInfoByTypeAndNumber(customerIdType, customerIdNumber, customerIdData);
		}
		#endregion 通过证件类型和证件号码从数据库得到CustomerIdInfo的一条记录

		
		#region 通过客戶编号从数据库得到CustomerIdInfo的一条记录

		public void LoadCustomerIdInfoByCustomerId(string customerId, CustIdData customerIdData)
		{
			customerIdInfo.LoadCustomerIdInfoByCustomerId(customerId, customerIdData);

			// The row is built from the target table's own schema, so all seven copied columns
			// must exist in CUST_IDS of both datasets. basicRow is Rows[0], so an empty basic
			// result throws IndexOutOfRangeException before anything is inserted.
			DataRow customerIdRow = customerIdData.Tables["CUST_IDS"].NewRow();
			CustIdData basicData = new CustIdData();
			customerIdInfo.LoadBasicCustomerIdInfoByCustomerId(customerId, basicData);
			DataRow basicRow = basicData.Tables["CUST_IDS"].Rows[0];

			customerIdRow["CDE_CODE_DESCR"] = basicRow["CDE_CODE_DESCR"];
			customerIdRow["CID_ID"] = basicRow["CID_ID"];
			customerIdRow["CID_ID_EXP_DT"] = basicRow["CID_ID_EXP_DT"];
			customerIdRow["CID_ID_SRC"] = basicRow["CID_ID_SRC"];
			customerIdRow["CID_ISSUE_ST_CNTRY"] = basicRow["CID_ISSUE_ST_CNTRY"];
			customerIdRow["CID_LST_MAINT_DT"] = basicRow["CID_LST_MAINT_DT"];
			customerIdRow["CID_TYP_CD"] = basicRow["CID_TYP_CD"];

			// Inserting at index 0 puts the basic record ahead of the rows loaded above. The row
			// is added rather than merged, so it enters the table in the Added state.
			customerIdData.Tables["CUST_IDS"].Rows.InsertAt(customerIdRow,0);
		}
		#endregion 通过客戶编号从数据库得到CustomerIdInfo的一条记录
		
		#region 通过客戶编号从数据库得到CustomerIdInfo的一条记录（通过DataSet返回记录集）

		public void LoadBasicCustomerIdInfoByCustomerId(string customerId, CustIdData customerIdData)
		{
			customerIdInfo.LoadBasicCustomerIdInfoByCustomerId(customerId, customerIdData);
		}

		#endregion 通过客戶编号从数据库得到CustomerIdInfo的一条记录（通过DataSet返回记录集）


		#region 更新数据库中CustomerIdInfo的一条记录

		public bool UpdateCustomerIdInfo(CustIdData customerIdData)
		{
			return(customerIdInfo.UpdateCustomerIdInfo(customerIdData));
		}		
		#endregion 更新数据库中CustomerIdInfo的一条记录

		#region 保存修改后的基本资料CustomerIdInfo的一条记录

		public bool UpdateBasicCustomerIdInfoByCustomerId(string customerId, CustIdData customerIdData)
		{
			return customerIdInfo.UpdateBasicCustomerIdInfoByCustomerId(customerId, customerIdData);
		}		
		#endregion 保存修改后的基本资料CustomerIdInfo的一条记录
	
		#region 保存新建的CustomerIdInfo的一条记录

		public bool InsertCustomerIdInfo(CustIdData customerIdData)
		{
			return(customerIdInfo.InsertCustomerIdInfo(customerIdData));
		}		
	
		#endregion 保存新建的CustomerIdInfo的一条记录

		#region 删除数据库中CustomerIdInfo的一条记录

		public bool DeleteCustomerIdInfo(int customerIdType, string customerIdNumber)
		{
			return(customerIdInfo.DeleteCustomerIdInfo(customerIdType, customerIdNumber));
		}
		#endregion 删除数据库中CustomerIdInfo的一条记录

		#region Exists方法:判断记录是否已经存在数据库中

		public bool Exists(int customerIdType, string customerIdNumber,string customerId)
		{
			return customerIdInfo.Exists(customerIdType, customerIdNumber,customerId);
		}
		#endregion
	}
}
