/*
 * Business-layer wrapper for customer complaints. Each method passes its arguments to one
 * CustComplaintDA instance created with the object and returns that call's result. The only logic
 * of its own is in SearchComplaints, which rewrites quote characters in two text filters before
 * the search runs. Every other call, including the batch delete, adding to the service table and
 * complaint analysis, is a plain delegation.
 */
using System;
using System.Data;
using System.Text;
using Lorrolio.CRMS.DAL.CustomerServiceCenter;
using Lorrolio.CRMS.Entities.CustomerServiceCenter;
namespace Lorrolio.CRMS.BLL.CustomerServiceCenter
{
	/// <summary>
	/// CustComplaint。
	/// </summary>
	public class CustComplaint
	{
		/// <summary>
		/// One data-access object per CustComplaint instance; it is readonly, so all calls on the
		/// same instance share it.
		/// </summary>
		private readonly CustComplaintDA dal=new CustComplaintDA();

        public int GetMaxId()
        {
            return this.dal.GetMaxId();
        }
        public bool Exists(string ccmNO)
        {
            return this.dal.Exists(ccmNO);
        }
        public string Add(CustComplaintData model, string userID)
        {
            return this.dal.Add(model, userID);
        }
        //增加时同时增加到服务表中
        public bool AddToSERVICE(CustComplaintData model)
        {
            return this.dal.AddToSERVICE(model);
        }
        public void Update(CustComplaintData model, CustComplaintsObjectData objectData)
        {
            this.dal.Update(model, objectData);
        }

        //删除投诉一条数据
        public void Delete(string ccmpNO)
        {
            this.dal.Delete(ccmpNO);
        }

        //批量删除投诉数据
        public void Delete(StringBuilder consNO)
        {
            this.dal.Delete(consNO);
        }
        public CustComplaintData GetModel(string ccmpNO)
        {
            return this.dal.GetModel(ccmpNO);
        }
        public CustComplaintData GetList(string strWhere)
        {
            return this.dal.GetList(strWhere);
        }
        public CustComplaintData GetAllList()
        {
            // An empty filter string is passed, so this goes through the same GetList path as a
            // filtered query.
            return this.dal.GetList("");
        }
        /// <summary>
        /// 查询投诉结果
        /// </summary>
        /// <param name="empID">操作员ID</param>
        /// <param name="hasFullPermission">是否有全局权限标识</param>
        public DataSet SearchComplaints(string custName, int type,
            DateTime startTime, DateTime endTime, int needProcess, 
            int hasProcess, string urgentType ,string status,
             string product, string employee, string processer, string creater, string empID,
            bool hasFullPermission,bool blur, string order)
        {
            // Single and double quotes in the customer name and urgency type become spaces, so a'b
            // becomes a b. Both strings must be non-null, or Replace throws a
            // NullReferenceException. Only these two arguments are rewritten here.
            custName = custName.Replace("'", " ").Replace("\"", " ");
            urgentType = urgentType.Replace("'", " ").Replace("\"", " ");
            return this.dal.SearchComplaints(custName, 
                type, startTime, endTime, needProcess, hasProcess,
                urgentType, status, product, employee, processer, creater, empID, hasFullPermission, blur, order);
        }


        public DataSet SearchComAnalyse(string type, string objId, string conent
            , string beginDate, string endDate)
        {
            return this.dal.SearchComAnalyse(type, objId, conent, beginDate, endDate);
        }


    }
}
