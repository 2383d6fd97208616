/*
 * Shows a bound grid column as one check box per data cell, sets its checked or enabled state from
 * the bound value during data binding, and copies the checked state back into the field values on
 * extraction. InitializeDataCell must run first. It puts the check box at index 0 of the cell,
 * which both OnDataBindField and ExtractValuesFromCell read. It hooks the binding handler only
 * when DataField is non-empty.
 */
using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Lorrolio.CRMS.Common
{
	public class CustomCheckBoxField : BoundField
	{
		/// <summary>
		/// Returning this type means a field created through this method is again a
		/// CustomCheckBoxField rather than a plain BoundField.
		/// </summary>
		protected override DataControlField CreateField()
		{
			return new CustomCheckBoxField();
		}
		/// <summary>
		/// SkinID and EnableTheming live in the field's ViewState and are copied onto every new
		/// check box in InitializeDataCell.
		/// </summary>
		public virtual string SkinID
		{
			get
			{
				return (this.ViewState["SkinID"] != null ? (string)this.ViewState["SkinID"] : string.Empty);
			}
			set
			{
				this.ViewState["SkinID"] = value;
			}
		}

		public virtual bool EnableTheming
		{
			get
			{
				return (this.ViewState["EnableTheming"] != null ? (bool)this.ViewState["EnableTheming"] : true);
			}
			set
			{
				this.ViewState["EnableTheming"] = value;
			}
		}

		protected override void OnDataBindField(Object sender, EventArgs e){
			DataControlFieldCell cell = sender as DataControlFieldCell;
			IDataItemContainer container = (IDataItemContainer)(cell.Parent);
			object dataItem = container.DataItem;
			object value = DataBinder.Eval(dataItem, this.DataField);
			if (cell.Controls.Count > 0)
			{
				// Null and DBNull leave the box untouched. Otherwise the value's string form picks
				// the state: "0" unchecks, "1" checks, and "2" only disables while keeping Checked
				// as it was. Anything else changes nothing, including "True" or "False" from a
				// boolean column.
				if (value != null && !value.Equals(DBNull.Value))
				{
					CheckBox chkb = (CheckBox)cell.Controls[0];

					switch (value.ToString())
					{
						case "0":
							chkb.Checked = false;
							break;
						case "1":
							chkb.Checked = true;
							break;
						case "2":
							chkb.Enabled = false;
							break;
						default:
							break;
					}
				}
			}
			else
				base.OnDataBindField(sender, e);
		}

		protected override void InitializeDataCell(DataControlFieldCell cell, DataControlRowState rowState)
		{
			CheckBox chkb = new CheckBox();
			chkb.SkinID = SkinID;
			chkb.EnableTheming = EnableTheming;
			cell.Controls.Add(chkb);

			if (this.DataField.Length > 0) 
				cell.DataBinding += new EventHandler(this.OnDataBindField);
		}

		/// <summary>
		/// The row state and includeReadOnly are not consulted, so a value is extracted whenever
		/// the cell holds a control, disabled or not.
		/// </summary>
		public override void ExtractValuesFromCell(IOrderedDictionary dictionary, DataControlFieldCell cell, DataControlRowState rowState, bool includeReadOnly)
		{
			if (cell.Controls.Count > 0)
			{
				object values = null;

				CheckBox checkBox = cell.Controls[0] as CheckBox;
				if (checkBox == null)
					throw new InvalidOperationException("CalendarField could not extract control.");

				values = checkBox.Checked;

				// An existing DataField entry is overwritten instead of added again, so the
				// dictionary never gets the key twice.
				if (dictionary.Contains(DataField))
					dictionary[DataField] = Convert.ToBoolean(values);
				else
					dictionary.Add(DataField, Convert.ToBoolean(values));

			}
		}
	}
}
