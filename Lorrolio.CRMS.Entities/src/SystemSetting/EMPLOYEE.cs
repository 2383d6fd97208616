/*
 * Holds one user account together with the employee it belongs to, so a single object carries
 * login data, staff details, department, job, role and language. Each property reads and writes
 * only its own private field, with no checks or conversions. The members in the last region either
 * store role and language or return the same fields as the main properties under other names, so
 * the two naming sets always agree.
 */
using System;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 实体类 EMPLOYEE (表 EMPLOYEE 与 USERS)
    /// </summary>
    [Serializable]
    public class EMPLOYEE
    {
        /// <summary>
        /// Sets nothing, so a new object starts with null strings, zero codes, false flags and
        /// DateTime.MinValue as the birth date until callers fill in the fields they need.
        /// </summary>
        public EMPLOYEE()
        { }

        /// <summary>
        /// UserID reads this same field, so setting USER_ID also changes what UserID returns.
        /// </summary>
        private string _user_id;
        /// <summary>
        /// 用户名
        /// </summary>
        public string USER_ID
        {
            set { _user_id = value; }
            get { return _user_id; }
        }
        private string _user_password;
        /// <summary>
        /// 密码(MD5)
        /// </summary>
        public string USER_PASSWORD
        {
            set { _user_password = value; }
            get { return _user_password; }
        }
        private int _user_grp_id;
        /// <summary>
        /// 用户组
        /// </summary>
        public int USER_GRP_ID
        {
            set { _user_grp_id = value; }
            get { return _user_grp_id; }
        }
        /// <summary>
        /// The name is stored apart from USER_GRP_ID and is never looked up from it, so a caller
        /// that changes the id must also set the name or the two will disagree; EMP_DEPT_TEXT and
        /// EMP_JOB_NAME pair with their codes in the same way.
        /// </summary>
        private string _user_grp_name;
        /// <summary>
        /// 用户组名称
        /// </summary>
        public string USER_GRP_NAME
        {
            set { _user_grp_name = value; }
            get { return _user_grp_name; }
        }
        /// <summary>
        /// USER_STATE_CD, EMP_STATUS_CD and Status are three separate fields, and setting one
        /// leaves the others unchanged.
        /// </summary>
        private int _user_state_cd;
        /// <summary>
        /// 用户状态
        /// </summary>
        public int USER_STATE_CD
        {
            set { _user_state_cd = value; }
            get { return _user_state_cd; }
        }
        /// <summary>
        /// Defaults to false, so an account reads as not using key login until this is set to true.
        /// </summary>
        private bool _user_key_login;
        /// <summary>
        /// 是否用密钥登录
        /// </summary>
        public bool USER_KEY_LOGIN
        {
            set { _user_key_login = value; }
            get { return _user_key_login; }
        }
        /// <summary>
        /// EmployeeID returns this same field, so both names always report the same employee
        /// number.
        /// </summary>
        private string _emp_emp_no;
        /// <summary>
        /// 员工编号
        /// </summary>
        public string EMP_EMP_NO
        {
            set { _emp_emp_no = value; }
            get { return _emp_emp_no; }
        }
        private string _emp_name;
        /// <summary>
        /// 员工姓名
        /// </summary>
        public string EMP_NAME
        {
            set { _emp_name = value; }
            get { return _emp_name; }
        }
        private int _emp_dept_no;
        /// <summary>
        /// 部门
        /// </summary>
        public int EMP_DEPT_NO
        {
            set { _emp_dept_no = value; }
            get { return _emp_dept_no; }
        }
        private string _emp_dept_text;
        /// <summary>
        /// 部门名称
        /// </summary>
        public string EMP_DEPT_TEXT
        {
            set { _emp_dept_text = value; }
            get { return _emp_dept_text; }
        }
        private int _emp_job_cd;
        /// <summary>
        /// 职位
        /// </summary>
        public int EMP_JOB_CD
        {
            set { _emp_job_cd = value; }
            get { return _emp_job_cd; }
        }
        private string _emp_job_name;
        /// <summary>
        /// 职位名称
        /// </summary>
        public string EMP_JOB_NAME
        {
            set { _emp_job_name = value; }
            get { return _emp_job_name; }
        }
        private int _emp_sex_cd;
        /// <summary>
        /// 性别
        /// </summary>
        public int EMP_SEX_CD
        {
            set { _emp_sex_cd = value; }
            get { return _emp_sex_cd; }
        }
        private int _emp_ethnic_ind_cd;
        /// <summary>
        /// 民族
        /// </summary>
        public int EMP_ETHNIC_IND_CD
        {
            set { _emp_ethnic_ind_cd = value; }
            get { return _emp_ethnic_ind_cd; }
        }
        /// <summary>
        /// A non-nullable DateTime, so an unknown birth date cannot be null and reads as
        /// DateTime.MinValue when it is left unset.
        /// </summary>
        private DateTime _emp_dob;
        /// <summary>
        /// 出生日期
        /// </summary>
        public DateTime EMP_DOB
        {
            set { _emp_dob = value; }
            get { return _emp_dob; }
        }
        private string _emp_addr;
        /// <summary>
        /// 地址
        /// </summary>
        public string EMP_ADDR
        {
            set { _emp_addr = value; }
            get { return _emp_addr; }
        }
        private string _emp_phone_no;
        /// <summary>
        /// 电话
        /// </summary>
        public string EMP_PHONE_NO
        {
            set { _emp_phone_no = value; }
            get { return _emp_phone_no; }
        }
        /// <summary>
        /// The extension is stored apart from the phone number, and PhoneNo and PhoneEXT return
        /// them separately without joining them.
        /// </summary>
        private string _emp_phone_ext;
        /// <summary>
        /// 分机
        /// </summary>
        public string EMP_PHONE_EXT
        {
            set { _emp_phone_ext = value; }
            get { return _emp_phone_ext; }
        }
        private string _emp_mobile_phone_no;
        /// <summary>
        /// 手机
        /// </summary>
        public string EMP_MOBILE_PHONE_NO
        {
            set { _emp_mobile_phone_no = value; }
            get { return _emp_mobile_phone_no; }
        }
        private string _emp_email;
        /// <summary>
        /// 电子邮件
        /// </summary>
        public string EMP_EMAIL
        {
            set { _emp_email = value; }
            get { return _emp_email; }
        }
        private int _emp_status_cd;
        /// <summary>
        /// 在职状态
        /// </summary>
        public int EMP_STATUS_CD
        {
            set { _emp_status_cd = value; }
            get { return _emp_status_cd; }
        }
        private int _emp_homepage_style_cd;
        /// <summary>
        /// 首页样式
        /// </summary>
        public int EMP_HOMEPAGE_STYLE_CD
        {
            set { _emp_homepage_style_cd = value; }
            get { return _emp_homepage_style_cd; }
        }
        private string _emp_remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string EMP_REMARK
        {
            set { _emp_remark = value; }
            get { return _emp_remark; }
        }
        private string _emp_create_by;
        /// <summary>
        /// 创建人
        /// </summary>
        public string EMP_CREATE_BY
        {
            set { _emp_create_by = value; }
            get { return _emp_create_by; }
        }
        private string _emp_lst_maint_by;
        /// <summary>
        /// 最后修改人
        /// </summary>
        public string EMP_LST_MAINT_BY
        {
            set { _emp_lst_maint_by = value; }
            get { return _emp_lst_maint_by; }
        }
        /// <summary>
        /// Not derived from USER_STATE_CD or EMP_STATUS_CD; each of the three fields holds whatever
        /// value it was last given.
        /// </summary>
        private int _status;
        /// <summary>
        /// 状态
        /// </summary>
        public int Status
        {
            set { _status = value; }
            get { return _status; }
        }

        #region 旧版用户信息(UserDO)的名称
        /// <summary>
        /// Stored as a string, unlike the int USER_GRP_ID, so role ids and group ids are compared
        /// in different ways.
        /// </summary>
        private string _roleid;
        /// <summary>
        /// 角色编号 (USERS.USER_ROLE_ID)
        /// </summary>
        public string RoleID
        {
            set { _roleid = value; }
            get { return _roleid; }
        }
        private string _rolename;
        /// <summary>
        /// 角色名称
        /// </summary>
        public string RoleName
        {
            set { _rolename = value; }
            get { return _rolename; }
        }
        /// <summary>
        /// Holds an LCID as a string, so a caller must parse it to an int, for example with
        /// int.Parse, before passing it to the CultureInfo constructor that takes a culture id.
        /// </summary>
        private string _lan_id;
        /// <summary>
        /// 用户的语言 (LCID)
        /// </summary>
        public string LAN_ID
        {
            set { _lan_id = value; }
            get { return _lan_id; }
        }
        /// <summary>
        /// These aliases have no setters and no fields of their own, so they can be filled only
        /// through the main properties. Binary serialization stores only the private fields, and
        /// the aliases therefore come back matching after deserialization.
        /// </summary>
        public string EmployeeID { get { return _emp_emp_no; } }
        public string UserID { get { return _user_id; } }
        public string EmployeeName { get { return _emp_name; } }
        public string PhoneNo { get { return _emp_phone_no; } }
        public string PhoneEXT { get { return _emp_phone_ext; } }
        /// <summary>
        /// Returns the department name from EMP_DEPT_TEXT, not the numeric EMP_DEPT_NO.
        /// </summary>
        public string DepartmantName { get { return _emp_dept_text; } }
        public string JobName { get { return _emp_job_name; } }
        /// <summary>
        /// Returns EMP_ADDR unchanged, so both names read the same stored address.
        /// </summary>
        public string Address { get { return _emp_addr; } }
        #endregion
    }
}
