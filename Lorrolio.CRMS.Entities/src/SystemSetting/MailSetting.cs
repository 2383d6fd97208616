/*
 * Holds the outgoing mail server settings for company mail: sender display name, SMTP host and
 * port, login, password, reply address and the delay between sends. Each value sits in a private
 * field that its property reads and writes directly.
 */
using System;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 实体类 Mail_Setting (公司的发信服务器)
    /// </summary>
    [Serializable]
    public class MailSetting
    {
        public MailSetting()
        { }

        private string _displayname;
        private string _host;
        /// <summary>
        /// An int starting at 0, so a setting that was never loaded carries port 0, not a standard
        /// SMTP port.
        /// </summary>
        private int _port;
        private string _login;
        /// <summary>
        /// The field and property keep the spelling PASSOWORD to match the stored column; renaming
        /// either changes the serialized data and any code that uses that name.
        /// </summary>
        private string _passoword;
        private string _replyaddress;
        /// <summary>
        /// Starts at 0 until a value is read from storage.
        /// </summary>
        private int _interval;
        /// <summary>
        /// 发件人显示名
        /// </summary>
        public string DISPLAYNAME
        {
            set { _displayname = value; }
            get { return _displayname; }
        }
        /// <summary>
        /// SMTP服务器
        /// </summary>
        public string HOST
        {
            set { _host = value; }
            get { return _host; }
        }
        /// <summary>
        /// 端口
        /// </summary>
        public int PORT
        {
            set { _port = value; }
            get { return _port; }
        }
        /// <summary>
        /// 登录名
        /// </summary>
        public string LOGIN
        {
            set { _login = value; }
            get { return _login; }
        }
        /// <summary>
        /// 密码 (列名 PASSOWORD)
        /// </summary>
        public string PASSOWORD
        {
            set { _passoword = value; }
            get { return _passoword; }
        }
        /// <summary>
        /// 发件地址
        /// </summary>
        public string REPLYADDRESS
        {
            set { _replyaddress = value; }
            get { return _replyaddress; }
        }
        /// <summary>
        /// 发信间隔(秒)，存于 SYS_INFO 24
        /// </summary>
        public int Interval
        {
            set { _interval = value; }
            get { return _interval; }
        }
    }
}
