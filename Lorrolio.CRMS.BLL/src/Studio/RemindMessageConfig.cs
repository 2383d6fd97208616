/*
 * Maps each of seven reminder message types to a fixed system-parameter ID from 0 to 6 and looks
 * the ID up on request, throwing for any type not in the table.
 */
using System;
using System.Collections;

namespace Lorrolio.CRMS.BLL.Studio
{
	/// <summary>
	/// RemindMessageConfig 的摘要说明。
	/// </summary>
	public class RemindMessageConfig
	{
		private Hashtable htInterval = new Hashtable();
		public RemindMessageConfig()
		{
			htInterval.Add(RemindMessageType.CustomerBirthday, 0);
			htInterval.Add(RemindMessageType.ServiceProcess, 1);
			htInterval.Add(RemindMessageType.TodayPayment, 2);
			htInterval.Add(RemindMessageType.CustomerProblem, 3);
			htInterval.Add(RemindMessageType.CustomerBooking, 4);
			htInterval.Add(RemindMessageType.ImportantAlert, 5);
			htInterval.Add(RemindMessageType.CircleAlertMessage, 6);


		}

		/// <summary>
		/// Hashtable.Contains matches the boxed enum key by value. The exception raised for an
		/// unknown type names the type parameter.
		/// </summary>
		public int GetSysParameterID(RemindMessageType type)
		{
			if(htInterval.Contains(type))
			{
				return Convert.ToInt32(htInterval[type]);
			}
			else
			{
				throw new ArgumentOutOfRangeException("type");
			}


		}
	}
}
