/*
 * Holds one superior's opinion on an activity, linked by AoActKey; its two dates are plain
 * DateTime, so unset ones read DateTime.MinValue.
 */
using System;

namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 实体类 ACTIVITY_OPINIONS (活动的上级意见)
    /// </summary>
    [Serializable]
    public class ActivityOpinions
    {
        public int AoKey { get; set; }
        /// <summary>活动编号 (ACTIVITY.ACT_KEY)</summary>
        public string AoActKey { get; set; }
        public string AoContent { get; set; }
        public string AoCreateBy { get; set; }
        public DateTime AoCreateDt { get; set; }
        public string AoLstUpdateBy { get; set; }
        public DateTime AoLstUpdateDt { get; set; }
    }
}
