/*
 * Business-layer facade for promotions and cross-sell records, delegating to one PromotionDA
 * instance per object. It covers listing, searching, create and update, test runs, execution,
 * finishing and reports. Most methods forward arguments unchanged. UpdateExePromoDate adds its own
 * checks: the new end date must not be in the past, and the promotion must be in status "2".
 */
using System;
using System.Data;
using System.Collections;
using Lorrolio.CRMS.DAL.MarketAnalysis.Promotion;

namespace Lorrolio.CRMS.BLL.MarketAnalysis.Promotion
{
	/// <summary>
	/// Promotion 的摘要描述。
	/// </summary>
	public class Promotion
	{	
		PromotionDA promo = new PromotionDA();
		
		public DataTable GetAllPromotion()
		{			
			return promo.GetAllPromo();
		}

		/// <summary>
		/// Reads take the promotion id as int, while TestPromotion, ExecPromotion, FinishPromotion
		/// and DeletePromotion take it as a string.
		/// </summary>
		public DataTable GetPromoProd(int PromoId)
		{
			return promo.GetPromoProd(PromoId);
		}


		public DataTable GetPromoCustGroup(int PromoId)
		{
			return promo.GetPromoCustGroup(PromoId);
		}

		public DataTable GetPromoMasterData(int PromId)
		{
			return promo.GetPromoMasterData(PromId);
		}



		public int InsertPromoData(string PromoNm, string StartDt, string EndDt, 
								   string PromoDesc, int TestFG, string EmpNo,
								   DataTable PromoProduct, DataTable PromoCustGroup)
		{
			return promo.InsertPromoData(PromoNm, StartDt, EndDt, 
							             PromoDesc, TestFG, EmpNo,
							             PromoProduct, PromoCustGroup);

		}


		public bool UpdatePromoData(int PromoId, string PromoNm, string StartDt, string EndDt, 
									string PromoDesc, int TestFG, string EmpNo, 
                                    DataTable PromoProduct, DataTable PromoCustGroup)
		{
			return promo.UpdatePromoData(PromoId, PromoNm, StartDt, EndDt, 
										 PromoDesc, TestFG, EmpNo, PromoProduct, 
										 PromoCustGroup);

		}

		/// <summary>
		/// Paging totals come back only through the out parameters, filled in by the data layer for
		/// the requested page.
		/// </summary>
		public DataTable SearchPromotion (Hashtable parms, int currentPage, out int recordsCount, out int pageCount)
		{
			return promo.SearchPromotion (parms, currentPage, out recordsCount, out pageCount);
		}


		/// <summary>
		/// TestCnt is forwarded unchanged; GetPromoTestCust takes the same count with the promotion
		/// id.
		/// </summary>
		public bool TestPromotion(string PromoId, DataTable dtProd, string CustGroupKey, string StartDT, string EndDT, int TestCnt)
		{
			return promo.TestPromotion(PromoId, dtProd, CustGroupKey, StartDT, EndDT, TestCnt);
		}


		public bool StopTestPromotion(string PromoId, string CustGroupKey)
		{
			return promo.StopTestPromotion(PromoId, CustGroupKey);
		}

		public bool ExecPromotion(string PromoId, DataTable dtProd, string CustGroupKey, 
								  string StartDT, string EndDT, string  UserId)
		{
			return promo.ExecPromotion(PromoId, dtProd, CustGroupKey, StartDT, EndDT, UserId);
		}


		public bool FinishPromotion(string PromoId, string CustGroupKey)
		{	
			return promo.FinishPromotion(PromoId, CustGroupKey);
		}

		public bool DeletePromotion(string PromoId)
		{	
			return promo.DeletePromotion(PromoId);
		}


		public DataTable PromoReport(string PromoId, DateTime StartDate, DateTime EndDate, string CustGroupKey)
		{
			return promo.PromoReport(PromoId, StartDate, EndDate, CustGroupKey);
		}

		public DataTable GetAllXsellByCustKey(String CustKey)
		{
			return promo.GetAllXsellByCustKey(CustKey);
		}


		public DataTable GetXsellByID(String XSellId)
		{
			return promo.GetXsellByID(XSellId);
		}


		public bool UpdateXsell(String XSellID, String Status, String Rej, String Offer, String Comment)
		{
			return promo.UpdateXsell(XSellID, Status, Rej, Offer, Comment);
		}


	   public bool FindXsell(string CustKey)
	   {
		   return promo.FindXsell(CustKey);
	   }


		// 自動結束促銷活動
		public void AutoFinishPromotion()
		{
			promo.AutoFinishPromotion();
		}

		// 更新促銷執行結束日期
		public bool UpdateExePromoDate(string PromoId, DateTime EndDate)
		{
			// The date check runs first, so an end date before today returns false without
			// touching the database.
			if(EndDate >= DateTime.Today)
			{
				// Convert.ToInt32 throws if PromoId is not numeric, so the string must hold an
				// integer.
				DataTable dt = promo.GetPromoMasterData(Convert.ToInt32(PromoId));
				if(dt.Rows.Count > 0)
				{
					// The change is allowed only when the first master row's PRO_STAT_CD reads
					// "2"; any other status, or no matching row, gives false.
					if(dt.Rows[0]["PRO_STAT_CD"].ToString() == "2")
					{
						promo.UpdateExePromoDate(PromoId, EndDate);
						// True is returned as soon as the update call finishes, without inspecting
						// anything it returns.
						return true;
					}
					else
						return false;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}


		#region 07/01
		public bool UpdateXsellResult(string XSellID, string Status, string Rej, string Offer, string Comment, string EmpID, DateTime ActionDate)
		{
			return promo.UpdateXsellResult(XSellID, Status, Rej, Offer, Comment, EmpID, ActionDate);
		}


		/// <summary>
		/// Returns the test customer list for a promotion, passing PromId and TestCnt through
		/// unchanged.
		/// </summary>
		public DataTable GetPromoTestCust(string PromId, int TestCnt)
		{
			return promo.GetPromoTestCust(PromId, TestCnt);
		}
		#endregion

	}
}
