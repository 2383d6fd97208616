/*
 * Passes window-column settings between callers and SetWindowDA. Existence checks, reordering,
 * visibility and listing go straight through. Update packs its arguments into a SetwindowData, and
 * GetWindowsDefineListByProgID turns a program ID into a filter string.
 */
using System;
using System.Data;
using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
	public class SetWindow
	{
		private SetWindowDA dal=new SetWindowDA();
		
		#region 方法	

		#region 检测
		/// <summary>
		/// 判断是否存在该记录
		/// </summary>
		public bool Exists(string swProg, int swID)
		{
			return dal.Exists(swProg, swID);
		}

		public void Update(string swProg, short swID, short seq, bool isShow, string width, string showName)
		{
			Entities.SystemSetting.SetwindowData setData =new Entities.SystemSetting.SetwindowData();
			// Index = 0 and the property sets follow NewRow on this fresh dataset, and isShow is
			// stored as 1 or 0.
			setData.NewRow();
			setData.Index = 0;
			setData.SwProg = swProg;
			setData.SwId = swID;
			setData.SwSeq = seq;
			setData.SwShowFg = isShow ? (short)1 : (short)0;
			setData.SwShowName = showName;

			// A null or empty width is stored as -1. Any other text goes through int.Parse, so
			// "120" gives 120 and "abc" throws FormatException.
			if(width == null || width == "")
			{
				setData.SwWidth = -1;
			}
			else
			{
                setData.SwWidth = int.Parse(width);
			}
			
			dal.Update(setData);
		}

		/// <summary>
		/// 读取窗体定义
		/// </summary>
		/// <param name="strProg"></param>
		/// <returns></returns>
		public Entities.SystemSetting.SetwindowData GetWindowsDefineListByProgID( string strProg )
		{
			// Single quotes are doubled before the value is placed between quotes, so ab'c gives "
			// SW_PROG= 'ab''c'".
			string strWhere =  string.Format(" SW_PROG= '{0}'", strProg == null ? null : strProg.Replace("'", "''"));
			return dal.GetList(strWhere);
		}

		/// <summary>
		/// 取得窗体的列表
		/// </summary>
		/// <returns></returns>
		public DataSet GeSWProgList()
		{
			return dal.GeSWProgList();
		}

		/// <summary>
		/// 调整设定的顺序
		/// </summary>
		/// <param name="progID">窗体id</param>
		/// <param name="swID">设定id</param>
		/// <param name="direction">方向</param>
		public void AdjustSetSeq(string progID, string swID, Entities.SystemSetting.OrderDirection direction)
		{
			dal.AdjustSetSeq(progID, swID, direction);
		}

		/// <summary>
		/// 改变设定的可见性
		/// </summary>
		/// <param name="progID">窗体id</param>
		/// <param name="swID">设定id</param>
		/// <param name="visible">可见性</param>
		public void ChangeVisible(string progID, string swID, bool visible)
		{
			dal.ChangeVisible(progID, swID, visible);
		}
		#endregion

		#endregion
	}
}
