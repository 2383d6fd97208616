/*
 * Holds customer records as a DataSet with a single table named CUST, whose 64 typed columns are
 * created by the parameterless constructor. Callers add rows with NewRow, point the shared Index
 * cursor at a row, and then read or write that row's cells through one property per column. Each
 * getter checks the cursor against the row count and passes the raw cell and the target type to
 * ObjectToString. It then converts the returned text back to the property type, so empty cells
 * come back as fixed placeholder values rather than null. String setters reject values longer than
 * a per-column limit before writing, and the other setters write the value straight into the cell.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Lorrolio.CRMS.Entities.CustomerData
{

/// <summary>
/// This <see cref="System.Data.DataSet"/> handles the following tables:
/// 
/// Column: CUST_KEY, Type: System.String, Required: NO
/// Column: CUS_TYP_CD, Type: System.Int16, Required: YES
/// Column: CUS_ID_TYP, Type: System.Int16, Required: YES
/// Column: CUS_ID_NO, Type: System.String, Required: NO
/// Column: CUS_ID_SRC, Type: System.String, Required: NO
/// Column: CUS_ID_EXP_DT, Type: System.DateTime, Required: NO
/// Column: CUS_ID_MAINT_DT, Type: System.DateTime, Required: NO
/// Column: CUS_ID_ISSUE_CNTRY, Type: System.String, Required: NO
/// Column: CUS_NM_TYP_CD, Type: System.Int16, Required: NO
/// Column: CUS_LAST_NM, Type: System.String, Required: NO
/// Column: CUS_FIRST_NM, Type: System.String, Required: NO
/// Column: CUS_NM_LINE, Type: System.String, Required: NO
/// Column: CUS_GREETING, Type: System.String, Required: NO
/// Column: CUS_CAREER_ID, Type: System.String, Required: NO
/// Column: CUS_NM_MAINT_DT, Type: System.DateTime, Required: NO
/// Column: CUS_ADDR_TYP_CD, Type: System.Int16, Required: NO
/// Column: CUS_HOME_URL, Type: System.String, Required: NO
/// Column: CUS_ADDR_LINE1, Type: System.String, Required: NO
/// Column: CUS_EMAIL, Type: System.String, Required: NO
/// Column: CUS_ADDR_COUNTRY, Type: System.String, Required: NO
/// Column: CUS_ADDR_STATE, Type: System.String, Required: NO
/// Column: CUS_ADDR_CITY, Type: System.String, Required: NO
/// Column: CUS_ADDR_ZIP_CD, Type: System.String, Required: NO
/// Column: CUS_PHONE_TYP_CD, Type: System.Int16, Required: NO
/// Column: CUS_PHONE_CNTRY, Type: System.String, Required: NO
/// Column: CUS_PHONE_AREA_CD, Type: System.String, Required: NO
/// Column: CUS_PHONE_NO, Type: System.String, Required: NO
/// Column: CUS_PHONE_EXT, Type: System.String, Required: NO
/// Column: CUS_PHONE_SMSSERVICE, Type: System.Byte, Required: NO
/// Column: CUS_DAY_NIGHT_IND, Type: System.Int16, Required: NO
/// Column: CUS_PHONE_FROM_TM, Type: System.DateTime, Required: NO
/// Column: CUS_PHONE_TO_TM, Type: System.DateTime, Required: NO
/// Column: CUS_LISTING_IND, Type: System.Int16, Required: YES
/// Column: CUS_STAT_CD, Type: System.Int16, Required: YES
/// Column: CUS_STAT_MAINT_DT, Type: System.DateTime, Required: YES
/// Column: CUS_POTENTAIL_IND, Type: System.Int16, Required: NO
/// Column: CUS_EMP_FLG, Type: System.Int16, Required: NO
/// Column: CUS_GOOD_STND_IND, Type: System.Int16, Required: NO
/// Column: CUS_KEEP_IND, Type: System.Int16, Required: NO
/// Column: CUS_MKT_SEG_CD, Type: System.Int32, Required: NO
/// Column: CUS_MKT_SUB_SEG_CD, Type: System.Int32, Required: NO
/// Column: CUS_SINCE_DT, Type: System.DateTime, Required: YES
/// Column: CUS_CLOSE_DT, Type: System.DateTime, Required: YES
/// Column: CUS_TYP_IND, Type: System.String, Required: YES
/// Column: CUS_PROD_SOL_IND, Type: System.Int16, Required: YES
/// Column: CUS_MAIL_SOL_IND, Type: System.Int16, Required: YES
/// Column: CUS_PHONE_SOL_IND, Type: System.Int16, Required: YES
/// Column: CUS_SOL_INSTR, Type: System.String, Required: NO
/// Column: CUS_LST_MAINT_DT, Type: System.DateTime, Required: YES
/// Column: CUS_LST_ACTIVITY_DT, Type: System.DateTime, Required: NO
/// Column: CUS_LST_MAINT_BY, Type: System.String, Required: NO
/// Column: CUS_CREATE_BY, Type: System.String, Required: NO
/// Column: CUS_CREATE_DT, Type: System.DateTime, Required: YES
/// Column: CUS_ORIGIN_CD, Type: System.Int16, Required: NO
/// Column: CUS_ORIGIN_IFO, Type: System.String, Required: NO
/// Column: CUS_IMPORTANCE_CD, Type: System.Int16, Required: NO
/// Column: CUS_RELATION_CD, Type: System.Int16, Required: NO
/// Column: CUS_VALUE_CD, Type: System.Int16, Required: NO
/// Column: CUS_CON_CYC_CD, Type: System.Int16, Required: NO
/// Column: CUS_REMARK, Type: System.String, Required: NO
/// Column: CUS_IMPORTANT_DT, Type: System.DateTime, Required: NO
/// Column: CUS_IMPT_DT_DESC, Type: System.String, Required: NO
/// Column: CUS_EMP_ID, Type: System.String, Required: NO
/// Column: CUS_ASSIGN_DT, Type: System.DateTime, Required: NO
/// </summary>
[Serializable]
public class CustData : System.Data.DataSet 
{
	/// <summary>
	/// These column names are used both to build the table in BuildDataTables and to address cells
	/// in every property, so changing a value here changes the schema and the lookups together.
	/// CUST_TABLE names the single table and is also the key passed to Tables[...] throughout.
	/// </summary>
	public const string CUST_TABLE = "CUST";
	public const string CUST_KEY = "CUST_KEY";
	public const string CUS_TYP_CD = "CUS_TYP_CD";
	public const string CUS_ID_TYP = "CUS_ID_TYP";
	public const string CUS_ID_NO = "CUS_ID_NO";
	public const string CUS_ID_SRC = "CUS_ID_SRC";
	public const string CUS_ID_EXP_DT = "CUS_ID_EXP_DT";
	public const string CUS_ID_MAINT_DT = "CUS_ID_MAINT_DT";
	public const string CUS_ID_ISSUE_CNTRY = "CUS_ID_ISSUE_CNTRY";
	public const string CUS_NM_TYP_CD = "CUS_NM_TYP_CD";
	public const string CUS_LAST_NM = "CUS_LAST_NM";
	public const string CUS_FIRST_NM = "CUS_FIRST_NM";
	public const string CUS_NM_LINE = "CUS_NM_LINE";
	public const string CUS_GREETING = "CUS_GREETING";
	public const string CUS_CAREER_ID = "CUS_CAREER_ID";
	public const string CUS_NM_MAINT_DT = "CUS_NM_MAINT_DT";
	public const string CUS_ADDR_TYP_CD = "CUS_ADDR_TYP_CD";
	public const string CUS_HOME_URL = "CUS_HOME_URL";
	public const string CUS_ADDR_LINE1 = "CUS_ADDR_LINE1";
	public const string CUS_EMAIL = "CUS_EMAIL";
	public const string CUS_ADDR_COUNTRY = "CUS_ADDR_COUNTRY";
	public const string CUS_ADDR_STATE = "CUS_ADDR_STATE";
	public const string CUS_ADDR_CITY = "CUS_ADDR_CITY";
	public const string CUS_ADDR_ZIP_CD = "CUS_ADDR_ZIP_CD";
	public const string CUS_PHONE_TYP_CD = "CUS_PHONE_TYP_CD";
	public const string CUS_PHONE_CNTRY = "CUS_PHONE_CNTRY";
	public const string CUS_PHONE_AREA_CD = "CUS_PHONE_AREA_CD";
	public const string CUS_PHONE_NO = "CUS_PHONE_NO";
	public const string CUS_PHONE_EXT = "CUS_PHONE_EXT";
	public const string CUS_PHONE_SMSSERVICE = "CUS_PHONE_SMSSERVICE";
	public const string CUS_DAY_NIGHT_IND = "CUS_DAY_NIGHT_IND";
	public const string CUS_PHONE_FROM_TM = "CUS_PHONE_FROM_TM";
	public const string CUS_PHONE_TO_TM = "CUS_PHONE_TO_TM";
	public const string CUS_LISTING_IND = "CUS_LISTING_IND";
	public const string CUS_STAT_CD = "CUS_STAT_CD";
	public const string CUS_STAT_MAINT_DT = "CUS_STAT_MAINT_DT";
	public const string CUS_POTENTAIL_IND = "CUS_POTENTAIL_IND";
	public const string CUS_EMP_FLG = "CUS_EMP_FLG";
	public const string CUS_GOOD_STND_IND = "CUS_GOOD_STND_IND";
	public const string CUS_KEEP_IND = "CUS_KEEP_IND";
	public const string CUS_MKT_SEG_CD = "CUS_MKT_SEG_CD";
	public const string CUS_MKT_SUB_SEG_CD = "CUS_MKT_SUB_SEG_CD";
	public const string CUS_SINCE_DT = "CUS_SINCE_DT";
	public const string CUS_CLOSE_DT = "CUS_CLOSE_DT";
	public const string CUS_TYP_IND = "CUS_TYP_IND";
	public const string CUS_PROD_SOL_IND = "CUS_PROD_SOL_IND";
	public const string CUS_MAIL_SOL_IND = "CUS_MAIL_SOL_IND";
	public const string CUS_PHONE_SOL_IND = "CUS_PHONE_SOL_IND";
	public const string CUS_SOL_INSTR = "CUS_SOL_INSTR";
	public const string CUS_LST_MAINT_DT = "CUS_LST_MAINT_DT";
    public const string CUS_LST_ACTIVITY_DT = "CUS_LST_ACTIVITY_DT";
	public const string CUS_LST_MAINT_BY = "CUS_LST_MAINT_BY";
	public const string CUS_CREATE_BY = "CUS_CREATE_BY";
	public const string CUS_CREATE_DT = "CUS_CREATE_DT";
	public const string CUS_ORIGIN_CD = "CUS_ORIGIN_CD";
	public const string CUS_ORIGIN_IFO = "CUS_ORIGIN_IFO";
	public const string CUS_IMPORTANCE_CD = "CUS_IMPORTANCE_CD";
	public const string CUS_RELATION_CD = "CUS_RELATION_CD";
	public const string CUS_VALUE_CD = "CUS_VALUE_CD";
    public const string CUS_CON_CYC_CD = "CUS_CON_CYC_CD";
    public const string CUS_REMARK = "CUS_REMARK";
    public const string CUS_IMPORTANT_DT = "CUS_IMPORTANT_DT";
    public const string CUS_IMPT_DT_DESC = "CUS_IMPT_DT_DESC";
    public const string CUS_EMP_ID = "CUS_EMP_ID";
    public const string CUS_ASSIGN_DT = "CUS_ASSIGN_DT";

	/// <summary>
	/// Row cursor shared by every column property: each getter and setter acts on Rows[Index] of
	/// the CUST table. It starts at 0, and this class never moves it, not even in NewRow, so
	/// callers must set it before working with any row other than the first.
	/// </summary>
	int _index = 0;
	
	#region Constructors
	
	/// <summary>
	/// Only this constructor builds the CUST table. A set created here has the schema but no rows,
	/// so every getter throws until NewRow has been called at least once.
	/// </summary>
	public CustData() { BuildDataTables(); }
    /// <summary>
    /// Deserialization path: the base DataSet restores tables from the stream and BuildDataTables
    /// is not called, so the schema comes entirely from the serialized data. The _index field
    /// initializer still runs, so the cursor starts at 0 here too.
    /// </summary>
    public CustData(SerializationInfo info, StreamingContext context) : base(info, context) { }
	#endregion
    #region Methods
	#region Public Properties
	
	/// <summary>
	/// Returns the CUST table, and every getter uses it for its row-count check. It throws
	/// ArgumentOutOfRangeException with parameter name Index when the set holds no tables at all.
	/// When tables exist, the table is looked up by the CUST_TABLE name.
	/// </summary>
	public System.Data.DataTable CustTable {
		get {
			if ( this.Tables.Count > 0 ) { 
				return this.Tables[CUST_TABLE];
			} else {
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
	}

	/// <summary>
	/// MaxLength for CUST_KEY is 18
	/// 與CCMS同仁討論後，這是用來複核該客戶是否存在，所以不會自動產生
    /// 該鍵值產生方式與CCMS相同如下：
    /// 格式：{CUST_TYPE}-{GROUP_ID}-{BUSI_TYPE}
    ///       {CUST_TYPE}-{GROUP_ID}-{BUSI_TYPE}(子系統_客戶類型碼)
    /// 栓碼:  DBSA_CUSTKEY_S
	/// </summary>
	public string CustKey {
		// Every getter in this class follows this pattern. The cursor must satisfy 0 <= Index <
		// Rows.Count, or ArgumentOutOfRangeException naming Index is thrown. With three rows,
		// Index 2 reads the last row, while Index 3 or -1 throws. An unset key reads as an empty
		// string, never null, because ObjectToString maps an empty string-typed cell to "".
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUST_KEY], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// String setters check only the upper length bound. An 18-character key is stored,
			// while a 19-character one throws ArgumentOutOfRangeException whose message is the
			// rejected value itself, and the cell keeps its old content. Null skips the check.
			// Setters have no cursor check of their own, so an out-of-range Index fails inside the
			// row collection rather than with the getters' Index exception.
			if( value != null && value.Length > 18 ) throw new System.ArgumentOutOfRangeException("Invalid value for CustKey", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUST_KEY] = value;
		}
	}

	/// <summary>
	/// 客戶類型值如下：
  /// 0:未分類
  /// 1:個人戶; 
  /// 2:中小企業; 
  /// 3.大型企業 
  /// 4.聯合企業 
  /// 5.政府機關 
  /// 其他請參考CRM_SUBJECTS 代碼字.
	/// </summary>
	public System.Int16 CusTypCd {
		get {
			// Int16 getters pass typeof(Int16), whose lower-cased Type.Name int16 hits the numeric
			// branch of ObjectToString. An empty cell therefore yields the text -99, and the
			// property returns -99. A stored -99 and an unset cell read back identically.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_TYP_CD], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Value-type setters do no range check: any Int16 is written, whether or not it is one
			// of the codes listed above. The boxed short matches the column type created in
			// BuildDataTables, so the row accepts it without conversion.
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_TYP_CD] = value;
		}
	}

	/// <summary>
	/// 證號類別值如下：
  /// 0.未知
  /// 1.輔助ID
  /// 2.個人身份證號碼		
  /// 3.法人登記證號			
  /// 4.SSN 居留號碼			
  /// 5.居留號碼或稅號		
  /// 6.SWIFT核發號碼 	
  /// 7.護照號碼				
  /// 8.外僑居留證 			
  /// 9.統一編號 				
  /// 10.稅號					0.統一編號
  /// 11.稅號					0.身分證號碼
  /// 12.遺族名稱				
  /// 13.工商行號登記證號		
  /// 14.公司登記號碼			
  /// 15.合夥事業登記證號		
  /// 16.營利事業統一編號		
  /// 17.税籍編號碼			
  /// 18.戶號					
  /// 19.外僑居留證			
  /// 20.外國護照				
  /// 21.商標代號				
  /// 22.商標註冊號碼		
  /// 23.其他ID				
  /// 24.無證號				
  /// 25.社團法人登記字號		
  /// 26.財團法人登記字號		
  /// 27.里民代表會設立證明		
  /// 28.里民代表會登記證號		
  /// 29.里別		
	/// </summary>
	public System.Int16 CusIdTyp {
		get {
			// The summary lists this column as required, but BuildDataTables adds it with default
			// settings. A row from NewRow therefore holds DBNull here, and this getter returns -99
			// until a code is assigned.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_ID_TYP], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_ID_TYP] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_ID_NO is 20
	/// </summary>
	public string CusIdNo {
		get {
			// For string columns, ObjectToString returns the stored value's own ToString and
			// Convert.ToString leaves it unchanged. What was written is what is read back, with an
			// empty string standing in for an empty cell.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_ID_NO], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Limit 20. A 20-character number is accepted, and one more character throws before
			// the cell is touched, so the row keeps its previous value.
			if( value != null && value.Length > 20 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusIdNo", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_ID_NO] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_ID_SRC is 20
	/// </summary>
	public string CusIdSrc {
		get {
			// Read path is identical to CusIdNo, and an unset source comes back as an empty
			// string.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_ID_SRC], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Same 20-character bound as CusIdNo. The two limits are checked independently, so one
			// property can fail while the other succeeds.
			if( value != null && value.Length > 20 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusIdSrc", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_ID_SRC] = value;
		}
	}

	/// <summary>
	/// DateTime getters pass typeof(DateTime), whose lower-cased name is datetime, so an empty cell
	/// becomes the text 1900-1-1. Convert.ToDateTime parses that as 1 January 1900 at midnight.
	/// Callers that must tell an unset date from a real one compare against that value.
	/// </summary>
	public System.DateTime CusIdExpDt {
		get {
			// A stored date is turned into text with DateTime.ToString and parsed back with the
			// current culture, so the returned value carries no fraction of a second. A value
			// saved as 10:15:30.750 reads back as 10:15:30.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToDateTime(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_ID_EXP_DT], typeof(System.DateTime)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// The full DateTime, milliseconds included, is stored in the cell. Only reading
			// through the getter drops them, while the row itself keeps the exact value.
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_ID_EXP_DT] = value;
		}
	}

	/// <summary>
	/// Like every date property here, an unset maintenance date reads as 1900-01-01 00:00:00 and
	/// not as DateTime.MinValue.
	/// </summary>
	public System.DateTime CusIdMaintDt {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToDateTime(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_ID_MAINT_DT], typeof(System.DateTime)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_ID_MAINT_DT] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_ID_ISSUE_CNTRY is 20
	/// 
	/// 下列為國碼參考檔：
  /// 代碼	   國別	                    國碼	服務語
  /// AL		阿爾及利亞 	DZT/DZD	43
  /// AD 		安道爾 		  EP		43
  /// AM 		安哥拉		  AOK		44
  /// AT 		奧國 		    ATS		70
  /// CH 		瑞士 		    CHF		16
  /// DK 		丹麥 		    DKK		44
  /// DO 		多米尼家 		DOP		43
  /// DZ 		 		        DZD		43
  /// EG 		埃及 				  43
  /// EP 		 		        EP		43
  /// FO 		法羅群島		  EP		43
  /// FR 		法國		      FRF		43
  /// GG 		根錫島		    GG1		43
  /// GL 		格陵蘭		    GL1		43
  /// GN 		幾內亞		    GNF		43
  /// GP 		瓜德羅普島	EP		43
  /// HR 		克羅埃西亞	CHF		16
  /// IC 		冰島				  43
  /// IT 		義大利		    ITL		43
  /// JE 		澤西島		    JE1		43
  /// JP 		日本		      JPY		29
  /// KE 		肯亞		      KES		43
  /// LI 		列支敦斯登	SWISS 16
  /// LU 		盧森堡 		    LUF		16
  /// MA 		摩洛哥 			EP		43
  /// MC 		摩納哥 			EP		43
  /// MV 		馬爾地夫 		MVR		43
  /// MX 		墨西哥 			MXN		43
  /// NC 		新喀里多尼亞	XPFR	43
  /// PF 		法屬玻里尼8亞	XPFR	43
  /// PK 		巴基斯坦 		PKR		43
  /// PL 		波蘭 				  PLN		70
  /// PM 		聖皮埃爾和密克隆島  EP		43
  /// PT 		葡萄牙 			EP		43
  /// RE 		留尼旺群島	EP		43
  /// RU 		俄羅斯			  RUR		12
  /// SC 		塞箅爾 			SCR		43
  /// SE 		瑞典 				  SEK		43
  /// SN 		塞内加爾			EP		43
  /// TF 		法屬南部領地	EP		43
  /// TG 		多哥 				  TGF		43
  /// TN 		突尼斯 			TND		43
  /// WA 		西非 			    XOF		43
  /// YL 		越南 				  YL1		43
	/// </summary>
	public string CusIdIssueCntry {
		get {
			// Returns the stored code text unchanged, or an empty string when the cell is unset.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_ID_ISSUE_CNTRY], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Limit 20 characters. The codes in the table above are not checked, so any text up to
			// that length is stored.
			if( value != null && value.Length > 20 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusIdIssueCntry", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_ID_ISSUE_CNTRY] = value;
		}
	}

	/// <summary>
	/// 姓名別值如下：
  /// 0.未知
  /// 1.法人名稱
  /// 2.個人的姓
  /// 3.個人的名
  /// 4.商號名稱
  /// 5.客戶戶號
  /// 6.合約號碼
  /// 7.輔助ID
  /// 8.groupname
  /// 9.單位(如：公司、有限怍任公司、銀行股份有限公司…)
  /// 10.物件號碼(如：商標註冊號碼)
  /// 11.身份(屬於那一種身份，如不指定身份，請由此回)
	/// </summary>
	public System.Int16 CusNmTypCd {
		get {
			// Returns -99 for an unset cell, which lies outside every code listed above, so
			// callers can detect a missing name type.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_NM_TYP_CD], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Any Int16 is written. Nothing ties this code to which of the name cells below are
			// filled.
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_NM_TYP_CD] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_LAST_NM is 20
	/// </summary>
	public string CusLastNm {
		get {
			// Unset last names read as empty strings, so callers testing for absence should check
			// for "" rather than null.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_LAST_NM], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// First and last names are separate cells, each with its own 20-character limit.
			// Nothing in this class combines them into CUS_NM_LINE.
			if( value != null && value.Length > 20 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusLastNm", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_LAST_NM] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_FIRST_NM is 20
	/// </summary>
	public string CusFirstNm {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_FIRST_NM], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Limit 20. A 20-character first name is stored, and a 21-character one throws while
			// the last name is left untouched.
			if( value != null && value.Length > 20 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusFirstNm", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_FIRST_NM] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_NM_LINE is 60
	/// </summary>
	public string CusNmLine {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_NM_LINE], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// The name line allows 60 characters, three times the separate name parts. A
			// 61-character value throws before the cell is written.
			if( value != null && value.Length > 60 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusNmLine", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_NM_LINE] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_GREETING is 20
	/// </summary>
	public string CusGreeting {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_GREETING], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Limit 20, checked with string.Length, so it counts UTF-16 code units and not
			// displayed characters.
			if( value != null && value.Length > 20 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusGreeting", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_GREETING] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_CAREER_ID is 30
	/// </summary>
	public string CusCareerId {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_CAREER_ID], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Limit 30, the only column in this class with that bound.
			if( value != null && value.Length > 30 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusCareerId", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_CAREER_ID] = value;
		}
	}

	/// <summary>
	/// Reads 1900-01-01 when unset. It is not updated automatically when the name properties above
	/// are set.
	/// </summary>
	public System.DateTime CusNmMaintDt {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToDateTime(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_NM_MAINT_DT], typeof(System.DateTime)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_NM_MAINT_DT] = value;
		}
	}

	/// <summary>
	/// 地址類型值如下：
  /// 1:戶籍地; 
  /// 2:通訊地; 
  /// 3:服務地; 
  /// 4:日本護照地; 
  /// 5:營業地; 
  /// 0:其他
	/// </summary>
	public System.Int16 CusAddrTypCd {
		get {
			// An unset address type reads as -99. This can be told apart from 0, which is one of
			// the listed codes.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_ADDR_TYP_CD], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_ADDR_TYP_CD] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_HOME_URL is 60
	/// </summary>
	public string CusHomeUrl {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_HOME_URL], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// The 60-character limit is the only check. The text is not tested for URL form.
			if( value != null && value.Length > 60 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusHomeUrl", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_HOME_URL] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_ADDR_LINE1 is 60
	/// </summary>
	public string CusAddrLine1 {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_ADDR_LINE1], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			if( value != null && value.Length > 60 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusAddrLine1", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_ADDR_LINE1] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_EMAIL is 60
	/// </summary>
	public string CusEmail {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_EMAIL], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Limit 60, with no format check of the address. Null bypasses the length test and is
			// handed to the row as is.
			if( value != null && value.Length > 60 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusEmail", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_EMAIL] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_ADDR_COUNTRY is 20
	/// </summary>
	public string CusAddrCountry {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_ADDR_COUNTRY], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Country, state, city and zip code share the 20-character limit, and each setter
			// checks only its own value.
			if( value != null && value.Length > 20 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusAddrCountry", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_ADDR_COUNTRY] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_ADDR_STATE is 20
	/// </summary>
	public string CusAddrState {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_ADDR_STATE], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			if( value != null && value.Length > 20 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusAddrState", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_ADDR_STATE] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_ADDR_CITY is 20
	/// </summary>
	public string CusAddrCity {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_ADDR_CITY], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			if( value != null && value.Length > 20 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusAddrCity", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_ADDR_CITY] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_ADDR_ZIP_CD is 20
	/// </summary>
	public string CusAddrZipCd {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_ADDR_ZIP_CD], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Limit 20. The zip code is held as text, so leading zeros are kept as written.
			if( value != null && value.Length > 20 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusAddrZipCd", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_ADDR_ZIP_CD] = value;
		}
	}

	/// <summary>
	/// 電話類型值如下：
  /// 1:住宅電話; 
  /// 2:辦公室電話; 
  /// 3:傳真電話; 
  /// 4:行動電話; 
  /// 5:B.P;
  /// 0.其他
	/// </summary>
	public System.Int16 CusPhoneTypCd {
		get {
			// Unset phone type reads as -99, distinct from the listed code 0.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_PHONE_TYP_CD], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_PHONE_TYP_CD] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_PHONE_CNTRY is 5
	/// </summary>
	public string CusPhoneCntry {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_PHONE_CNTRY], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Limit 5. "12345" is stored and "123456" throws, so any prefix such as a plus sign
			// counts toward the five.
			if( value != null && value.Length > 5 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusPhoneCntry", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_PHONE_CNTRY] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_PHONE_AREA_CD is 5
	/// </summary>
	public string CusPhoneAreaCd {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_PHONE_AREA_CD], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Limit 5, checked the same way as the country code. Area code and number are stored
			// in separate cells, and nothing joins them.
			if( value != null && value.Length > 5 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusPhoneAreaCd", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_PHONE_AREA_CD] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_PHONE_NO is 15
	/// </summary>
	public string CusPhoneNo {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_PHONE_NO], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Limit 15 for the number itself. Country, area code and extension are held in their
			// own cells and are not counted here.
			if( value != null && value.Length > 15 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusPhoneNo", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_PHONE_NO] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_PHONE_EXT is 5
	/// </summary>
	public string CusPhoneExt {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_PHONE_EXT], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Limit 5. An extension is stored as text, so leading zeros survive.
			if( value != null && value.Length > 5 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusPhoneExt", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_PHONE_EXT] = value;
		}
	}

	/// <summary>
	/// This is the only Byte column. Unlike the Int16 properties, its empty value is 0 rather than
	/// -99, so an unset cell cannot be told apart from a stored 0.
	/// </summary>
	public System.Byte CusPhoneSmsservice {
		get {
			// An unset cell comes back as 0 through ObjectToString.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToByte(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_PHONE_SMSSERVICE], typeof(System.Byte)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Stored as a Byte, so the type itself confines values to 0 through 255.
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_PHONE_SMSSERVICE] = value;
		}
	}

	/// <summary>
	/// 日間/夜間聯絡標示值如下：
 /// 1.日間; 
 /// 2.夜間; 
 /// 3.日/夜間均可; 
 /// 4.當該筆住宅電話、辦公室電話、行動電話設為'字窯嚿游'顯示或無填寫時，採用該客戶資料主檔中的聯絡時間來判斷歸類
	/// </summary>
	public System.Int16 CusDayNightInd {
		get {
			// Unset reads as -99. Code 4 in the list above is not computed here, and the getter
			// returns only what is stored.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_DAY_NIGHT_IND], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_DAY_NIGHT_IND] = value;
		}
	}

	/// <summary>
	/// The column holds a full DateTime. Unset reads as 1900-01-01 00:00:00, whose time part is
	/// midnight.
	/// </summary>
	public System.DateTime CusPhoneFromTm {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToDateTime(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_PHONE_FROM_TM], typeof(System.DateTime)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_PHONE_FROM_TM] = value;
		}
	}

	/// <summary>
	/// Not checked against CusPhoneFromTm. Each time is written to its own cell without ordering
	/// rules.
	/// </summary>
	public System.DateTime CusPhoneToTm {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToDateTime(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_PHONE_TO_TM], typeof(System.DateTime)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_PHONE_TO_TM] = value;
		}
	}

	/// <summary>
	/// 1.10.010 - Mark this as invisible
	///            '1'- Visible on web site ( Default )
	///            '2'- Invisible on web site
	/// </summary>
	public System.Int16 CusListingInd {
		get {
			// Listed as required, yet a new row starts with DBNull, so this reads -99 until set.
			// NewRow supplies neither of the values listed above.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_LISTING_IND], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_LISTING_IND] = value;
		}
	}

	/// <summary>
	/// 狀態碼如下
  /// 1:正常戶 
  /// 2:逾期戶 
  /// 3:催收呆帳戶 
  /// 4:結清戶 
  /// 5:曾經為催收呆帳戶(指該戶號曾經催收,而恢復為正常戶) 
	/// </summary>
	public System.Int16 CusStatCd {
		get {
			// Unset status reads as -99, outside the codes 1 to 5 listed above.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_STAT_CD], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_STAT_CD] = value;
		}
	}

	public System.DateTime CusStatMaintDt {
		get {
			// Setting CusStatCd does not touch this date. The two cells are written separately, so
			// callers update both.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToDateTime(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_STAT_MAINT_DT], typeof(System.DateTime)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_STAT_MAINT_DT] = value;
		}
	}

	/// <summary>
	/// 戶別 
  /// 0.正常戶 
  /// 1.特定戶
	/// </summary>
	public System.Int16 CusPotentailInd {
		get {
			// The property name keeps the spelling of its column constant CUS_POTENTAIL_IND. Unset
			// reads as -99.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_POTENTAIL_IND], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_POTENTAIL_IND] = value;
		}
	}

	/// <summary>
	/// 父界員工旗標 
  /// 1.	該 客戶(通常是個人)原本是父界員工，已經離職
  /// 2.	現職員工
	/// </summary>
	public System.Int16 CusEmpFlg {
		get {
			// Any Int16 is accepted by the setter. Unset reads as -99, distinct from both listed
			// flag values.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_EMP_FLG], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_EMP_FLG] = value;
		}
	}

	public System.Int16 CusGoodStndInd {
		get {
			// Int16 indicator, with -99 on an empty cell like the other short columns.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_GOOD_STND_IND], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_GOOD_STND_IND] = value;
		}
	}

	/// <summary>
	/// 1.10.010 - 存續註記(表彰有關資料者)  
  /// 1. 需移轉至History	
  /// 2. 不需移轉, 繼續存續	
	/// </summary>
	public System.Int16 CusKeepInd {
		get {
			// Returns the stored marker, or -99 for an empty cell. Nothing here moves rows based
			// on this value.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_KEEP_IND], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_KEEP_IND] = value;
		}
	}

	/// <summary>
	/// 1.10 Add&update    市場區隔之代碼	
	/// </summary>
	public System.Int32 CusMktSegCd {
		get {
			// Int32 getters pass typeof(Int32), lower-cased to int32, which the numeric branch
			// also covers. Empty cells read -99 here too, the same marker as for the Int16
			// columns.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt32(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_MKT_SEG_CD], typeof(System.Int32)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_MKT_SEG_CD] = value;
		}
	}

	/// <summary>
	/// 1.10 Add&update    市場區隔次代碼
	/// </summary>
	public System.Int32 CusMktSubSegCd {
		get {
			// Same Int32 path as CusMktSegCd. No link between segment and sub-segment codes is
			// checked.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt32(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_MKT_SUB_SEG_CD], typeof(System.Int32)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_MKT_SUB_SEG_CD] = value;
		}
	}

	/// <summary>
	/// 1.10 Add&update    往來起始日
	/// </summary>
	public System.DateTime CusSinceDt {
		get {
			// Listed as required, but a new row holds DBNull until set, so it reads 1900-01-01.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToDateTime(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_SINCE_DT], typeof(System.DateTime)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_SINCE_DT] = value;
		}
	}

	/// <summary>
	/// 1.10 Add&update      交易中斷日
	/// </summary>
	public System.DateTime CusCloseDt {
		get {
			// No ordering check ties CusCloseDt to CusSinceDt, and each setter writes only its own
			// cell.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToDateTime(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_CLOSE_DT], typeof(System.DateTime)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_CLOSE_DT] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_TYP_IND is 1
	/// 
	/// 1.10 Add&update    客戶型態,自然人 '0' 個人戶 ; 法人 '1' 企業戶
	/// </summary>
	public string CusTypInd {
		get {
			// Unset reads as an empty string, which is neither of the two values listed above.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_TYP_IND], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Single-character limit: "0" or "1" fits and "01" throws. The empty string is also
			// accepted, since only lengths above 1 are rejected.
			if( value != null && value.Length > 1 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusTypInd", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_TYP_IND] = value;
		}
	}

	public System.Int16 CusProdSolInd {
		get {
			// Product, mail and phone indicators share one pattern: Int16 columns listed as
			// required that read -99 until a value is written.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_PROD_SOL_IND], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_PROD_SOL_IND] = value;
		}
	}

	public System.Int16 CusMailSolInd {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_MAIL_SOL_IND], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_MAIL_SOL_IND] = value;
		}
	}

	public System.Int16 CusPhoneSolInd {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_PHONE_SOL_IND], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_PHONE_SOL_IND] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_SOL_INSTR is 255
	/// </summary>
	public string CusSolInstr {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_SOL_INSTR], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Limit 255, the largest bound in this class. A 256-character instruction throws
			// before the cell changes.
			if( value != null && value.Length > 255 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusSolInstr", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_SOL_INSTR] = value;
		}
	}

	public System.DateTime CusLstMaintDt {
		get {
			// Nothing in this class stamps this date or CusLstMaintBy when other cells change.
			// Callers set both themselves.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToDateTime(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_LST_MAINT_DT], typeof(System.DateTime)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_LST_MAINT_DT] = value;
		}
	}

	public System.DateTime CusLstActivityDt {
		get {
			// Read path is the same as the other dates, and an unset activity date reads
			// 1900-01-01.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToDateTime(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_LST_ACTIVITY_DT], typeof(System.DateTime)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_LST_ACTIVITY_DT] = value;
		}
	}

    /// <summary>
	/// MaxLength for CUS_LST_MAINT_BY is 20
	/// </summary>
	public string CusLstMaintBy {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_LST_MAINT_BY], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Limit 20 on the user text. The value is stored as given, with no lookup or trimming.
			if( value != null && value.Length > 20 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusLstMaintBy", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_LST_MAINT_BY] = value;
		}
	}

    /// <summary>
	/// MaxLength for CUS_CREATE_BY is 20
	/// </summary>
	public string CusCreateBy {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_CREATE_BY], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Limit 20, the same bound as CusLstMaintBy, checked independently.
			if( value != null && value.Length > 20 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusCreateBy", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_CREATE_BY] = value;
		}
	}

	public System.DateTime CusCreateDt {
		get {
			// Listed as required but not filled by NewRow, so callers must set it or read
			// 1900-01-01.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToDateTime(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_CREATE_DT], typeof(System.DateTime)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_CREATE_DT] = value;
		}
	}

	/// <summary>
	/// 1.10 Add&update   客戶來源值如下: 
  /// '0'自有客戶, 
  /// '1'外來客戶	
	/// </summary>
	public System.Int16 CusOriginCd {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_ORIGIN_CD], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Any Int16 is stored. Unset reads -99, not the 0 listed above as a valid origin.
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_ORIGIN_CD] = value;
		}
	}

	/// <summary>
	/// 1.10 Add&update    若是外來客戶,請填入來源名稱	
	/// 
	/// MaxLength for CUS_ORIGIN_IFO is 18
	/// </summary>
	public string CusOriginIfo {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_ORIGIN_IFO], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Limit 18. No link to CusOriginCd is enforced, so the text is stored whatever the
			// origin code is.
			if( value != null && value.Length > 18 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusOriginIfo", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_ORIGIN_IFO] = value;
		}
	}

	/// <summary>
	/// Importance, relation, value and contact-cycle codes all use the Int16 path: no range check
	/// on write, and -99 on an empty read.
	/// </summary>
	public System.Int16 CusImportanceCd {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_IMPORTANCE_CD], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_IMPORTANCE_CD] = value;
		}
	}

	public System.Int16 CusRelationCd {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_RELATION_CD], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_RELATION_CD] = value;
		}
	}

	public System.Int16 CusValueCd {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_VALUE_CD], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_VALUE_CD] = value;
		}
	}

	public System.Int16 CusConCycCd {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToInt16(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_CON_CYC_CD], typeof(System.Int16)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_CON_CYC_CD] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_REMARK is 100
	/// 
	/// 備註
	/// </summary>
	public string CusRemark {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_REMARK], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Limit 100. A 101-character remark throws, and the earlier remark stays in the cell.
			if( value != null && value.Length > 100 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusRemark", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_REMARK] = value;
		}
	}

	public System.DateTime CusImportantDt {
		get {
			// Unset reads 1900-01-01. The description in CusImptDtDesc is held in a separate cell
			// and is not required alongside it.
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToDateTime(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_IMPORTANT_DT], typeof(System.DateTime)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_IMPORTANT_DT] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_IMPT_DT_DESC is 60
	/// 
	/// 重要資料
	/// </summary>
	public string CusImptDtDesc {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_IMPT_DT_DESC], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Limit 60, checked on its own and not tied to whether CusImportantDt is set.
			if( value != null && value.Length > 60 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusImptDtDesc", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_IMPT_DT_DESC] = value;
		}
	}

	/// <summary>
	/// MaxLength for CUS_EMP_ID is 18
	/// </summary>
	public string CusEmpId {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToString(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_EMP_ID], typeof(System.String)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			// Limit 18, the same bound as CustKey.
			if( value != null && value.Length > 18 ) throw new System.ArgumentOutOfRangeException("Invalid value for CusEmpId", value, value.ToString());
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_EMP_ID] = value;
		}
	}

	/// <summary>
	/// Reads and writes the CUS_ASSIGN_DT column even though the property name differs from the
	/// constant. Searches by column name must use CUS_ASSIGN_DT.
	/// </summary>
	public System.DateTime UcsAssignDt {
		get {
			if(this._index < this.CustTable.Rows.Count && this._index >=0) return Convert.ToDateTime(this.ObjectToString(this.Tables[CUST_TABLE].Rows[this.Index][CUS_ASSIGN_DT], typeof(System.DateTime)));
			else
			{
				throw new System.ArgumentOutOfRangeException("Index");
			}
		}
		set {
			this.Tables[CUST_TABLE].Rows[this.Index][CUS_ASSIGN_DT] = value;
		}
	}

    /// <summary>
    /// The setter accepts any int, negative or too large, and errors surface only when a property
    /// is used. With two rows, setting Index to 5 succeeds, reading CustKey then throws
    /// ArgumentOutOfRangeException, and writing it fails inside the row collection.
    /// </summary>
    public int Index {
        get { return _index;}
        set { this._index = value;}
    }
	#endregion
	
	#region Private Methods
	
	/// <summary>
	/// Creates the CUST table with one typed column per constant and adds it to the set. Columns
	/// get no MaxLength, AllowDBNull change or default value, so the length limits exist only in
	/// the string setters and every cell of a new row starts as DBNull. The order of these calls
	/// fixes the order of each row's ItemArray.
	/// </summary>
	private void BuildDataTables() 
	{
        DataTable dt = new DataTable(CUST_TABLE);
		dt.Columns.Add(CUST_KEY, typeof(System.String));
		dt.Columns.Add(CUS_TYP_CD, typeof(System.Int16));
		dt.Columns.Add(CUS_ID_TYP, typeof(System.Int16));
		dt.Columns.Add(CUS_ID_NO, typeof(System.String));
		dt.Columns.Add(CUS_ID_SRC, typeof(System.String));
		dt.Columns.Add(CUS_ID_EXP_DT, typeof(System.DateTime));
		dt.Columns.Add(CUS_ID_MAINT_DT, typeof(System.DateTime));
		dt.Columns.Add(CUS_ID_ISSUE_CNTRY, typeof(System.String));
		dt.Columns.Add(CUS_NM_TYP_CD, typeof(System.Int16));
		dt.Columns.Add(CUS_LAST_NM, typeof(System.String));
		dt.Columns.Add(CUS_FIRST_NM, typeof(System.String));
		dt.Columns.Add(CUS_NM_LINE, typeof(System.String));
		dt.Columns.Add(CUS_GREETING, typeof(System.String));
		dt.Columns.Add(CUS_CAREER_ID, typeof(System.String));
		dt.Columns.Add(CUS_NM_MAINT_DT, typeof(System.DateTime));
		dt.Columns.Add(CUS_ADDR_TYP_CD, typeof(System.Int16));
		dt.Columns.Add(CUS_HOME_URL, typeof(System.String));
		dt.Columns.Add(CUS_ADDR_LINE1, typeof(System.String));
		dt.Columns.Add(CUS_EMAIL, typeof(System.String));
		dt.Columns.Add(CUS_ADDR_COUNTRY, typeof(System.String));
		dt.Columns.Add(CUS_ADDR_STATE, typeof(System.String));
		dt.Columns.Add(CUS_ADDR_CITY, typeof(System.String));
		dt.Columns.Add(CUS_ADDR_ZIP_CD, typeof(System.String));
		dt.Columns.Add(CUS_PHONE_TYP_CD, typeof(System.Int16));
		dt.Columns.Add(CUS_PHONE_CNTRY, typeof(System.String));
		dt.Columns.Add(CUS_PHONE_AREA_CD, typeof(System.String));
		dt.Columns.Add(CUS_PHONE_NO, typeof(System.String));
		dt.Columns.Add(CUS_PHONE_EXT, typeof(System.String));
		dt.Columns.Add(CUS_PHONE_SMSSERVICE, typeof(System.Byte));
		dt.Columns.Add(CUS_DAY_NIGHT_IND, typeof(System.Int16));
		dt.Columns.Add(CUS_PHONE_FROM_TM, typeof(System.DateTime));
		dt.Columns.Add(CUS_PHONE_TO_TM, typeof(System.DateTime));
		dt.Columns.Add(CUS_LISTING_IND, typeof(System.Int16));
		dt.Columns.Add(CUS_STAT_CD, typeof(System.Int16));
		dt.Columns.Add(CUS_STAT_MAINT_DT, typeof(System.DateTime));
		dt.Columns.Add(CUS_POTENTAIL_IND, typeof(System.Int16));
		dt.Columns.Add(CUS_EMP_FLG, typeof(System.Int16));
		dt.Columns.Add(CUS_GOOD_STND_IND, typeof(System.Int16));
		dt.Columns.Add(CUS_KEEP_IND, typeof(System.Int16));
		dt.Columns.Add(CUS_MKT_SEG_CD, typeof(System.Int32));
		dt.Columns.Add(CUS_MKT_SUB_SEG_CD, typeof(System.Int32));
		dt.Columns.Add(CUS_SINCE_DT, typeof(System.DateTime));
		dt.Columns.Add(CUS_CLOSE_DT, typeof(System.DateTime));
		dt.Columns.Add(CUS_TYP_IND, typeof(System.String));
		dt.Columns.Add(CUS_PROD_SOL_IND, typeof(System.Int16));
		dt.Columns.Add(CUS_MAIL_SOL_IND, typeof(System.Int16));
		dt.Columns.Add(CUS_PHONE_SOL_IND, typeof(System.Int16));
		dt.Columns.Add(CUS_SOL_INSTR, typeof(System.String));
		dt.Columns.Add(CUS_LST_MAINT_DT, typeof(System.DateTime));
        dt.Columns.Add(CUS_LST_ACTIVITY_DT, typeof(System.DateTime));
		dt.Columns.Add(CUS_LST_MAINT_BY, typeof(System.String));
		dt.Columns.Add(CUS_CREATE_BY, typeof(System.String));
		dt.Columns.Add(CUS_CREATE_DT, typeof(System.DateTime));
		dt.Columns.Add(CUS_ORIGIN_CD, typeof(System.Int16));
		dt.Columns.Add(CUS_ORIGIN_IFO, typeof(System.String));
		dt.Columns.Add(CUS_IMPORTANCE_CD, typeof(System.Int16));
		dt.Columns.Add(CUS_RELATION_CD, typeof(System.Int16));
		dt.Columns.Add(CUS_VALUE_CD, typeof(System.Int16));
		dt.Columns.Add(CUS_CON_CYC_CD, typeof(System.Int16));
		dt.Columns.Add(CUS_REMARK, typeof(System.String));
		dt.Columns.Add(CUS_IMPORTANT_DT, typeof(System.DateTime));
		dt.Columns.Add(CUS_IMPT_DT_DESC, typeof(System.String));
		dt.Columns.Add(CUS_EMP_ID, typeof(System.String));
		dt.Columns.Add(CUS_ASSIGN_DT, typeof(System.DateTime));
        // The table is added only after all columns exist, so the set holds zero tables until the
        // whole schema is built. CustTable checks Tables.Count to decide whether that has
        // happened.
        this.Tables.Add(dt);
	}


	/// <summary>
	/// Creats an Empty row
	/// </summary>
	public void  NewRow() 
	{
		// The table's NewRow returns a detached row with the table schema and every cell set to
		// DBNull. It must be added to Rows, or the getters' row count would not include it.
		DataRow dr = this.Tables[CUST_TABLE].NewRow();
        // The cursor is not moved. After the first call, Index 0 points at the new row, but after
        // a second call callers set Index to Rows.Count - 1 to reach the newest one.
        this.Tables[CUST_TABLE].Rows.Add(dr);
	}
	
	/// <summary>
	/// Turns a cell into text for the Convert call in each getter. Non-empty cells use the value's
	/// own ToString. Empty cells get a placeholder chosen from the lower-cased Type.Name: empty
	/// text for String, -99 for Int16 and Int32, 0 for Byte, 1900-1-1 for DateTime.
	/// </summary>
	private string ObjectToString(object o, Type t)
	{
        if (o is System.DBNull || o == null)
        {
            // Matching uses Type.Name, not the full name, so typeof(System.Int16) gives Int16 and
            // lower-cases to int16. A DBNull cell whose type name matches no case falls through to
            // the return below, and DBNull's own text is an empty string.
            switch (t.Name.ToLower())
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
                    // -99 serves as the empty marker for every numeric getter.
                    // Convert.ToInt16("-99") and Convert.ToInt32("-99") both yield -99, which fits
                    // either type.
                    return "-99";
                case "byte":
                    // Byte cannot hold -99, so empty Byte cells use 0, which Convert.ToByte
                    // accepts.
                    return "0";
                case "byte[]":
                    Byte[] b = new Byte[1];
                    return b.ToString();
                case "datetime":
                    // The caller parses this with Convert.ToDateTime. A four-digit year followed
                    // by month and day is read as 1 January 1900 at midnight.
                    return "1900-1-1";
                case "boolean":
                    return Boolean.TrueString;
            }
        }
        // Non-empty values end here. Dates are formatted in the current culture without
        // milliseconds, which is why the date getters drop fractions of a second.
        return o.ToString();
	}

	#endregion

	#endregion
    }
}
