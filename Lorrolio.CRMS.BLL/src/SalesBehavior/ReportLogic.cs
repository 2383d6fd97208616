/*
 * Produces sales report tables and rewrites their Interval column into display labels. The two
 * sales queries from ReportData are relabelled according to the interval name. The employee
 * analysis is returned as it comes. A private Quarter helper maps month numbers for the analysis
 * report.
 */
using System;
using System.Data;
using Lorrolio.CRMS.DAL.SalesBehavior;
using Lorrolio.CRMS.Common;
namespace Lorrolio.CRMS.BLL.SalesBehavior
{
	/// <summary>
	/// Report 的摘要描述。
	/// </summary>
	public class ReportLogic
	{
		ReportData report = new ReportData();

		public DataTable GetSalesTotalData(string interval,string startDate, string endDate, string custGroupID)
		{
			// The switch below mutates the returned table in place; interval names other than the
			// cases listed leave Interval as the data layer wrote it.
			DataTable returnData = report.GetSalesTotalData(interval,startDate,endDate,custGroupID) ;

			switch(interval)
			{
				case "Week":
					// Week labels come from row position, not from the data: the third row becomes
					// "第3周" whatever date it held.
					for	(int i = 1; i <= returnData.Rows.Count; i++)
					{
						returnData.Rows[i - 1]["Interval"] = "第" + i.ToString() + "周" ;
					}
					break;
				case "Month":
					foreach(DataRow dr in returnData.Rows)
					{
						// The Interval value must parse as a date; a date in March gives "3月份".
						dr["Interval"] = DateTime.Parse(dr["Interval"].ToString()).Month + "月份";
					}
					break;
				case "Quarter":
					foreach(DataRow dr in returnData.Rows)
					{
						// A date in August of a given year gives that year plus "年3季度", using
						// DateTimeEx.Quarter.
						dr["Interval"] = DateTime.Parse(dr["Interval"].ToString()).Year + "年" + DateTimeEx.Quarter(DateTime.Parse(dr["Interval"].ToString())).ToString() + "季度";
					}
					break;
				case "Year":
					foreach(DataRow dr in returnData.Rows)
					{
						dr["Interval"] = DateTime.Parse(dr["Interval"].ToString()).Year + "年" ;
					}
					break;

			}
			return returnData;
		}

		/// <summary>
		/// get sales analyse data
		/// </summary>
		/// <param name="interval">interval</param>
		/// <param name="startDate">start date</param>
		/// <param name="endDate">end date</param>
		/// <param name="custGroupID">cust group ID</param>
		public DataTable GetSalesAnalyseData(string interval,string startDate, string endDate, string custGroupID)
		{
			DataTable returnData = report.GetSalesAnalyseData(interval,startDate,endDate,custGroupID) ;

			switch(interval)
			{
				case "Month":
					foreach(DataRow dr in returnData.Rows)
					{
						// Here Interval already holds a month number, so "7" becomes "7月份".
						dr["Interval"] = dr["Interval"].ToString() +  "月份";
					}
					break;
				case "Quarter":
					foreach(DataRow dr in returnData.Rows)
					{
						// The month number is parsed and mapped by Quarter, so "7" becomes "3季度";
						// a non-numeric value makes int.Parse throw.
						dr["Interval"] = Quarter(int.Parse(dr["Interval"].ToString())).ToString() + "季度";
					}
					break;
			}
			return returnData;
		}


		public DataTable GetSalesEmployeeAnalyse(string employeeKey, string startDate, string endDate)
		{
			return report.GetSalesEmployeeAnalyse(employeeKey, startDate, endDate);
		}

		/// <summary>
		/// Maps a month to its quarter: 1 to 3 give 1, 4 to 6 give 2, and 7 to 9 give 3. Every
		/// other value, including 0 and 13, falls to 4.
		/// </summary>
		private int Quarter(int month)
		{
			switch(month)
			{
				case 1:
				case 2:
				case 3:
					return 1;
				case 4:
				case 5:
				case 6:
					return 2;
				case 7:
				case 8:
				case 9:
					return 3;
				default:
					return 4;
			}
		}
	}//end class
}//end root
