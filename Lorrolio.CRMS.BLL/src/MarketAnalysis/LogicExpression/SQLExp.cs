using System;
using System.Collections.Generic;

namespace Lorrolio.CRMS.BLL.MarketAnalysis.LogicExpression
{
    /// <summary>
    /// 逻辑表达式
    /// </summary>
	public class SQLExp
	{
		/// <summary>
		/// Collections are created lazily by their properties; FixTable reads the fields directly,
		/// so SQLTables and SQLFields must have been touched or assigned first.
		/// </summary>
		private colSQLTable _SQLTables;
		private colSQLField _SQLFields;
		private colSQLTable _TBL_RELs;
		private colSQLSign _SQLSignsR;
		private colSQLSign _SQLSignsL;
		private string _strSQL;
		private string _strExp;
		private string _OCD_COL_TBL_NM;
		private string _OCD_COL_NM;

		/// <summary>
		/// SQL中基表的清单
		/// </summary>
		public colSQLTable SQLTables
		{
			get
			{
				if (_SQLTables == null)
				{
					_SQLTables = new colSQLTable();
				}
				return _SQLTables;
			}
			set { _SQLTables = value; }
		}

		/// <summary>
		/// SQL中条件字段的清单（限定TableName是基表）
		/// </summary>
        public colSQLField SQLFields
        {
            get
            {
                if (_SQLFields == null)
                {
                    _SQLFields = new colSQLField();
                }
                return _SQLFields;
            }
            set { _SQLFields = value; }
        }

		/// <summary>
		/// SQL关联表清单
		/// </summary>
		public colSQLTable TBL_RELs
		{
			get
			{
				if (_TBL_RELs == null)
				{
					_TBL_RELs = new colSQLTable();
				}
				return _TBL_RELs;
			}
			set { _TBL_RELs = value; }
		}

		/// <summary>
		/// 右侧条件句的右括弧清单（暂时无用）
		/// </summary>
		public colSQLSign SQLSignsR
		{
			get
			{
				if (_SQLSignsR == null)
				{
					_SQLSignsR = new colSQLSign();
				}
				return _SQLSignsR;
			}
			set { _SQLSignsR = value; }
		}

		/// <summary>
		/// 左侧条件句的左括弧清单（暂时无用）
		/// </summary>
		public colSQLSign SQLSignsL
		{
			get
			{
				if (_SQLSignsL == null)
				{
					_SQLSignsL = new colSQLSign();
				}
				return _SQLSignsL;
			}
			set { _SQLSignsL = value; }
		}

		/// <summary>
		/// 拼写的SQL语句
		/// </summary>
		public string strSQL
		{
            get { return _strSQL; }
            set { _strSQL = value; }
        }

		/// <summary>
		/// 逻辑表达式
		/// </summary>
		public string strExp
		{
            get { return _strExp; }
            set { _strExp = value; }
        }

		/// <summary>
		/// 择取报文件的目标聚类表的聚类表头
		/// </summary>
		public string OCD_COL_TBL_NM
		{
            get { return _OCD_COL_TBL_NM; }
            set { _OCD_COL_TBL_NM = value; }
        }

		/// <summary>
		/// 择取报文件的目标聚类字段
		/// </summary>
		public string OCD_COL_NM
		{
            get { return _OCD_COL_NM; }
            set { _OCD_COL_NM = value; }
        }

		/// <summary>
		/// 修正由SQLTables得到的不完整的SQLTables集合，将其中的只是关联表的成员剔除
		/// </summary>
		/// <returns></returns>
		public int FixTable()
		{
			int i, j = 0;
			bool Hunt = false;
			List<Int32> lngDel = new List<Int32>();

			// Collection indexes are 0-based here, so both loops run from 0 to Count exclusive.
			i = 0;
			while (i < _SQLTables.Count)
			{
				Hunt = false;
				j = 0;
				while (j < _SQLFields.Count)
				{
					if (_SQLTables[i].TableName == _SQLFields[j].TableName)
					{
						Hunt = true;
						break;
					}
					j++;
				}
				if (!Hunt) lngDel.Add(i);
				i++;
			}
			// Removal is by the indexes recorded before any removal, taken from the highest down,
			// so a positional removal never shifts an index still waiting to be removed.
			i = lngDel.Count - 1;
			while(i>=0)
			{
				_SQLTables.Remove(lngDel[i]);
				i--;
			}
			return _SQLTables.Count;
		}
    }
}
