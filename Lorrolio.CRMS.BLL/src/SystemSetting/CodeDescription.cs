/*
 * Business layer for the code dictionary: named type identifiers, lookups, and edits to the codes
 * of a type, all through one CodeDescriptionDA held per object. Lookups forward directly, except
 * that the two-argument GetCodeDescrByTypeID rewrites every description into the requested
 * language in place. AddCodeDescription with three arguments, ModifyCodeDescription and
 * SortCodeDescription read the session user, wrap their DA call in a try block, and report success
 * as an affected-row count above zero. An exception is rethrown only when
 * ExceptionManager.HandleException returns true; otherwise the return value is decided by the row
 * count already recorded, which is zero if the DA call itself threw.
 */
namespace Lorrolio.CRMS.BLL.SystemSetting
{
	using System;
	using System.Data;
	using System.Web;
	using Lorrolio.CRMS.Common;
	using static Lorrolio.CRMS.Common.Resources.ResourceManager;
	using Lorrolio.CRMS.Entities.SystemSetting;
	using Lorrolio.CRMS.DAL.SystemSetting;

	public class CodeDescription
	{
		/// <summary>
		/// Each constant's value equals its own name, so a caller can pass a named constant such as
		/// CUS_STAT_CD as a typeID instead of a literal string.
		/// </summary>
		public const string	CDE_TYPE_CD = "CDE_TYPE_CD";																	//数据分类代码
		public const string	CCN_STATUS_CD = "CCN_STATUS_CD";																//合同状态
		public const string	CDS_EXECUTE_FG = "CDS_EXECUTE_FG";																//备忘执行标记
		public const string	CUS_GREETING = "CUS_GREETING";																//客户的尊称
		public const string	CUS_CAREER_ID = "CUS_CAREER_ID";																//客户的职业
		public const string	CUS_ID_TYP = "CUS_ID_TYP";																	//客户的证件类型
		public const string	CUS_ID_TYP2 = "CUS_ID_TYP2";																//客户的证件类型（企业）
		public const string	CUS_PHONE_TYP_CD = "CUS_PHONE_TYP_CD";														//电话种别
		public const string	CUS_ADDR_TYP_CD = "CUS_ADDR_TYP_CD";														//地址种别
		public const string	CCM_LEVEL = "CCM_LEVEL";																	//联络人级别
		public const string PER_MARIT_STAT_CD = "PER_MARIT_STAT_CD";																//婚姻状态
		public const string CCM_HEALTH_CD = "CCM_HEALTH_CD";																						//健康状况代码
		public const string PER_EDUC_LEVEL_CD = "PER_EDUC_LEVEL_CD";																						//学历代码
		public const string PER_ETHNIC_IND_CD = "PER_ETHNIC_IND_CD";																						//民族间属性
		public const string PER_LANGPRF_SRC_CD = "PER_LANGPRF_SRC_CD";																						//曾使用的语言
		public const string CUS_POTENTAIL_IND = "CUS_POTENTAIL_IND";																						//潜在客户区分
		public const string CUS_STAT_CD = "CUS_STAT_CD";																                            //客户状态
		public const string STD_FINISH_STAT_CD = "STD_FINISH_STAT_CD";																						//完结状态
		public const string STD_PRIORITY = "STD_PRIORITY";																//优先度
		public const string STD_ISSUE_STATE_CD = "STD_ISSUE_STATE_CD";																//问题项目状态
		public const string SCS_QUEST_STATUS_CD = "SCS_QUEST_STATUS_CD";															//问卷状态
		public const string SCS_QUEST_LEVEL_CD = "SCS_QUEST_LEVEL_CD";															//问卷级别
		public const string SCS_COSTS_TYPE_CD = "SCS_COSTS_TYPE_CD";															//案件投资类型代码
		public const string SCS_COST_STATUS_CD = "SCS_COST_STATUS_CD";															//费用状态
		public const string SCS_SALE_PLAN_CD = "SCS_SALE_PLAN_CD";																//销售计划
		public const string CUS_TYP_CD = "CUS_TYP_CD";																//客户种别
		public const string CCN_CONS_TYPE_CD = "CCN_CONS_TYPE_CD";																//客户种别
		public const string CCN_EMER_CD = "CCN_EMER_CD";																			//委托人等级
		public const string CCMP_EMER_CD = "CCMP_EMER_CD";																		//客户竞争情报等级
		public const string CCMP_STATUS_CD = "CCMP_STATUS_CD";																	//客户竞争情报
		public const string CCMP_COMP_TYPE_CD = "CCMP_COMP_TYPE_CD";															//客户竞争情报种别
        public const string PAYTERM = "PAYTERM";                                                                                //付款条件
        public const string PAYMODE = "PAYMODE";                                                                                //支付方式
        public const string MEASURE = "MEASURE";                                                                                //单位
        public const string CUS_ORIGIN_CD = "CUS_ORIGIN_CD";																//客户渊源
		public const string EMP_STATUS_CD = "EMP_STATUS_CD";
		public const string CUS_RELATION_CD = "CUS_RELATION_CD";																//客户关系
		public const string CUS_IMPORTANCE_CD = "CUS_IMPORTANCE_CD";																//客户重要度
		public const string CUS_VALUE_CD = "CUS_VALUE_CD";																		//客户价值
		public const string CI_INC_TYP_CD = "CI_INC_TYP_CD";																	//竞争者地位
		public const string CI_INC_SRC_CD = "CI_INC_SRC_CD";																	//信息来源及可靠度
		public const string SGO_PERIOD = "SGO_PERIOD";																			//时间区分
		public const string CUS_CON_CYC_CD = "CUS_CON_CYC_CD";																	//联系周期代码
		public const string NP_PRIMARY_SIC_CD = "NP_PRIMARY_SIC_CD";															//主要SIC种别代码
		public const string NP_CORP_SIZE_CD = "NP_CORP_SIZE_CD";																//企业规模
		public const string NP_SIC_STATUS_CD = "NP_SIC_STATUS_CD";																//潜在客户状态
		public const string EMP_JOB_CD = "EMP_JOB_CD";																			//职业状态
		public const string RMD_TYPE_CD = "RMD_TYPE_CD";																			//提醒状态

		/// <summary>
		/// One DA instance per CodeDescription object; every lookup and edit below goes through it.
		/// </summary>
		private CodeDescriptionDA codeDescDA= new CodeDescriptionDA();

		public CodeDescrData GetCodeDescrByTypeID(string typeID)
		{
			return codeDescDA.GetCodeDescrByTypeID(typeID);
		}

		/// <summary>
		/// 取代码定义，说明(CDE_CODE_DESCR)按指定语言翻译
		/// </summary>
		/// <param name="typeID">代码种类的类型代码</param>
		/// <param name="lang">语言(LCID)</param>
		public CodeDescrData GetCodeDescrByTypeID(string typeID, int lang)
		{
			// The DA result is changed in place. Tables[0] must exist, and each CDE_CODE_DESCR is
			// overwritten with its text for lang, so the returned data no longer holds the stored
			// value.
			CodeDescrData data = codeDescDA.GetCodeDescrByTypeID(typeID);
			foreach (System.Data.DataRow row in data.Tables[0].Rows)
			{
				row["CDE_CODE_DESCR"] = Lorrolio.CRMS.Common.MutiLanguageHelper.GetMutillanguage(row["CDE_CODE_DESCR"].ToString(), lang);
			}
			return data;
		}

		/// <summary>
		/// 获得定义代码的描述，如:"0002"
		/// </summary>
		/// <param name="typeID">代码种类的类型代码</param>
		/// <param name="codeID">3位数字的类型代码(实际可以用3位字母数字混合也得)</param>
		/// <returns>类型的描述</returns>
		public string GetCodeDescrName(string typeID,string codeID)
		{
			return codeDescDA.GetCodeDescrName(typeID,codeID);
		}

		public void GetAllCodeByID(DataSet ds,string typeID)
		{
			codeDescDA.GetAllCodeByID(ds,typeID);
		}

		/// <summary>
		/// 取类型的所有代码，另加各语言的空栏位 (如 ",'' as '2052'")
		/// </summary>
		public void GetAllCodeByID(DataSet ds, string typeID, string sqlLan)
		{
			codeDescDA.GetAllCodeByID(ds, typeID, sqlLan);
		}

		/// <summary>
		/// 代码能否删除：类型的最后一笔 (flag 3) 与系统内置的代码 (flag 1) 不能删除
		/// </summary>
		public bool AllowDelete(string typeID, string codeID, out int flag)
		{
			// Only flag 0 allows deletion. Any other value, such as 1 for a built-in code or 3 for
			// the last code of a type, returns false, and the flag stays in the out parameter for
			// the caller to explain.
			flag = codeDescDA.GetDeleteFlag(typeID, codeID);
			return flag == 0;
		}

		/// <summary>
		/// 同类型的其他代码在该语言下是否已有相同的名称
		/// </summary>
		/// <param name="lanKey">本代码的多语言KEY (CDE_CODE_DESCR)</param>
		public bool IsExistSameTypeAndName(string lanKey, int lanID, string name, string typeID)
		{
			return codeDescDA.IsExistSameTypeAndName(lanKey, lanID, name, typeID);
		}

		/// <summary>
		/// 新增代码，说明为多语言KEY，id 为新代码
		/// </summary>
		public bool AddCodeDescription(string lanKey, string typeID, out int id)
		{
			// id is preset so a failed insert leaves the out parameter at 0. The type's caption is
			// fetched first and stored with the new code. The new code is then found by looking it
			// up by type and description key.
			id = 0;
			string caption = codeDescDA.GetTypeCaption(typeID);
			if (codeDescDA.AddCodeDescription(typeID, lanKey, caption) <= 0)
				return false;
			// Convert.ToInt32 turns the stored code into a number, for example "012" becomes 12; a
			// code that is not numeric throws here.
			id = Convert.ToInt32(codeDescDA.GetCodeByDescr(typeID, lanKey));
			return true;
		}

		/// <summary>
		/// 新增代码种类
		/// </summary>
		/// <param name="typeID">代码种类</param>
		/// <param name="typeDesc">种类说明</param>
		/// <param name="codeDescription">代码描述</param>
		/// <returns></returns>
		public bool AddCodeDescription(string typeID,string typeDesc,string codeDescription)
		{
			string _resultInfor = string.Empty;
			int _effectRows = 0;
			string _modifiedOperator;
			// Reading Session needs a current HTTP request with session state; without one, this
			// line throws before the try block is entered.
			if(HttpContext.Current.Session["USER_ID"] != null)
				_modifiedOperator = HttpContext.Current.Session["USER_ID"].ToString();
			else
				_modifiedOperator = string.Empty;

			try
			{
				CodeDescrData _codeDescrData = new CodeDescrData();
				_codeDescrData.NewRow();
				_codeDescrData.CdeIntTypCd = typeID;
				_codeDescrData.CdeCaption = typeDesc;
				_codeDescrData.CdeCodeDescr = codeDescription;
				// A new code needs only its type, the type caption and the description; the code
				// value itself is not set here.
				_effectRows = codeDescDA.AddCodeDescription(_codeDescrData);
				if(_effectRows>0)
					_resultInfor = string.Format(Resource.GetString("INFOR_0007"), "系统字典");
				else
					_resultInfor = string.Format(Resource.GetString("INFOR_0008"), "系统字典");
			}
			catch (Exception ex)
			{
				_resultInfor = ex.Message;
				// A true result rethrows with the original stack. A false result swallows the
				// error, and the method falls through to the row-count test.
				if (ExceptionManager.HandleException(ex, "CRMS"))
					throw;
			}

			// _effectRows is still 0 if the DA call threw, so a swallowed DA failure returns
			// false.
			return (_effectRows > 0)? true:false;
		}


		public bool ModifyCodeDescription(string typeID,string codeID,string codeDescription)
		{
			string _resultInfor = string.Empty;
			int _effectRows = 0;
			string _modifiedOperator;
			if(HttpContext.Current.Session["USER_ID"] != null)
				_modifiedOperator = HttpContext.Current.Session["USER_ID"].ToString();
			else
				_modifiedOperator = string.Empty;

			try
			{
				CodeDescrData _codeDescrData = new CodeDescrData();
				_codeDescrData.NewRow();
				_codeDescrData.CdeIntTypCd = typeID;
				// The row is addressed by type plus code, and only its description is changed.
				_codeDescrData.CdeCode = codeID;
				_codeDescrData.CdeCodeDescr = codeDescription;
				_effectRows = codeDescDA.ModifyCodeDescriptionByID(_codeDescrData);
				if(_effectRows>0)
					_resultInfor = string.Format(Resource.GetString("INFOR_0009"), "系统字典");
				else
					_resultInfor = string.Format(Resource.GetString("INFOR_0010"), "系统字典");
			}
			catch (Exception ex)
			{
				_resultInfor = ex.Message;
				if (ExceptionManager.HandleException(ex, "CRMS"))
					throw;
			}

			return (_effectRows > 0)? true:false;
		}

		public bool SortCodeDescription(string typeID, string codeID, int direction)
		{
			string _resultInfor = string.Empty;
			int _effectRows = 0;
			string _modifiedOperator;
			if(HttpContext.Current.Session["USER_ID"] != null)
				_modifiedOperator = HttpContext.Current.Session["USER_ID"].ToString();
			else
				_modifiedOperator = string.Empty;

			try
			{
				CodeDescrData _codeDescrData = new CodeDescrData();
				_codeDescrData.NewRow();
				_codeDescrData.CdeIntTypCd = typeID;
				_codeDescrData.CdeCode = codeID;
				// direction is passed through unchanged; SortCodeDescriptionByID defines what each
				// value means.
				_effectRows = codeDescDA.SortCodeDescriptionByID(_codeDescrData,direction);
				if(_effectRows>0)
					_resultInfor = string.Format(Resource.GetString("INFOR_0009"), "系统字典排序");
				else
					_resultInfor = string.Format(Resource.GetString("INFOR_0010"), "系统字典排序");
			}
			catch (Exception ex)
			{
				_resultInfor = ex.Message;
				if (ExceptionManager.HandleException(ex, "CRMS"))
					throw;
			}

			return (_effectRows > 0) ? true : false;			
		}

		public void GetAllTypes(ref  DataTable codeDescrData)
		{
			codeDescDA.GetAllTypeDescription(ref codeDescrData);
		}
		
		/// <summary>
		/// 删除代码
		/// </summary>
		/// <param name="typeID">代码种类</param>
		/// <param name="codeIDs">要删除的代码</param>
		/// <returns></returns>
		public bool DeleteCodes(string typeID, string[] codeIDs)
		{
			bool result=true;
			
			int _codeIDCount = 0;
			// Only non-null entries are counted. For example, {"001", null, "003"} counts 2 and
			// takes the multi-delete path, which receives the whole array, nulls included.
			foreach(string item in codeIDs)
			{
				if (item!=null) _codeIDCount++;
			}
			try
			{
				if (_codeIDCount > 1)
				{
					result =  codeDescDA.DeleteMutiCodes(typeID, codeIDs);
				}
				else
				{
					// With at most one counted entry, the first element is used. An empty array
					// makes this index throw inside the try, so it goes through the exception
					// handler.
					string codeID = codeIDs[0];
					result = ( codeDescDA.DeleteCodeDescriptionByID(typeID,codeID) > 0 ) ? true:false;
				}
			}
			catch (Exception ex)
			{
				if (ExceptionManager.HandleException(ex, "CRMS"))
					throw;
				// If the handler absorbs the error, the delete is reported as failed.
				return false;
			}
			return result;
		}

		/// <summary>
		/// 根据分类取得字典数据
		/// </summary>
		/// <param name="classOption"></param>
		/// <returns></returns>
		public DataTable GetWordbookByClass(SystemWordbookClass classOption)
		{
			// The DA fills the table through ref, so a fresh empty table is handed in and then
			// returned.
			DataTable dt = new DataTable();
			codeDescDA.GetWordbookByClassType(classOption, ref dt);
			return dt;
		}

		/// <summary>
		/// 判断当前TEXT是否已经存在
		/// </summary>
		/// <param name="txt"></param>
		/// <param name="cdType"></param>
		/// <param name="CDE_INT_TYP_CD"></param>
		/// <returns></returns>
		public bool IsExistText(string txt, string cdType, string CDE_INT_TYP_CD)
		{
			return codeDescDA.IsExistText(txt, cdType, CDE_INT_TYP_CD);
		}

        /// <summary>
        /// 代码类别的第一个代码 (CdeCode 为其代码)
        /// </summary>
        public CodeDescrData GetTopFirstInfo(string typeID)
        {
            // Delegates to the one-argument overload, so it returns exactly that lookup's data,
            // untranslated.
            return GetCodeDescrByTypeID(typeID);
        }

    }

}
