/*
 * Keeps customer complaint rows in a DataSet with one nineteen-column table and exposes the row
 * chosen by Index as typed properties. BuildDataTables, run by the public constructor, fixes each
 * column's type. Each getter passes the raw cell and a Type to ObjectToString, which turns DBNull
 * into parseable text, and a Convert call then parses that text back to the property's type.
 * Setters check string lengths and write the value straight into the cell. Callers add a row with
 * NewRow, point Index at it, then assign properties; a fresh row reads back as defaults rather
 * than throwing.
 */
using System;
using System.Data;

namespace Lorrolio.CRMS.Entities.CustomerServiceCenter 
{
	#region CustComplaintData
	/// <summary>
	/// Abstraction of a collection of CustComplaint  Rows. 
	/// </summary>
	[Serializable]
	public class CustComplaintData : DataSet
	{
		#region Constants for columns CUST_COMPLAINTS_TABLE
		/// <summary>
		/// Each constant is both the column name BuildDataTables creates and the key every property
		/// uses to find its cell, so changing a value changes both at once.
		/// </summary>
		public const  string CUST_COMPLAINTS_TABLE="CUST_COMPLAINTS";
		public const  string CCMP_CCMP_NO="CCMP_CCMP_NO";
		public const  string CCMP_CUST_KEY="CCMP_CUST_KEY";
		public const  string CCMP_CCM_KEY="CCMP_CCM_KEY";
		public const  string CCMP_TYPE_CD="CCMP_TYPE_CD";
		public const  string CCMP_EMER_CD="CCMP_EMER_CD";
		public const  string CCMP_CONTENT="CCMP_CONTENT";
		public const  string CCMP_CUST_COMMENTS="CCMP_CUST_COMMENTS";
		public const  string CCMP_EXECUTE_FG="CCMP_EXECUTE_FG";
		public const  string CCMP_DEAL_EMP_NO="CCMP_DEAL_EMP_NO";
		public const  string CCMP_DEAL_DT="CCMP_DEAL_DT";
		public const  string CCMP_CREATE_BY="CCMP_CREATE_BY";
		public const  string CCMP_CREATE_DT="CCMP_CREATE_DT";
		public const  string CCMP_LST_MAINT_BY="CCMP_LST_MAINT_BY";
		public const  string CCMP_LST_MAINT_DT="CCMP_LST_MAINT_DT";
		public const  string CCMP_REMARK="CCMP_REMARK";
		public const  string CCMP_STATUS_CD="CCMP_STATUS_CD";
		public const  string CCMP_DEFAULT="CCMP_DEFAULT";
        public const string CCMP_VISITED_FG = "CCMP_VISITED_FG";
        public const string CCMP_VISITED_DT = "CCMP_VISITED_DT";        
		#endregion
    
		
		/// <summary>
		/// Every property reads this row cursor. It is zero at construction, and NewRow does not
		/// change it, so it must be moved to reach a newly added row.
		/// </summary>
		private int _index =0;

		public CustComplaintData()
		{ 
		    // Without this call Tables is empty and CustComplaintTable throws.
		    BuildDataTables();
		}
		/// <summary>
		/// Deserialization path: BuildDataTables is not called here, so the table comes from the
		/// serialized DataSet handed to the base constructor.
		/// </summary>
		public CustComplaintData(System.Runtime.Serialization.SerializationInfo info,System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			
		}
		#region properties

		public System.Data.DataTable CustComplaintTable
		{
		    get
		    {
				// Only checks that some table exists. The lookup itself is by name, so the table
				// present must be the one named CUST_COMPLAINTS.
				if (this.Tables.Count >0)
				{
					return this.Tables[CUST_COMPLAINTS_TABLE];
				}
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");		
				}
			}
		}
		
		
        public string CcmpCcmpNo
		{
			get
			{
				// Getters throw ArgumentOutOfRangeException when Index is outside 0..Rows.Count-1.
				// For string columns a DBNull cell comes back as an empty string.
				if (_index < CustComplaintTable.Rows.Count && _index >=0)
                    return Convert.ToString(ObjectToString(Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_CCMP_NO], typeof(string)));
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			// Setters skip the Index check, so an out-of-range Index fails inside the row lookup
			// instead. Values over 18 characters are rejected before anything is written, and null
			// passes the length check.
			set
			{  if (value != null && value.Length > 18)
				throw new System.ArgumentOutOfRangeException ("Invalid value for CcmpCcmpNo", value, value.ToString());
			this.Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_CCMP_NO] = value;
			}
		}

        public string CcmpCustKey
		{
			get
			{
				if (_index < CustComplaintTable.Rows.Count && _index >=0)
                    return Convert.ToString(ObjectToString(Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_CUST_KEY], typeof(string)));
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{  if (value != null && value.Length > 18)
				throw new System.ArgumentOutOfRangeException ("Invalid value for CcmpCustKey", value, value.ToString());
			this.Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_CUST_KEY] = value;
			}
		}


        public string CcmpCcmKey
		{
			get
			{
				if (_index < CustComplaintTable.Rows.Count && _index >=0)
                    return Convert.ToString(ObjectToString(Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_CCM_KEY], typeof(string)));
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			set
			{  if (value != null && value.Length > 18)
				throw new System.ArgumentOutOfRangeException ("Invalid value for CcmpCcmKey", value, value.ToString());
			this.Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_CCM_KEY] = value;
			}
		}


        public short CcmpTypeCd
		{
			get
			{
				// The cell is turned into text and parsed back with Convert.ToInt16. DBNull
				// becomes "0", so an unset code reads as 0, the same as a stored 0.
				if (_index < CustComplaintTable.Rows.Count && _index >=0)
                    return Convert.ToInt16(ObjectToString(Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_TYPE_CD], typeof(short)));
				else
				{
					throw new System.ArgumentOutOfRangeException("Index");
				}
			}
			// The short goes into a column declared as short, so the write needs no conversion.
			set
			{  
				this.Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_TYPE_CD] = value;
			}
		}

        public short CcmpEmerCd
        {
            get
            {
                // As with CcmpTypeCd, an unset CcmpEmerCd cannot be told apart from a stored 0.
                if (_index < CustComplaintTable.Rows.Count && _index >= 0)
                    return Convert.ToInt16(ObjectToString(Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_EMER_CD], typeof(short)));
                else
                {
                    throw new System.ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                this.Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_EMER_CD] = value;
            }
        }

        public string CcmpContent
        {
            get
            {
                if (_index < CustComplaintTable.Rows.Count && _index >= 0)
                    return Convert.ToString(ObjectToString(Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_CONTENT], typeof(string)));
                else
                {
                    throw new System.ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // Content, customer comments and default text accept up to 500 characters, the
                // remark up to 100, and the key, employee and user fields up to 18.
                if (value != null && value.Length > 500)
                    throw new System.ArgumentOutOfRangeException("Invalid value for CcmpContent", value, value.ToString());
                this.Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_CONTENT] = value;
            }
        }

        public string CcmpCustComments
        {
            get
            {
                if (_index < CustComplaintTable.Rows.Count && _index >= 0)
                    return Convert.ToString(ObjectToString(Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_CUST_COMMENTS], typeof(string)));
                else
                {
                    throw new System.ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                if (value != null && value.Length > 500)
                    throw new System.ArgumentOutOfRangeException("Invalid value for CcmpCustComments", value, value.ToString());
                this.Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_CUST_COMMENTS] = value;
            }
        }

        /// <summary>
        /// An empty value reads as false because ObjectToString returns "False" for a
        /// null boolean.
        /// </summary>
        public bool CcmpExecuteFg
        {
            get
            {
                if (_index < CustComplaintTable.Rows.Count && _index >= 0)
                    return Convert.ToBoolean(ObjectToString(Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_EXECUTE_FG], typeof(bool)));
                else
                {
                    throw new System.ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // Stored as a bool. Reading it back goes through the text "True" or "False" and
                // Convert.ToBoolean.
                this.Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_EXECUTE_FG] = value;
            }
        }

        public string CcmpDealEmpNo
        {
            get
            {
                if (_index < CustComplaintTable.Rows.Count && _index >= 0)
                    return Convert.ToString(ObjectToString(Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_DEAL_EMP_NO], typeof(string)));
                else
                {
                    throw new System.ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                if (value != null && value.Length > 18)
                    throw new System.ArgumentOutOfRangeException("Invalid value for CcmpDealEmpNo", value, value.ToString());
                this.Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_DEAL_EMP_NO] = value;
            }
        }

        public DateTime CcmpDealDt
        {
            get
            {
                // Dates make a round trip through text: DateTime.ToString, then Convert.ToDateTime
                // with the current culture. Fractions of a second are therefore lost, so
                // 10:15:30.750 reads back as 10:15:30.
                if (_index < CustComplaintTable.Rows.Count && _index >= 0)
                    return Convert.ToDateTime(ObjectToString(Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_DEAL_DT], typeof(DateTime)));
                else
                {
                    throw new System.ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // Any DateTime is stored unchanged; only the read side reduces it to whole
                // seconds.
                this.Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_DEAL_DT] = value;
            }
        }

        public string CcmpCreateBy
        {
            get
            {
                if (_index < CustComplaintTable.Rows.Count && _index >= 0)
                    return Convert.ToString(ObjectToString(Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_CREATE_BY], typeof(string)));
                else
                {
                    throw new System.ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                if (value != null && value.Length > 18)
                    throw new System.ArgumentOutOfRangeException("Invalid value for CcmpCreateBy", value, value.ToString());
                this.Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_CREATE_BY] = value;
            }
        }

        public DateTime CcmpCreateDt
        {
            get
            {
                if (_index < CustComplaintTable.Rows.Count && _index >= 0)
                    return Convert.ToDateTime(ObjectToString(Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_CREATE_DT], typeof(DateTime)));
                else
                {
                    throw new System.ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                this.Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_CREATE_DT] = value;
            }
        }

        public string CcmpLstMaintBy
        {
            get
            {
                if (_index < CustComplaintTable.Rows.Count && _index >= 0)
                    return Convert.ToString(ObjectToString(Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_LST_MAINT_BY], typeof(string)));
                else
                {
                    throw new System.ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                if (value != null && value.Length > 18)
                    throw new System.ArgumentOutOfRangeException("Invalid value for CcmpLstMaintBy", value, value.ToString());
                this.Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_LST_MAINT_BY] = value;
            }
        }

        public DateTime CcmpLstMaintDt
        {
            get
            {
                if (_index < CustComplaintTable.Rows.Count && _index >= 0)
                    return Convert.ToDateTime(ObjectToString(Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_LST_MAINT_DT], typeof(DateTime)));
                else
                {
                    throw new System.ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                this.Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_LST_MAINT_DT] = value;
            }
        }

        public string CcmpRemark
        {
            get
            {
                if (_index < CustComplaintTable.Rows.Count && _index >= 0)
                    return Convert.ToString(ObjectToString(Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_REMARK], typeof(string)));
                else
                {
                    throw new System.ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                if (value != null && value.Length > 100)
                    throw new System.ArgumentOutOfRangeException("Invalid value for CcmpRemark", value, value.ToString());
                this.Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_REMARK] = value;
            }
        }

        public short CcmpStatusCd
        {
            get
            {
                if (_index < CustComplaintTable.Rows.Count && _index >= 0)
                    return Convert.ToInt16(ObjectToString(Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_STATUS_CD], typeof(short)));
                else
                {
                    throw new System.ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // An unset CcmpStatusCd also reads as 0.
                this.Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_STATUS_CD] = value;
            }
        }

        public string CcmpDefault
        {
            get
            {
                if (_index < CustComplaintTable.Rows.Count && _index >= 0)
                    return Convert.ToString(ObjectToString(Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_DEFAULT], typeof(string)));
                else
                {
                    throw new System.ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                if (value != null && value.Length > 500)
                    throw new System.ArgumentOutOfRangeException("Invalid value for CcmpDefault", value, value.ToString());
                this.Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_DEFAULT] = value;
            }
        }
        /// <summary>
        /// Unlike the other getters, this one has no range check. A DBNull
        /// value, which is what a fresh NewRow leaves, reads as false.
        /// </summary>
        public bool CcmpVisitedFg
        {
            get
            {
                return Convert.ToBoolean(ObjectToString(Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_VISITED_FG], typeof(bool)));
            }
            set
            {
                this.Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_VISITED_FG] = value;
            }
        }

        /// <summary>
        /// Same as CcmpVisitedFg: no range check, and an empty visit date reads as
        /// 1900-01-01, like the other date getters.
        /// </summary>
        public DateTime CcmpVisitedDt
        {
            get
            {
                return Convert.ToDateTime(ObjectToString(Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_VISITED_DT], typeof(DateTime)));
            }
            set
            {
                this.Tables[CUST_COMPLAINTS_TABLE].Rows[Index][CCMP_VISITED_DT] = value;
            }
        }
        public int Index 
		{
			get
			{
				return _index;
			}
			// Any int is accepted. Whether it is in range is decided only when a property next
			// reads or writes a row.
			set
			{
				_index=value;
			}
		}
		#endregion

		#region methods
		/// <summary>
		/// Each column's type must agree with its getter. Short, bool and DateTime columns are read
		/// back through Convert.ToInt16, ToBoolean and ToDateTime, and the typeof passed to
		/// ObjectToString picks the default for a DBNull cell.
		/// </summary>
		private void BuildDataTables()
		{
			DataTable table = new DataTable (CUST_COMPLAINTS_TABLE);
			table.Columns.Add(CCMP_CCMP_NO,typeof(string));
            table.Columns.Add(CCMP_CUST_KEY, typeof(string));
            table.Columns.Add(CCMP_CCM_KEY, typeof(string));
            // Short columns reach the "int16" branch of ObjectToString, which is how an empty code
            // becomes 0.
            table.Columns.Add(CCMP_TYPE_CD, typeof(short));
            table.Columns.Add(CCMP_EMER_CD, typeof(short));
            table.Columns.Add(CCMP_CONTENT, typeof(string));
            table.Columns.Add(CCMP_CUST_COMMENTS, typeof(string));
            table.Columns.Add(CCMP_EXECUTE_FG, typeof(bool));
            table.Columns.Add(CCMP_DEAL_EMP_NO, typeof(string));
            table.Columns.Add(CCMP_DEAL_DT, typeof(DateTime));
            table.Columns.Add(CCMP_CREATE_BY, typeof(string));
            table.Columns.Add(CCMP_CREATE_DT, typeof(DateTime));
            table.Columns.Add(CCMP_LST_MAINT_BY, typeof(string));
            table.Columns.Add(CCMP_LST_MAINT_DT, typeof(DateTime));
            table.Columns.Add(CCMP_REMARK, typeof(string));
            table.Columns.Add(CCMP_STATUS_CD, typeof(short));
            table.Columns.Add(CCMP_DEFAULT, typeof(string));
            table.Columns.Add(CCMP_VISITED_FG, typeof(bool));
            table.Columns.Add(CCMP_VISITED_DT, typeof(DateTime));  
			// Added as the only table, so Tables.Count is 1 after construction.
			this.Tables.Add(table);
		}
		
		/// <summary>
		/// The table defines no defaults, so every cell of the added row is DBNull, and Index stays
		/// where it was. With three rows already present, set Index to 3 before assigning fields of
		/// the new one.
		/// </summary>
		public void NewRow()
		{
			System.Data.DataRow newRow;
			newRow =Tables[CUST_COMPLAINTS_TABLE].NewRow();
			Tables[CUST_COMPLAINTS_TABLE].Rows.Add(newRow);
		}

        /// <summary>
        /// Maps DBNull or null to a text default so the Convert call can parse it: string gives "",
        /// numeric names give "0", datetime gives "1900-1-1", and boolean gives "False".
        /// </summary>
        private string ObjectToString(Object o, Type t)
        {
            // Non-null values skip the switch and are returned through ToString directly.
            if (o is DBNull || o == null)
            {
                // Matches on the lower-cased Type.Name, not the C# keyword. typeof(short) gives
                // "int16", typeof(bool) gives "boolean", typeof(DateTime) gives "datetime", and
                // typeof(string) gives "string".
                switch (t.Name.ToLower())
                {
                    case "string":
                        {
                            return String.Empty;
                        }
                    case "int":
                    case "int32":
                    case "int16":
                    case "short":
                    case "folat":
                    case "decemal":
                    case "double":
                        {
                            return "0";
                        }
                    case "byte[]":
                        {
                            Byte[] b = new Byte[1];
                            return b.ToString();
                        }
                    // DBNull is never returned for dates. Code testing for an unset date must
                    // compare against the value Convert.ToDateTime produces from this text.
                    case "datetime":
                        {
                            return "1900-1-1";
                        }
                    case "boolean":
                        {
                            return false.ToString();
                        }
                }
            }
            // Reached for non-null cells and for any type name the switch does not list.
            return o.ToString();
        }
       #endregion
    }
	#endregion
}
