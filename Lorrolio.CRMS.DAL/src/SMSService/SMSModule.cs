/*
 * Declares seventeen enum members with distinct integer codes numbered 1 to 17.
 */
namespace Lorrolio.CRMS.DAL.SMSService
{
    public enum SMSModule { KHSR = 1, KHZYJNR = 2, LXRSR = 3, LXRZYJNR = 4, XFWCLTZYG = 5, XXJHTZYG = 6, SKJHTZKH = 7, SKJHTZYG = 8, CPTGHDTZKH = 9, SCTGHDTZKH = 10, ZYFPTZKH = 11, ZYFPTZSSR = 12, ZYZYTZKH = 13, ZYZYTZSSR = 14, YGHCXX = 15, YGXGMM = 16, YGTGLXRDHCZL = 17 };
}
