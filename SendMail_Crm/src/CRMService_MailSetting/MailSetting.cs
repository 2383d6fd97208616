/*
 * Carries one mail account's sending settings as a plain data object: server host and port, login
 * and password, display name, reply address, key, name, enable flag and interval, each read and
 * written through a property over a private field with no checks.
 */
namespace CRMService_MailSetting
{
    public class MailSetting
    {
        /// <summary>
        /// No constructor sets these, so strings start null and ints start 0 until assigned.
        /// </summary>
        private string _displayname;
        private string _host;
        private int _port;
        private string _login;
        private string _passoword;
        private string _mailinfo_key;
        private string _mailinfo_name;
        /// <summary>
        /// ENABLE is an int, not a bool, and nothing here limits which values it holds.
        /// </summary>
        private int _enable;
        private string _replyaddress;
        private int _interval;
        #region Model
        public string DISPLAYNAME
        {
            set { _displayname = value; }
            get { return _displayname; }
        }
        public string HOST
        {
            set { _host = value; }
            get { return _host; }
        }
        public int PORT
        {
            set { _port = value; }
            get { return _port; }
        }
        public string LOGIN
        {
            set { _login = value; }
            get { return _login; }
        }
        /// <summary>
        /// Kept as a plain string in memory.
        /// </summary>
        public string PASSOWORD
        {
            set { _passoword = value; }
            get { return _passoword; }
        }
        public string MAILINFO_KEY
        {
            set { _mailinfo_key = value; }
            get { return _mailinfo_key; }
        }
        public string MAILINFO_NAME
        {
            set { _mailinfo_name = value; }
            get { return _mailinfo_name; }
        }
        public int ENABLE
        {
            set { _enable = value; }
            get { return _enable; }
        }
        public string REPLYADDRESS
        {
            set { _replyaddress = value; }
            get { return _replyaddress; }
        }
        public int Interval
        {
            set { _interval = value; }
            get { return _interval; }
        }
        #endregion Model
    }
}
