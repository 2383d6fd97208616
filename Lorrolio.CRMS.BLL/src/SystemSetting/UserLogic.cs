/*
 * Single shared user-management facade over Manage for user lists, creation, updates, deletion,
 * permission lookups and role names. GetInstance creates it on first call. Each method then
 * fetches the Manage instance anew and forwards its arguments. The only conversions here turn list
 * or string arguments into the integers that Manage expects.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
	public class UserLogic
	{
		/// <summary>
		/// Stays null until the first GetInstance call creates it; later calls reuse that instance.
		/// </summary>
		private static UserLogic userLogic ;
		//私有構造方法,保證只有一個實例實現
		private UserLogic(){	}
		//返回一個類別的實例
		public static UserLogic GetInstance()
		{
			if (userLogic == null)
			{
				userLogic = new UserLogic();
			}
			return userLogic;
		}

		/// <summary>
		/// 獲取查詢條件的資料集及用戶初始資料集
		/// </summary>
		public DataSet GetInitData()
		{
			// Manage is obtained on every call rather than stored in a field, so this class holds
			// no reference to it between calls.
			Manage manage = Manage.GetInstace ();
			return manage.GetInitData() ;
		}



		/// <summary>
		/// 獲取序時的用戶列表
		/// </summary>
		/// <param name="condition">條件列表</param>
		public DataTable GetUsersList (ArrayList condition)
		{
			Manage manage = Manage.GetInstace ();
			// The list must hold at least four items in order: user id, employee name, role id and
			// state id. Items 2 and 3 go through Convert.ToInt32, which turns null into 0, but a
			// null at index 0 or 1 throws on ToString.
			return manage.GetUsersList (condition[0].ToString(),condition[1].ToString(),Convert.ToInt32(condition[2]),Convert.ToInt32(condition[3])); 
		}

		
		/// <summary>
		/// 獲取序時的用戶列表
		/// </summary>
		/// <param name="userID">用戶工號</param>
		/// <param name="employeeName">用戶姓名</param>
		/// <param name="roleID">角色ID</param>
		/// <param name="stateID">用戶狀態ID</param>
		public DataTable GetUsersList (string userID,string employeeName,string roleID,string stateID)
		{
			Manage manage = Manage.GetInstace ();
			// Unlike the ArrayList overload, int.Parse throws on a null or non-numeric role or
			// state id.
			return manage.GetUsersList (userID,employeeName,int.Parse (roleID),int.Parse(stateID)); 
		}
		

		/// <summary>
		/// 創建用戶
		/// </summary>
		public bool CreateUser(string userID,string password,string employeeID,int roleID,int stateID)
		{
			Manage manage = Manage.GetInstace ();
			return manage.CreateUser(userID,password,employeeID,roleID,stateID);
		}

		/// <summary>
		/// 獲取用戶資料
		/// </summary>
		public DataTable GetUserInfo(string userID)
		{
			Manage manage = Manage.GetInstace ();
			return manage.GetUserInfo (userID) ;
		}


		/// <summary>
		/// 修改用戶資料
		/// </summary>
		public bool UpdateUserInfo(string userID,string password,string employeeID,int roleID,int stateID,string oldUserID)
		{
			Manage manage = Manage.GetInstace ();
			// oldUserID identifies the existing record, which allows the user id itself to be
			// changed in the same call.
			return manage.UpdateUserInfo(userID,password,employeeID,roleID,stateID,oldUserID);
		}


		/// <summary>
		/// 獲取權限分配時,用戶資料
		/// </summary>
		public DataTable GetUserInfoInPermisssion(string userID)
		{
			Manage manage = Manage.GetInstace ();
			return manage.GetUserInfoInPermisssion (userID) ;
		}


		/// <summary>
		/// 刪除用戶
		/// </summary>
		public bool DeleteUser (string userID)
		{
			Manage manage = Manage.GetInstace ();
			return manage.DeleteUser (userID);
		}


		/// <summary>
		/// 獲取用戶角色名稱
		/// </summary>
		/// <param name="userId">用戶賬號</param>
		/// <returns>用戶角色名稱</returns>
		public string GetUserRoleName(string userId)
		{
			Manage manage = Manage.GetInstace ();
			return manage.GetUserRoleName(userId);
		}

	}
}
