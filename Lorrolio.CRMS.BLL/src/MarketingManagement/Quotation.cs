/*
 * Static pass-through layer for quotations over the static QuotationDA. It handles quotation
 * master and item records, product lookups and customer lookups. It also covers searches and the
 * delete, insert and update operations. No state is kept, since every method is static. Only
 * DeleteQuotation(DataTable) does work of its own. It walks the table's deleted rows and issues
 * one delete per quotation number.
 */
using System.Data;

namespace Lorrolio.CRMS.BLL.MarketingManagement
{
	/// <summary>
	/// Quotation 的摘要描述。
	/// </summary>
	public class Quotation
	{
		public static Lorrolio.CRMS.Entities.MarketingManagement.QuotitemData GetProductByID(string quitNo)
		{
			return Lorrolio.CRMS.DAL.MarketingManagement.QuotationDA.GetProductByID(quitNo);
		}

		/// <summary>
		/// Two overloads look up products: one by serial and short description, the other by
		/// product code.
		/// </summary>
		public static System.Data.DataTable GetProductByIDFromProductTable(string prod_serial,string prod_short_desc)
		{
			return Lorrolio.CRMS.DAL.MarketingManagement.QuotationDA.GetProductByIDFromProductTable(prod_serial,prod_short_desc);
		}

		public static System.Data.DataTable GetProductByIDFromProductTable(string prod_cd)
		{
			return Lorrolio.CRMS.DAL.MarketingManagement.QuotationDA.GetProductByIDFromProductTable(prod_cd);
		}

		public static Lorrolio.CRMS.Entities.MarketingManagement.QuotmastData GetQuotmastDataByQuotNo(string QuotNo)
		{
			return Lorrolio.CRMS.DAL.MarketingManagement.QuotationDA.GetQuotmastDataByQuotNo(QuotNo);		
		}

		public static Lorrolio.CRMS.Entities.CustomerData.CustData GetCustData(string cust_num)
		{
			return Lorrolio.CRMS.DAL.MarketingManagement.QuotationDA.GetCustData(cust_num);		
		}


		public static bool Insert(Lorrolio.CRMS.Entities.MarketingManagement.QuotitemData quotitem)
		{
			return Lorrolio.CRMS.DAL.MarketingManagement.QuotationDA.Insert(quotitem);
		}


		public static bool Delete(string quotNo)
		{
			return Lorrolio.CRMS.DAL.MarketingManagement.QuotationDA.Delete(quotNo);
		}


		public static bool Delete(Lorrolio.CRMS.Entities.MarketingManagement.QuotitemData quotitem)
		{
			return Lorrolio.CRMS.DAL.MarketingManagement.QuotationDA.Delete(quotitem);
		}


		/// <summary>
		/// Removes, in the database, the quotations whose rows were deleted from the DataTable. The
		/// table must still hold those changes, so AcceptChanges must not have been called first.
		/// </summary>
		public static bool DeleteQuotation(DataTable dt)
		{
			// GetChanges returns null when no rows are in the Deleted state, so nothing needs
			// removing and the method reports success.
			DataTable dtCancelled = dt.GetChanges(DataRowState.Deleted);
			if (dtCancelled == null)
			{
				return true;
			}
			string seqID;
			foreach (DataRow dr in dtCancelled.Rows)
			{
				// The Original version must be read, because the current values of a deleted row
				// cannot be accessed and would throw.
				seqID = dr["QUOT_NO",DataRowVersion.Original].ToString();
				Lorrolio.CRMS.DAL.MarketingManagement.QuotationDA.DeleteQuotation(seqID);
			}
			// Returns true after the loop; the bool from each DeleteQuotation call is not checked.
			return true;
		}
												

		public static bool DeleteQuotation(string quotNo)
		{
			return Lorrolio.CRMS.DAL.MarketingManagement.QuotationDA.DeleteQuotation(quotNo);
		}


		/// <summary>
		/// When addNullRow is true, the data layer is asked to include an empty row in the returned
		/// table.
		/// </summary>
		public static System.Data.DataTable GetQuotitemDataTable(bool addNullRow)
		{
			return Lorrolio.CRMS.DAL.MarketingManagement.QuotationDA.GetQuotitemDataTable(addNullRow);
		}

        
		public static System.Data.DataTable GetQuotmastDataTable(bool addNullRow)
		{
			return Lorrolio.CRMS.DAL.MarketingManagement.QuotationDA.GetQuotmastDataTable(addNullRow);
		}


		public static bool Insert(Lorrolio.CRMS.Entities.MarketingManagement.QuotmastData quotmast
									,Lorrolio.CRMS.Entities.MarketingManagement.QuotitemData quotitem)
		{
			return Lorrolio.CRMS.DAL.MarketingManagement.QuotationDA.Insert(quotmast,quotitem);
		}


		/// <summary>
		/// The SQL text and parameters are handed to the data layer as they are, together with the
		/// user id.
		/// </summary>
		public static System.Data.DataTable GetSearcheResult(string sql, System.Data.SqlClient.SqlParameter[] parameters, string userID)
		{
			return Lorrolio.CRMS.DAL.MarketingManagement.QuotationDA.GetSearcheResult(sql,parameters,userID);		
		}


		public static bool Update(Lorrolio.CRMS.Entities.MarketingManagement.QuotmastData quotmast
									,Lorrolio.CRMS.Entities.MarketingManagement.QuotitemData quotitem)
		{
			return Lorrolio.CRMS.DAL.MarketingManagement.QuotationDA.Update(quotmast,quotitem);		
		}

        
		public static bool UpdateQuot(Lorrolio.CRMS.Entities.MarketingManagement.QuotmastData quotmast
									,Lorrolio.CRMS.Entities.MarketingManagement.QuotitemData quotitem)

		{
			return Lorrolio.CRMS.DAL.MarketingManagement.QuotationDA.UpdateQuot(quotmast,quotitem);		
		}


		public static bool CheckQuotation(string QuotNo)
		{
			return Lorrolio.CRMS.DAL.MarketingManagement.QuotationDA.CheckQuotation(QuotNo);
		}
	}
}
