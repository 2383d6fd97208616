using System;

namespace Lorrolio.CRMS.Common.Ajax
{
	/// <summary>
	/// Define the debug flags.
	/// </summary>
	[Flags]
	public enum AjaxDebug
	{
		/// <summary>
		/// No Debug
		/// </summary>
		None = 0,
		/// <summary>
		/// Show the incoming text
		/// </summary>
		RequestText = 0x01,
		/// <summary>
		/// Show the outgoing text
		/// </summary>
		ResponseText = 0x02,
		/// <summary>
		/// Show an errors that occured
		/// </summary>
		Errors = 0x04,
		/// <summary>
		/// Enable all debug levels
		/// </summary>
		All = 0x07
	}
}
