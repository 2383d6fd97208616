using System;

namespace Lorrolio.CRMS.Entities.FlowAudit
{
    /// <summary>
    /// 实体类 AUDIT (审批记录)
    /// </summary>
    [Serializable]
    public class AUDIT
    {
        public AUDIT()
        { }

        private string _au_rel_key;
        /// <summary>
        /// 审批对象的主键 (订单号、合同号、报价单号……)
        /// </summary>
        public string AU_REL_KEY
        {
            set { _au_rel_key = value; }
            get { return _au_rel_key; }
        }
    }
}
