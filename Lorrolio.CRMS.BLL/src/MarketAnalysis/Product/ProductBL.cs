/*
 * Business-layer wrapper over ProductDA for product lookups, search, create, update, picture
 * retrieval and delete. Most methods pass their arguments straight through. Three places reshape
 * input first. Search copies an ArrayList into a SqlParameter array. Create and update turn a
 * column-name-to-value Hashtable into typed SqlParameters. Selection joins product codes into a
 * quoted SQL IN list. A single ProductDA instance is held per ProductBL object and shared by every
 * call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Lorrolio.CRMS.Entities.MarketAnalysis;
using Lorrolio.CRMS.DAL.MarketAnalysis.Product;

namespace Lorrolio.CRMS.BLL.MarketAnalysis.Product
{
	/// <summary>
	/// 配置項商品資訊的邏輯實現
	/// </summary>
	public class ProductBL
	{	
		ProductDA da = new ProductDA();


		public DataTable GetAllProd(bool showStop)
		{
			return da.GetAllProd(showStop);
		}

		public DataTable GetAllProdClassName()
		{
			return da.GetAllProdClass();
		}

		public DataTable GetAllProdUM()
		{
			return da.GetAllProdUM();
		}


		public DataTable SearchProduct(string filter, ArrayList pms)
		{
			// Sized to the list so every element has a slot; elements that are not SqlParameter
			// end up as null entries because of the as cast.
			SqlParameter[] parms = new SqlParameter[pms.Count];

			for(int i=0; i <= parms.Length-1; i++)
			{
                parms[i] = pms[i] as SqlParameter;
			}

			return da.SearchProduct(filter,parms);
		}

		public bool ExistsProduct(string ProdCd)
		{
			return da.ExistsProduct(ProdCd);
		}

		
		public int CreateNewProduct(Hashtable parms)
		{
			// The array size equals the number of Hashtable entries, and order follows Hashtable
			// enumeration, not the order keys were added.
			SqlParameter[] sqlparms = new SqlParameter[parms.Count];
			int i = 0;

			foreach(System.Collections.DictionaryEntry d in parms)
			{
				SqlParameter parm = new SqlParameter();

				// Keys are matched by exact column name; each parameter name is the key prefixed
				// with "@", so "PROD_UNIT_PRICE" becomes "@PROD_UNIT_PRICE".
				if(d.Key as string == "PROD_UNIT_PRICE" || d.Key as string == "PROD_NADIR_PRICE")
				{
					parm.ParameterName = "@" + d.Key;
					parm.SqlDbType = SqlDbType.Money;
					// An empty-string price is stored as 0 rather than rejected; the value itself
					// must be non-null because ToString is called on it.
					if(d.Value.ToString()!="")
					{
						parm.Value = Convert.ToDouble(d.Value);
					}
					else
					{
						parm.Value = 0;
					}
				}
				else if(d.Key as string == "PROD_MAINT_DT" || d.Key as string == "PROD_CREATE_DT" || d.Key as string == "PROD_LST_MAINT_DT")
				{
					parm.ParameterName = "@" + d.Key;
					parm.SqlDbType = SqlDbType.DateTime;
					// Unlike the update path, create has no empty-string check here, so every date
					// key must hold a value Convert.ToDateTime accepts.
					parm.Value = Convert.ToDateTime(d.Value);
				}
				else if(d.Key as string == "PROD_PICTURE")
				{
					parm.ParameterName = "@" + d.Key;
					parm.SqlDbType = SqlDbType.Image;
					// A null picture is sent as DBNull so the column is written as SQL NULL.
					if(d.Value == null)
						parm.Value = DBNull.Value;
					else
						parm.Value = d.Value;
				}
				else 
				{
					parm.ParameterName = "@" + d.Key;
					parm.SqlDbType = SqlDbType.NVarChar;
					parm.Size = 500;
					// Any other key is sent as NVarChar(500); the as string cast turns a
					// non-string value into null.
					parm.Value = d.Value as string;
				}

				sqlparms[i] = parm;
				i++;
			}

			return da.CreateProduct(sqlparms);
		}


		public int UpdateProduct(Hashtable parms)
		{
			SqlParameter[] sqlparms = new SqlParameter[parms.Count];
			int i = 0;

			foreach(System.Collections.DictionaryEntry d in parms)
			{
				SqlParameter parm = new SqlParameter();

				// Same key-to-parameter mapping as CreateNewProduct, with three differences:
				// prices use Convert.ToDecimal, empty dates become DBNull, and PROD_CREATE_DT is
				// not in the date list, so it falls through to NVarChar.
				if(d.Key.ToString() == "PROD_UNIT_PRICE" || d.Key.ToString() == "PROD_NADIR_PRICE")
				{
					parm.SqlDbType = SqlDbType.Money;
					parm.ParameterName = "@" + d.Key.ToString();
					if(d.Value.ToString() == "")
					{
						parm.Value = 0;
					}
					else
					{
						parm.Value = Convert.ToDecimal(d.Value);
					}
				}
				else if(d.Key.ToString() == "PROD_MAINT_DT" || d.Key.ToString() == "PROD_LST_MAINT_DT")
				{
					parm.SqlDbType = SqlDbType.DateTime;
					parm.ParameterName = "@" + d.Key.ToString();
					if(d.Value.ToString() == "")
					{
						parm.Value = DBNull.Value;
					}
					else
					{
						parm.Value = Convert.ToDateTime(d.Value);
					}
				}
				else if(d.Key as string == "PROD_PICTURE")
				{
					parm.ParameterName = "@" + d.Key;
					parm.SqlDbType = SqlDbType.Image;
					if(d.Value == null)
						parm.Value = DBNull.Value;
					else
						parm.Value = d.Value;
				}
				else 
				{
					parm.SqlDbType = SqlDbType.NVarChar;
					parm.Size = 500;
					parm.ParameterName = "@" + d.Key.ToString();
					// ToString is used here instead of an as cast, so each remaining value must be
					// non-null.
					parm.Value = d.Value.ToString();
				}
				
				sqlparms[i] = parm;
				i++;
			}

			return da.UpdateProduct(sqlparms);
		}

		
		public ProductDO GetProdFromProdCD(string prodCD)
		{
			return da.GetProdFromProdCD(prodCD);
		}


		public DataTable GetProductInfoFromProdCD(string prodCD)
		{
			return da.GetProductInfoFromProdCD(prodCD);
		}


		public byte[] GetProdPicture(string prodCD)
		{
		    return da.GetProdPicture(prodCD);	
		}


		public ProductSelect GetSelectProduct(ArrayList prodCds)
		{
			// 判斷傳入的datatable是否有資料
			if(prodCds.Count > 0 )
			{
				// Builds a quoted IN list with embedded single quotes doubled: codes P1 and O'K
				// give "('P1','O''K')".
				string strCon = "(";
				for(int i =0;i <= prodCds.Count -1; i ++)
				{
					strCon = strCon + "'" + prodCds[i].ToString().Replace("'", "''") + "',";
				}
				// Substring drops the trailing comma left by the loop before the closing
				// parenthesis is added.
				strCon = strCon.Substring(0,strCon.Length-1) + ")";

				return da.GetSelectProds(strCon);
			}
			else
				return null;
		}

		public ArrayList DeleteProduct(ArrayList prodCDs)
		{
			ArrayList al = new ArrayList();
			// An empty list returns the fresh empty ArrayList without calling the data layer.
			if(prodCDs.Count > 0)
			{
				al = da.DeleteProd(prodCDs);
			}

			return al;
		}
	}
}
