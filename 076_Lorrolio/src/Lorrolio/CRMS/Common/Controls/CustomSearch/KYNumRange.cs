using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls.CustomSearch
{
    /// <summary>
    /// 自定义查询条件：金额（起止数字）
    /// </summary>
    public class KYNumRange : CompositeControl
    {
        private KYNumberBox txtFrom;
        private KYNumberBox txtTo;

        /// <summary>
        /// 只读
        /// </summary>
        public bool ReadOnly
        {
            get { return ViewState["ReadOnly"] != null && (bool)ViewState["ReadOnly"]; }
            set { ViewState["ReadOnly"] = value; }
        }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            txtFrom = new KYNumberBox();
            txtFrom.ID = "txtFrom";
            Controls.Add(txtFrom);
            Controls.Add(new LiteralControl(" - "));
            txtTo = new KYNumberBox();
            txtTo.ID = "txtTo";
            Controls.Add(txtTo);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            EnsureChildControls();
            txtFrom.ReadOnly = ReadOnly;
            txtTo.ReadOnly = ReadOnly;
        }
    }
}
