using System.Data;
using Lorrolio.CRMS.DAL.CustomerResource;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
	/// <summary>
	/// 服務信息表的邏輯實現
	/// </summary>
	public class ServiceInfo
	{	
		/// <summary>
		/// 服務信息
		/// </summary>
		ServiceInfoDA service = new ServiceInfoDA();


		/// <summary>
		/// 獲取服務信息列表
		/// </summary>
		/// <param name="custKey">客戶key</param>
		/// <returns>服務信息列表</returns>
		public DataTable GetServiceInfoList(string custKey)
		{		
			return service.GetServiceInfoList(custKey);
		}



		/// <summary>
		/// 獲取追蹤信息列表
		/// </summary>
		/// <param name="custKey">客戶key</param>
		/// <returns>追蹤信息列表</returns>
		public DataTable GetTraceInfoList(string custKey)
		{
			return service.GetTraceInfoList(custKey);
		}


		/// <summary>
		/// 獲取問題處理信息列表
		/// </summary>
		/// <param name="custKey">客戶key</param>
		/// <returns>問題處理信息列表</returns>
		public DataTable GetComplainInfoList(string custKey)
		{
			return service.GetComplainInfoList(custKey);		
		}


		/// <summary>
		/// 獲取問題諮詢信息列表
		/// </summary>
		/// <param name="custKey">客戶key</param>
		/// <returns>問題諮詢信息列表</returns>
		public DataTable GetConsultationInfoList(string custKey)
		{
			return service.GetConsultationInfoList(custKey);		
		}


		/// <summary>
		/// 獲取公文函件信息列表
		/// </summary>
		/// <param name="custKey">客戶key</param>
		/// <returns>公文函件信息列表</returns>
		public DataTable GetCustCommunicationInfoList(string custKey)
		{
			return service.GetCustCommunicationInfoList(custKey);		
		}
	}
}
