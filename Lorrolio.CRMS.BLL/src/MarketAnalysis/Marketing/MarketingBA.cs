using System.Data;
using System.Collections;
using Lorrolio.CRMS.DAL.MarketAnalysis.Marketing;

//Entity
using Lorrolio.CRMS.Entities.MarketingData;

namespace Lorrolio.CRMS.BLL.MarketAnalysis.Marketing
{
	/// <summary>
	/// Thin wrapper over MarketingDA for the campaign lifecycle: insert, submit (PostAudi), approve
	/// (Audi), execute (Exec) and finish.
	/// </summary>
	public class MarketingBA
	{
		private MarketingDA dal;
		public MarketingBA()
		{
			dal=new MarketingDA();
		}
		/// <summary>
		/// 获取所有市场推广活动信息
		/// </summary>
		/// <returns></returns>
		public DataTable GetAllMarketing()
		{
			return dal.GetAllMarketing();
		}
		/// <summary>
		/// 插入市场推广活动信息
		/// </summary>
		/// <param name="htData"></param>
		/// <returns></returns>
		public bool InsertMarketData(Hashtable htData, string strEmpNo,string marketKey)
		{
			return dal.InsertMarketData(htData,strEmpNo,marketKey);
		}
		/// <summary>
		/// 获取所有部门信息
		/// </summary>
		/// <returns></returns>
		public DataTable GetAllDepartment()
		{
			return dal.GetAllDepartment();
		}

		/// <summary>
		/// 根据部门编号获取其下雇员信息
		/// </summary>
		/// <param name="DeptNo"></param>
		/// <returns></returns>
		public DataTable GetEmpByDeptNo(string DeptNo)
		{
			return dal.GetEmpByDeptNo(DeptNo);
		}

		/// <summary>
		/// 获取所有负责人信息
		/// </summary>
		/// <returns></returns>
		public DataTable GetAllEmpRel(string MarketKey)
		{
			return dal.GetAllEmpRel(MarketKey);
		}

		/// <summary>
		/// 查询市场推广活动信息
		/// </summary>
		/// <param name="parms">包含查询条件的哈希表</param>
		/// <param name="currentPage">当前页</param>
		/// <param name="recordsCount">记录总数</param>
		/// <param name="pageCount">页总数</param>
		/// <returns></returns>
		public DataTable SearchMarket(Hashtable parms,int currentPage,out int recordsCount,out int pageCount)
		{
			// recordsCount and pageCount are filled by the data layer for paging; currentPage is
			// handed over as given.
			return dal.SearchMarket(parms, currentPage, out recordsCount, out pageCount);
		}

		/// <summary>
		/// 根据市场推广活动代码删除活动信息
		/// </summary>
		/// <param name="MarketKey">活动代码</param>
		/// <returns></returns>
		public bool DeleteMarket(string MarketKey)
		{
			return dal.DeleteMarket(MarketKey);
		}
		/// <summary>
		/// 获得市场推广活动详细信息
		/// </summary>
		/// <param name="MarketKey"></param>
		/// <returns></returns>
		public DataTable GetMarketMasterData(string MarketKey)
		{
			return dal.GetMarketMasterData(MarketKey);
		}
		/// <summary>
		/// 更新市场推广活动信息
		/// </summary>
		/// <param name="htData"></param>
		/// <param name="strEmpNo"></param>
		/// <param name="marketKey"></param>
		/// <returns></returns>
		public bool UpdateMarketData(Hashtable htData, string strEmpNo,string marketKey)
		{
			return dal.UpdateMarketData(htData,strEmpNo,marketKey);
		}

		/// <summary>
		/// 提交市场推广活动信息
		/// </summary>
		/// <param name="MarketKey"></param>
		/// <param name="EmpNo"></param>
		/// <returns></returns>
		public bool PostAudi(string MarketKey,string EmpNo)
		{
			return dal.PostAudi(MarketKey,EmpNo);
		}
		/// <summary>
		/// 审核市场推广活动信息
		/// </summary>
		/// <param name="MarketKey"></param>
		/// <param name="AudiStatus"></param>
		/// <param name="AudiMemo"></param>
		/// <param name="EmpNo"></param>
		/// <returns></returns>
		public bool Audi(string MarketKey,bool AudiStatus,string AudiMemo,string EmpNo)
		{
			return dal.Audi(MarketKey,AudiStatus,AudiMemo,EmpNo);
		}
		/// <summary>
		/// 执行市场推广活动信息
		/// </summary>
		/// <param name="MarketKey"></param>
		/// <param name="EmpNo"></param>
		/// <returns></returns>
		public bool Exec(string MarketKey,string EmpNo)
		{
			return dal.Exec(MarketKey,EmpNo);
		}

		/// <summary>
		/// 完成市场推广活动
		/// </summary>
		/// <param name="MarketKey"></param>
		/// <param name="EmpNo"></param>
		/// <param name="RealCharge"></param>
		/// <param name="RealOpp"></param>
		/// <returns></returns>
		public bool Finish(string MarketKey,string EmpNo,string RealCharge,string RealOpp)
		{
			return dal.Finish(MarketKey, EmpNo, RealCharge, RealOpp);
		}
		
		/// <summary>
		/// 获得可用的推广活动
        /// </summary>
        public DataTable GetEffectiveMarketing()
        {
            return dal.GetEffectiveMarketing();
        }

        /// <summary>
        /// Returns the count recorded for a campaign, read directly from the data layer.
        /// </summary>
        public int GetRealOpp(string MarketKey)
        {
            return dal.GetRealOpp(MarketKey);
        }
    }
}
