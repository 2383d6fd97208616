using System;
using System.Data;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities;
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
        private static CRMSettings cache;

        private CRMSettingsDA dal = new CRMSettingsDA();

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
            foreach (DataRow dr in dal.GetSysInfo().Rows)
            {
                int id = Convert.ToInt32(dr["SYS_ID"]);
                string value = dr["SYS_VALUE"] == DBNull.Value ? "" : dr["SYS_VALUE"].ToString().Trim();
                if (value == "")
                {
                    continue;
                }
                string[] parts = value.Split(',');
                if (id == SYS_ADVANCED_SEARCH)
                {
                    settings.AdvancedSearchExpandOrNot = ToInt(parts[0], settings.AdvancedSearchExpandOrNot);
                }
                else if (id == SYS_DECIMAL_NUM)
                {
                    // "金额,数量"，例如 "2,3"
                    settings.DeicmalNumForCurrency = ToInt(parts[0], settings.DeicmalNumForCurrency);
                    if (parts.Length > 1)
                    {
                        settings.DeicmalNumForQty = ToInt(parts[1], settings.DeicmalNumForQty);
                    }
                }
                else if (id == (int)ConstantEnum.CRMSettingsEnum.CustSearch)
                {
                    // "客户名称,电话,联系人"
                    settings.CustSearch_CustNameMinLength = ToInt(parts[0], 0);
                    settings.CustSearch_PhoneMinLength = parts.Length > 1 ? ToInt(parts[1], 0) : 0;
                    settings.CustSearch_ContactMinLength = parts.Length > 2 ? ToInt(parts[2], 0) : 0;
                }
            }
            settings.UsePromptRightCornerFg = dal.GetEnabledRemindCount() > 0;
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

        private static int ToInt(string value, int defaultValue)
        {
            int result;
            return int.TryParse(value.Trim(), out result) ? result : defaultValue;
        }
    }
}
