/*
 * Builds one CRMSettings object from several SYS_INFO values and the reminder setup, then keeps it
 * in a static field shared by every instance. Later calls return that same object until
 * RemoveSettingsCache clears it. Each comma-separated setting is parsed part by part. Where a part
 * is missing or not an integer, the value mostly keeps the default set by the CRMSettings
 * constructor.
 */
using System;
using System.Data;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.DAL.Studio;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.CRMSetting
{
    /// <summary>
    /// 系统设定：读出后缓存，设定修改后由画面调用 RemoveSettingsCache 使缓存过期
    /// </summary>
    public class CRMSettingsManager
    {
        private const int SYS_ADVANCED_SEARCH = 23;
        private const int SYS_DECIMAL_NUM = 28;

        private static readonly object syncRoot = new object();
        /// <summary>
        /// This field is read without the lock. Concurrent first calls may each build settings, and
        /// whichever is written last stays.
        /// </summary>
        private static CRMSettings cache;

        /// <summary>
        /// 取得所有设定
        /// </summary>
        public CRMSettings GetAllSettings()
        {
            CRMSettings settings = cache;
            if (settings != null)
            {
                return settings;
            }
            settings = new CRMSettings();
            SysInfoBL sysInfoBl = new SysInfoBL();

            string[] parts = GetValues(sysInfoBl, SYS_ADVANCED_SEARCH);
            if (parts != null)
            {
                // GetValues returns at least one element, so parts[0] always exists.
                settings.AdvancedSearchExpandOrNot = ToInt(parts[0], settings.AdvancedSearchExpandOrNot);
            }
            // "金额,数量"，例如 "2,3"
            parts = GetValues(sysInfoBl, SYS_DECIMAL_NUM);
            if (parts != null)
            {
                // For "2,3", currency gets 2 decimals and quantity 3. For "2", quantity keeps its
                // default.
                settings.DeicmalNumForCurrency = ToInt(parts[0], settings.DeicmalNumForCurrency);
                if (parts.Length > 1)
                {
                    settings.DeicmalNumForQty = ToInt(parts[1], settings.DeicmalNumForQty);
                }
            }
            // "客户名称,电话,联系人"
            parts = GetValues(sysInfoBl, (int)ConstantEnum.CRMSettingsEnum.CustSearch);
            if (parts != null)
            {
                // Here a missing or unparsable part gives 0 rather than the constructor default.
                settings.CustSearch_CustNameMinLength = ToInt(parts[0], 0);
                settings.CustSearch_PhoneMinLength = parts.Length > 1 ? ToInt(parts[1], 0) : 0;
                settings.CustSearch_ContactMinLength = parts.Length > 2 ? ToInt(parts[2], 0) : 0;
            }
            // 有启用的提醒设定时用右下角提醒
            SetRemidData remind = new SetRemidDA().SelectAll();
            // True when any reminder setting row has SR_FG equal to 1.
            settings.UsePromptRightCornerFg = remind.Tables[SetRemidData.SETREMID_TABLE].Select(SetRemidData.SR_FG + " = 1").Length > 0;

            lock (syncRoot)
            {
                cache = settings;
            }
            return settings;
        }

        /// <summary>
        /// 使设定缓存过期
        /// </summary>
        public void RemoveSettingsCache()
        {
            lock (syncRoot)
            {
                cache = null;
            }
        }

        private static string[] GetValues(SysInfoBL sysInfoBl, int sysId)
        {
            SysInfo info = sysInfoBl.Select(sysId);
            // Blank or whitespace-only values count as unset, so callers keep their defaults.
            if (info == null || string.IsNullOrEmpty(info.Sys_Value) || info.Sys_Value.Trim() == "")
            {
                return null;
            }
            return info.Sys_Value.Trim().Split(',');
        }

        private static int ToInt(string value, int defaultValue)
        {
            int result;
            return int.TryParse(value.Trim(), out result) ? result : defaultValue;
        }
    }
}
