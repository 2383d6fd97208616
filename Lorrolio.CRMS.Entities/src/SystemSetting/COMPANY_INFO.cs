/*
 * Stores the company's profile and registration data as a flat record of strings: name, contact
 * details, bank details, the logo file name, and the machine and registration codes. Every
 * property simply reads and writes its own private field, so the class adds no checks or defaults,
 * and every value starts as null.
 */
using System;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 实体类 COMPANY_INFO (公司资料与注册信息)
    /// </summary>
    [Serializable]
    public class COMPANY_INFO
    {
        /// <summary>
        /// Takes no arguments and sets nothing, so callers fill the object through its properties
        /// one by one.
        /// </summary>
        public COMPANY_INFO()
        { }

        /// <summary>
        /// Because the class is Serializable, runtime serializers write these private fields by
        /// their own names, so renaming a field changes the serialized form even when the property
        /// name stays the same.
        /// </summary>
        private string _cp_name;
        /// <summary>
        /// 公司名称
        /// </summary>
        public string CP_NAME
        {
            set { _cp_name = value; }
            get { return _cp_name; }
        }
        private string _cp_service_no;
        /// <summary>
        /// 产品序列号
        /// </summary>
        public string CP_SERVICE_NO
        {
            set { _cp_service_no = value; }
            get { return _cp_service_no; }
        }
        private string _cp_logo_url;
        /// <summary>
        /// LOGO文件名
        /// </summary>
        public string CP_LOGO_URL
        {
            set { _cp_logo_url = value; }
            get { return _cp_logo_url; }
        }
        private string _cp_tel;
        /// <summary>
        /// 电话
        /// </summary>
        public string CP_TEL
        {
            set { _cp_tel = value; }
            get { return _cp_tel; }
        }
        private string _cp_fax;
        /// <summary>
        /// 传真
        /// </summary>
        public string CP_FAX
        {
            set { _cp_fax = value; }
            get { return _cp_fax; }
        }
        private string _cp_zip;
        /// <summary>
        /// 邮编
        /// </summary>
        public string CP_ZIP
        {
            set { _cp_zip = value; }
            get { return _cp_zip; }
        }
        private string _cp_email;
        /// <summary>
        /// 电子邮件
        /// </summary>
        public string CP_EMAIL
        {
            set { _cp_email = value; }
            get { return _cp_email; }
        }
        private string _cp_homepage;
        /// <summary>
        /// 主页
        /// </summary>
        public string CP_HOMEPAGE
        {
            set { _cp_homepage = value; }
            get { return _cp_homepage; }
        }
        private string _cp_addr;
        /// <summary>
        /// 地址
        /// </summary>
        public string CP_ADDR
        {
            set { _cp_addr = value; }
            get { return _cp_addr; }
        }
        /// <summary>
        /// Bank name and account are separate strings with no format rule, so an account number
        /// keeps any leading zeros or spaces exactly as entered.
        /// </summary>
        private string _cp_bank_name;
        /// <summary>
        /// 开户银行
        /// </summary>
        public string CP_BANK_NAME
        {
            set { _cp_bank_name = value; }
            get { return _cp_bank_name; }
        }
        private string _cp_payment_account;
        /// <summary>
        /// 银行账号
        /// </summary>
        public string CP_PAYMENT_ACCOUNT
        {
            set { _cp_payment_account = value; }
            get { return _cp_payment_account; }
        }
        /// <summary>
        /// The machine code and the registration code are two independent strings here; nothing in
        /// this class relates one to the other.
        /// </summary>
        private string _cp_machine_code;
        /// <summary>
        /// 注册的机器码
        /// </summary>
        public string CP_MACHINE_CODE
        {
            set { _cp_machine_code = value; }
            get { return _cp_machine_code; }
        }
        private string _cp_reg_code;
        /// <summary>
        /// 注册码
        /// </summary>
        public string CP_REG_CODE
        {
            set { _cp_reg_code = value; }
            get { return _cp_reg_code; }
        }
    }
}
