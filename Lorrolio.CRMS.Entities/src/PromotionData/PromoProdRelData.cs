/*
 * Typed DataSet that wraps one promotion-to-product table behind a row cursor. Index selects a
 * row, and each column property reads or writes that row. The usual sequence is NewRow, then
 * setting Index to the new row, then assigning the properties. Getters check Index against the row
 * count. Setters skip that check and let the row collection's indexer throw. The table has no
 * primary key, so duplicate promotion and product pairs are accepted.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
namespace Lorrolio.CRMS.Entities.PromotionData
{
	[Serializable]
	public class PromoProdRelData : DataSet
	{
		#region Constructors

		public PromoProdRelData() 
		{
			BuildDataTables();
		}

		public PromoProdRelData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Looks the table up by name. The count check only catches a DataSet with no tables at
		/// all, such as one deserialized empty.
		/// </summary>
		public DataTable PromoProdRelTable
		{
			get
			{
				if(Tables.Count > 0) 
				{
					return Tables[PROMO_PROD_REL_TABLE];
				} 
				else 
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
		}
		#endregion

		#region Properties


		public int PpdPromId
		{
			get 
			{
				// On a row freshly added by NewRow the field is DBNull, and unboxing it to int
				// throws InvalidCastException.
				if(_index < this.PromoProdRelTable.Rows.Count && _index >= 0)
					return (int)Tables[PROMO_PROD_REL_TABLE].Rows[Index][PPD_PROM_ID];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				Tables[PROMO_PROD_REL_TABLE].Rows[Index][PPD_PROM_ID] = value;
			}
		}

		public string PpdProdCd
		{
			get 
			{
				if(_index < this.PromoProdRelTable.Rows.Count && _index >= 0)
					return (string)Tables[PROMO_PROD_REL_TABLE].Rows[Index][PPD_PROD_CD];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				// A null value skips the length check, while a 13-character code throws before
				// anything is written.
				if ( value != null && value.Length > 12)
					throw new ArgumentOutOfRangeException("Invalid value for PpdProdCd",value, value.ToString());

				Tables[PROMO_PROD_REL_TABLE].Rows[Index][PPD_PROD_CD] = value;
			}
		}

		public string PpdProdScript
		{
			get 
			{
				if(_index < this.PromoProdRelTable.Rows.Count && _index >= 0)
					return (string)Tables[PROMO_PROD_REL_TABLE].Rows[Index][PPD_PROD_SCRIPT];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				if ( value != null && value.Length > 500)
					throw new ArgumentOutOfRangeException("Invalid value for PpdProdScript",value, value.ToString());

				Tables[PROMO_PROD_REL_TABLE].Rows[Index][PPD_PROD_SCRIPT] = value;
			}
		}

		public DateTime PpdLstMaintDt
		{
			get 
			{
				if(_index < this.PromoProdRelTable.Rows.Count && _index >= 0)
					return (DateTime)Tables[PROMO_PROD_REL_TABLE].Rows[Index][PPD_LST_MAINT_DT];
				else
					throw new ArgumentOutOfRangeException("Index");
			}
			set 
			{
				Tables[PROMO_PROD_REL_TABLE].Rows[Index][PPD_LST_MAINT_DT] = value;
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


		#region Methods

		private void BuildDataTables()
		{
			DataTable dtTable = new DataTable(PROMO_PROD_REL_TABLE);
			dtTable.Columns.Add(PPD_PROM_ID, typeof(Int32));
			dtTable.Columns.Add(PPD_PROD_CD, typeof(String));
			dtTable.Columns.Add(PPD_PROD_SCRIPT, typeof(String));
			dtTable.Columns.Add(PPD_LST_MAINT_DT, typeof(DateTime));
			
			Tables.Add(dtTable);
		}

		/// <summary>
		/// Appends a row whose fields are all DBNull and leaves Index unchanged. To fill that row,
		/// set Index to Rows.Count - 1 first.
		/// </summary>
		public void NewRow()
		{
			DataRow row = this.Tables[PROMO_PROD_REL_TABLE].NewRow();
			this.Tables[PROMO_PROD_REL_TABLE].Rows.Add(row);
		}
		#endregion

		#region Constants

		public const string PROMO_PROD_REL_TABLE = "PROMO_PROD_REL";

		public const string PPD_PROM_ID = "PPD_PROM_ID";

		public const string PPD_PROD_CD = "PPD_PROD_CD";

		public const string PPD_PROD_SCRIPT = "PPD_PROD_SCRIPT";

		public const string PPD_LST_MAINT_DT = "PPD_LST_MAINT_DT";


		#endregion

		/// <summary>
		/// The cursor is shared by every column property and starts at the first row.
		/// </summary>
		private int _index =0;

	}
}
