/*
 * Business layer for memos: reads, deletes and paged lists pass to MemoDA. After each successful
 * add or update, a reminder time computed from the memo is stored in a second call keyed by
 * MEMO_KEY. That call is made only when the memo write returned true.
 */
using System;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.Studio;
using Lorrolio.CRMS.Entities.Studio;

namespace Lorrolio.CRMS.BLL.Studio
{
    /// <summary>
    /// 业务逻辑类 MemoBL (记事本)
    /// </summary>
    public class MemoBL
    {
        private readonly MemoDA dal = new MemoDA();

        public Memo GetModel(string key)
        {
            return dal.GetModel(key);
        }

        public bool Add(Memo model)
        {
            if (!dal.Add(model))
            {
                return false;
            }
            dal.SetRemind(model.MEMO_KEY, RemindTime(model));
            return true;
        }

        public bool Update(Memo model)
        {
            if (!dal.Update(model))
            {
                return false;
            }
            dal.SetRemind(model.MEMO_KEY, RemindTime(model));
            return true;
        }

        public void Delete(string key)
        {
            dal.Delete(key);
        }

        public DataTable GetList(int pageIndex, string strWhere, string strSort, out int totalCount)
        {
            return dal.GetList(pageIndex, Method.GetDefaultPageSize(), strWhere, strSort, out totalCount);
        }

        /// <summary>
        /// 提醒时间：记事时间之前 MEMO_RemindTime 个单位 (ActRmdType_CD：1 分钟，2 小时，3 天)；不提醒时为空
        /// </summary>
        private static DateTime? RemindTime(Memo model)
        {
            // With reminding off or no memo time, SetRemind receives null.
            if (!model.MEMO_RemindFg || !model.MEMO_DT.HasValue)
            {
                return null;
            }
            // A missing amount counts as 0, which puts the reminder at the memo time itself. A
            // missing type counts as minutes, and any type other than 2 or 3 is also treated as
            // minutes. For example, MEMO_DT 10:00 with amount 2 and type 2 gives 08:00.
            int before = model.MEMO_RemindTime ?? 0;
            switch (model.MEMO_RemindType ?? 1)
            {
                case 2: return model.MEMO_DT.Value.AddHours(-before);
                case 3: return model.MEMO_DT.Value.AddDays(-before);
                default: return model.MEMO_DT.Value.AddMinutes(-before);
            }
        }
    }
}
