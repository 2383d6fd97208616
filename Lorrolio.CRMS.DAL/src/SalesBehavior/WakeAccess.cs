/*
 * Fetches a single sales lead by its key, joined with its customer's name line and the description
 * of its lead type from the code table. It returns the result as a DataTable that the shared
 * SqlHelper instance loads.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
	/// <summary>
	/// Summary description for WakeAccess.
	/// </summary>
	public class WakeAccess
	{
		private SqlHelper database = SqlHelper.GetInstance();
		public WakeAccess()
		{
		}

		/// <summary>
		/// 通过潜客编号获取潜客信息
		/// </summary>
		/// <param name="leadNo">潜客编号</param>
		/// <returns></returns>
		public DataTable GetDefautlWakeInfo( string leadNo)
		{
			// All three sources are inner-joined, so a lead whose customer or type code has no
			// match returns an empty table. Style 120 into varchar(10) yields only the yyyy-mm-dd
			// date part of SL_SCHE_DT.
			string cmdString = "select SL_KEY,SL_EMP_NO,SL_CUST_KEY,c.CUS_NM_LINE,convert(varchar(10),SL_SCHE_DT,120) SL_SCHE_DT,SL_LEAD_TYPE_CD,t.DESCR,SL_LEAD_TITLE from sales_lead l ,cust c ,(select cde_code,cde_code_descr descr from code_descr where cde_int_typ_cd = 'SL_LEAD_TYPE_CD') t where l.sl_cust_key = c.cust_key and l.SL_LEAD_TYPE_CD = t.cde_code and sl_key = @leadNo";
			// A null key is sent as an empty string rather than left without a value.
			SqlParameter[] arParams = new SqlParameter[] { new SqlParameter("@leadNo", leadNo ?? string.Empty) };
            DataTable infoTable = new DataTable();
			database.LoadData(CommandType.Text, cmdString, ref infoTable, arParams);
			return infoTable;
		}
		
	}
}
