// Stands in for SandTrap's numeric text box (SandTrap.WebControls.NumberBox): a plain text box whose
// Amount is the decimal it holds and OnBlur its onblur script, the members the screens use besides the text box's own.
using System;
using System.Globalization;
using System.Web.UI.WebControls;

namespace SandTrap.WebControls
{
    public class NumberBox : TextBox
    {
        public decimal Amount
        {
            get
            {
                decimal amount;
                return decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out amount) ? amount : 0m;
            }
            set { Text = value.ToString(CultureInfo.CurrentCulture); }
        }

        /// <summary>The script run when the box loses focus (its onblur attribute).</summary>
        public string OnBlur
        {
            get { return Attributes["onblur"]; }
            set { Attributes["onblur"] = value; }
        }
    }
}
