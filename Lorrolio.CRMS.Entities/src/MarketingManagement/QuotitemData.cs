/*
 * Holds quotation line items in a one-table DataSet and exposes one row at a time through a shared
 * Index cursor. The default constructor builds the table's eighteen columns. Callers append a row
 * with NewRow, set Index to it, then use the typed properties. Each getter range-checks Index and
 * reads through GetValue, which turns an unset DBNull cell into the type's default. Each setter
 * writes straight into the current row after any length check.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.MarketingManagement
{
	[Serializable]
	public class QuotitemData : DataSet
	{
		#region 変数定義
        /// <summary>
        /// Cursor shared by all sixteen column properties and GetValue; it starts at 0 and NewRow
        /// never moves it.
        /// </summary>
        private int _index = 0;
        #endregion

		#region コンストラクタ
		public QuotitemData()
		{
            // データテーブル作成
            BuildDataTables();
        }

        /// <summary>
        /// BuildDataTables is not called here, so the table and its columns come only from what the
        /// DataSet base restores.
        /// </summary>
        public QuotitemData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		#endregion

		#region テーブル定義
		public const string QUOTITEM_TABLE     = "QUOTITEM";
		public const string QUIT_NO            = "QUIT_NO";
		public const string QUIT_SEQ           = "QUIT_SEQ";
		public const string QUIT_SKNO          = "QUIT_SKNO";
		public const string QUIT_SKNAME        = "QUIT_SKNAME";
		public const string QUIT_SPEC          = "QUIT_SPEC";
		public const string QUIT_PRICE         = "QUIT_PRICE";
		public const string QUIT_UNIT          = "QUIT_UNIT";
		public const string QUIT_QTY           = "QUIT_QTY";
		public const string QUIT_UNIT_FG       = "QUIT_UNIT_FG";
		public const string QUIT_DIS           = "QUIT_DIS";
		public const string QUIT_STOT          = "QUIT_STOT";
		public const string QUIT_REMARK        = "QUIT_REMARK";
		public const string QUIT_PAYMODE       = "QUIT_PAYMODE";
		public const string QUIT_PAYTERM       = "QUIT_PAYTERM";
		public const string QUIT_WHSE          = "QUIT_WHSE";
		public const string QUIT_DEFUALT       = "QUIT_DEFUALT";
        /// <summary>
        /// These two constants name extra string columns added by BuildDataTables. No property
        /// reads or writes them, so callers reach them through QuotitemTable.
        /// </summary>
        public const string 付款方式 = "付款方式";
        public const string 付款条件 = "付款条件";
        #endregion

		#region プロパティ
        // テーブル
        public DataTable QuotitemTable
        {
            get
            {
                // Only proves that some table exists; a lookup by a missing name returns null
                // rather than throwing.
                if (Tables.Count > 0)
                {
                    return Tables[QuotitemData.QUOTITEM_TABLE];
                }
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }

        // 見積番号    
		public string QuitNo
		{
            get
            {
                // Unlike a direct cast, GetValue lets an unset column read as its default. A fresh
                // row's QuitNo returns null instead of throwing.
                if (_index < QuotitemTable.Rows.Count  && _index >= 0)
                            return GetValue<string>(QUIT_NO);
                            else 
                    throw new ArgumentOutOfRangeException("Index");

           }
			set
			{
				// Null passes; a 19-character number throws here before the row is written.
				if(value != null && value.Length > 18)
					throw new System.ArgumentOutOfRangeException("Invalid value for QuitNo", value, value.ToString());
				// No range check in setters; an invalid Index fails inside the row collection's
				// indexer instead.
				Tables[QUOTITEM_TABLE].Rows[Index][QUIT_NO] = value;
			}
		}
		
        // 見積明細    
		public Int32 QuitSeq
		{
            get
            {
                if (_index < QuotitemTable.Rows.Count  && _index >= 0)
                            return GetValue<Int32>(QUIT_SEQ);
                            else 
                    throw new ArgumentOutOfRangeException("Index");

           }
			set
			{
				// Sequence values are stored as given; nothing here checks them for uniqueness or
				// order within a quotation.
				Tables[QUOTITEM_TABLE].Rows[Index][QUIT_SEQ] = value;
			}
		}
		
        // 品名コード    
		public string QuitSkno
		{
            get
            {
                if (_index < QuotitemTable.Rows.Count  && _index >= 0)
                            return GetValue<string>(QUIT_SKNO);
                            else 
                    throw new ArgumentOutOfRangeException("Index");

           }
			set
			{
				if(value != null && value.Length > 18)
					throw new System.ArgumentOutOfRangeException("Invalid value for QuitSkno", value, value.ToString());
				Tables[QUOTITEM_TABLE].Rows[Index][QUIT_SKNO] = value;
			}
		}
		
        // 品名    
		public string QuitSkname
		{
            get
            {
                if (_index < QuotitemTable.Rows.Count  && _index >= 0)
                            return GetValue<string>(QUIT_SKNAME);
                            else 
                    throw new ArgumentOutOfRangeException("Index");

           }
			set
			{
				// Limit of 60 characters, shared with QuitSpec; a 61-character name throws.
				if(value != null && value.Length > 60)
					throw new System.ArgumentOutOfRangeException("Invalid value for QuitSkname", value, value.ToString());
				Tables[QUOTITEM_TABLE].Rows[Index][QUIT_SKNAME] = value;
			}
		}
		
        // 規格    
		public string QuitSpec
		{
            get
            {
                if (_index < QuotitemTable.Rows.Count  && _index >= 0)
                            return GetValue<string>(QUIT_SPEC);
                            else 
                    throw new ArgumentOutOfRangeException("Index");

           }
			set
			{
				if(value != null && value.Length > 60)
					throw new System.ArgumentOutOfRangeException("Invalid value for QuitSpec", value, value.ToString());
				Tables[QUOTITEM_TABLE].Rows[Index][QUIT_SPEC] = value;
			}
		}
		
        // 単価    
		public decimal QuitPrice
		{
            get
            {
                // An unset price reads as 0m, the same as a price explicitly set to zero.
                if (_index < QuotitemTable.Rows.Count  && _index >= 0)
                            return GetValue<decimal>(QUIT_PRICE);
                            else 
                    throw new ArgumentOutOfRangeException("Index");

           }
			set
			{
				Tables[QUOTITEM_TABLE].Rows[Index][QUIT_PRICE] = value;
			}
		}
		
        // 単位    
		public string QuitUnit
		{
            get
            {
                if (_index < QuotitemTable.Rows.Count  && _index >= 0)
                            return GetValue<string>(QUIT_UNIT);
                            else 
                    throw new ArgumentOutOfRangeException("Index");

           }
			set
			{
				// Units allow up to 50 characters, unlike the 18-character code fields.
				if(value != null && value.Length > 50)
					throw new System.ArgumentOutOfRangeException("Invalid value for QuitUnit", value, value.ToString());
				Tables[QUOTITEM_TABLE].Rows[Index][QUIT_UNIT] = value;
			}
		}
		
        // 数量    
		public double QuitQty
		{
            get
            {
                // Quantity is a double column while price and subtotal are decimal, so arithmetic
                // mixing them needs an explicit conversion.
                if (_index < QuotitemTable.Rows.Count  && _index >= 0)
                            return GetValue<double>(QUIT_QTY);
                            else 
                    throw new ArgumentOutOfRangeException("Index");

           }
			set
			{
				Tables[QUOTITEM_TABLE].Rows[Index][QUIT_QTY] = value;
			}
		}
		
        // 単位フラグ    
		public bool QuitUnitFg
		{
            get
            {
                // An unset flag reads as false.
                if (_index < QuotitemTable.Rows.Count  && _index >= 0)
                            return GetValue<bool>(QUIT_UNIT_FG);
                            else 
                    throw new ArgumentOutOfRangeException("Index");

           }
			set
			{
				Tables[QUOTITEM_TABLE].Rows[Index][QUIT_UNIT_FG] = value;
			}
		}
		
        // 値引き額    
		public Int16 QuitDis
		{
            get
            {
                if (_index < QuotitemTable.Rows.Count  && _index >= 0)
                            return GetValue<Int16>(QUIT_DIS);
                            else 
                    throw new ArgumentOutOfRangeException("Index");

           }
			set
			{
				// Int16 limits the stored discount to -32768 through 32767; a wider amount must be
				// narrowed by the caller before assignment.
				Tables[QUOTITEM_TABLE].Rows[Index][QUIT_DIS] = value;
			}
		}
		
        // 小計    
		public decimal QuitStot
		{
            get
            {
                if (_index < QuotitemTable.Rows.Count  && _index >= 0)
                            return GetValue<decimal>(QUIT_STOT);
                            else 
                    throw new ArgumentOutOfRangeException("Index");

           }
			set
			{
				// The subtotal is stored as given; this class never derives it from price,
				// quantity or discount.
				Tables[QUOTITEM_TABLE].Rows[Index][QUIT_STOT] = value;
			}
		}
		
        // 備考    
		public string QuitRemark
		{
            get
            {
                if (_index < QuotitemTable.Rows.Count  && _index >= 0)
                            return GetValue<string>(QUIT_REMARK);
                            else 
                    throw new ArgumentOutOfRangeException("Index");

           }
			set
			{
				// Remarks allow up to 500 characters; a 501-character remark throws.
				if(value != null && value.Length > 500)
					throw new System.ArgumentOutOfRangeException("Invalid value for QuitRemark", value, value.ToString());
				Tables[QUOTITEM_TABLE].Rows[Index][QUIT_REMARK] = value;
			}
		}
		
        // 付款方式    
		public Int16 QuitPaymode
		{
            get
            {
                // An unset pay mode reads as 0, the same as a stored code of 0.
                if (_index < QuotitemTable.Rows.Count  && _index >= 0)
                            return GetValue<Int16>(QUIT_PAYMODE);
                            else 
                    throw new ArgumentOutOfRangeException("Index");

           }
			set
			{
				Tables[QUOTITEM_TABLE].Rows[Index][QUIT_PAYMODE] = value;
			}
		}
		
        // 付款条件    
		public Int16 QuitPayterm
		{
            get
            {
                if (_index < QuotitemTable.Rows.Count  && _index >= 0)
                            return GetValue<Int16>(QUIT_PAYTERM);
                            else 
                    throw new ArgumentOutOfRangeException("Index");

           }
			set
			{
				Tables[QUOTITEM_TABLE].Rows[Index][QUIT_PAYTERM] = value;
			}
		}
		
        // 倉庫    
		public string QuitWhse
		{
            get
            {
                if (_index < QuotitemTable.Rows.Count  && _index >= 0)
                            return GetValue<string>(QUIT_WHSE);
                            else 
                    throw new ArgumentOutOfRangeException("Index");

           }
			set
			{
				// Warehouse codes share the 18-character limit of QuitNo and QuitSkno.
				if(value != null && value.Length > 18)
					throw new System.ArgumentOutOfRangeException("Invalid value for QuitWhse", value, value.ToString());
				Tables[QUOTITEM_TABLE].Rows[Index][QUIT_WHSE] = value;
			}
		}
		
        // 摘要    
		public string QuitDefualt
		{
            get
            {
                if (_index < QuotitemTable.Rows.Count  && _index >= 0)
                            return GetValue<string>(QUIT_DEFUALT);
                            else 
                    throw new ArgumentOutOfRangeException("Index");

           }
			set
			{
				// Limit of 500 characters, the same as QuitRemark.
				if(value != null && value.Length > 500)
					throw new System.ArgumentOutOfRangeException("Invalid value for QuitDefualt", value, value.ToString());
				Tables[QUOTITEM_TABLE].Rows[Index][QUIT_DEFUALT] = value;
			}
		}
		

        /// <summary>
        /// Any int is accepted, including negatives: getters reject it with
        /// ArgumentOutOfRangeException, while setters fail in the row indexer.
        /// </summary>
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
            // Each column type must match its property type exactly, because GetValue unboxes.
            // Changing QUIT_DIS to Int32 would make the Int16 unbox throw InvalidCastException.
            DataTable dt = new DataTable(QUOTITEM_TABLE);
            dt.Columns.Add(QUIT_NO, typeof(string));
            dt.Columns.Add(QUIT_SEQ, typeof(Int32));
            dt.Columns.Add(QUIT_SKNO, typeof(string));
            dt.Columns.Add(QUIT_SKNAME, typeof(string));
            dt.Columns.Add(QUIT_SPEC, typeof(string));
            dt.Columns.Add(QUIT_PRICE, typeof(decimal));
            dt.Columns.Add(QUIT_UNIT, typeof(string));
            dt.Columns.Add(QUIT_QTY, typeof(double));
            dt.Columns.Add(QUIT_UNIT_FG, typeof(bool));
            dt.Columns.Add(QUIT_DIS, typeof(Int16));
            dt.Columns.Add(QUIT_STOT, typeof(decimal));
            dt.Columns.Add(QUIT_REMARK, typeof(string));
            dt.Columns.Add(QUIT_PAYMODE, typeof(Int16));
            dt.Columns.Add(QUIT_PAYTERM, typeof(Int16));
            dt.Columns.Add(QUIT_WHSE, typeof(string));
            dt.Columns.Add(QUIT_DEFUALT, typeof(string));
            dt.Columns.Add(付款方式, typeof(string));
            dt.Columns.Add(付款条件, typeof(string));
            
            Tables.Add(dt);
        }

        public void NewRow()
        {
            // The row takes the table's schema with every column DBNull, which GetValue reads as
            // defaults; Index must then be set to Rows.Count - 1 to edit it.
            DataRow dr = Tables[QUOTITEM_TABLE].NewRow();
            Tables[QUOTITEM_TABLE].Rows.Add(dr);
        }

        // 現在行の列値取得（未設定の場合は既定値）
        private T GetValue<T>(string column)
        {
            // No range check of its own; every getter checks Index before calling it.
            object value = Tables[QUOTITEM_TABLE].Rows[Index][column];
            // DBNull becomes default(T): null for string, 0 for numbers, false for bool. Any other
            // value is unboxed as exactly T.
            return Convert.IsDBNull(value) ? default(T) : (T)value;
        }
        #endregion
    }
}
