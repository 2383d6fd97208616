/*
 * Maps a boxed value to a RowType: OneRow or TwoRow only when obj equals that member, and FourRow
 * for null or anything else.
 */
using System;

namespace Lorrolio.CRMS.Common
{
	/// <summary>
	/// 表格各类型
	/// </summary>
	public class GetRowType
	{
		public static RowType GetType(object obj)
		{
			RowType row = RowType.FourRow;
			if(obj != null)
			{
				if(obj.Equals(RowType.OneRow))
					row = RowType.OneRow;
				if(obj.Equals(RowType.TwoRow))
					row = RowType.TwoRow;
				if(obj.Equals(RowType.FourRow))
					row = RowType.FourRow;
			}
			return row;
		}
	}
}
