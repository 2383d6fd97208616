/*
 * Keeps the product's registration state by posting forms to a licence server and reading its
 * "code;users;version" answer. ReadAnswer stores an accepted answer in instance fields.
 * InitRegisterInfo turns those fields into a RegisterConfig that every instance shares, so a
 * server call must be followed by InitRegisterInfo on the same object. CheckLogin uses the shared
 * user count to limit simultaneous logins. The product version is compared with minimum versions
 * from PRODUCT_VER_LIMIT, which are cached in verLimits until the next InitRegisterInfo clears the
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 产品注册客户端：向注册服务器(appSettings "LicenceServerURL")验证注册信息，
    /// 保存注册状态、授权用户数与产品版本，控制同时登录的用户数
    /// </summary>
    public class RegisterClientBll
    {
        /// <summary>
        /// 注册状态
        /// </summary>
        public class RegisterConfig
        {
            public bool IsRegister { get; set; }
            /// <summary>授权用户数，-1 表示不限</summary>
            public int UserCount { get; set; }
            public ProductRegister.ProductType ProductVer { get; set; }
            public string MachineCode { get; set; }
        }

        /// <summary>
        /// 未注册时允许同时登录的用户数
        /// </summary>
        public const int UNREGISTERED_USER_COUNT = 1;

        /// <summary>
        /// InitRegisterInfo replaces this object as a whole under syncRoot, and callers read it
        /// through ConfigInfo.
        /// </summary>
        private static RegisterConfig configInfo;
        /// <summary>
        /// Keys are "TYPE|KEY" and values are minimum product versions. A null value means the
        /// limits are loaded from the database again on the next check.
        /// </summary>
        private static Dictionary<string, int> verLimits;
        private static readonly object syncRoot = new object();

        private RegisterClientDA dal = new RegisterClientDA();
        /// <summary>
        /// Tracks logged-in users for CheckLogin and for the pass-through login methods below.
        /// </summary>
        private OnlineManagerBA online = new OnlineManagerBA();
        // the last answer of the licence server: accepted, user count, product version
        private bool serverAccepted;
        private int serverUserCount;
        private int serverProductVer;

        /// <summary>
        /// 当前注册状态(未初始化时为未注册)
        /// </summary>
        public static RegisterConfig ConfigInfo
        {
            get
            {
                // A caller that reads before any InitRegisterInfo gets the unregistered defaults:
                // one user, CRMPub and this machine's code.
                if (configInfo == null)
                {
                    configInfo = Unregistered();
                }
                return configInfo;
            }
        }

        private static RegisterConfig Unregistered()
        {
            RegisterConfig config = new RegisterConfig();
            config.IsRegister = false;
            config.UserCount = UNREGISTERED_USER_COUNT;
            config.ProductVer = ProductRegister.ProductType.CRMPub;
            config.MachineCode = GetMachineCode();
            return config;
        }

        /// <summary>
        /// 本机的机器码
        /// </summary>
        private static string GetMachineCode()
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName));
                // Takes the MD5 hash of the UTF-8 machine name and keeps its first 8 bytes.
                // BitConverter writes them as "0A-1B-…", and removing the dashes leaves 16
                // upper-case hex characters, so the code changes if the computer is renamed.
                return BitConverter.ToString(hash, 0, 8).Replace("-", "");
            }
        }

        #region 注册服务器
        /// <summary>
        /// 向注册服务器发送请求，返回应答(无法连接时返回null)
        /// </summary>
        private static string AskLicenceServer(string action, string serialNo, string companyName, string machineCode, string regCode)
        {
            // With no URL configured, no request is made and the caller gets the same null as for
            // an unreachable server, which ReadAnswer maps to code 9.
            string url = ConfigurationManager.AppSettings["LicenceServerURL"];
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            try
            {
                using (WebClient client = new WebClient())
                {
                    NameValueCollection form = new NameValueCollection();
                    form.Add("action", action);
                    form.Add("sn", serialNo ?? string.Empty);
                    form.Add("company", companyName ?? string.Empty);
                    form.Add("machine", machineCode ?? string.Empty);
                    form.Add("regcode", regCode ?? string.Empty);
                    // UploadValues posts the fields form-encoded and returns the raw reply body.
                    // The body is decoded as UTF-8 and trimmed, so a trailing newline does not
                    // break parsing.
                    byte[] answer = client.UploadValues(url, form);
                    return Encoding.UTF8.GetString(answer).Trim();
                }
            }
            catch (WebException)
            {
                // Only network errors become null; any other exception reaches the caller.
                return null;
            }
        }

        /// <summary>
        /// 解释服务器应答："0;用户数;版本" 为接受，其余为拒绝代码
        /// </summary>
        private bool ReadAnswer(string answer, out int code)
        {
            // Cleared first, so a failed answer never leaves an earlier acceptance for
            // InitRegisterInfo to publish.
            serverAccepted = false;
            if (answer == null)
            {
                code = 9;
                return false;
            }
            string[] parts = answer.Split(';');
            // The first field is the status. "0;25;2" yields code 0, 25 users and version 2, while
            // "1" yields refusal code 1.
            if (!int.TryParse(parts[0], out code))
            {
                code = 3;
                return false;
            }
            // A non-zero code reaches the caller unchanged. A bare "0" or "0;25" lacks fields and
            // is reported as server error 3.
            if (code != 0 || parts.Length < 3)
            {
                if (code == 0) code = 3;
                return false;
            }
            if (!int.TryParse(parts[1], out serverUserCount) || !int.TryParse(parts[2], out serverProductVer))
            {
                code = 3;
                return false;
            }
            serverAccepted = true;
            return true;
        }

        /// <summary>
        /// 向注册服务器验证已保存的注册信息
        /// </summary>
        public bool CheckRegisterInfoFromServer()
        {
            serverAccepted = false;
            COMPANY_INFO model = dal.GetCompanyInfoModel();
            if (model == null || string.IsNullOrEmpty(model.CP_SERVICE_NO))
            {
                return false;
            }
            int code;
            // Sends the saved serial number, company name and registration code, together with the
            // machine code computed now rather than a stored one.
            return ReadAnswer(AskLicenceServer("check", model.CP_SERVICE_NO, model.CP_NAME, GetMachineCode(), model.CP_REG_CODE), out code);
        }

        /// <summary>
        /// 按最近一次服务器验证的结果设置注册状态
        /// </summary>
        public void InitRegisterInfo()
        {
            // Starts from the unregistered defaults and overrides them only after an acceptance,
            // so any refusal or lost connection falls back to one user and CRMPub.
            RegisterConfig config = Unregistered();
            if (serverAccepted)
            {
                config.IsRegister = true;
                config.UserCount = serverUserCount;
                config.ProductVer = (ProductRegister.ProductType)serverProductVer;
            }
            // verLimits is cleared together with the config, so version limits are read from the
            // database again after every registration change.
            lock (syncRoot)
            {
                configInfo = config;
                verLimits = null;
            }
        }

        /// <summary>
        /// 在线注册。失败代码：1 序列号，2 公司名称，3 服务器错误，4 机器码，9 无法连接服务器，10 注册信息保存失败
        /// </summary>
        public bool RegisterProduct(string serialNo, string companyName, string machineCode, out int result)
        {
            // result gets ReadAnswer's code: the server's own refusal code, 3 for a malformed
            // answer, or 9 when the server is unreachable. Nothing is saved unless the server
            // accepted.
            if (!ReadAnswer(AskLicenceServer("register", serialNo, companyName, machineCode, string.Empty), out result))
            {
                return false;
            }
            // Saved with an empty registration code. A failed save reports 10 even though the
            // server accepted.
            if (!dal.UpdateRegisterInfo(serialNo, companyName, machineCode, string.Empty))
            {
                result = 10;
                return false;
            }
            InitRegisterInfo();
            return true;
        }

        /// <summary>
        /// 用注册码注册(由注册服务器核对注册码)。0 成功，1 注册码错误，2 注册信息保存失败
        /// </summary>
        public int LocalCheckRegCode(string serialNo, string companyName, string machineCode, string regCode)
        {
            int code;
            // Every refusal, including an unreachable server, is reported as 1, and the server's
            // own code is dropped.
            if (!ReadAnswer(AskLicenceServer("regcode", serialNo, companyName, machineCode, regCode), out code))
            {
                return 1;
            }
            if (!dal.UpdateRegisterInfo(serialNo, companyName, machineCode, regCode))
            {
                return 2;
            }
            InitRegisterInfo();
            return 0;
        }

        /// <summary>
        /// 取消注册
        /// </summary>
        public bool UnRegister()
        {
            COMPANY_INFO model = dal.GetCompanyInfoModel();
            if (model == null)
            {
                return false;
            }
            // Blanks the serial number, machine code and registration code but keeps the company
            // name.
            if (!dal.UpdateRegisterInfo(string.Empty, model.CP_NAME, string.Empty, string.Empty))
            {
                return false;
            }
            // Makes the following InitRegisterInfo publish the unregistered defaults, whatever
            // this instance last heard from the server.
            serverAccepted = false;
            InitRegisterInfo();
            return true;
        }
        #endregion

        #region 公司资料
        public COMPANY_INFO GetCompanyInfoModel()
        {
            return dal.GetCompanyInfoModel();
        }

        public bool UpdateCompanyInfo(COMPANY_INFO model)
        {
            return dal.UpdateCompanyInfo(model);
        }
        #endregion

        #region 登录用户数
        /// <summary>
        /// 登录时检查同时在线的用户数；通过时登记在线状态并返回新的登录Guid
        /// </summary>
        public bool CheckLogin(string userId, ref string newGuid)
        {
            int userCount = ConfigInfo.UserCount;
            // A login is refused only when a limit applies, this user is not already logged in,
            // and the online count has reached the limit. With the unregistered limit of 1 and
            // another user online, 1 >= 1 and the login is refused. The same user logging in again
            // is let through.
            if (userCount != -1 && !online.IsLogined(userId) && online.GetLoginedCount() >= userCount)
            {
                return false;
            }
            newGuid = online.InsertLoginedStatus(userId);
            return true;
        }

        public bool IsForcedExit(string userId)
        {
            return online.IsForcedExit(userId);
        }

        public bool RemoveLoginedUser(string userId)
        {
            return online.RemoveLoginedUser(userId);
        }

        public string GetLoginGuid(string userId)
        {
            return online.GetLoginGuid(userId);
        }

        public bool RefreshLoginedStatus(string userId)
        {
            return online.RefreshLoginedStatus(userId);
        }
        #endregion

        #region 产品版本限制
        /// <summary>
        /// 当前版本是否包含某类功能项：PRODUCT_VER_LIMIT 中要求更高版本的项不包含
        /// </summary>
        private static bool CheckProductVer(string type, string key)
        {
            Dictionary<string, int> limits = verLimits;
            if (limits == null)
            {
                // Keys ignore case, so a lookup of "MENU|m01" finds a row stored as "MENU|M01".
                limits = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                DataTable dt = new RegisterClientDA().GetProductVerLimits();
                if (dt != null)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        limits[row["PVL_TYPE"].ToString().Trim() + "|" + row["PVL_KEY"].ToString().Trim()] = Convert.ToInt32(row["PVL_MIN_VER"]);
                    }
                }
                lock (syncRoot)
                {
                    verLimits = limits;
                }
            }
            int minVer;
            // Items with no limit row, and any null key, are always allowed.
            if (key == null || !limits.TryGetValue(type + "|" + key.Trim(), out minVer))
            {
                return true;
            }
            // For example, a limit row MENU|M01 with minimum version 2 hides that menu while the
            // product version's value is 1.
            return (int)ConfigInfo.ProductVer >= minVer;
        }

        public static bool CheckProductVerFunction(ConstantEnum.UserControl function)
        {
            return CheckProductVer("FUNCTION", function.ToString());
        }

        public static bool CheckProductVerMenu(string menuId)
        {
            return CheckProductVer("MENU", menuId);
        }

        public static bool CheckProductVerRemoveAuditFlow(string flowType)
        {
            return CheckProductVer("AUDITFLOW", flowType);
        }

        public static bool CheckProductVerRemoveCodeFunction(string code)
        {
            return CheckProductVer("CODE", code);
        }

        public static bool CheckProductVerRemoveOriginCode(string code)
        {
            return CheckProductVer("ORIGIN", code);
        }

        public static bool CheckProductVerRemoveLogFunction(string logClass)
        {
            return CheckProductVer("LOG", logClass);
        }
        #endregion

        /// <summary>
        /// 同 CheckProductVerFunction，功能以 ConstantEnum.UserControl 的数值给出
        /// </summary>
        public static bool CheckProductVerFunction(int function)
        {
            // A number with no named member turns into its digits in ToString, so it only matches
            // a limit row whose key is those digits.
            return CheckProductVerFunction((ConstantEnum.UserControl)function);
        }

    }
}
