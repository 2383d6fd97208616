/*
 * Holds rows that pair a key string with an employee number in a one-table DataSet, and exposes
 * one row at a time through a cursor. The default constructor builds the table schema. Callers add
 * rows with NewRow, point Index at a row, then read or write its three columns through the typed
 * properties, which all share that cursor.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.MarketingData
{
	[Serializable]
	public class MarketingEmpRelData : DataSet
	{
		#region 変数定義
        /// <summary>
        /// Row cursor used by every column property; it starts at 0 and NewRow never moves it.
        /// </summary>
        private int _index = 0;
        #endregion

		#region コンストラクタ
		public MarketingEmpRelData()
		{
            // データテーブル作成
            BuildDataTables();
        }

        /// <summary>
        /// BuildDataTables is not called here, so the table exists only if the DataSet base
        /// restores it from the serialized data.
        /// </summary>
        public MarketingEmpRelData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		#endregion

		#region テーブル定義
		public const string MARKETING_EMP_REL_TABLE    = "MARKETING_EMP_REL";
		public const string MER_KEY                    = "MER_KEY";
		public const string MER_MKT_KEY                = "MER_MKT_KEY";
		public const string MER_EMP_NO                 = "MER_EMP_NO";
		#endregion

		#region プロパティ
        // テーブル
        public DataTable MarketingEmpRelTable
        {
            get
            {
                // Only checks that some table exists; if the one present has another name, the
                // name lookup returns null and callers fail on it.
                if (Tables.Count > 0)
                {
                    return Tables[MarketingEmpRelData.MARKETING_EMP_REL_TABLE];
                }
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }

        // NO.    
		public Int32 MerKey
		{
            get
            {
                // The range check guards the row lookup. A new row holds DBNull in every column,
                // so casting before a value is set throws InvalidCastException.
                if (_index < MarketingEmpRelTable.Rows.Count  && _index >= 0 )
                            return (Int32)Tables[MARKETING_EMP_REL_TABLE].Rows[Index][MER_KEY];
                            else 
                    throw new ArgumentOutOfRangeException("Index");

           }
			set
			{
				// Setters skip the range check, so an out-of-range Index fails in the row
				// collection's own indexer.
				Tables[MARKETING_EMP_REL_TABLE].Rows[Index][MER_KEY] = value;
			}
		}
		
        // 商談管理番号    
		public string MerMktKey
		{
            get
            {
                if (_index < MarketingEmpRelTable.Rows.Count  && _index >= 0 )
                            return (string)Tables[MARKETING_EMP_REL_TABLE].Rows[Index][MER_MKT_KEY];
                            else 
                    throw new ArgumentOutOfRangeException("Index");

           }
			set
			{
				// Null passes this check. Length counts UTF-16 chars, so an 11-character key
				// throws before the row is touched.
				if(value != null && value.Length > 10)
					throw new System.ArgumentOutOfRangeException("Invalid value for MerMktKey", value, value.ToString());
				Tables[MARKETING_EMP_REL_TABLE].Rows[Index][MER_MKT_KEY] = value;
			}
		}
		
        // 社員No.    
		public Int32 MerEmpNo
		{
            get
            {
                if (_index < MarketingEmpRelTable.Rows.Count  && _index >= 0 )
                            return (Int32)Tables[MARKETING_EMP_REL_TABLE].Rows[Index][MER_EMP_NO];
                            else 
                    throw new ArgumentOutOfRangeException("Index");

           }
			set
			{
				Tables[MARKETING_EMP_REL_TABLE].Rows[Index][MER_EMP_NO] = value;
			}
		}
		

        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }

        #endregion

        #region メソッド
        // データテーブル作成
        private void BuildDataTables()
        {
            DataTable dt = new DataTable(MARKETING_EMP_REL_TABLE);
            dt.Columns.Add(MER_KEY, typeof(Int32));
            dt.Columns.Add(MER_MKT_KEY, typeof(string));
            dt.Columns.Add(MER_EMP_NO, typeof(Int32));
            
            Tables.Add(dt);
        }

        public void NewRow()
        {
            // Adding the row puts it last. After two calls on an empty table the rows are 0 and 1,
            // and Index must be set to 1 to edit the second.
            DataRow dr = Tables[MARKETING_EMP_REL_TABLE].NewRow();
            Tables[MARKETING_EMP_REL_TABLE].Rows.Add(dr);
        }
        #endregion
    }
}
