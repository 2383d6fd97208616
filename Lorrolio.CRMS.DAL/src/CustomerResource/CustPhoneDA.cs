/*
 * Reads and writes a customer's phone numbers in SQL Server. The primary number is stored in phone
 * columns of the customer's CUST row, and any further numbers are rows of CUST_PHONES keyed by
 * CPH_KEY. A phone key of 0 stands for the CUST-row number. GetModel and Update both branch on
 * that key: they read the CUST columns aliased to CUST_PHONES names, or write the values back to
 * CUST. GetListByCustKey returns that key-0 row together with the CUST_PHONES rows. Every
 * statement runs through one shared SqlHelper, and results are loaded into a CustPhoneData under
 * the table name CUST_PHONES.
 */
namespace Lorrolio.CRMS.DAL.CustomerResource
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using Lorrolio.CRMS.Common;
	using Lorrolio.CRMS.Entities.CustomerData;

	/// <summary>
	/// 数据访问类:CustPhoneDA
	/// </summary>
	public class CustPhoneDA
	{
		#region Public Instance
		/// <summary>
		/// One helper is obtained when the class is first used and is shared by every instance, so
		/// all methods here run against the same SqlHelper.
		/// </summary>
		public static SqlHelper database = SqlHelper.GetInstance();
		public CustPhoneDA()
		{}

		#region Exists 是否已存在

		/// <summary>
		/// 是否已存在
		/// </summary>
		public bool Exists(int phoneKey)
		{
			// Builds a count query for the given phone key and lets the helper turn the count into
			// a bool.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from CUST_PHONES");
			// The key is an int, so the formatted text holds only digits and an optional minus
			// sign.
			strSql.AppendFormat(" where CPH_KEY= {0}", phoneKey);
            return database.Exists(strSql.ToString());
		}

		#endregion

		#region Add 增加一条数据

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(CustPhoneData model)
		{
			// Inserts a CUST_PHONES row. CPH_KEY is not supplied, and the last-maintained columns
			// are left out of the insert.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into CUST_PHONES(");
			strSql.Append("CPH_CUST_KEY,CPH_TYP_CD,CPH_PRI_IND,CPH_PHONE_CNTRY,CPH_PHONE_AREA_CD,CPH_PHONE_NO,CPH_PHONE_EXT,CPH_DAY_NIGHT_IND,CPH_PHONE_FROM_TM,CPH_PHONE_TO_TM,CPH_LISTING_IND,CPH_EFFECTIVE_DT,CPH_CREATE_BY,CPH_CREATE_DT,CPH_PHONE_SMSService)");
			strSql.Append(" values (");
			strSql.Append("@CPH_CUST_KEY,@CPH_TYP_CD,@CPH_PRI_IND,@CPH_PHONE_CNTRY,@CPH_PHONE_AREA_CD,@CPH_PHONE_NO,@CPH_PHONE_EXT,@CPH_DAY_NIGHT_IND,@CPH_PHONE_FROM_TM,@CPH_PHONE_TO_TM,@CPH_LISTING_IND,@CPH_EFFECTIVE_DT,@CPH_CREATE_BY,@CPH_CREATE_DT,@CPH_PHONE_SMSService)");
			// The parameter array is filled by index below, so its order must match the value
			// assignments that follow.
			SqlParameter[] parameters = {
					new SqlParameter("@CPH_CUST_KEY", SqlDbType.NVarChar),
					new SqlParameter("@CPH_TYP_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@CPH_PRI_IND", SqlDbType.NVarChar),
					new SqlParameter("@CPH_PHONE_CNTRY", SqlDbType.NVarChar),
					new SqlParameter("@CPH_PHONE_AREA_CD", SqlDbType.NVarChar),
					new SqlParameter("@CPH_PHONE_NO", SqlDbType.NVarChar),
					new SqlParameter("@CPH_PHONE_EXT", SqlDbType.NVarChar),
					new SqlParameter("@CPH_DAY_NIGHT_IND", SqlDbType.SmallInt,2),
					new SqlParameter("@CPH_PHONE_FROM_TM", SqlDbType.DateTime),
					new SqlParameter("@CPH_PHONE_TO_TM", SqlDbType.DateTime),
                    new SqlParameter("@CPH_LISTING_IND", SqlDbType.SmallInt,2),
					new SqlParameter("@CPH_EFFECTIVE_DT", SqlDbType.DateTime),
					new SqlParameter("@CPH_CREATE_BY", SqlDbType.NVarChar),
					new SqlParameter("@CPH_CREATE_DT", SqlDbType.DateTime),
					new SqlParameter("@CPH_PHONE_SMSService", SqlDbType.Bit)};
			// Each index maps one model property onto the parameter declared at the same position;
			// inserting or removing a parameter shifts every later index.
			parameters[0].Value = model.CphCustKey;
			parameters[1].Value = model.CphTypCd;
			parameters[2].Value = model.CphPriInd;
			parameters[3].Value = model.CphPhoneCntry;
			parameters[4].Value = model.CphPhoneAreaCd;
			parameters[5].Value = model.CphPhoneNo;
			parameters[6].Value = model.CphPhoneExt;
			parameters[7].Value = model.CphDayNightInd;
			parameters[8].Value = model.CphPhoneFromTm;
			parameters[9].Value = model.CphPhoneToTm;
			parameters[10].Value = model.CphListingInd;
			parameters[11].Value = model.CphEffectiveDt;
			parameters[12].Value = model.CphCreateBy;
			parameters[13].Value = model.CphCreateDt;
			parameters[14].Value = model.CphPhoneSmsservice;
            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
		}
		#endregion

		#region Update 更新一条数据

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(CustPhoneData model)
		{
            // Chooses between two targets: key 0 means the primary phone held on the CUST row, and
            // any other key is a CUST_PHONES row.
            StringBuilder strSql = new StringBuilder();
            SqlParameter[] parameters;
            // Comparing the text form treats both a numeric 0 and a string "0" as the CUST-row
            // case, matching the key 0 that GetModel and GetListByCustKey give that row.
            if (model.CphKey.ToString() == "0")
            {
                // Writes the phone fields back onto the customer row. CUST has no columns for the
                // primary flag, effective date or maintainer, so those model values are not used
                // in this branch.
                strSql.Append(@"update CUST SET 
                                CUS_PHONE_TYP_CD=@CPH_TYP_CD,
                                CUS_PHONE_CNTRY=@CUS_PHONE_CNTRY,
                                CUS_PHONE_AREA_CD=@CUS_PHONE_AREA_CD,
                                CUS_PHONE_NO=@CUS_PHONE_NO,
                                CUS_PHONE_EXT=@CUS_PHONE_EXT,
                                CUS_PHONE_SMSSERVICE=@CUS_PHONE_SMSSERVICE,
                                CUS_DAY_NIGHT_IND=@CUS_DAY_NIGHT_IND,
                                CUS_PHONE_FROM_TM=@CUS_PHONE_FROM_TM,
                                CUS_PHONE_TO_TM=@CUS_PHONE_TO_TM,
                                CUS_LISTING_IND=@CUS_LISTING_IND
                                WHERE CUST_KEY=@CUST_KEY");
                // The CUST_KEY parameter is last and takes its value from CphCustKey, so the model
                // must carry the customer key for the right CUST row to change.
                SqlParameter[] parameters2 = {
					new SqlParameter("@CPH_TYP_CD", SqlDbType.SmallInt),					
                    new SqlParameter("@CUS_PHONE_CNTRY", SqlDbType.NVarChar),
                    new SqlParameter("@CUS_PHONE_AREA_CD", SqlDbType.NVarChar),
					new SqlParameter("@CUS_PHONE_NO", SqlDbType.NVarChar),
					new SqlParameter("@CUS_PHONE_EXT", SqlDbType.NVarChar),
                    new SqlParameter("@CUS_PHONE_SMSSERVICE", SqlDbType.Bit),
                    new SqlParameter("@CUS_DAY_NIGHT_IND", SqlDbType.SmallInt),
					new SqlParameter("@CUS_PHONE_FROM_TM", SqlDbType.DateTime),
					new SqlParameter("@CUS_PHONE_TO_TM", SqlDbType.DateTime),
                    new SqlParameter("@CUS_LISTING_IND", SqlDbType.SmallInt),
					new SqlParameter("@CUST_KEY", SqlDbType.NVarChar)};
                parameters = parameters2;
                // Values are assigned in the same order as parameters2, with the customer key
                // going into index 10.
                parameters[0].Value = model.CphTypCd;
                parameters[1].Value = model.CphPhoneCntry;
                parameters[2].Value = model.CphPhoneAreaCd;
                parameters[3].Value = model.CphPhoneNo;
                parameters[4].Value = model.CphPhoneExt;
                parameters[5].Value = model.CphPhoneSmsservice;
                parameters[6].Value = model.CphDayNightInd;
                parameters[7].Value = model.CphPhoneFromTm;
                parameters[8].Value = model.CphPhoneToTm;
                parameters[9].Value = model.CphListingInd;
                parameters[10].Value = model.CphCustKey;
                database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
            }
            else
            {
                // Updates every CUST_PHONES column except the create columns, and also stamps the
                // last-maintained date and user taken from the model.
                strSql.Append("update CUST_PHONES set ");
                strSql.Append("CPH_CUST_KEY=@CPH_CUST_KEY,");
                strSql.Append("CPH_TYP_CD=@CPH_TYP_CD,");
                strSql.Append("CPH_PRI_IND=@CPH_PRI_IND,");
                strSql.Append("CPH_PHONE_CNTRY=@CPH_PHONE_CNTRY,");
                strSql.Append("CPH_PHONE_AREA_CD=@CPH_PHONE_AREA_CD,");
                strSql.Append("CPH_PHONE_NO=@CPH_PHONE_NO,");
                strSql.Append("CPH_PHONE_EXT=@CPH_PHONE_EXT,");
                strSql.Append("CPH_DAY_NIGHT_IND=@CPH_DAY_NIGHT_IND,");
                strSql.Append("CPH_PHONE_FROM_TM=@CPH_PHONE_FROM_TM,");
                strSql.Append("CPH_PHONE_TO_TM=@CPH_PHONE_TO_TM,");
                strSql.Append("CPH_LISTING_IND=@CPH_LISTING_IND,");
                strSql.Append("CPH_EFFECTIVE_DT=@CPH_EFFECTIVE_DT,");
                strSql.Append("CPH_LST_MAINT_DT=@CPH_LST_MAINT_DT,");
                strSql.Append("CPH_LST_MAINT_BY=@CPH_LST_MAINT_BY,");
                strSql.Append("CPH_PHONE_SMSSERVICE=@CPH_PHONE_SMSSERVICE");
                strSql.Append(" where CPH_KEY=@CPH_KEY");
                // Sixteen parameters; CPH_KEY comes last and is the only one used in the WHERE
                // clause.
                SqlParameter[] parameters3 = {
					new SqlParameter("@CPH_CUST_KEY", SqlDbType.NVarChar),
					new SqlParameter("@CPH_TYP_CD", SqlDbType.SmallInt,2),
					new SqlParameter("@CPH_PRI_IND", SqlDbType.NVarChar),
					new SqlParameter("@CPH_PHONE_CNTRY", SqlDbType.NVarChar),
					new SqlParameter("@CPH_PHONE_AREA_CD", SqlDbType.NVarChar),
					new SqlParameter("@CPH_PHONE_NO", SqlDbType.NVarChar),
					new SqlParameter("@CPH_PHONE_EXT", SqlDbType.NVarChar),
					new SqlParameter("@CPH_DAY_NIGHT_IND", SqlDbType.SmallInt,2),
					new SqlParameter("@CPH_PHONE_FROM_TM", SqlDbType.DateTime),
					new SqlParameter("@CPH_PHONE_TO_TM", SqlDbType.DateTime),
					new SqlParameter("@CPH_LISTING_IND", SqlDbType.SmallInt,2),
					new SqlParameter("@CPH_EFFECTIVE_DT", SqlDbType.DateTime),
					new SqlParameter("@CPH_LST_MAINT_DT", SqlDbType.DateTime),
					new SqlParameter("@CPH_LST_MAINT_BY", SqlDbType.NVarChar),
					new SqlParameter("@CPH_PHONE_SMSSERVICE", SqlDbType.Bit),
					new SqlParameter("@CPH_KEY", SqlDbType.NVarChar)};
                parameters = parameters3;
                parameters[0].Value = model.CphCustKey;
                parameters[1].Value = model.CphTypCd;
                parameters[2].Value = model.CphPriInd;
                parameters[3].Value = model.CphPhoneCntry;
                parameters[4].Value = model.CphPhoneAreaCd;
                parameters[5].Value = model.CphPhoneNo;
                parameters[6].Value = model.CphPhoneExt;
                parameters[7].Value = model.CphDayNightInd;
                parameters[8].Value = model.CphPhoneFromTm;
                parameters[9].Value = model.CphPhoneToTm;
                parameters[10].Value = model.CphListingInd;
                parameters[11].Value = model.CphEffectiveDt;
                parameters[12].Value = model.CphLstMaintDt;
                parameters[13].Value = model.CphLstMaintBy;
                parameters[14].Value = model.CphPhoneSmsservice;
                // CphKey selects the row to change. If no row has that key, the update affects
                // nothing.
                parameters[15].Value = model.CphKey;
                database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
            }
		}
        #endregion

		#region Delete 删除一条数据

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int phoneKey)
		{	
            // Removes a single CUST_PHONES row by its integer key, with no check on which customer
            // owns it.
            StringBuilder strSql = new StringBuilder();
			strSql.Append("delete CUST_PHONES ");
			strSql.Append(" where CPH_KEY=@CPH_KEY");
			SqlParameter[] parameters = {
					new SqlParameter("@CPH_KEY", SqlDbType.Int,4)
			};
			parameters[0].Value = phoneKey;

            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
		}

        /// <summary>
        /// Deletes several phone rows of one customer, given their keys as comma-separated text.
        /// </summary>
        public void Delete(StringBuilder consNO, string custKey)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete CUST_PHONES ");
            // Splits on commas and drops empty entries. For example, "'12', 15," yields "'12'" and
            // " 15".
            string[] keys = consNO.ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // One slot per key plus a final slot for the customer key.
            SqlParameter[] parameters = new SqlParameter[keys.Length + 1];
            StringBuilder inList = new StringBuilder();
            for (int i = 0; i < keys.Length; i++)
            {
                // Each key gets its own numbered parameter: with two keys the list becomes
                // "@CPH_KEY0,@CPH_KEY1".
                string name = "@CPH_KEY" + i;
                if (i > 0)
                {
                    inList.Append(",");
                }
                inList.Append(name);
                parameters[i] = new SqlParameter(name, SqlDbType.Int, 4);
                // Strips spaces, then single quotes, then spaces again, so "'12'" and " 15" parse
                // to 12 and 15. Any entry that is not a whole number makes int.Parse throw before
                // anything is deleted.
                parameters[i].Value = int.Parse(keys[i].Trim().Trim('\'').Trim());
            }
            // The customer condition limits the delete to keys owned by custKey, so a key that
            // belongs to another customer is left alone.
            strSql.AppendFormat(" where CPH_KEY IN ({0})  AND CPH_CUST_KEY = @CPH_CUST_KEY", inList.ToString());
            parameters[keys.Length] = new SqlParameter("@CPH_CUST_KEY", SqlDbType.NVarChar);
            // A null customer key is sent as an empty string, so only rows with an empty
            // CPH_CUST_KEY could match.
            parameters[keys.Length].Value = custKey ?? string.Empty;
            database.ExecuteNonqueryWithParam(strSql.ToString(), parameters);
        }
        #endregion
        #region GetModel 得到一个对象实体
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public CustPhoneData GetModel(int phoneKey, string CustKey)
		{			
            // Returns one phone as a CustPhoneData. Key 0 is read from the CUST row, and any other
            // key is read from CUST_PHONES.
            StringBuilder strSql = new StringBuilder();
            CustPhoneData returnModelData = new CustPhoneData();
			SqlParameter[] parameters;
            // For key 0 the lookup uses CustKey; for any other key CustKey is ignored.
            if (phoneKey == 0)
            {
                // Aliases the CUST phone columns to CUST_PHONES names and fills the columns CUST
                // lacks with constants: key 0, primary flag 0, dates of 1900-1-1 and NULL users.
                // This gives the row the same shape as a CUST_PHONES row.
                strSql.Append(@"select CPH_KEY=0,CUST_KEY AS CPH_CUST_KEY,
                                CUS_PHONE_TYP_CD AS CPH_TYP_CD,CPH_PRI_IND=0,CUS_PHONE_CNTRY AS CPH_PHONE_CNTRY,CUS_PHONE_AREA_CD AS CPH_PHONE_AREA_CD,
                                CUS_PHONE_NO AS CPH_PHONE_NO,CUS_PHONE_EXT AS CPH_PHONE_EXT,CUS_PHONE_SMSSERVICE AS CPH_PHONE_SMSSERVICE,
                                CUS_DAY_NIGHT_IND AS CPH_DAY_NIGHT_IND,CUS_PHONE_FROM_TM AS CPH_PHONE_FROM_TM,CUS_PHONE_TO_TM AS CPH_PHONE_TO_TM,
                                CUS_LISTING_IND AS CPH_LISTING_IND,CPH_EFFECTIVE_DT='1900-1-1',CPH_LST_MAINT_DT='1900-1-1',
                                CPH_LST_MAINT_BY=NULL,CPH_CREATE_BY=NULL,CPH_CREATE_DT='1900-1-1'
                                FROM CUST ");
                strSql.Append(" where CUST_KEY=@CUST_KEY");
                SqlParameter[] parameters2 = {
					new SqlParameter("@CUST_KEY", SqlDbType.NVarChar,18)
			};
                parameters = parameters2;
                parameters[0].Value = CustKey;
                // Both branches load into the same table name, so callers read the result in the
                // same way whichever source was used.
                database.LoadData(CommandType.Text, strSql.ToString(), returnModelData, "CUST_PHONES", parameters);
            }
            else
            {
                // Selects all columns by CPH_KEY, which gives the loaded table the CUST_PHONES
                // column set.
                strSql.Append("select * from CUST_PHONES ");
                strSql.Append(" where CPH_KEY=@CPH_KEY");
                SqlParameter[] parameters3 = {
					new SqlParameter("@CPH_KEY", SqlDbType.Int,4)
			};
                parameters = parameters3;
                parameters[0].Value = phoneKey;
                database.LoadData(CommandType.Text, strSql.ToString(), returnModelData, "CUST_PHONES", parameters);
            }
			return returnModelData;
		}
		#endregion
        #region GetList 获得数据列表

        /// <summary>
        /// 通过客户key获得专用电话列表(同时返回客户对象)
        /// </summary>
        public DataSet GetListByCustKey(string custKey)
        {
            // Builds one result that holds the customer's primary phone from CUST plus every
            // CUST_PHONES row for that customer, each with a type description added.
            StringBuilder strSql = new StringBuilder();
            // The CUST half marks its row with CPH_KEY 0. Unlike GetModel, it sets the primary
            // flag to NULL, and it adds CPH_TYP_CD_NAME looked up from CODE_DESCR.
            strSql.Append(@"select CPH_KEY=0,CUST_KEY as CPH_CUST_KEY,CUS_PHONE_TYP_CD AS CPH_TYP_CD,
                            (SELECT ISNULL(CDE_CODE_DESCR,'') FROM CODE_DESCR C WHERE C.CDE_INT_TYP_CD='CUS_PHONE_TYP_CD'  AND C.CDE_CODE= CUS_PHONE_TYP_CD )  CPH_TYP_CD_NAME,   
                            CPH_PRI_IND=NULL,CUS_PHONE_CNTRY AS CPH_PHONE_CNTRY,CUS_PHONE_AREA_CD AS CPH_PHONE_AREA_CD,
                            CUS_PHONE_NO AS CPH_PHONE_NO,CUS_PHONE_EXT AS CPH_PHONE_EXT,CUS_DAY_NIGHT_IND AS CPH_DAY_NIGHT_IND,
                            CUS_PHONE_FROM_TM AS CPH_PHONE_FROM_TM,CUS_PHONE_TO_TM AS CPH_PHONE_TO_TM,CUS_LISTING_IND AS CPH_LISTING_IND,
                            CPH_EFFECTIVE_DT='1900-1-1',CPH_LST_MAINT_DT='1900-1-1',CPH_LST_MAINT_BY=NULL,CPH_CREATE_BY=NULL,CPH_CREATE_DT='1900-1-1',CUS_PHONE_SMSSERVICE AS CPH_PHONE_SMSSERVICE
                            FROM CUST WHERE CUST_KEY=@CPH_CUST_KEY");
            // UNION lines up columns by position, so both selects must list the same columns in
            // the same order, ending with CPH_PHONE_SMSSERVICE. It also removes rows that are
            // identical in every column, and with no ORDER BY the row order is not fixed.
            strSql.Append(" union ");
            strSql.Append(@"select [CPH_KEY],[CPH_CUST_KEY],
                        [CPH_TYP_CD],
                        (SELECT ISNULL(CDE_CODE_DESCR,'') FROM CODE_DESCR C WHERE C.CDE_INT_TYP_CD='CUS_PHONE_TYP_CD'  AND C.CDE_CODE= CUST_PHONES.CPH_TYP_CD )  CPH_TYP_CD_NAME,   
                        [CPH_PRI_IND],[CPH_PHONE_CNTRY],[CPH_PHONE_AREA_CD],[CPH_PHONE_NO],[CPH_PHONE_EXT],[CPH_DAY_NIGHT_IND],[CPH_PHONE_FROM_TM],[CPH_PHONE_TO_TM],[CPH_LISTING_IND],[CPH_EFFECTIVE_DT],[CPH_LST_MAINT_DT],[CPH_LST_MAINT_BY],[CPH_CREATE_BY],[CPH_CREATE_DT],[CPH_PHONE_SMSSERVICE] ");
            strSql.Append(" FROM CUST_PHONES WHERE [CPH_CUST_KEY] = @CPH_CUST_KEY");
            // Both halves of the union use this one parameter.
            SqlParameter[] parameters = {
					new SqlParameter("@CPH_CUST_KEY", SqlDbType.NVarChar,18)};
            parameters[0].Value = custKey;
            CustPhoneData returnData = new CustPhoneData();
            // The method's return type is DataSet and it returns a CustPhoneData, so CustPhoneData
            // must derive from DataSet.
            database.LoadData(CommandType.Text, strSql.ToString(), returnData, "CUST_PHONES",parameters);
            return returnData;
        }
        #endregion

		#endregion
	}
}
