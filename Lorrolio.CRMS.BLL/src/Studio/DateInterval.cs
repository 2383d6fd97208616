/*
 * Pairs a reminder message type with the integer ID of its system parameter. Both values come from
 * the constructor and can be replaced later through the properties, with no checks.
 */
namespace Lorrolio.CRMS.BLL.Studio
{
	/// <summary>
	/// DateInterval,描述了功能类型及其在SystemParameter中的ID
	/// </summary>
	public class DateInterval
	{
		private RemindMessageType type;
		private int sysParameterID;
		/// <summary>
		/// DateInterval, 描述了功能类型及其在SystemParameter中的ID
		/// </summary>
		/// <param name="type"></param>
		/// <param name="sysParameterID"></param>
		public DateInterval(RemindMessageType type, int sysParameterID)
		{
			this.type = type;
			this.sysParameterID = sysParameterID;

		}
		public RemindMessageType MessageType
		{
			get{
				return type;
			}
			set{
				type = value;
			}
		}

		public int SysParameterID
		{
			get{
				return sysParameterID;
			}
			set{
				sysParameterID = value;
			}
		}

	}
}
