namespace Lorrolio.CRMS.Common
{
    #region 交易流程枚举定义

    /// <summary>
    /// 流程控制相关状态，独立于业务状态
    /// 根据事务（表）的处理所处的阶段确定
    /// </summary>
    public enum CompleteFlag
    {
        /// <summary>
        /// 未确认（新建的）
        /// </summary>
        NewFlag,
        /// <summary>
        /// 未审核
        /// </summary>
        Check,
        /// <summary>
        /// 已审核
        /// </summary>
        Audi,
        /// <summary>
        /// 已完成
        /// </summary>
        Complete,
    }

    /// <summary>
    /// 交易流程中单据审核状态,取值为0-7
    /// </summary>
    public enum Flow
    {
        /// <summary>
        /// 空白（新建）
        /// </summary>
        NewOrder,
        /// <summary>
        /// 提交待审核
        /// </summary>
        SubmitCheck,
        /// <summary>
        /// 审核不通过
        /// </summary>
        CheckFail,
        /// <summary>
        /// 审核通过
        /// </summary>
        CheckSuccess,
        /// <summary>
        /// 提交待批准
        /// </summary>
        SubmitAudi,
        /// <summary>
        /// 批准不通过
        /// </summary>
        AudiFail,
        /// <summary>
        /// 批准通过
        /// </summary>
        AudiSuccess,
        /// <summary>
        /// 完成单据
        /// </summary>
        CompleteOrder,
        // The names the order screens use: a draft, an order sent back at approval, and a
        // completed order (which ODMT_CHECKED holds once ContractDA.SetCompleInformation ran); the
        // order view offers completion after the check (flow 1) or the approval (flows 2, 3).
        NoSubmission = NewOrder,
        WaitForAuditingTurndown = AudiFail,
        AuditComplete = CompleteOrder,
        NoPass = CompleteOrder,
        Auditing = CheckSuccess,
        Success = AudiSuccess
    }

    #endregion
}

#region 日期相关

/// <summary>
/// 日期类型枚举定义
/// </summary>
public enum DateInterval
{
    /// <summary>
    /// The members are implicitly numbered 0 to 7.
    /// </summary>
    Second,
    Minute,
    Hour,
    Day,
    Week,
    Month,
    Quarter,
    Year,
    // The names of Visual Basic's DateInterval that the report controls use.
    WeekOfYear = Week,
    DayOfYear = Day
}

#endregion
