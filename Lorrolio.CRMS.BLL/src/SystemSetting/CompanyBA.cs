using System.Data;
using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.DAL.SystemSetting;
namespace Lorrolio.CRMS.BLL.SystemSetting
{
	/// <summary>
	/// CompanyBA 的摘要说明。
	/// </summary>
	public class CompanyBA
	{
		private CompanyDA dal=new CompanyDA(); 
		/// <summary>
		/// 公司资料查詢
		/// </summary>
		/// <returns></returns>
		public DataTable GetCompanyInfo()
		{
			return dal.GetCompanyInfo();
		}
		/// <summary>
		/// 返回编辑账户信息的资料行
		/// </summary>
		/// <returns></returns>
		public DataTable GeteditInfo()
		{
			return dal.editInfo();
		}
		/// <summary>
		///新增一笔账户的信息
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public bool sevaAllCompanyInfo(DataTable dt,int FileLength,byte[] FileByte)
		{
			// Passes the file length and bytes along with the table. updateCompanySomeInfo uses
			// the overload without them.
			return dal.sevaInfo(dt,FileLength,FileByte);
		}
		/// <summary>
		/// 修改账户部份信息
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public bool updateCompanySomeInfo(System.Data.DataTable dt)
		{
			return dal.sevaInfo(dt);
		}


	}
}
