/*
 * Keeps customer hobby rows in a DataSet whose single table has a string key column and an int
 * number column, and reads or writes one row at a time. Index picks the row used by CustKey and
 * CustHbyNo. To add a record, call NewRow, set Index to the new row's position, then assign the
 * properties.
 */
using System;

using System.Data;



namespace Lorrolio.CRMS.Entities.CustomerData

{

	#region CustHobbyData

	/// <summary>

	/// Abstraction of a collection of CustHobbys  Rows. 

	/// </summary>

	[Serializable()]

	public class CustHobbyData : DataSet

	{

		

		#region Constants for columns CUST_HOBBY_TABLE

		public const  string CUST_HOBBY_TABLE="CUST_HOBBY";

		public const  string CUST_KEY="CUST_KEY";

		public const  string CUST_HBY_NO="CUST_HBY_NO";

		#endregion

    

		

		/// <summary>
		/// Starts at 0, and NewRow never moves it.
		/// </summary>
		private int _index =0;



		public CustHobbyData()

		{ 

		BuildDataTables();

		}

		public CustHobbyData(System.Runtime.Serialization.SerializationInfo info,System.Runtime.Serialization.StreamingContext context)

			: base(info, context)

		{

			

		}

		#region properties



		public System.Data.DataTable CustHobbyTable

		{

			get

			{

				if (this.Tables.Count >0)

					{

					return this.Tables[CUST_HOBBY_TABLE];

					}

				else

					{

						throw new System.ArgumentOutOfRangeException("Index");		

					}

			}

		}


		
		public string CustKey

		{

			get

			{

				if (_index < CustHobbyTable.Rows.Count && _index >=0)

					return this.Tables[CUST_HOBBY_TABLE].Rows[Index][CUST_KEY]is System.DBNull ? System.String.Empty:this.Tables[CUST_HOBBY_TABLE].Rows[Index][CUST_KEY].ToString();

				else

				{

					throw new System.ArgumentOutOfRangeException("Index");

				}

			}

			// There is no Index check here, so a bad Index fails in the row lookup. Keys over 18
			// characters are rejected, and null passes the check.
			set

			{  if (value != null && value.Length > 18)

				throw new System.ArgumentOutOfRangeException ("Invalid value for CustKey", value, value.ToString());

			this.Tables[CUST_HOBBY_TABLE].Rows[Index][CUST_KEY] = value;

			}

		}

		

		public int CustHbyNo

		{

			get

			{

				// An unset number reads as -1, not 0.
				if (_index < CustHobbyTable.Rows.Count && _index >=0)

					return this.Tables[CUST_HOBBY_TABLE].Rows[Index][CUST_HBY_NO]is System.DBNull ? -1:(int)this.Tables[CUST_HOBBY_TABLE].Rows[Index][CUST_HBY_NO];

				else

				{

					throw new System.ArgumentOutOfRangeException("Index");

				}

			}

			set

			{  

			this.Tables[CUST_HOBBY_TABLE].Rows[Index][CUST_HBY_NO] = value;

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

				_index=value;

			}

		}

		#endregion



		#region methods

		private void BuildDataTables()

		{

			DataTable table = new DataTable (CUST_HOBBY_TABLE);
			table.Columns.Add(CUST_KEY,typeof(string));

			table.Columns.Add(CUST_HBY_NO,typeof(int));

			this.Tables.Add(table);

		}

		

		/// <summary>
		/// Appends a row with both cells DBNull and leaves Index alone. With two rows present, set
		/// Index to 2 to edit the new one.
		/// </summary>
		public void NewRow()

		{

			System.Data.DataRow newRow;

			newRow =Tables[CUST_HOBBY_TABLE].NewRow();

			Tables[CUST_HOBBY_TABLE].Rows.Add(newRow);

		}

        #endregion



	}

	#endregion

}
