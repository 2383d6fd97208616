/*
 * Checks that FormatManager's amounts and quantities follow the stored decimal places setting, a
 * "currency,quantity" pair that is read back through the settings cache. The test pins the thread
 * culture, changes the setting, checks the formatted text and a grid column's format string, and
 * then restores both the setting and the culture, even when an assert fails.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.CRMSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using Xunit;

namespace Lorrolio.CRMS.Tests.Common
{
    [Collection("site")]
    public class FormatManagerTests
    {
        /// <summary>
        /// The assert requires exactly one updated row, so a failed save is reported here and not
        /// later as a wrong format.
        /// </summary>
        private static void SetDecimalNum(string value)
        {
            // What the decimal places screen (DecimalNumSet) saves, followed by its cache reset.
            Assert.Equal(1, new SysInfoBL().Update(28, value));
            new CRMSettingsManager().RemoveSettingsCache();
        }

        [Fact]
        public void AmountsAndQuantities_FollowTheDecimalPlacesSetting()
        {
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            try
            {
                // Culture 2052 fixes "," as the group separator and "." as the decimal point, so
                // the expected strings do not depend on the machine.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(2052);
                // Seeded setting "2,2".
                Assert.Equal("1,234.50", FormatManager.FormatCurrency(1234.5m));
                Assert.Equal("N2", FormatManager.FORMAT_QTY);

                // With "3,0", 1234.5 gets a third decimal (1,234.500) and 12.4 rounds to 12 with
                // none.
                SetDecimalNum("3,0");
                Assert.Equal("1,234.500", FormatManager.FormatCurrency(1234.5m));
                Assert.Equal("12", FormatManager.FormatQty(12.4m));
                Assert.Equal(0, FormatManager.GetSystemDigitNumForQty());

                BoundField amount = new BoundField();
                FormatManager.SetBoundFieldDataFormatString_Currency(amount);
                Assert.Equal("{0:N3}", amount.DataFormatString);
            }
            finally
            {
                SetDecimalNum("2,2");
                Thread.CurrentThread.CurrentCulture = before;
            }
        }
    }
}
