/*
 * Reads employee, customer, contract and promotion data through one shared SqlHelper and turns it
 * into text messages queued for sending. Each public SendSMS overload first asks the
 * SMSService_IsOpenValidate stored procedure whether its SMSModule is switched on. It then checks
 * the recipient's per-person SMS flag, looks up phone numbers and names, and fills a message
 * template read by key from appSettings. Each finished message goes to InsertSendSMS, which writes
 * one row to SMS_SendingQueue. Messages are only written into that table; nothing here delivers
 * them.
 */
using System;  
using System.Data;  
using System.Data.SqlClient;  
using System.Configuration;
using System.Text;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerServiceCenter;

namespace Lorrolio.CRMS.DAL.SMSService
{
	/// <summary>
	/// The class holds no instance state, so every instance behaves the same and shares the static
	/// database helper.
	/// </summary>
	public class SMSFunctions
	{
		/// <summary>
		/// This is static because the static ExecuteScalarWithParam uses it as well as the instance
		/// methods.
		/// </summary>
		private static SqlHelper database = SqlHelper.GetInstance();

		#region "员工客户短信服务开通情况"
		//根据员工编号返回开通短信情况
		public bool GetEmpPhoneIsSMSService(string empID)
		{
			// An id that is empty or only whitespace returns false without querying.
			if(empID.Trim().Length > 0)
			{
				string strSql = "SELECT EMP_PHONE_SMSService FROM EMPLOYEE  WHERE Emp_Emp_NO = @EmpNo";
				object result = ExecuteScalarWithParam(strSql, "@EmpNo", empID); 
				// Int16.Parse needs the flag column to read as a whole number. Any value above
				// zero counts as enabled, so 1 gives true and 0 gives false.
				if(Int16.Parse(result.ToString())>0)
					return true;
				else
					return false;
			}
			else
				return false;
		}
		
		//根据客户Key返回开通短信情况
		public bool GetCustPhoneIsSMSService(string custID)
		{
			if(custID.Trim().Length > 0)
			{
				string strSql = "select CUS_PHONE_SMSService from CUST where CUST_KEY = @CustKey";				
				object result = ExecuteScalarWithParam(strSql, "@CustKey", custID); 

				if(Int16.Parse(result.ToString())>0)
					return true;
				else
					return false;	
			}
			else
				return false;
		}


		#endregion

		#region "获取员工、客户电话"
		
		//根据员工编号获取员工电话
		public string GetEmployeePhone(string EmployeeID)
		{
			string strSql = "SELECT Emp_Phone_NO FROM Employee WHERE Emp_Emp_NO = @EmpNo";

			object result = ExecuteScalarWithParam(strSql, "@EmpNo", EmployeeID); 
			// The first cell of the first row comes back as text, and a DBNull cell becomes an
			// empty string.
			return result.ToString();
		}

		

		//根据客户key返回客户联系电话(所有办公电话)
		public DataTable GetCustPhone(string custKey)
		{			
			DataTable dtcustPhone = new DataTable();
			// UNION merges the customer's main number with extra numbers from CUST_PHONES,
			// counting only numbers whose SMS flag is 1. It also removes duplicates, so a number
			// stored in both tables appears once.
			string sql = "select CUS_PHONE_NO from CUST where CUS_PHONE_SMSService=1 and CUST_KEY = @CustKey" +
				" UNION select CPH_PHONE_NO from CUST_PHONES where CPH_PHONE_SMSService=1 and CPH_CUST_KEY = @CustKey";		
			SqlParameter[] parameters = new SqlParameter[]{
															  new SqlParameter("@CustKey",SqlDbType.NVarChar)
														  };
			// A null key is sent as an empty string so the parameter always has a value.
			parameters[0].Value = (custKey == null) ? "" : custKey;
			//获取总客户数据
			database.LoadData(CommandType.Text,sql,ref dtcustPhone,parameters);			
			return dtcustPhone;
		}

		//返回指定几个客户KEY的办公电话
		public DataTable GetCustPhones(string custKeys)
		{
			DataTable dtIntendTodo = new DataTable();			
			// custKeys is a boolean condition over cust columns, inserted twice inside
			// parentheses. The result has two columns, key then phone, and callers read the phone
			// from column 1.
			string sql = "select CPH_CUST_KEY,CPH_PHONE_NO from CUST_PHONES where Cph_PHONE_SMSService =1 and CPH_CUST_KEY in( select cust_key from cust WHERE ("
				+ custKeys +") ) UNION select CUST_KEY,CUS_PHONE_NO from cust WHERE CUS_PHONE_SMSService =1 and ("+ custKeys +" ) ";
			//获取指定客户数据
			database.LoadData(sql,ref dtIntendTodo);

			return dtIntendTodo;
		}

		public DataTable GetAssignCustInfo(string custKeys)
		{
			DataTable dtCustInfo=new DataTable();
			// Uses the same custKeys condition as GetCustPhones but applies no SMS flag filter.
			// Column 0 is the customer name and column 1 is the main phone.
			string sql = "select CUS_NM_LINE,cus_phone_no from cust\twhere ("+custKeys+")";
			database.LoadData(sql,ref dtCustInfo);
			return dtCustInfo;
		}
		
		//返回指定客户组的办公电话
		public DataTable GetCustPhonesByGropId(int custGropId)
		{
			DataTable dtIntendTodo = new DataTable();			
			// Both halves of the UNION are limited to members of the group in CUST_CUST_GRP_REL,
			// giving a single deduplicated phone column.
			string sql = "SELECT CUS_PHONE_NO FROM CUST WHERE CUS_PHONE_SMSSERVICE = 1 and CUST_KEY in " +
						  "(select CGR_CUST_KEY from CUST_CUST_GRP_REL where CGR_GRP_KEY =" + custGropId + ")" +
						  " UNION SELECT CPH_PHONE_NO FROM CUST_PHONES WHERE  CPH_PHONE_SMSService = 1 and CPH_CUST_KEY in " +
						  "(select CGR_CUST_KEY from CUST_CUST_GRP_REL where CGR_GRP_KEY =" + custGropId + ") ";
			//获取指定客户数据
			database.LoadData(sql,ref dtIntendTodo);

			return dtIntendTodo;
		}

		//根据员工编号返回员工姓名
		public string GetEmployeeName(string EmployeeID)
		{
			string strSql = "SELECT EMP_NAME FROM EMPLOYEE  WHERE Emp_Emp_NO = @EmpNo"; 
			object result = ExecuteScalarWithParam(strSql, "@EmpNo", EmployeeID);
			return result.ToString() ;			
		}

		//根据客户Key返回客户姓名
		public string GetCustName(string custID)
		{		 		
			string strSql = "select cus_nm_line from cust where CUST_KEY = @CustKey";
			
			object result = ExecuteScalarWithParam(strSql, "@CustKey", custID); 
			return result.ToString();
		}

		//根据客户key返回客户归属员工编号
		public string GetEmployeeIDByCustkey(string custKey)
		{
			string strSql = "select cus_emp_id from cust where cust_key = @CustKey";
			object result = ExecuteScalarWithParam(strSql, "@CustKey", custKey); 
			return result.ToString();
		}

		//根据合同ID返回合同的状态
		public bool GetContStatus(string ContID)
		{			
			// Returns true only when SC_Cont_status_cd is above zero; the contract overload of
			// SendSMS notifies only for such contracts.
			string strSql = "select SC_Cont_status_cd from SALES_CONTRACT where SC_NO = @ContNo";
			
			object result = ExecuteScalarWithParam(strSql, "@ContNo", ContID);
			if(! result.Equals(null))
				return (Convert.ToInt16(result) >0);
			else
				return false;
		}

		#endregion

		#region"过滤条件判断,短信发送内容"

		//判断此短信模块是否开通短信服务
		public bool IsOpenValidate(SMSModule sMSModule)
		{
			// The stored procedure takes the module id and returns its on/off state through the
			// output parameter @RESULT.
			SqlParameter[] param = new SqlParameter[]
										{
											new SqlParameter("@CLASSID",SqlDbType.VarChar,20),
											new SqlParameter("@RESULT",SqlDbType.Int)
										};
			// The enum's integer value is passed in a VarChar(20) parameter.
			param[0].Value = (int)sMSModule;//判断条件

			param[1].Direction = ParameterDirection.Output;			
			database.ExecuteNonqueryWithParam(CommandType.StoredProcedure,"SMSService_IsOpenValidate",param);
			// Convert.ToBoolean treats any nonzero output value as open.
			return Convert.ToBoolean(param[1].Value);
		}

		public DataTable GetCompenyInfo()
		{
			// Callers read Rows[0], column 0 as the company name and column 1 as the phone, so the
			// table must hold a row.
			string sql = "SELECT TOP 1 CP_NAME,CP_TEL FROM dbo.COMPANY_INFO";
			DataTable dtResult = new DataTable();
			database.LoadData(sql, ref dtResult);
			return dtResult;
		}

		//根据促销活动ID返回活动名称
		public string GetPromotionInfo(int PromID)
		{
			// The int id is appended straight into the query text.
			string strSql = "SELECT PRO_PROM_NM FROM PROMOTION WHERE PRO_PROM_ID =" + PromID; 
			object result = database.ExecuteScalar(strSql);
			return result.ToString() ;
		}
		#endregion 

		#region"短信发送"

		//发送短信
		public bool SendSMS(int promoId,int custGroupKey, string startDt, string endDt, string userId)
		{
			// Any exception returns false, even when some messages were already queued.
			try
			{
				if (IsOpenValidate(SMSModule.CPTGHDTZKH))//判断是否开通此短信功能
				{
					DataTable dtCustPhones = GetCustPhonesByGropId(custGroupKey);
					DataTable dtCompany = GetCompenyInfo();
					string sPromoName = GetPromotionInfo(promoId);

					// A group with no SMS-enabled phones returns false.
					if (dtCustPhones.Rows.Count == 0)
					{//判断是否有客户
						return  false;
					}
					for(int i=0;i<dtCustPhones.Rows.Count;i++)
					{
						// Template placeholders are {0} company name, {1} promotion name, {2}
						// start date, {3} end date and {4} company phone.
						string tempMsg = ConfigurationSettings.AppSettings["NewPromotion"];
						string sMsg = String.Format(tempMsg,dtCompany.Rows[0][0].ToString(),sPromoName, startDt, endDt,dtCompany.Rows[0][1].ToString());
						// Every overload queues with priority 10.
						InsertSendSMS(dtCustPhones.Rows[i][0].ToString(),sMsg,10,userId);
					}

					return true;
				}
			}
			catch
			{
				return false;
			}

			// Reached only when the module is switched off.
			return false;
		}

		//发送短信(邮件)
		public bool SendSMS(string isExcut,string excut_userID,string operate_userID, string consultation, string cdsObjectNo, string oldProcessMan)
		{
			//return:ture 表明此次操作会发送短信
			//return:false 表明此次操作不会发送短信
			try
			{
				if(IsOpenValidate(SMSModule.XFWCLTZYG))
				{			
					// Notifies only when isExcut is "1" and the handler is new or changed. For
					// example, oldProcessMan "" sends, "E1" to "E2" sends, and "E1" to "E1" does
					// not.
					if (isExcut == "1" && (oldProcessMan == "" || oldProcessMan != excut_userID) ) 
					{
						if(GetEmpPhoneIsSMSService(excut_userID))
						{
							string strPhone = GetEmployeePhone(excut_userID);
							// consultation is the appSettings key that selects the template, not
							// the message text; {0} receives cdsObjectNo.
							string sMsg = string.Format(ConfigurationSettings.AppSettings[consultation],cdsObjectNo); 
							InsertSendSMS(strPhone,sMsg,10,operate_userID);
							// Returns true whatever InsertSendSMS returned.
							return true;
						}
					}
				}				
				return false;
			}
			catch
			{
				return false;
			}
		}

		//资源分配发短信
		public string SendSMS(string custWhere, string employeeId, string operate_userID, string From)
		{
			// Returns an HTML fragment summarising each section. From == "assign" picks the
			// transfer modules, and any other value picks the allocation modules. Employee and
			// customer sections sit in separate try blocks, so a failure in one does not stop the
			// other.
			StringBuilder strB = new StringBuilder();
			int successCount = 0;
			int faildCount= 0;
			//资源转移
			if (From == "assign") 
			{
				#region "资源转移通知员工"
				try
				{
					if(IsOpenValidate(SMSModule.ZYZYTZSSR)) //判断此短信模块是否开通短信服务
					{
						// Counters are reset so each section reports only its own results.
						successCount = 0;
						faildCount= 0;
						DataTable dtEmployee = GetAssignCustInfo(custWhere);
						// No employee message is sent when the operator is the employee being
						// assigned.
						if(employeeId != operate_userID)//员工操作则不通知员工
						{
							if(GetEmpPhoneIsSMSService(employeeId))//判断是否开通员工短信服务
							{
								string sCustName = "";
								string sEmpPhone = GetEmployeePhone(employeeId);
								string sEmpName = GetEmployeeName(employeeId);

								// Appends one name-and-phone segment per customer; two customers
								// give two segments ending in ";". The whole list fills {1} of
								// AssignEmp, with the employee name in {0}.
								for(int i = 0; i < dtEmployee.Rows.Count; i++)
									sCustName += "客户名称：" + dtEmployee.Rows[i][0].ToString() +",联系电话为：" + dtEmployee.Rows[i][1].ToString() + ";";

								sCustName = string.Format(ConfigurationSettings.AppSettings["AssignEmp"], sEmpName, sCustName); 

								InsertSendSMS(sEmpPhone,sCustName,10,operate_userID);
								strB.Append("<Font Color='blue'>资源转移通知员工发送成功" + successCount +
									"条,</Font><Font Color='red'>失败" + faildCount + "条</Font><BR>");
							}
						}
					}
				}
				catch 
				{
					// Reports successCount and marks the next one as the failing message. For
					// example, 3 sent before an exception reports 3 and then item 4.
					strB.Append("<Font Color='blue'>资源转移通知员工只发送成功" + successCount +"条</Font><BR>");
					strB.Append("<Font Color='red'>第" + (successCount + 1) +"条存在错误</Font><BR>");
				}
				#endregion
	
				#region "资源转移通知客户"
				try
				{
					if(IsOpenValidate(SMSModule.ZYZYTZKH)) //判断此短信模块是否开通短信服务
					{
						successCount = 0;
						faildCount= 0;
						// Column 0 is the customer key and column 1 the phone.
						DataTable dtCus = GetCustPhones(custWhere);
						string sEmpPhone = GetEmployeePhone(employeeId);
						string sEmpName = GetEmployeeName(employeeId);
						//发送电话短信
						for(int i = 0; i < dtCus.Rows.Count; i++)
						{
							// Every customer gets the same text: {0} is the employee name and {1}
							// the employee phone.
							string AssignCust=ConfigurationSettings.AppSettings["AssignCust"];
							string sMsg = string.Format(AssignCust, sEmpName, sEmpPhone);
							// InsertSendSMS returns 1 or 0. Five rows with one failed insert give
							// 4 successes and 1 failure.
							if(InsertSendSMS(dtCus.Rows[i][1].ToString(),sMsg,10,operate_userID)>0)
							{
								successCount = successCount + 1;
							}
							else
							{
								faildCount = faildCount + 1;
							}
						}
						strB.Append("<Font Color='blue'>资源转移通知客户发送成功" + successCount +
							"条,</Font><Font Color='red'>失败" + faildCount + "条;</Font><BR>");
					}
				}
				catch 
				{
					strB.Append("<Font Color='blue'>资源转移通知客户只发送成功" + successCount +"条</Font><BR>");
					strB.Append("<Font Color='red'>第" + (successCount + 1) +"条存在错误</Font><BR>");
				}
				#endregion
			}
			else
			{
				#region "资源分配通知员工"
				try
				{
					// Mirrors the transfer branch using the allocation modules. Here the customer
					// list is loaded only after the operator check passes.
					if(IsOpenValidate(SMSModule.ZYFPTZSSR)) //判断此短信模块是否开通短信服务
					{
						successCount = 0;
						faildCount= 0;
						string sCustName = "";
						if(employeeId != operate_userID)//员工操作则不通知员工
						{
							DataTable dtEmployee = GetAssignCustInfo(custWhere);
						
							if(GetEmpPhoneIsSMSService(employeeId))//判断是否开通员工短信服务
							{
								string sEmpPhone = GetEmployeePhone(employeeId);
								string sEmpName = GetEmployeeName(employeeId);

								for(int i = 0; i < dtEmployee.Rows.Count; i++)
									sCustName += "客户名称：" + dtEmployee.Rows[i][0].ToString() +",联系电话为：" + dtEmployee.Rows[i][1].ToString() + ";";

								sCustName = string.Format(ConfigurationSettings.AppSettings["AssignEmp"], sEmpName, sCustName);

								InsertSendSMS(sEmpPhone,sCustName,10,operate_userID);
								strB.Append("<Font Color='blue'>资源分配通知员工发送成功" + successCount +
									"条,</Font><Font Color='red'>失败" + faildCount + "条;</Font><BR>");
							}
						}
					}
				}
				catch 
				{
					strB.Append("<Font Color='blue'>资源分配通知员工只发送成功" + successCount +"条</Font><BR>");
					strB.Append("<Font Color='red'>第" + (successCount + 1) +"条存在错误</Font><BR>");
				}
				#endregion
	
				#region "资源分配通知客户"
				try
				{
					// Same counting loop as the transfer customer section, but driven by the
					// allocation customer module.
					if(IsOpenValidate(SMSModule.ZYFPTZKH)) //判断此短信模块是否开通短信服务
					{
						successCount = 0;
						faildCount= 0;
						DataTable dtCus = GetCustPhones(custWhere);
						string sEmpPhone = GetEmployeePhone(employeeId);
						string sEmpName = GetEmployeeName(employeeId);
						//发送电话短信
						for(int i = 0; i < dtCus.Rows.Count; i++)
						{
							string AssignCust=ConfigurationSettings.AppSettings["AssignCust"];
							string sMsg = string.Format(AssignCust, sEmpName, sEmpPhone);
							if(InsertSendSMS(dtCus.Rows[i][1].ToString(),sMsg,10,operate_userID)>0)
							{
								successCount = successCount + 1;
							}
							else
							{
								faildCount = faildCount + 1;
							}
						}
						strB.Append("<Font Color='blue'>资源分配通知客户发送成功" + successCount +
							"条,</Font><Font Color='red'>失败" + faildCount + "条;<BR>");
					}
				}
				catch 
				{
					strB.Append("<Font Color='blue'>资源分配通知客户只发送成功" + successCount +"条</Font><BR>");
					strB.Append("<Font Color='red'>第" + (successCount + 1) +"条存在错误</Font><BR>");
				}
				#endregion
			}
			// Returns an empty string when every module is off or every section was skipped.
			return strB.ToString();
		}
		

		//根据Consultation意见记录，发送短信给处理员工，发送完成后，返回短信已经发送的员工的姓名
		public string SendSMS(CustConsultationData model, string userID)
		{
			try
			{
				// Sends only when the answer flag is set and the status code is 1. Returns the
				// handling employee's name, or "" when nothing was sent or an exception occurred.
				if(IsOpenValidate(SMSModule.XFWCLTZYG)) 
				{			
					if (model.CcnAnswerFg && model.CcnStatusCd == 1) 
					{
						if(this.GetEmpPhoneIsSMSService(model.CcnAnswerEmpNo))
						{
							string strPhone = this.GetEmployeePhone(model.CcnAnswerEmpNo);
							string sMsg = string.Format(ConfigurationSettings.AppSettings["Cust_Consultation"],model.CcnConsNo); 
							this.InsertSendSMS(strPhone,sMsg,10,userID);

							return this.GetEmployeeName(model.CcnAnswerEmpNo);
						}
					}
				}				
				return "";
			}
			catch
			{
				return "";
			}
		}

		//根据Complaint投诉建议，发送短信给处理员工，发送完成后，返回短信已经发送的员工的姓名
		public string SendSMS(CustComplaintData model, string userID)
		{
			try
			{
				// Same flow as the consultation overload, using the complaint's execute flag,
				// status 1 and the Cust_Complaints template.
				if(this.IsOpenValidate(SMSModule.XFWCLTZYG)) 
				{			
					if(model.CcmpExecuteFg && model.CcmpStatusCd == 1) 
					{
						if(this.GetEmpPhoneIsSMSService(model.CcmpDealEmpNo))
						{
							string strPhone = this.GetEmployeePhone(model.CcmpDealEmpNo);
							string sMsg = String.Format(ConfigurationSettings.AppSettings["Cust_Complaints"],model.CcmpCcmpNo);
							this.InsertSendSMS(strPhone,sMsg,10,userID);

							return this.GetEmployeeName(model.CcmpDealEmpNo);
						}
					}
				}				
				return "";
			}
			catch
			{
				return "";
			}
		}

		//发送短信(销售机会管理)			
		public  bool SendSMS(SqlParameter[] parameters, string userName)
		{
			try
			{
				if(IsOpenValidate(SMSModule.XXJHTZYG)) //判断此短信模块是否开通短信服务
				{
					// Parameters are read by position: index 6 is the employee number, index 2
					// fills {0} and index 9 is the customer key. The array must hold at least ten
					// entries in that order.
					if(parameters[6].Value.ToString().Length != 0)
					{
						if(userName != parameters[6].Value.ToString())
						{
							if(GetEmpPhoneIsSMSService(parameters[6].Value.ToString()))//判断是否开通员工短信服务
							{
								string strPhone = GetEmployeePhone(parameters[6].Value.ToString());//获取相应的员工电话
								string custName = GetCustName(parameters[9].Value.ToString());
								string tempStr = ConfigurationSettings.AppSettings["NewSaleChance"];
								string sMsg = string.Format(tempStr,parameters[2].Value.ToString(),custName);

								// Unlike the other overloads, this returns true only when the
								// insert actually succeeded.
								if(InsertSendSMS(strPhone,sMsg,10,userName) > 0)
								{
									return true;
								}
							}
						}
					}
				}
				else
				{
					return false;
				}
				// Reached when there is no employee, the user is the employee, or the employee has
				// SMS off.
				return false;
			}
			catch
			{
				return false;
			}
			
		}


		//发送短信(合同管理)			
		public  void SendSMS(DataRow row,DataTable dtPayMent, string userID)
		{	
			// Customer and owning-employee notices run in two independent try blocks. Exceptions
			// are swallowed silently, and the method reports nothing back.
			try
			{
				if(IsOpenValidate(SMSModule.SKJHTZKH))
				{
					if(GetContStatus(row["SC_NO"].ToString()))
					{
						//判断客户是否开通短信服务
						if(GetCustPhoneIsSMSService(row["SC_CUST_KEY"].ToString()))
						{
							DataTable dtCustPhone = GetCustPhone(row["SC_CUST_KEY"].ToString());
							string sCustName = GetCustName(row["SC_CUST_KEY"].ToString());
							string sTemp = "";
							for(int i=0;i<dtPayMent.Rows.Count;i++)
							{
								int j=i;
								// Builds one segment per payment row from SCP_PAY_PERC,
								// SCP_PAY_AMT and SCP_PAY_DT. The amount is formatted "#0.00", so
								// 1500 becomes "1500.00", and the date uses the short date form.
								// Numbering starts at 1.
								sTemp += "，第" + (j+1).ToString()  + "次付款占总额的" + dtPayMent.Rows[i]["SCP_PAY_PERC"].ToString() + "%，金额为:$" + Convert.ToDecimal(dtPayMent.Rows[i]["SCP_PAY_AMT"].ToString()).ToString("#0.00")+ "，付款时间为：" + Convert.ToDateTime(dtPayMent.Rows[i]["SCP_PAY_DT"].ToString()).ToShortDateString();
							}
							//先获取数据在格式化过滤字符串，获取数据类型与格式必须匹配
							string tempStr = ConfigurationSettings.AppSettings["NewContractByCust"].ToString();
							// Placeholders are {0} customer name, {1} contract name, {2} number of
							// payments and {3} the joined payment details.
							string sMsg = string.Format(tempStr,sCustName,row["SC_CONT_NAME"].ToString(), dtPayMent.Rows.Count,sTemp);
							
							//发送客户短信
							for(int i = 0; i < dtCustPhone.Rows.Count; i++)
							{
								// The same message goes to every SMS-enabled number of the
								// customer.
								this.InsertSendSMS(dtCustPhone.Rows[i][0].ToString(),sMsg,10,userID);
							}
						}
					}
				}

			}
			catch
			{
			}

			try
			{
				if(IsOpenValidate(SMSModule.SKJHTZYG))//判断是否开通此短信功能
				{
					if(GetContStatus(row["SC_NO"].ToString()))
					{
						//获取客户归属员工信息
						string sEmpID = GetEmployeeIDByCustkey(row["SC_CUST_KEY"].ToString());
						// The owning employee comes from cus_emp_id on the contract's customer.
						if(GetEmpPhoneIsSMSService(sEmpID))//判断是否开通员工短信服务
						{								
							string sEmpPhone =  GetEmployeePhone(sEmpID);
							string sEmpName = GetEmployeeName(sEmpID);
							string sTemp = "";
							for(int i=0;i<dtPayMent.Rows.Count;i++)
							{
								int j=i;
								// Same payment loop as the customer notice, with its own wording.
								sTemp += "，第" + (j+1).ToString()  + "次收款占总额的" + dtPayMent.Rows[i]["SCP_PAY_PERC"].ToString() + "%，金额为:$" + Convert.ToDecimal(dtPayMent.Rows[i]["SCP_PAY_AMT"].ToString()).ToString("#0.00")+ "，收款时间为：" + Convert.ToDateTime(dtPayMent.Rows[i]["SCP_PAY_DT"].ToString()).ToShortDateString();
							}
							//先获取数据在格式化过滤字符串，获取数据类型与格式必须匹配
							string tempStr = ConfigurationSettings.AppSettings["NewContractByEmp"].ToString();
							// Fills the NewContractByEmp template in the same placeholder order,
							// with the employee name first.
							string sMsg = string.Format(tempStr,sEmpName,row["SC_CONT_NAME"].ToString(),dtPayMent.Rows.Count,sTemp);
							//发送员工短信
							this.InsertSendSMS(sEmpPhone,sMsg,10,userID);
						}
					}
				}				
			}
			catch
			{
			}
		}
		#endregion

		//封装发送短信
		private int InsertSendSMS(string number, string msg, int priorty, string userID)
		{
			// Never throws: returns 1 after the insert and 0 on any exception. Overloads that
			// ignore the result treat a failed insert as sent.
			try
			{
				// With no column list, the insert depends on the column order of SMS_SendingQueue:
				// number, message, priority, send time, user.
				string strSql = "INSERT INTO SMS_SendingQueue VALUES(@Number,@Msg,@Priority,@SendTime,@UserId)";
				SqlParameter[] parameters = new SqlParameter[]{
																  new SqlParameter("@Number",SqlDbType.NVarChar),
																  new SqlParameter("@Msg",SqlDbType.NVarChar),
																  new SqlParameter("@Priority",SqlDbType.Int),
																  new SqlParameter("@SendTime",SqlDbType.NVarChar),
																  new SqlParameter("@UserId",SqlDbType.NVarChar)
															  };
				// Null strings are stored as empty strings.
				parameters[0].Value = number ?? "";
				parameters[1].Value = msg ?? "";
				parameters[2].Value = priorty;
				// The send time is local time, stored as text in the current culture's format.
				parameters[3].Value = System.DateTime.Now.ToString();
				parameters[4].Value = userID ?? "";
				database.ExecuteNonqueryWithParam(CommandType.Text,strSql,parameters);
				return 1;
			}
			catch
			{
				return 0;
			}
		}

		//执行带单个参数的查询，返回第一行第一列
		private static object ExecuteScalarWithParam(string strSql, string paramName, string value)
		{
			// Runs a query with one NVarChar parameter and returns the first cell. A null value is
			// sent as "".
			SqlParameter[] parameters = new SqlParameter[]{
															  new SqlParameter(paramName,SqlDbType.NVarChar)
														  };
			parameters[0].Value = (value == null) ? "" : value;

			DataTable dtResult = new DataTable();
			database.LoadData(CommandType.Text,strSql,ref dtResult,parameters);

			// Returns null when no row matched; callers call ToString on the result directly.
			if(dtResult.Rows.Count > 0)
				return dtResult.Rows[0][0];
			else
				return null;
		}
	}

}
