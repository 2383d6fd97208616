/*
 * Business layer for approval flow definitions: creating, editing and looking up flows and their
 * phases, and assigning flows to departments and users. Every method forwards to one shared
 * FlowDA. GetPhaseModel alone converts its text key to int first.
 */
using System.Collections.Generic;
using System.Data;
using Lorrolio.CRMS.DAOFactory.FlowAudit;
using Lorrolio.CRMS.Entities.FlowAudit;

namespace Lorrolio.CRMS.BLL.FlowAudit
{
    /// <summary>
    /// 审批流程
    /// </summary>
    public class FlowBLL
    {
        private FlowDA dal = new FlowDA();

        public bool Exists(string name, int type)
        {
            // The flow name is checked within one flow type only.
            return dal.Exists(name, type);
        }

        public bool IsInUse(int flowKey)
        {
            // Tells whether any approval still uses this flow.
            return dal.IsInUse(flowKey);
        }

        public void Add(FLOW flow)
        {
            dal.Add(flow);
        }

        public void Update(FLOW flow)
        {
            dal.Update(flow);
        }

        public FLOW GetModel(int flowKey)
        {
            return dal.GetModel(flowKey);
        }

        /// <summary>
        /// 流程的第一个节点 (连同其审批人)，没有节点时返回null
        /// </summary>
        public FLOW_PHASE GetFirstPhaseByFlowKey(int flowKey)
        {
            return dal.GetFirstPhaseByFlowKey(flowKey);
        }

        public FLOW_PHASE GetPhaseModel(string phaseKey)
        {
            // The phase key arrives as text and is converted with Method.FixToInt before the
            // lookup.
            return dal.GetPhaseModel(Lorrolio.CRMS.Common.Method.FixToInt(phaseKey));
        }

        public DataTable GetList(int pageSize, int pageIndex, string strWhere, string field, string order, out int rowsCount)
        {
            // rowsCount is the total across all pages. strWhere, field and order are SQL text.
            return dal.GetList(pageSize, pageIndex, strWhere, field, order, out rowsCount);
        }

        public DataTable GetFlowByType(int type, int deptId)
        {
            return dal.GetFlowByType(type, deptId);
        }

        public DataTable GetFlowListByEmpAndType(int type, string empNo)
        {
            return dal.GetFlowListByEmpAndType(type, empNo);
        }

        public List<FLOW_DEPT> GetFlowByDeptID(int deptId, string empNo)
        {
            return dal.GetFlowByDeptID(deptId, empNo);
        }

        public bool SetFlowsToDepartment(List<DeptFlowSetting> list)
        {
            // The whole list of department and flow settings goes to the DA in one call, and its
            // result is returned as it is.
            return dal.SetFlowsToDepartment(list);
        }

        public bool SetFlowToUser(List<FLOW_DEPT> list, string empNo)
        {
            // Assigns the listed department flows to the employee empNo in one DA call.
            return dal.SetFlowToUser(list, empNo);
        }
    }
}
