/*
 * Keeps an ordered list of SQLField items on CollectionBase, passing each call through to its
 * inner List, and carries three settable values that no code here sets, reads or checks against
 * the items.
 */
using System;

namespace Lorrolio.CRMS.BLL.MarketAnalysis.LogicExpression
{
	public class colSQLField : System.Collections.CollectionBase
	{
		public SQLField this[int index]
		{
			get
			{
				// An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
				return (SQLField)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		public int Add(SQLField value)
		{
			return(List.Add(value));
		}

		public int IndexOf(SQLField value) 
		{
			return(List.IndexOf(value));
		}

		public void Insert(int index, SQLField value)
		{
			List.Insert(index,value);
		}

		public void Remove(SQLField value)
		{
			List.Remove(value);
		}

		public bool Contains(SQLField value) 
		{
			return(List.Contains(value));
		}


		private string _LogicOperateDesc;
		public string LogicOperateDesc
		{
			get
			{
				return _LogicOperateDesc;
			}
			set
			{
				_LogicOperateDesc = value;
			}
		}

		private int _curIndex;
		/// <summary>
		/// Not bounded by Count and not shifted by Insert or Remove.
		/// </summary>
		public int curIndex
		{
			get
			{
				return _curIndex;
			}
			set
			{
				_curIndex = value;
			}
		}

		private string _LogicOperate;
		public string LogicOperate
		{
			get
			{
				return _LogicOperate;
			}
			set
			{
				_LogicOperate = value;
			}
		}
	}
}
