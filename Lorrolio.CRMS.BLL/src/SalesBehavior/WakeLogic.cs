/*
 * Sales reminder logic that reads a lead's default reminder data through WakeAccess and creates
 * reminders through SysRemind.
 */
namespace Lorrolio.CRMS.BLL.SalesBehavior
{
	using System;
	using System.Data;
	using Lorrolio.CRMS.DAL.SalesBehavior;
	using Lorrolio.CRMS.BLL.Studio;

	public class WakeLogic
	{
		private WakeAccess wa = new WakeAccess();

		public WakeLogic()
		{
		}

		/// <summary>
		/// 取得默认情况下页面应该显示的信息
		/// </summary>
		/// <param name="leadNo">业务编号</param>
		/// <returns>新建会话时默认应显示的会话信息</returns>
		public DataTable GetDefautlWakeInfo(string leadNo)
		{
			return wa.GetDefautlWakeInfo(leadNo);
		}

		/// <summary>
		/// 创建提醒
		/// </summary>
		/// <param name="employeeID">被提醒的雇员编号</param>
		/// <param name="reminObjectKey">提醒的客户编号</param>
		/// <param name="content">提醒内容</param>
		/// <returns></returns>
		public bool CreateWake(string employeeID, string reminObjectKey, string content, string relCustKey, string wakeDate)
		{
			SysRemind sr = new SysRemind();
			// wakeDate must parse with DateTime.Parse under the current culture, or
			// FormatException is thrown before any reminder is made. The reminder is typed
			// CustomerBooking.
			string remindKey = sr.GenerateRemindMessage(RemindMessageType.CustomerBooking,DateTime.Parse(wakeDate),employeeID,reminObjectKey,content,relCustKey);
			// The generated key is not passed on; true comes back whenever the call completes, so
			// failures show only as exceptions.
			return true;
		}

	}
}
