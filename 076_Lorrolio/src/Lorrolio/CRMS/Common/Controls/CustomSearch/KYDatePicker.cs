using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls.CustomSearch
{
    /// <summary>
    /// 自定义查询条件：日期（起止日期）
    /// </summary>
    public class KYDatePicker : CompositeControl
    {
        private MinDate txtFrom;
        private MaxDate txtTo;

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
            txtFrom = new MinDate();
            txtFrom.ID = "txtFrom";
            Controls.Add(txtFrom);
            Controls.Add(new LiteralControl(" - "));
            txtTo = new MaxDate();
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
