/*
 * Holds one approval record: the key and type code of the object being approved, the record's
 * status, the current flow node and the employee number of whoever submitted it. Each property
 * only stores and returns its value, with no checks or conversions.
 */
using System;

namespace Lorrolio.CRMS.Entities.FlowAudit
{
    /// <summary>
    /// 实体类 AUDIT (审批记录)
    /// </summary>
    [Serializable]
    public class AUDIT
    {
        /// <summary>
        /// Sets nothing, so AU_STAT_CD starts at 0, which KyConstant.AU_NEW names as not yet
        /// submitted.
        /// </summary>
        public AUDIT()
        { }

        private int _au_key;
        /// <summary>
        /// 审批单号
        /// </summary>
        public int AU_KEY
        {
            set { _au_key = value; }
            get { return _au_key; }
        }

        private string _au_rel_key;
        /// <summary>
        /// 审批对象的主键 (订单号、合同号、报价单号……)
        /// </summary>
        public string AU_REL_KEY
        {
            set { _au_rel_key = value; }
            get { return _au_rel_key; }
        }

        /// <summary>
        /// Takes the same numbers as FlowEnum.FlowType and KyConstant, so a contract approval is
        /// stored as 3.
        /// </summary>
        private int _au_rel_typ_cd;
        /// <summary>
        /// 审批对象类型 (ObjectType / AuditRelateType)
        /// </summary>
        public int AU_REL_TYP_CD
        {
            set { _au_rel_typ_cd = value; }
            get { return _au_rel_typ_cd; }
        }

        private int _au_stat_cd;
        /// <summary>
        /// 审批状态 (FlowAudit_Audit_CD)
        /// </summary>
        public int AU_STAT_CD
        {
            set { _au_stat_cd = value; }
            get { return _au_stat_cd; }
        }

        /// <summary>
        /// 当前节点 (FLOW_PHASE.FP_KEY)
        /// </summary>
        public int AU_FP_KEY { get; set; }

        private string _au_create_by;
        /// <summary>
        /// 提单人员工号
        /// </summary>
        public string AU_CREATE_BY
        {
            set { _au_create_by = value; }
            get { return _au_create_by; }
        }
    }
}
