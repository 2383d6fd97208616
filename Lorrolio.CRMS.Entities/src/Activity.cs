/*
 * Carries one ACTIVITY row between layers, together with display names and child lists that are
 * not ACTIVITY columns. Nullable types mark values that may be absent. ActUpdateDt and ActCreateDt
 * are plain DateTime, so when unset they read DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 实体类 ACTIVITY (活动)
    /// </summary>
    [Serializable]
    public class Activity
    {
        public string ActKey { get; set; }
        public string ActSubject { get; set; }
        public string ActCusKey { get; set; }
        /// <summary>被指派的员工</summary>
        public string ActAssignTo { get; set; }
        /// <summary>状态 (2 已结束)</summary>
        public short? ActStatus { get; set; }
        /// <summary>是否提醒</summary>
        public bool? ActRemindFg { get; set; }
        public DateTime? ActPlanStartDt { get; set; }
        /// <summary>关联模块 (Activity_RelateModule_CD：2 机会，3 报价，4 订单，5 咨询，6 投诉)</summary>
        public short? ActRelateModule { get; set; }
        public string ActRelateKey { get; set; }
        public string ActUpdateBy { get; set; }
        /// <summary>
        /// Not nullable, unlike the planned and real dates, so it always holds a value.
        /// </summary>
        public DateTime ActUpdateDt { get; set; }
        public short? ActType { get; set; }
        public string ActCcmKey { get; set; }
        public string ActContactDesc { get; set; }
        public string ActRemarks { get; set; }
        public string ActCreateBy { get; set; }
        public DateTime ActCreateDt { get; set; }
        public string ActDescription { get; set; }
        /// <summary>联系方式</summary>
        public short? ActContactMode { get; set; }
        public DateTime? ActPlanEndDt { get; set; }
        public DateTime? ActRealStartDt { get; set; }
        public DateTime? ActRealEndDt { get; set; }
        /// <summary>提前提醒的数值，单位 ActRemindType (ActRmdType_CD：1 分钟，2 小时，3 天)</summary>
        public int? ActRemindTime { get; set; }
        /// <summary>
        /// Paired with ActRemindTime. Example: ActRemindTime 2 with ActRemindType 3 means 2 days;
        /// with ActRemindType 1 it means 2 minutes.
        /// </summary>
        public short? ActRemindType { get; set; }
        /// <summary>客户名称 (CUST.CUS_NM_LINE)</summary>
        public string ActCusName { get; set; }
        /// <summary>被指派员工的姓名 (EMPLOYEE.EMP_NAME)</summary>
        public string ActAssignToName { get; set; }
        /// <summary>上级意见 (ACTIVITY_OPINIONS)</summary>
        public List<ActivityOpinions> ListActivityOpinions { get; set; }
        /// <summary>一并发送的员工 (MULTI_SELECT 'Activity')；为 null 时不改</summary>
        public List<MultiSelect> ListMultiSelect { get; set; }
    }
}
