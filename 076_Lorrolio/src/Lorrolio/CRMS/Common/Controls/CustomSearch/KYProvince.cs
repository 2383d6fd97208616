using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls.CustomSearch
{
    /// <summary>
    /// 自定义查询条件：省（下拉框）
    /// </summary>
    public class KYProvince : CompositeControl
    {
        private DropDownList drpValue;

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
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            EnsureChildControls();
            drpValue.Enabled = !ReadOnly;
        }
    }
}
