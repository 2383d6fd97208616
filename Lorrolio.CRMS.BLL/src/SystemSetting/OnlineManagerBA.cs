namespace Lorrolio.CRMS.BLL.SystemSetting
{
	using System.Data;
	using Lorrolio.CRMS.DAL.SystemSetting;

	/// <summary>
	/// Wraps OnlineManagerDA; login state, guid checks and timeouts are all held by the data layer.
	/// </summary>
	public class OnlineManagerBA
	{
		private OnlineManagerDA dal = new OnlineManagerDA();

		/// <summary>
		/// 登陆超时时间(分钟)
		/// </summary>
		public int TimeoutSpan
		{
			// TimeoutSpan is in minutes and is stored on this instance's data object, so a fresh
			// OnlineManagerBA starts from whatever default that object has.
			set { dal.TimeoutSpan = value; }
			get { return dal.TimeoutSpan; }
		}

		/// <summary>
		/// 在线人数
		/// </summary>
		/// <returns></returns>
		public int GetLoginedCount()
		{
			return dal.GetLoginedCount();
		}

		/// <summary>
		/// 该用户是否登陆
		/// </summary>
		/// <param name="UserID"></param>
		/// <returns></returns>
		public bool IsLogined(string UserID)
		{
			return dal.IsLogined(UserID);
		}
		
		/// <summary>
		/// 登陆时在数据库插入登陆状态，正常登陆返回空字符串，否则返回报错信息
		/// 
		/// 每一次登陆
		///		该用户先前的在其它终端的登陆受影响
		///		该用户曾经被踢
		///		该用户登陆状态更新
		/// 生成新的guid返回给下面的调用代码，作新登陆的标记
		/// 
		/// 每一次操作
		///		其它终端操作者受影响（被踢）
		///		若操作者的guid与update所得的guid不匹配，操作者受影响（被踢）
		/// </summary>
		/// <param name="UserID"></param>
		public string InsertLoginedStatus(string UserID)
		{
			// Returns an empty string on a normal login, otherwise an error text, so callers
			// should test for emptiness rather than for a bool.
			return dal.InsertLoginedStatus(UserID);
		}


		/// <summary>
		/// 如果该用户已登录，返回相应记录的guid；否则返回空字符串。
		/// 操作时首先检查该用户是否已经登录其它终端，如果是则无法操作，提示其已经登录并提供相关信息
		/// </summary>
		/// <param name="UserID"></param>
		public string GetLoginGuid(string UserID)
		{
			return dal.GetLoginGuid(UserID);
		}

		/// <summary>
		/// 更新是否在线状态及省略时间，保证登录的用户是否处在活动状态
		/// </summary>
		/// <param name="UserID"></param>
		/// <returns></returns>
		public bool RefreshLoginedStatus(string UserID)
		{
			return dal.RefreshLoginedStatus(UserID);			
		}

		/// <summary>
		/// 获得所有登录用户
		/// </summary>
		/// <returns></returns>
		public DataTable GetLoginedUsers()
		{
			return dal.GetLoginedUsers();
		}

		/// <summary>
		/// 将该用户的会话状态置为failure
		/// </summary>
		/// <param name="UserID"></param>
		/// <returns></returns>
		public bool RemoveLoginedUser(string UserID)
		{
			return dal.RemoveLoginedUser(UserID);
		}

		/// <summary>
		/// 将该用户的会话状态置为强制退出
		/// </summary>
		/// <param name="UserID"></param>
		/// <returns></returns>
		public bool ForceExitLoginedUser(string UserID)
		{
			return dal.ForceExitLoginedUser(UserID);
		}

		/// <summary>
		/// 该用户是否被踢
		/// </summary>
		/// <param name="UserID"></param>
		/// <returns></returns>
		public bool IsForcedExit(string UserID)
		{
			return dal.IsForcedExit(UserID);
		}
	}
}
