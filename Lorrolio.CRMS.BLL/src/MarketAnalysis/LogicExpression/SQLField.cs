/*
 * Holds the pieces of query conditions for market analysis. SQLField is a plain property bag for
 * one condition, pairing each SQL element (field, operator, value, table, boolean connective,
 * function) with a display description. colSQLTable is a typed list of SQLTable objects. No member
 * validates or combines values: each property stores what it is given, and all start as null.
 */
using System;
using System.Collections;

namespace Lorrolio.CRMS.BLL.MarketAnalysis.LogicExpression
{
	/// <summary>
	/// SQLField 的摘要说明。
	/// </summary>
	public class SQLField
	{
		private string _FieldName;
		private string _Operator;
		private string _Value;
		private string _TableName;
		private string _LogicValue; //SQL布尔运算

		/// <summary>
		/// These are the description counterparts of the SQL parts above, and nothing here keeps
		/// the two sets in step.
		/// </summary>
		private string _FieldDesc;
		private string _FieldType;
		private string _LogicDesc;
		private string _OperatorDesc;
		private string _TableDesc;
		private string _ValueDesc;
		private string _SqlFunc;

		public string FieldName
		{
			get
			{
				return _FieldName;
			}
			set
			{
				_FieldName = value;
			}
		}
		public string Operator
		{
			get
			{
				return _Operator;
			}
			set
			{
				_Operator = value;
			}
		}
		public string Value
		{
			get
			{
				return _Value;
			}
			set
			{
				_Value = value;
			}
		}
		public string TableName
		{
			get
			{
				return _TableName;
			}
			set
			{
				_TableName = value;
			}
		}
		public string LogicValue
		{
			get
			{
				return _LogicValue;
			}
			set
			{
				_LogicValue = value;
			}
		}
		public string FieldDesc
		{
			get
			{
				return _FieldDesc;
			}
			set
			{
				_FieldDesc = value;
			}
		}
		public string FieldType
		{
			get
			{
				return _FieldType;
			}
			set
			{
				_FieldType = value;
			}
		}
		public string LogicDesc
		{
			get
			{
				return _LogicDesc;
			}
			set
			{
				_LogicDesc = value;
			}
		}
		public string OperatorDesc
		{
			get
			{
				return _OperatorDesc;
			}
			set
			{
				_OperatorDesc = value;
			}
		}
		public string TableDesc
		{
			get
			{
				return _TableDesc;
			}
			set
			{
				_TableDesc = value;
			}
		}	
		public string ValueDesc
		{
			get
			{
				return _ValueDesc;
			}
			set
			{
				_ValueDesc = value;
			}
		}
		
		public string SqlFunc
		{
			get
			{
				return _SqlFunc;
			}
			set
			{
				_SqlFunc = value;
			}
		}



		public SQLField() 

		{
		}
	}

	public class colSQLTable : CollectionBase
	{
		/// <summary>
		/// Casts the stored item back to SQLTable. An index outside 0..Count-1 throws
		/// ArgumentOutOfRangeException from the underlying list.
		/// </summary>
		public SQLTable this[int index]
		{
			get
			{
				return ((SQLTable)(List[index]));
			}
			set
			{
				List[index] = value;
			}
		}
		/// <summary>
		/// Scans the list linearly by TableName using ordinal, case-sensitive string equality. When
		/// names repeat, the first match wins. A missing name throws IndexOutOfRangeException
		/// rather than returning null.
		/// </summary>
		public SQLTable this[string sKey]
		{
			get
			{
				for(int i =0; i<List.Count;i++)
				{
					SQLTable sqlTable = (SQLTable)List[i];
					if(sqlTable.TableName ==sKey)return sqlTable;			
				}
				throw new System.IndexOutOfRangeException(string.Format("没有相关的对象{0}", sKey));
			}

		}

		/// <summary>
		/// Returns the position at which the table was appended, and duplicates are accepted.
		/// </summary>
		public int Add( SQLTable value )
		{
			return List.Add( value );
		}


		public int IndexOf( SQLTable value )
		{
			return List.IndexOf( value );
		}

		public void Insert( int index, SQLTable value )
		{
			List.Insert( index, value );
		}

		public void Remove( SQLTable value )
		{
			List.Remove( value );
		}

		public void Remove( int index )
		{
			List.RemoveAt( index);
		}

		public bool Contains( SQLTable value )
		{
			return List.Contains( value );
		}
	}
}
