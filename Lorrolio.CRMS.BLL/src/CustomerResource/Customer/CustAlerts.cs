/*
 * Turns caller-supplied hashtables of column values into SQL parameters for creating and updating
 * customer alerts. Listing, lookup, deletion and alert-indicator queries go straight to
 * CustAlertsDA.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.DAL.CustomerResource.Customer;

namespace Lorrolio.CRMS.BLL.CustomerResource.Customer
{
	/// <summary>
	/// CustAlert 的摘要说明。
	/// </summary>
	public class CustAlerts
	{
		private CustAlertsDA da = new CustAlertsDA();
		public CustAlerts()
		{
		}
		public DataTable GetCustAlertsList(String CustKey)
		{
			return da.GetCustAlertsList(CustKey);
		}
		//增加客户服务提醒
		public int CreateCustAlerts(Hashtable parms)
		{
			// Builds one parameter per hashtable entry, named "@" plus the key. Entries arrive in
			// Hashtable enumeration order, which is unspecified, so the parameters can only be
			// matched by name.
			SqlParameter [] cp = new SqlParameter[parms.Count];
			int i=0;
			foreach(DictionaryEntry de in parms)
			{
				SqlParameter p = new SqlParameter();
				// Only CAL_LST_MAINT_DT and CAL_CREATE_DT become DateTime parameters.
				// Convert.ToDateTime turns a null value into DateTime.MinValue and throws
				// FormatException on text it cannot parse.
				if(de.Key as String =="CAL_LST_MAINT_DT" || de.Key as String =="CAL_CREATE_DT")
				{
					p.ParameterName = "@"+de.Key;
					p.SqlDbType = System.Data.SqlDbType.DateTime;
					p.Value = Convert.ToDateTime(de.Value);
				}
				else
				{
					p.ParameterName = "@"+ de.Key;
					p.SqlDbType = System.Data.SqlDbType.NVarChar;
					p.Size =500;
					// The as cast keeps only string values, so an entry whose value is the int 7
					// yields an NVarChar parameter with a null value.
					p.Value = (de.Value as String);
				}
				cp[i] = p;
				i++;
			}
			return  da.CreateCustAlert(cp);
		}
		//更改提醒
		public int UpdateCustAlerts(Hashtable parms)
		{
			// Builds parameters exactly as CreateCustAlerts does, with the same date and string
			// rules.
			SqlParameter [] cp = new SqlParameter[parms.Count];
			int i=0;
			foreach(DictionaryEntry de in parms)
			{
				SqlParameter p = new SqlParameter();
				if(de.Key as String =="CAL_LST_MAINT_DT" || de.Key as String =="CAL_CREATE_DT")
				{
					p.ParameterName = "@"+de.Key;
					p.SqlDbType = System.Data.SqlDbType.DateTime;
					p.Value = Convert.ToDateTime(de.Value);
				}
				else
				{
					p.ParameterName = "@"+ de.Key;
					p.SqlDbType = System.Data.SqlDbType.NVarChar;
					p.Size =500;
					p.Value = (de.Value as String);
				}
				cp[i] = p;
				i++;
			}
			return da.UpdateCustAlert(cp );
		}
		//删除客户服务提醒
		public int DeleteCustAlert(	ArrayList CALKEYS)
		{
			return da.DeleteCustAlerts(CALKEYS);
		}
		public DataTable GetCustAlertInfo(String CALKEY)
		{
			return da.GetCustAlertInfo(CALKEY);
		}
		//取得所以提醒类型
		public DataTable GetAllAlerInd()
		{
			return da.GetAllAlerInd();
		}
		public int GetCustCurrentAlertInd(String CustKey, out String Info)
		{
			return da.GetCustCurrentAlertInd(CustKey, out Info);
		}
	}
}
