/*
 * Holds personal and employment details of customers in a DataSet with a single table, CUST_PERS,
 * and exposes each column as a typed property over one current row. The parameterless constructor
 * builds the table schema, and NewRow appends an empty row. The shared Index field picks which row
 * every property reads and writes, so callers add a row, point Index at it, then assign values.
 * Getters check Index against the row count and pass the cell through ObjectToString, which turns
 * DBNull into a sentinel text that Convert parses back: missing numbers read as -1, missing dates
 * as 1 January 1900 and missing text as an empty string. String setters reject values over a
 * per-column length, other setters write straight into the row, and the serialization constructor
 * lets the DataSet base restore the table instead of rebuilding it.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.CustomerData
{
  
	/// <summary>
	/// Serializable, and paired with the (SerializationInfo, StreamingContext) constructor, so the
	/// DataSet base can carry the table and its rows through serialization.
	/// </summary>
	[Serializable()]
	public class CustPerData : DataSet
	{
    /// <summary>
    /// Table and column names; BuildDataTables creates the schema from them and each property
    /// addresses its cell with them, so changing a constant renames the actual column in the table.
    /// </summary>
    public const string CUST_PERS_TABLE = "CUST_PERS";
    public const string PER_CUST_KEY = "PER_CUST_KEY";
    public const string PER_CUST_DOB = "PER_CUST_DOB";
    public const string PER_SEX_CD = "PER_SEX_CD";
    public const string PER_EMP_DT = "PER_EMP_DT";
    public const string PER_EMP_NM = "PER_EMP_NM";
    public const string PER_EMP_NM_MDT = "PER_EMP_NM_MDT";
    public const string PER_EMP_ADDR1 = "PER_EMP_ADDR1";
    public const string PER_EMP_OCCUP = "PER_EMP_OCCUP";
    public const string PER_EMP_TYP_CD = "PER_EMP_TYP_CD";
    public const string PER_EMP_STAT_CD = "PER_EMP_STAT_CD";
    public const string PER_UNEMPLOYED_IND = "PER_UNEMPLOYED_IND";
    public const string PER_UNEMPLOYED_CD = "PER_UNEMPLOYED_CD";
    public const string PER_RENT_OWN_IND = "PER_RENT_OWN_IND";
    public const string PER_RENT_IND_MDT = "PER_RENT_IND_MDT";
    public const string PER_MARIT_STAT_CD = "PER_MARIT_STAT_CD";
    public const string PER_INC_TOT = "PER_INC_TOT";
    public const string PER_INC_EFF_DT = "PER_INC_EFF_DT";
    public const string PER_EDUC_LEVEL_CD = "PER_EDUC_LEVEL_CD";
    public const string PER_ETHNIC_IND_CD = "PER_ETHNIC_IND_CD";
    public const string PER_LANGPRF_SRC_CD = "PER_LANGPRF_SRC_CD";
    public const string PER_HEAR_IMPR_IND = "PER_HEAR_IMPR_IND";
    public const string PER_SGHT_IMPR_IND = "PER_SGHT_IMPR_IND";
    public const string PER_OTH_HDCAP_DESC = "PER_OTH_HDCAP_DESC";
    public const string PER_FAMILY_QTY = "PER_FAMILY_QTY";
    public const string PER_EMP_DEPT = "PER_EMP_DEPT";

   
    /// <summary>
    /// Row cursor shared by every property. It starts at 0, so on a fresh instance the properties
    /// address the first row once NewRow has added it.
    /// </summary>
    private int _index=0;
    /// <summary>
    /// Builds the CUST_PERS schema with no rows; until NewRow runs, every getter throws because
    /// Index 0 is not below a row count of 0.
    /// </summary>
    public CustPerData()
    {
      BuildDataTables();
    }
    
    /// <summary>
    /// Used when deserializing; BuildDataTables is not called here, so the table and its rows come
    /// from the serialized data restored by the DataSet base.
    /// </summary>
    public CustPerData(SerializationInfo info, StreamingContext context):base(info, context)
    {
    }
   /// <summary>
   /// Looks the table up by name when the DataSet holds any table and throws otherwise; the getters
   /// use its row count as the upper bound for Index.
   /// </summary>
   public DataTable CustPerTable
    {
      get
      {
        if (Tables.Count>0)
          return Tables[CUST_PERS_TABLE];
        else
          throw new ArgumentOutOfRangeException("Index");
      }
    }

    /// <summary>
    /// Key text limited to 18 characters: an 18-character value is stored, a 19-character one
    /// throws ArgumentOutOfRangeException carrying the rejected value. Null skips the length check
    /// and is handed to the row as is.
    /// </summary>
    public string PerCustKey
    {
      // Like the other setters this does not check Index, so a cursor past the last row fails
      // inside the row collection rather than with the getters' ArgumentOutOfRangeException.
      set{ if (value !=null && value.Length > 18)
        throw new ArgumentOutOfRangeException("Invalid value for PerCustKey",value,value.ToString()); else  Tables[CUST_PERS_TABLE].Rows[Index][PER_CUST_KEY] = value;}
      get
      {
        // A DBNull key cell reads back as an empty string through ObjectToString.
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToString(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_CUST_KEY]),typeof(String)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    /// <summary>
    /// A missing date of birth reads back as 1 January 1900: ObjectToString returns "1900-1-1" for
    /// DBNull and Convert.ToDateTime parses it. Stored dates also travel through text in the
    /// current culture on the way out.
    /// </summary>
    public DateTime PerCustDob
    {
      set{ Tables[CUST_PERS_TABLE].Rows[Index][PER_CUST_DOB] = value;}
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToDateTime(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_CUST_DOB]),typeof(DateTime)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    /// <summary>
    /// Int16 code; a DBNull cell comes back as -1 because ObjectToString maps the lowercased type
    /// name "int16" to "-1" before Convert.ToInt16 parses it, so a missing value and a stored -1
    /// read the same.
    /// </summary>
    public Int16 PerSexCd
    {
      set{ Tables[CUST_PERS_TABLE].Rows[Index][PER_SEX_CD] = value;}
     get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToInt16(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_SEX_CD]),typeof(Int16)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    public DateTime PerEmpDt
    {
      set{ Tables[CUST_PERS_TABLE].Rows[Index][PER_EMP_DT] = value;}
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToDateTime(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_EMP_DT]),typeof(DateTime)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    /// <summary>
    /// Employer name text limited to 40 characters; 41 or more throws before the row is touched.
    /// </summary>
    public string PerEmpNm
    {
      set
      {
        if (value !=null && value.Length > 40)
          throw new ArgumentOutOfRangeException("Invalid value for PerEmpNm",value,value.ToString()); else  Tables[CUST_PERS_TABLE].Rows[Index][PER_EMP_NM] = value;
      }
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToString(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_EMP_NM]),typeof(String)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    /// <summary>
    /// Same DateTime handling as PerCustDob: an unset cell reads as 1 January 1900.
    /// </summary>
    public DateTime PerEmpNmMdt
    {
      set{ Tables[CUST_PERS_TABLE].Rows[Index][PER_EMP_NM_MDT] = value;}
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToDateTime(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_EMP_NM_MDT]),typeof(DateTime)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    /// <summary>
    /// Address text limited to 40 characters, checked the same way as PerEmpNm.
    /// </summary>
    public string PerEmpAddr1
    {
      set
      {
        if (value !=null && value.Length > 40)
          throw new ArgumentOutOfRangeException("Invalid value for PerEmpAddr1",value,value.ToString()); else  Tables[CUST_PERS_TABLE].Rows[Index][PER_EMP_ADDR1] = value;
      }
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToString(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_EMP_ADDR1]),typeof(String)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    /// <summary>
    /// Occupation text has a tighter limit of 20 characters: a 21-character value throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public string PerEmpOccup
    {
      set
      {
        if (value !=null && value.Length > 20)
          throw new ArgumentOutOfRangeException("Invalid value for PerEmpOccup",value,value.ToString()); else  Tables[CUST_PERS_TABLE].Rows[Index][PER_EMP_OCCUP] = value;
      }
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToString(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_EMP_OCCUP]),typeof(String)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    public Int16 PerEmpTypCd
    {
      set{ Tables[CUST_PERS_TABLE].Rows[Index][PER_EMP_TYP_CD] = value;}
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToInt16(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_EMP_TYP_CD]),typeof(Int16)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    public Int16 PerEmpStatCd
    {
      set{ Tables[CUST_PERS_TABLE].Rows[Index][PER_EMP_STAT_CD] = value;}
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToInt16(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_EMP_STAT_CD]),typeof(Int16)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    /// <summary>
    /// Indicator held as Int16, not bool, so a missing value reads as -1 alongside whatever codes
    /// are stored.
    /// </summary>
    public Int16 PerUnemployedInd
    {
      set{ Tables[CUST_PERS_TABLE].Rows[Index][PER_UNEMPLOYED_IND] = value;}
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToInt16(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_UNEMPLOYED_IND]),typeof(Int16)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    public Int16 PerUnemployedCd
    {
      set{ Tables[CUST_PERS_TABLE].Rows[Index][PER_UNEMPLOYED_CD] = value;}
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToInt16(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_UNEMPLOYED_CD]),typeof(Int16)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    /// <summary>
    /// Int16 indicator with the same -1 reading for an unset cell as the other code columns.
    /// </summary>
    public Int16 PerRentOwnInd
    {
      set{ Tables[CUST_PERS_TABLE].Rows[Index][PER_RENT_OWN_IND] = value;}
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToInt16(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_RENT_OWN_IND]),typeof(Int16)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    public DateTime PerRentIndMdt
    {
      set{ Tables[CUST_PERS_TABLE].Rows[Index][PER_RENT_IND_MDT] = value;}
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToDateTime(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_RENT_IND_MDT]),typeof(DateTime)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    public Int16 PerMaritStatCd
    {
      set{ Tables[CUST_PERS_TABLE].Rows[Index][PER_MARIT_STAT_CD] = value;}
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToInt16(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_MARIT_STAT_CD]),typeof(Int16)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    /// <summary>
    /// Decimal total; an unset cell reads as -1. A stored value goes through ToString and
    /// Convert.ToDecimal in the current culture, e.g. 1234.50 becomes "1234.50" under a culture
    /// using a period and parses back to 1234.50.
    /// </summary>
    public Decimal PerIncTot
    {
      set{ Tables[CUST_PERS_TABLE].Rows[Index][PER_INC_TOT] = value;}
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToDecimal(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_INC_TOT]),typeof(Decimal)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    /// <summary>
    /// Effective date for the income total; unset reads as 1 January 1900, like the other date
    /// columns.
    /// </summary>
    public DateTime PerIncEffDt
    {
      set{ Tables[CUST_PERS_TABLE].Rows[Index][PER_INC_EFF_DT] = value;}
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToDateTime(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_INC_EFF_DT]),typeof(DateTime)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    public Int16 PerEducLevelCd
    {
      set{ Tables[CUST_PERS_TABLE].Rows[Index][PER_EDUC_LEVEL_CD] = value;}
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToInt16(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_EDUC_LEVEL_CD]),typeof(Int16)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    /// <summary>
    /// Int16 code column; reading an unset cell gives -1.
    /// </summary>
    public Int16 PerEthnicIndCd
    {
      set{ Tables[CUST_PERS_TABLE].Rows[Index][PER_ETHNIC_IND_CD] = value;}
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToInt16(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_ETHNIC_IND_CD]),typeof(Int16)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    public Int16 PerLangprfSrcCd
    {
      set{ Tables[CUST_PERS_TABLE].Rows[Index][PER_LANGPRF_SRC_CD] = value;}
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToInt16(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_LANGPRF_SRC_CD]),typeof(Int16)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    public Int16 PerHearImprInd
    {
      set{ Tables[CUST_PERS_TABLE].Rows[Index][PER_HEAR_IMPR_IND] = value;}
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToInt16(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_HEAR_IMPR_IND]),typeof(Int16)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    public Int16 PerSghtImprInd
    {
      set{ Tables[CUST_PERS_TABLE].Rows[Index][PER_SGHT_IMPR_IND] = value;}
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToInt16(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_SGHT_IMPR_IND]),typeof(Int16)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    /// <summary>
    /// Description text limited to 40 characters, same check as the other long text columns.
    /// </summary>
    public string PerOthHdcapDesc
    {
      set
      {
        if (value !=null && value.Length > 40)
          throw new ArgumentOutOfRangeException("Invalid value for PerOthHdcapDesc",value,value.ToString()); else  Tables[CUST_PERS_TABLE].Rows[Index][PER_OTH_HDCAP_DESC] = value;
      }
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToString(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_OTH_HDCAP_DESC]),typeof(String)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    /// <summary>
    /// Count stored as Int16; a missing count reads as -1, not 0.
    /// </summary>
    public Int16 PerFamilyQty
    {
      set{ Tables[CUST_PERS_TABLE].Rows[Index][PER_FAMILY_QTY] = value;}
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToInt16(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_FAMILY_QTY]),typeof(Int16)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }


    /// <summary>
    /// Backed by the PER_EMP_DEPT column rather than a constant matching the property name; text is
    /// limited to 40 characters.
    /// </summary>
    public string PerDeparment
    {
      set
      {
        if (value !=null && value.Length > 40)
          throw new ArgumentOutOfRangeException("Invalid value for PerDeparment",value,value.ToString()); else  Tables[CUST_PERS_TABLE].Rows[Index][PER_EMP_DEPT] = value;
      }
      get
      {
        if (_index < CustPerTable.Rows.Count && _index >= 0 )
        return Convert.ToString(ObjectToString((Tables[CUST_PERS_TABLE].Rows[Index][PER_EMP_DEPT]),typeof(String)));
       else
         throw new ArgumentOutOfRangeException("Index");
      }
    }

    /// <summary>
    /// The setter accepts any int, including negatives; the bounds check lives in the getters,
    /// which throw ArgumentOutOfRangeException when Index is outside 0 to Rows.Count - 1.
    /// </summary>
    public int Index{
      get{ return this._index;}
      set{this._index=value;}
    }
    /// <summary>
    /// Creates the table with one typed column per property and adds it to Tables. The column types
    /// here (string, DateTime, Int16, Decimal) are the ones the getters name when calling
    /// ObjectToString, so a type changed here also changes which sentinel an unset cell reads as.
    /// </summary>
    private void BuildDataTables()
    {
      // Create new DataTable.
        DataTable CustPersTable = new DataTable(CUST_PERS_TABLE);
      // Create new DataColumn, set DataType, ColumnName and add to DataTable. 

      CustPersTable.Columns.Add(PER_CUST_KEY, typeof(string));
      CustPersTable.Columns.Add(PER_CUST_DOB, typeof(DateTime));
      CustPersTable.Columns.Add(PER_SEX_CD, typeof(Int16));
      CustPersTable.Columns.Add(PER_EMP_DT, typeof(DateTime));
      CustPersTable.Columns.Add(PER_EMP_NM, typeof(string));
      CustPersTable.Columns.Add(PER_EMP_NM_MDT, typeof(DateTime));
      CustPersTable.Columns.Add(PER_EMP_ADDR1, typeof(string));
      CustPersTable.Columns.Add(PER_EMP_OCCUP, typeof(string));
      CustPersTable.Columns.Add(PER_EMP_TYP_CD, typeof(Int16));
      CustPersTable.Columns.Add(PER_EMP_STAT_CD, typeof(Int16));
      CustPersTable.Columns.Add(PER_UNEMPLOYED_IND, typeof(Int16));
      CustPersTable.Columns.Add(PER_UNEMPLOYED_CD, typeof(Int16));
      CustPersTable.Columns.Add(PER_RENT_OWN_IND, typeof(Int16));
      CustPersTable.Columns.Add(PER_RENT_IND_MDT, typeof(DateTime));
      CustPersTable.Columns.Add(PER_MARIT_STAT_CD, typeof(Int16));
      CustPersTable.Columns.Add(PER_INC_TOT, typeof(Decimal));
      CustPersTable.Columns.Add(PER_INC_EFF_DT, typeof(DateTime));
      CustPersTable.Columns.Add(PER_EDUC_LEVEL_CD, typeof(Int16));
      CustPersTable.Columns.Add(PER_ETHNIC_IND_CD, typeof(Int16));
      CustPersTable.Columns.Add(PER_LANGPRF_SRC_CD, typeof(Int16));
      CustPersTable.Columns.Add(PER_HEAR_IMPR_IND, typeof(Int16));
      CustPersTable.Columns.Add(PER_SGHT_IMPR_IND, typeof(Int16));
      CustPersTable.Columns.Add(PER_OTH_HDCAP_DESC, typeof(string));
      CustPersTable.Columns.Add(PER_FAMILY_QTY, typeof(Int16));
      CustPersTable.Columns.Add(PER_EMP_DEPT, typeof(string));
     
      // Add the new DataTable to the DataSet.
      Tables.Add(CustPersTable);
    }

    /// <summary>
    /// Appends a row whose cells start as DBNull but leaves Index unchanged; to fill the new row
    /// set Index to Rows.Count - 1 first. Example: after two calls rows 0 and 1 exist, Index is
    /// still 0, and setters keep writing row 0.
    /// </summary>
    public void NewRow()
    {
      DataRow row=Tables[CUST_PERS_TABLE].NewRow();
      Tables[CUST_PERS_TABLE].Rows.Add(row); 
    }
    
    /// <summary>
    /// Turns a cell into text for the getters' Convert calls, substituting a sentinel for the
    /// target type when the cell is DBNull or null.
    /// </summary>
    private string ObjectToString(object o,System.Type t)
    {
      if(o is System.DBNull||o==null)
      {
        
        // Matches on the lowercased Type.Name, so typeof(String) becomes "string", typeof(Int16)
        // "int16", typeof(DateTime) "datetime" and typeof(Decimal) "decimal", which are the names
        // the getters pass.
        switch(t.Name.ToLower())
        {
          case "string":
            // Empty text, so string getters return "" rather than null for an unset cell.
            return "";
          case "int":
          case "int32":
          case "int16":
          case "short":
          case "folat":
          case "decimal":
          case "double":
            // The numeric types share "-1", which parses to -1 under Convert.ToInt16 or
            // Convert.ToDecimal.
            return "-1";
          case "byte[]":
            byte[] bytOut=new byte[1];
            return bytOut.ToString();
          case "datetime":
            // Parsed by Convert.ToDateTime as 1 January 1900 at midnight.
            return "1900-1-1";
          case "boolean":
            return false.ToString();
          default:
            break;
        }
      }
       // Reached for cells holding a value and for type names with no case above; a value uses its
       // own ToString, e.g. a DateTime in the current culture's format.
       return o.ToString();
    }
	}
}
