/*
 * Wraps the language-setting data access. The default-language and validity checks are static,
 * while the language list and multi-language string methods work through the instance's
 * LanguageSetDA. Both save paths write through SaveMutiLangValue and differ only in its last flag.
 * Afterwards they clear the MutiLanguageHelper cache, so later lookups do not serve strings from
 * before the save.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL
{
    /// <summary>
    /// 语言设定：默认语言、有效语言列表、多语言字串的维护
    /// </summary>
    public class LanguageSetBA
    {
        private LanguageSetDA dal = new LanguageSetDA();

        /// <summary>
        /// 默认语言（LANGUAGE_SET 中的默认语言，没有则为简体中文 2052）
        /// </summary>
        public static int GetDefaultLan()
        {
            return MutiLanguageHelper.GetDefaultLanID();
        }

        /// <summary>
        /// 语言是否为有效语言
        /// </summary>
        public static bool CheckLanValid(int lan)
        {
            // Being static, it cannot use the instance field and creates a new LanguageSetDA on
            // every call.
            return new LanguageSetDA().CheckLanValid(lan);
        }

        /// <summary>
        /// 所有有效语言（Lan_ID, Lan_Name_Key），出错时 errMsg 为错误信息并返回 null
        /// </summary>
        public DataSet GetAllValidLanguage(ref string errMsg)
        {
            // Any exception becomes errMsg plus a null result, so callers must test for null
            // rather than catch.
            try
            {
                return dal.GetAllValidLanguage();
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 新增时用的多语言表（Lan_ID, Lan_Name_Key, Lan_Value 空）
        /// </summary>
        public DataTable GetMutiLangModel()
        {
            return dal.GetMutiLangModel();
        }

        /// <summary>
        /// 某语言KEY在各有效语言的字串（Lan_ID, Lan_Name_Key, Lan_Value）
        /// </summary>
        public DataTable GetMutiLangValue(string lanKey)
        {
            return dal.GetMutiLangValue(lanKey);
        }

        /// <summary>
        /// 新增语言字串（行：Lan_ID, Lan_Value）
        /// </summary>
        public bool InsertMutiLangValue(string lanKey, DataTable values)
        {
            // The false flag selects the insert path of SaveMutiLangValue; UpdateMutiLangValue
            // passes true to the same call.
            bool result = dal.SaveMutiLangValue(lanKey, values, false);
            // The cache is cleared whether or not the save succeeded.
            MutiLanguageHelper.RemoveCache();
            return result;
        }

        /// <summary>
        /// 修改语言字串（行：Lan_ID, Lan_Value）
        /// </summary>
        public bool UpdateMutiLangValue(string lanKey, DataTable values)
        {
            bool result = dal.SaveMutiLangValue(lanKey, values, true);
            MutiLanguageHelper.RemoveCache();
            return result;
        }
    }
}
