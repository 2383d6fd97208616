/*
 * Role and permission setup for access control, reached through a single shared InitData instance.
 * GetInstance creates that instance on its first call and returns the same one afterwards, and the
 * private constructor stops any other from being made. Each method fetches the AccessControlDB
 * instance and forwards to the method of the same name, so this class holds no data of its own.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.DAL;



namespace Lorrolio.CRMS.BLL.SystemSetting
{
	/// <summary>
	///初始化
	/// </summary>
	public class InitData : IDisposable
	{
		/// <summary>
		/// Holds the one instance. It is never reset, so it lives until the process ends.
		/// </summary>
		private static InitData init;
		
		private InitData()
		{
		}

		public static InitData GetInstance()
		{
			if(init == null)
			{
				init = new InitData();
			}
			return init;
		}
		/// <summary>
		/// 添加初始化角色
		/// </summary>
		public DataTable InitRole()
		{
			AccessControlDB acDb = AccessControlDB.GetInstance();
			return acDb.InitRole();
		}
		/// <summary>
		/// 权限控制treeview替代checkbox
		/// </summary>
		public DataTable InitTreeView()
		{
			AccessControlDB acDb = AccessControlDB.GetInstance();
			return acDb.InitTreeView();
		}
		/// <summary>
		/// 权限控制中下拉列表的角色替代checkbox
		/// </summary>
		public DataTable InitRoleGroup()
		{
			AccessControlDB acDb = AccessControlDB.GetInstance();
			return acDb.InitRoleGroup();
		}
		/// <summary>
		/// 权限控制中下拉列表的角色替代checkbox
		/// </summary>
		/// <param name="id"></param>
		public void TransferToUser(string roleID, string userID)
		{
			AccessControlDB acDb = AccessControlDB.GetInstance();
			acDb.TransferToUser(roleID, userID);
		}
		/// <summary>
		/// 更新角色信息
		/// </summary>
		/// <param name="id"></param>
		public void UpdateGroup(String groupID,String roleName)
		{
			AccessControlDB acDb = AccessControlDB.GetInstance();
			acDb.UpdateGroup(groupID, roleName);
		}
		/// <summary>
		/// 得到用户的角色ID
		/// </summary>
		/// <param name="id"></param>
		public string GetRoleID(string userID)
		{
			AccessControlDB acDb = AccessControlDB.GetInstance();
			return	acDb.GetRoleID(userID);
		}
		/// <summary>
		/// 得到角色的ID
		/// </summary>
		/// <param name="id"></param>
		public string GetGroupID(string roleName)
		{
			AccessControlDB acDb = AccessControlDB.GetInstance();
			return acDb.GetGroupID(roleName);
		}
		/// <summary>
		/// 检查用户是否已导入
		/// </summary>
		/// <param name="id"></param>
		public bool ValidateUserID(string userID)
		{
			AccessControlDB acDb = AccessControlDB.GetInstance();
			return acDb.ValidateUserID(userID);
		}
		/// <summary>
		/// Dispose does nothing, so disposing the shared instance does not clear it and later
		/// GetInstance calls return the same object.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
