/*
 * Marks a method to be exposed to client-side callbacks, carrying an optional client-side function
 * name and a flag for sending page control values with each callback.
 */
using System;

namespace Lorrolio.CRMS.Common.Ajax
{
	/// <summary>
	/// Summary description for AjaxMethodAttribute.
	/// </summary>
	/// 如果某方法需要AJAX化，加上这个属性
	[AttributeUsage(AttributeTargets.Method)]
	public class AjaxMethodAttribute : Attribute
	{
		private string _clientSideName;
		private bool _includeControlValuesWithCallBack;

		public AjaxMethodAttribute()
		{
			// Control values are sent unless the attribute sets this to false.
			_includeControlValuesWithCallBack = true;
		}
		/// <summary>
		/// 用于回调的函数名称，如果不指定，使用后台服务器端方法名
		/// </summary>
		public string ClientSideName
		{
			get { return _clientSideName; } set { _clientSideName = value; }
		}
		/// <summary>
		/// 是否返回页面控件的状态
		/// </summary>
		public bool IncludeControlValuesWithCallBack
		{
			get { return _includeControlValuesWithCallBack; } set { _includeControlValuesWithCallBack = value; }
		}
	}
}
