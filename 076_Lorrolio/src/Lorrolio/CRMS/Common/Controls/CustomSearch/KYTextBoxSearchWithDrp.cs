using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls.CustomSearch
{
    /// <summary>
    /// 自定义查询条件：账号（下拉框和文本框）
    /// </summary>
    public class KYTextBoxSearchWithDrp : CompositeControl
    {
        private DropDownList drpValue;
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
            drpValue = new DropDownList();
            drpValue.ID = "drpValue";
            Controls.Add(drpValue);
            txtValue = new TextBox();
            txtValue.ID = "txtValue";
            Controls.Add(txtValue);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            EnsureChildControls();
            drpValue.Enabled = !ReadOnly;
            txtValue.ReadOnly = ReadOnly;
        }
    }
}
