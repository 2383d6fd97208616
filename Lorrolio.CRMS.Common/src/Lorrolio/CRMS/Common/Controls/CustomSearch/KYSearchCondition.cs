/*
 * Base for search-condition composites. Each subclass supplies its inputs, this class adds them as
 * children, and just before rendering it applies the ReadOnly flag to each one.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common.Controls.CustomSearch
{
    /// <summary>
    /// 自定义查询条件控件的基类：由输入控件组成，只读时输入控件不可修改
    /// </summary>
    public abstract class KYSearchCondition : CompositeControl
    {
        /// <summary>
        /// 只读
        /// </summary>
        public bool ReadOnly
        {
            // A missing ViewState entry means false. Keeping the flag in ViewState lets it survive
            // postbacks.
            get { return ViewState["ReadOnly"] != null && (bool)ViewState["ReadOnly"]; }
            set { ViewState["ReadOnly"] = value; }
        }

        /// <summary>
        /// 条件的输入控件，依次显示
        /// </summary>
        protected abstract Control[] CreateInputs();

        protected override void CreateChildControls()
        {
            // Cleared first, so a repeated call does not duplicate the inputs.
            Controls.Clear();
            foreach (Control input in CreateInputs())
            {
                Controls.Add(input);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Makes sure the inputs exist even if nothing created them earlier in the request.
            EnsureChildControls();
            foreach (Control control in Controls)
            {
                // Text boxes are set read-only, so their values still post back. Other web
                // controls such as drop-downs are disabled instead, and literals are left
                // untouched.
                if (control is TextBox)
                {
                    ((TextBox)control).ReadOnly = ReadOnly;
                }
                else if (control is WebControl)
                {
                    ((WebControl)control).Enabled = !ReadOnly;
                }
            }
        }
    }
}
