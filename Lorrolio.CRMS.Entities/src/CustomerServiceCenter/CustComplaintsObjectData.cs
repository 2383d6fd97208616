/*
 * Wraps a DataSet with one CUST_COMPLAINTS_OBJECT table and gives it a cursor-style API: Index
 * picks a row, and each typed property reads or writes one column of that row. Callers add rows
 * with NewRow, then point Index at the row they want before touching properties. Getters check
 * Index against the row count and turn empty cells into "" or 0 through ObjectToString. Setters
 * skip the index check and enforce only string length limits.
 */
using System;
using System.Data;

namespace Lorrolio.CRMS.Entities.CustomerServiceCenter
{
	/**
	 * CustComplaintsObjectData Typed Dataset Class
	 *
	 * Description: 
	 *	This Class holds one or more CUST_COMPLAINTS_OBJECT records
	 *	in a dataset object
	 */
	[Serializable()]
	public class CustComplaintsObjectData : DataSet
	{

		//****** Members ***********

		public  const string CUST_COMPLAINTS_OBJECT_TABLE = "CUST_COMPLAINTS_OBJECT";
		public	const string CMO_KEY = "CMO_KEY";
		public	const string CMO_CMP_NO = "CMO_CMP_NO";
		public	const string CMO_OBJECT_TYPE = "CMO_OBJECT_TYPE";
		public	const string CMO_OBJECT_ID = "CMO_OBJECT_ID";

		/// <summary>
		/// Current row position, shared by every column property. It starts at 0, so after the
		/// first NewRow the properties address that row with no further setup.
		/// </summary>
		private int _index = 0;

		//****** Constructor Logic ******

		public CustComplaintsObjectData()
		{
			BuildDataTables();
		}

		// Constructor for serialization
		public CustComplaintsObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) 
		{
		}
		
		//****** Methods ***********

		public DataTable CustComplaintsObjectTable
		{
			get
			{
				// This checks only that some table exists, not that it is this one. After the
				// default constructor there is always exactly one table.
				if(Tables.Count > 0)
				{
					return Tables[CUST_COMPLAINTS_OBJECT_TABLE];
				}
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
		}

		public string CmoKey
		{
			get
			{
				// The range test runs before the row is touched. With an empty table (Count 0),
				// every Index value fails and raises ArgumentOutOfRangeException naming "Index".
				if(_index < CustComplaintsObjectTable.Rows.Count && _index >= 0)
					return Convert.ToString(ObjectToString(Tables[CUST_COMPLAINTS_OBJECT_TABLE].Rows[Index][CMO_KEY],typeof(string)));
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				// Strings of up to 18 characters pass and 19 are rejected before anything is
				// written; null skips the length test.
				if (value != null && value.Length > 18) 
					throw new ArgumentOutOfRangeException("Invalid value for CmoKey", value, value.ToString());
					
				// Unlike the getter, this does not test Index first, so a bad Index fails inside
				// the row collection with its own exception.
				Tables[CUST_COMPLAINTS_OBJECT_TABLE].Rows[Index][CMO_KEY] = value;
			}
		}
		
		public string CmoCmpNo
		{
			get
			{
				if(_index < CustComplaintsObjectTable.Rows.Count && _index >= 0)
					return Convert.ToString(ObjectToString(Tables[CUST_COMPLAINTS_OBJECT_TABLE].Rows[Index][CMO_CMP_NO],typeof(string)));
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				if (value != null && value.Length > 18) 
					throw new ArgumentOutOfRangeException("Invalid value for CmoCmpNo", value, value.ToString());
					
				Tables[CUST_COMPLAINTS_OBJECT_TABLE].Rows[Index][CMO_CMP_NO] = value;
			}
		}
		
		public short CmoObjectType
		{
			get
			{
				// Passing typeof(Int16) makes an empty cell read as 0: "Int16" lowercases to
				// "int16", ObjectToString returns "0", and Convert.ToInt16 gives 0. A stored 5
				// comes back as "5" and then 5.
				if(_index < CustComplaintsObjectTable.Rows.Count && _index >= 0)
					return Convert.ToInt16(ObjectToString(Tables[CUST_COMPLAINTS_OBJECT_TABLE].Rows[Index][CMO_OBJECT_TYPE],typeof(Int16)));
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				Tables[CUST_COMPLAINTS_OBJECT_TABLE].Rows[Index][CMO_OBJECT_TYPE] = value;
			}
		}
		
		public string CmoObjectId
		{
			get
			{
				if(_index < CustComplaintsObjectTable.Rows.Count && _index >= 0)
					return Convert.ToString(ObjectToString(Tables[CUST_COMPLAINTS_OBJECT_TABLE].Rows[Index][CMO_OBJECT_ID],typeof(string)));
				
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
			}
			set
			{
				if (value != null && value.Length > 18) 
					throw new ArgumentOutOfRangeException("Invalid value for CmoObjectId", value, value.ToString());
					
				Tables[CUST_COMPLAINTS_OBJECT_TABLE].Rows[Index][CMO_OBJECT_ID] = value;
			}
		}

		/// <summary>
		/// Any int is accepted here; a bad value only shows up on the next property access.
		/// </summary>
		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}

		private void BuildDataTables()
		{				
			DataTable tableCUST_COMPLAINTS_OBJECT = new DataTable(CUST_COMPLAINTS_OBJECT_TABLE);			
			
			tableCUST_COMPLAINTS_OBJECT.Columns.Add(CMO_KEY, typeof(string));
			tableCUST_COMPLAINTS_OBJECT.Columns.Add(CMO_CMP_NO, typeof(string));
			tableCUST_COMPLAINTS_OBJECT.Columns.Add(CMO_OBJECT_TYPE, typeof(Int16));
			tableCUST_COMPLAINTS_OBJECT.Columns.Add(CMO_OBJECT_ID, typeof(string));

			Tables.Add(tableCUST_COMPLAINTS_OBJECT);			
		}

		/// <summary>
		/// Appends a row with every column DBNull and leaves Index unchanged. To fill the new row,
		/// set Index to Rows.Count - 1 first.
		/// </summary>
		public void NewRow()
		{
			DataRow newRow = Tables[CUST_COMPLAINTS_OBJECT_TABLE].NewRow();

			// Add new row to rows collection of row
			Tables[CUST_COMPLAINTS_OBJECT_TABLE].Rows.Add(newRow);
		}		

		/// <summary>
		/// Return string equvalent of Property for Null DB Values
		/// Handle byte data as well
		/// </summary>
		/// <param name="o"></param>
		/// <param name="t"></param>
		/// <returns></returns>
		private string ObjectToString(object o , Type t)
		{
			// For null or DBNull, the placeholder is chosen by the lowercased type name. This file
			// passes only typeof(string) (name "String", giving "") and typeof(Int16) (name
			// "Int16", giving "0").
			if (o is System.DBNull || o == null)
			{
				switch(t.Name.ToLower())
				{
					case "string":
						return "";
					case "int":
					case "int32":
					case "int16":
					case "short":						
					case "folat":						
					case "decemal":						
					case "double":						
						return "0";
					case "byte[]":						
						byte[] b = new byte[1];
						return  b.ToString();
					case "DateTime":
						return "1900-1-1";
					case "boolean":
						return true.ToString();
				}
			}

			// A non-null value uses its own ToString; for example, a short 7 becomes "7".
			return o.ToString();
		}
	}
}
