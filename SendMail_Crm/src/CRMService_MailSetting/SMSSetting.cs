/*
 * Holds a login, a password and a provider choice for SMS sending as three plain properties with
 * no validation.
 */
namespace CRMService_MailSetting
{
    public class SMSSetting
    {
        #region Values

        string _login;
        string _passoword;

        /// <summary>
        /// The members are fixed at 0 and 1, so an unset TYPE reads as the first member.
        /// </summary>
        public enum SmsType
        { Winic = 0, LiMing = 1 }
        

        SmsType _type;

        #endregion

        #region Properties

        public string LOGIN
        {
            get { return _login; }
            set { _login = value; }
        }

        public string PASSOWORD
        {
            get { return _passoword; }
            set { _passoword = value; }
        }

        public SmsType TYPE
        {
            get { return _type; }
            set { _type = value; }
        }

        #endregion
    }
}
