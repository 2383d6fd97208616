/*
 * Gathers system-wide settings into one object: how advanced search opens, decimal places for
 * amounts and quantities, whether the bottom-right reminder is used, and the minimum input lengths
 * for duplicate-customer checks. Fields carry their own starting values, so a settings object that
 * was never loaded from storage still yields usable numbers.
 */
using System;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 系统设定（CRMSettingsManager 从 SYS_INFO、SETREMID 读出）
    /// </summary>
    [Serializable]
    public class CRMSettings
    {
        /// <summary>
        /// Starts at 2, so without a stored setting the advanced search expand option is code 2.
        /// </summary>
        private int _advancedSearchExpandOrNot = 2;
        /// <summary>
        /// 高级查询是否展开 (SYS_INFO 23，代码 AdvancedSearch_ExpandSetting_CD，默认 2)
        /// </summary>
        public int AdvancedSearchExpandOrNot
        {
            set { _advancedSearchExpandOrNot = value; }
            get { return _advancedSearchExpandOrNot; }
        }
        /// <summary>
        /// Both decimal counts start at 2, so a settings object that was never loaded gives two
        /// decimal places for amounts and quantities alike.
        /// </summary>
        private int _deicmalNumForCurrency = 2;
        /// <summary>
        /// 金额小数位数 (SYS_INFO 28 "金额,数量" 的前一个)
        /// </summary>
        public int DeicmalNumForCurrency
        {
            set { _deicmalNumForCurrency = value; }
            get { return _deicmalNumForCurrency; }
        }
        private int _deicmalNumForQty = 2;
        /// <summary>
        /// 数量小数位数 (SYS_INFO 28 "金额,数量" 的后一个)
        /// </summary>
        public int DeicmalNumForQty
        {
            set { _deicmalNumForQty = value; }
            get { return _deicmalNumForQty; }
        }
        /// <summary>
        /// Defaults to false, so the reminder stays off until the loader sets it.
        /// </summary>
        private bool _usePromptRightCornerFg;
        /// <summary>
        /// 是否用右下角提醒（有启用的提醒设定 SETREMID.SR_FG=1）
        /// </summary>
        public bool UsePromptRightCornerFg
        {
            set { _usePromptRightCornerFg = value; }
            get { return _usePromptRightCornerFg; }
        }
        /// <summary>
        /// The three duplicate-check minimum lengths have no initializer, so each is 0 until a
        /// value is set.
        /// </summary>
        private int _custSearch_CustNameMinLength;
        /// <summary>
        /// 客户查重：客户名称最少字数 (SYS_INFO CRMSettingsEnum.CustSearch "名称,电话,联系人")
        /// </summary>
        public int CustSearch_CustNameMinLength
        {
            set { _custSearch_CustNameMinLength = value; }
            get { return _custSearch_CustNameMinLength; }
        }
        private int _custSearch_PhoneMinLength;
        /// <summary>
        /// 客户查重：电话最少字数
        /// </summary>
        public int CustSearch_PhoneMinLength
        {
            set { _custSearch_PhoneMinLength = value; }
            get { return _custSearch_PhoneMinLength; }
        }
        private int _custSearch_ContactMinLength;
        /// <summary>
        /// 客户查重：联系人最少字数
        /// </summary>
        public int CustSearch_ContactMinLength
        {
            set { _custSearch_ContactMinLength = value; }
            get { return _custSearch_ContactMinLength; }
        }
    }
}
