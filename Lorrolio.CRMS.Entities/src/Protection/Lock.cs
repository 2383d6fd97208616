/*
 * Holds one user lock record as a plain serializable bag of values. The lock ID, the read password
 * and the write password are each kept as two separate string parts, alongside the user's name,
 * employee name, password and an enabled flag. Every property simply reads or writes its own
 * private field, with no checks, conversion or links between the fields.
 */
using System;

namespace Lorrolio.CRMS.Entities.Protection
{
    /// <summary>
    /// 实体类 USER_LOCK (用户加密锁)
    /// </summary>
    [Serializable]
    public class Lock
    {
        /// <summary>
        /// Leaves every string field null and IsActive false; callers fill the record through the
        /// property setters.
        /// </summary>
        public Lock()
        { }

        /// <summary>
        /// The lock ID is held as two independent strings; nothing here joins, pads or validates
        /// the two parts, so callers must keep them in step.
        /// </summary>
        private string _idheight;
        /// <summary>
        /// 加密锁ID高位
        /// </summary>
        public string IdHeight
        {
            set { _idheight = value; }
            get { return _idheight; }
        }
        private string _idlow;
        /// <summary>
        /// 加密锁ID低位
        /// </summary>
        public string IdLow
        {
            set { _idlow = value; }
            get { return _idlow; }
        }
        private string _username;
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            set { _username = value; }
            get { return _username; }
        }
        private string _useremployeename;
        /// <summary>
        /// 员工姓名
        /// </summary>
        public string UserEmployeeName
        {
            set { _useremployeename = value; }
            get { return _useremployeename; }
        }
        /// <summary>
        /// Stored exactly as set; no hashing, trimming or comparison is done in this class.
        /// </summary>
        private string _userpassword;
        /// <summary>
        /// 用户密码
        /// </summary>
        public string UserPassword
        {
            set { _userpassword = value; }
            get { return _userpassword; }
        }
        private string _readpasswordheight;
        /// <summary>
        /// 读密码高位
        /// </summary>
        public string ReadPasswordHeight
        {
            set { _readpasswordheight = value; }
            get { return _readpasswordheight; }
        }
        private string _readpasswordlow;
        /// <summary>
        /// 读密码低位
        /// </summary>
        public string ReadPasswordLow
        {
            set { _readpasswordlow = value; }
            get { return _readpasswordlow; }
        }
        private string _writepasswordheight;
        /// <summary>
        /// 写密码高位
        /// </summary>
        public string WritePasswordHeight
        {
            set { _writepasswordheight = value; }
            get { return _writepasswordheight; }
        }
        private string _writepasswordlow;
        /// <summary>
        /// 写密码低位
        /// </summary>
        public string WritePasswordLow
        {
            set { _writepasswordlow = value; }
            get { return _writepasswordlow; }
        }
        /// <summary>
        /// Defaults to false, so a record built with the constructor counts as not enabled until
        /// the setter is called.
        /// </summary>
        private bool _isactive;
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsActive
        {
            set { _isactive = value; }
            get { return _isactive; }
        }
    }
}
