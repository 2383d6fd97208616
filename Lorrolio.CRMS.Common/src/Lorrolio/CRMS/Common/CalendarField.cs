/*
 * Adds a column for data-bound controls that shows the normal BoundField text in read-only rows
 * and a Calendar control in edit and insert rows. InitializeDataCell picks the cell's content from
 * the row state. For edit rows it also hooks OnDataBindField, so the stored date is pushed into
 * the Calendar during data binding. ExtractValuesFromCell later reads the selected date back into
 * the values dictionary under DataField. All three overrides expect the Calendar to be the cell's
 * first control.
 */
using System;
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lorrolio.CRMS.Common
{
    public class CalendarField : BoundField
    {

        /// <summary>
        /// DataControlField clones itself by calling CreateField and then copying properties, so
        /// returning this type keeps clones as CalendarFields rather than plain BoundFields.
        /// </summary>
        protected override DataControlField CreateField()
        {
            return new CalendarField();
        }

        /// <summary>
        /// Kept in the field's ViewState so it survives postbacks. An unset value reads as an empty
        /// string, and the value is handed to each Calendar built in InitializeDataCell.
        /// </summary>
        public virtual string SkinID
        {
            get { return ViewState["SkinID"] != null ? (string)ViewState["SkinID"] : string.Empty; }
            set { ViewState["SkinID"] = value; }
        }
        
        /// <summary>
        /// Defaults to true when never set. The value is copied onto each Calendar built in
        /// InitializeDataCell.
        /// </summary>
        public virtual bool EnableTheming
        {
            get { return ViewState["EnableTheming"] != null ? (bool)ViewState["EnableTheming"] : true; }
            set { ViewState["EnableTheming"] = value; }
        }

        /// <summary>
        /// Runs as the cell's DataBinding handler and reads DataField from the row's data item
        /// through DataBinder.Eval. When the cell holds the Calendar, a value that is neither null
        /// nor DBNull is converted with Convert.ToDateTime and becomes the selected date. Null or
        /// DBNull leaves the Calendar as it is. A cell with no child controls falls back to
        /// BoundField's own text binding.
        /// </summary>
        protected override void OnDataBindField(object sender, EventArgs e)
        {
            DataControlFieldCell cell = sender as DataControlFieldCell;
            // The cell's parent is the row, which exposes the current data item through
            // IDataItemContainer.
            IDataItemContainer container = (IDataItemContainer)cell.Parent;
            object dataItem = container.DataItem;
            object value = DataBinder.Eval(dataItem, this.DataField);

            if (cell.Controls.Count > 0)
            {
                if (value != null && !value.Equals(DBNull.Value))
                {
                    Calendar calendar = (Calendar)cell.Controls[0];
                    calendar.SelectedDate = Convert.ToDateTime(value);
                }
            }
            else
                base.OnDataBindField(sender, e);
        }

        protected override void InitializeDataCell(DataControlFieldCell cell, DataControlRowState rowState)
        {
            // Only the Edit and Insert bits are tested, so combined states such as Edit plus
            // Alternate also get the Calendar. Insert rows, and fields whose DataField is empty,
            // get no DataBinding handler, so their Calendar starts with no date selected.
            if ((rowState & DataControlRowState.Edit) != 0 || (rowState & DataControlRowState.Insert) != 0)
            {
                // Initialize the editing interface in Edit mode
                Calendar checkBox = new Calendar();
                //For Skin Support
                checkBox.SkinID = SkinID;
                //For Themeing Support
                checkBox.EnableTheming = EnableTheming;
                // Add the Calendar to the cell
                cell.Controls.Add(checkBox);
                // Bind the DataBinding event of the cell to OnDataBindField event handler.
                if (this.DataField.Length > 0 && (rowState & DataControlRowState.Insert) == 0)
                    cell.DataBinding += new EventHandler(OnDataBindField);
            }
            else
                base.InitializeDataCell(cell, rowState);
        }

        /// <summary>
        /// Cells without controls add nothing to the dictionary. Otherwise the first control must
        /// be a Calendar, or InvalidOperationException is thrown. The selected date is stored under
        /// DataField, and it is DateTime.MinValue if the user picked nothing. An existing key is
        /// overwritten rather than added again, because IOrderedDictionary.Add rejects duplicate
        /// keys.
        /// </summary>
        public override void ExtractValuesFromCell(IOrderedDictionary dictionary, DataControlFieldCell cell, DataControlRowState rowState, bool includeReadOnly)
        {
            if (cell.Controls.Count > 0)
            {
                object value = null;
                Calendar calendar = cell.Controls[0] as Calendar;
                if (calendar == null)
                    throw new InvalidOperationException("CalendarField could not extract control.");

                value = calendar.SelectedDate;

                if (dictionary.Contains(this.DataField))
                    dictionary[this.DataField] = value;
                else
                    dictionary.Add(this.DataField, value);
            }
        }
    }
}
