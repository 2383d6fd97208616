/*
 * Holds the registration record for the online edition: an access index, version and status codes,
 * company contact details, a user count and expiry, an email activation status, a flag for
 * clearing data, and a login name and password. Each property reads and writes its own private
 * field without checks, so values arrive exactly as the caller set them.
 */
using System;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 实体类 ONLINE_REG (在线版注册信息)
    /// </summary>
    [Serializable]
    public class OnlineReg
    {
        public OnlineReg()
        { }

        private string _or_access_index;
        /// <summary>
        /// 访问标识
        /// </summary>
        public string OR_ACCESS_INDEX
        {
            set { _or_access_index = value; }
            get { return _or_access_index; }
        }
        /// <summary>
        /// Defaults to 0, which is neither of the two version codes, so an unset record can be told
        /// apart from a free or a full one.
        /// </summary>
        private int _or_ver_cd;
        /// <summary>
        /// 版本(1免费 2正式)
        /// </summary>
        public int OR_VER_CD
        {
            set { _or_ver_cd = value; }
            get { return _or_ver_cd; }
        }
        /// <summary>
        /// Status is a separate code from the version, so a record can change status without
        /// changing version.
        /// </summary>
        private int _or_status_cd;
        /// <summary>
        /// 状态
        /// </summary>
        public int OR_STATUS_CD
        {
            set { _or_status_cd = value; }
            get { return _or_status_cd; }
        }
        private string _or_company_nm;
        /// <summary>
        /// 公司名称
        /// </summary>
        public string OR_COMPANY_NM
        {
            set { _or_company_nm = value; }
            get { return _or_company_nm; }
        }
        /// <summary>
        /// Nullable, so an absent user count stays null instead of reading as 0 users.
        /// </summary>
        private int? _or_user_count;
        /// <summary>
        /// 用户数
        /// </summary>
        public int? OR_USER_COUNT
        {
            set { _or_user_count = value; }
            get { return _or_user_count; }
        }
        /// <summary>
        /// Nullable, so a record without an expiry date holds null rather than DateTime.MinValue.
        /// </summary>
        private DateTime? _or_expiry;
        /// <summary>
        /// 到期日
        /// </summary>
        public DateTime? OR_EXPIRY
        {
            set { _or_expiry = value; }
            get { return _or_expiry; }
        }
        /// <summary>
        /// Plain int, so an unset activation status reads as 0.
        /// </summary>
        private int _or_email_activestatus;
        /// <summary>
        /// 邮件激活状态
        /// </summary>
        public int OR_EMAIL_ActiveStatus
        {
            set { _or_email_activestatus = value; }
            get { return _or_email_activestatus; }
        }
        private string _or_contact;
        /// <summary>
        /// 联系人
        /// </summary>
        public string OR_CONTACT
        {
            set { _or_contact = value; }
            get { return _or_contact; }
        }
        private string _or_tel;
        /// <summary>
        /// 电话
        /// </summary>
        public string OR_TEL
        {
            set { _or_tel = value; }
            get { return _or_tel; }
        }
        private string _or_fax;
        /// <summary>
        /// 传真
        /// </summary>
        public string OR_FAX
        {
            set { _or_fax = value; }
            get { return _or_fax; }
        }
        private string _or_zip;
        /// <summary>
        /// 邮编
        /// </summary>
        public string OR_ZIP
        {
            set { _or_zip = value; }
            get { return _or_zip; }
        }
        private string _or_email;
        /// <summary>
        /// 电子邮件
        /// </summary>
        public string OR_EMAIL
        {
            set { _or_email = value; }
            get { return _or_email; }
        }
        private string _or_homepage;
        /// <summary>
        /// 主页
        /// </summary>
        public string OR_HOMEPAGE
        {
            set { _or_homepage = value; }
            get { return _or_homepage; }
        }
        private string _or_addr;
        /// <summary>
        /// 地址
        /// </summary>
        public string OR_ADDR
        {
            set { _or_addr = value; }
            get { return _or_addr; }
        }
        /// <summary>
        /// False by default, so data is not marked for clearing unless a caller sets the flag.
        /// </summary>
        private bool _or_reg_init_fg;
        /// <summary>
        /// 是否清空数据
        /// </summary>
        public bool OR_REG_INIT_FG
        {
            set { _or_reg_init_fg = value; }
            get { return _or_reg_init_fg; }
        }
        private string _or_login_nm;
        /// <summary>
        /// 登录名
        /// </summary>
        public string OR_LOGIN_NM
        {
            set { _or_login_nm = value; }
            get { return _or_login_nm; }
        }
        /// <summary>
        /// The login name and password travel together in this record and are serialized with it
        /// like any other field.
        /// </summary>
        private string _or_login_pwd;
        /// <summary>
        /// 登录密码
        /// </summary>
        public string OR_LOGIN_PWD
        {
            set { _or_login_pwd = value; }
            get { return _or_login_pwd; }
        }
    }
}
