/*
 * Lazily created single RoleLogic instance that fetches role data through the RoleData instance it
 * obtains when constructed.
 */
using System.Data;
using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
	public class RoleLogic
	{
		/// <summary>
		/// Stays null until the first GetInstance call creates the instance.
		/// </summary>
		private static RoleLogic role ;
		private RoleData ra = RoleData.GetInstance();
		//私有構造方法,保證只有一個實例實現
		private RoleLogic(){	}
		//返回一個類別的實例
		public static RoleLogic GetInstance()
		{
			if (role == null)
			{
				role = new RoleLogic();
			}
			return role;
		}
		
		/// <summary>
		/// 獲取角色資料
		/// </summary>
		public DataTable GetRole()
		{
			return ra.GetRole();
		}
		
	}
}
