using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls.CustomSearch
{
    /// <summary>
    /// 自定义查询条件：客户地址（文本框）
    /// </summary>
    public class KYTextBoxForCust : CompositeControl
    {
        private TextBox txtValue;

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
            txtValue = new TextBox();
            txtValue.ID = "txtValue";
            Controls.Add(txtValue);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            EnsureChildControls();
            txtValue.ReadOnly = ReadOnly;
        }
    }
}
