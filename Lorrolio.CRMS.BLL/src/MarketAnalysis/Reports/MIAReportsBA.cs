/*
 * Business-layer entry point for market-analysis reports: lost customers, active customers,
 * key-product sales quantity and revenue, product complaints, and single-product trends. Each
 * instance builds its own MIAReportsDA in the constructor. Every report method forwards its date
 * range, optional DateInterval and filter string without change.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.MarketAnalysis.Reports;

namespace Lorrolio.CRMS.BLL.MarketAnalysis.Reports
{
	/// <summary>
	/// MIAReportsBA 的摘要描述。
	/// </summary>
	public class MIAReportsBA
	{
		private MIAReportsDA dal;

		/// <summary>
		/// The data-access object is created once here and reused by every report call on this
		/// instance.
		/// </summary>
		public MIAReportsBA()
		{
			dal = new MIAReportsDA();
		}

		/// <summary>
		/// 獲取流失客戶資料
		/// </summary>
		public DataTable GetRptCustLost(DateTime StartDate, DateTime EndDate,
										DateInterval Interval,double EachCycCnt, string strIn)
		{
			// EachCycCnt is passed through as a double alongside the interval; it is not checked
			// here.
			return dal.GetRptCustLost(StartDate,EndDate,Interval,EachCycCnt,strIn);
		}


		/// <summary>
		/// 主動性客戶資料
		/// </summary>
		public DataTable GetRptCustActive(DateTime StartDate, DateTime EndDate, 
		                             DateInterval Interval, string SearchType, string strIn)
		{
			// SearchType is forwarded as given; this layer adds no validation of its values.
			return dal.GetRptCustActive(StartDate,EndDate,Interval,SearchType,strIn);
		}


		/// <summary>
		/// 主力產品銷售量
		/// </summary>
		public DataTable GetRptProductSalesQuantity(DateTime StartDate, DateTime EndDate, string strIn)
		{
			// strIn is passed to the data layer exactly as received, with no escaping or trimming
			// here.
			return dal.GetRptProductSalesQuantity(StartDate,EndDate,strIn);
		}


		/// <summary>
		/// 主力產品銷售額
		/// </summary>
		public DataTable GetRptProductSaleroom(DateTime StartDate, DateTime EndDate, string strIn)
		{
			return dal.GetRptProductSaleroom(StartDate,EndDate,strIn);
		}



		/// <summary>
		/// 產品客訴次數
		/// </summary>
		public DataTable GetRptProductComplaint(DateTime StartDate, DateTime EndDate, string strIn)
		{
			return dal.GetRptProductComplaint(StartDate,EndDate,strIn);
		}


		/// <summary>
		/// 單個產品銷售量
		/// </summary>
		public DataTable GetRptSingleProductSalesQuantity(DateTime StartDate, DateTime EndDate,
			DateInterval Interval, string strIn)
		{
			// The single-product reports take a DateInterval, which the aggregate product reports
			// do not.
			return dal.GetRptSingleProductSalesQuantity(StartDate,EndDate,Interval,strIn);
		}


		/// <summary>
		/// 單個產品銷售額
		/// </summary>
		public DataTable GetRptSingleProductSaleroom(DateTime StartDate, DateTime EndDate, 
													DateInterval Interval, string strIn)
		{
			return dal.GetRptSingleProductSaleroom(StartDate,EndDate,Interval,strIn);
		}
	}
}
