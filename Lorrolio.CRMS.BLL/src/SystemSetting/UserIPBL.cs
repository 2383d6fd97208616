/*
 * Decides whether a user may sign in from an IPv4 address by checking the user's stored rules, and
 * forwards plain CRUD of those rules to UserIPDA. A user with no rules is not restricted.
 * Otherwise at least one rule must match, and a rule whose type is not 0, 1 or 2 never matches.
 */
using System;
using System.Data;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 UserIPBL (用户登录IP限制)
    /// IP_TYPE_CD：0 单个地址，1 地址段，2 模糊地址(以 * 代表任意段)
    /// </summary>
    public class UserIPBL
    {
        private readonly UserIPDA dal = new UserIPDA();

        public DataTable Get(string userId)
        {
            return dal.Get(userId);
        }

        public UserIP Get(int id)
        {
            return dal.Get(id);
        }

        public bool Exist(int id)
        {
            return dal.Exist(id);
        }

        public bool Add(UserIP model)
        {
            return dal.Add(model);
        }

        public bool Update(UserIP model)
        {
            return dal.Update(model);
        }

        public bool Delete(UserIP model)
        {
            return dal.Delete(model);
        }

        /// <summary>
        /// 用户是否可从该IP登录：没有设置时不限制
        /// </summary>
        public bool IsAllowedIP(string ip, string userId)
        {
            DataTable dt = dal.Get(userId);
            // A null table is treated like an empty one.
            if (dt == null || dt.Rows.Count == 0)
            {
                return true;
            }
            foreach (DataRow row in dt.Rows)
            {
                string start = row["IP_VAL_START"].ToString().Trim();
                string end = row["IP_VAL_END"].ToString().Trim();
                switch (Convert.ToInt32(row["IP_TYPE_CD"]))
                {
                    case 0:
                        if (ip == start) return true;
                        break;
                    case 1:
                        long val = IPToNumber(ip), from = IPToNumber(start), to = IPToNumber(end);
                        if (val >= 0 && from >= 0 && to >= 0 && val >= from && val <= to) return true;
                        break;
                    case 2:
                        if (MatchPattern(ip, start)) return true;
                        break;
                }
            }
            return false;
        }

        private static long IPToNumber(string ip)
        {
            // Folds the four octets base 256 into 0..4294967295, held in a long. Any part count
            // other than four, or any part that is not a number from 0 to 255, returns -1.
            string[] parts = (ip ?? string.Empty).Split('.');
            if (parts.Length != 4) return -1;
            long val = 0;
            foreach (string part in parts)
            {
                int octet;
                if (!int.TryParse(part, out octet) || octet < 0 || octet > 255) return -1;
                val = val * 256 + octet;
            }
            return val;
        }

        private static bool MatchPattern(string ip, string pattern)
        {
            string[] parts = (ip ?? string.Empty).Split('.');
            string[] pats = (pattern ?? string.Empty).Split('.');
            if (parts.Length != 4 || pats.Length != 4) return false;
            for (int i = 0; i < 4; i++)
            {
                if (pats[i] != "*" && pats[i] != parts[i]) return false;
            }
            return true;
        }
    }
}
