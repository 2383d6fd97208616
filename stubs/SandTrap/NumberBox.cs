// Stands in for SandTrap's NumberBox web control (SandTrap.WebControls.NumberBox): a text box for an
// amount, with the member the screens use besides Text (Amount, the text read as a decimal, 0 when
// empty or not a number).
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
                decimal value;
                return decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value) ? value : 0m;
            }
            set { Text = value.ToString(CultureInfo.CurrentCulture); }
        }
    }
}
