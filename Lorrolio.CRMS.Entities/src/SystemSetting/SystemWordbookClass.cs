namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 系统类别
    /// </summary>
    public enum SystemWordbookClass
    {
        /// <summary>
        /// 公用类型
        /// </summary>
        Public = 0,

        /// <summary>
        /// 客户资源类别
        /// </summary>
        CustResource = 1,

        /// <summary>
        /// 客户服务
        /// </summary>
        CustService = 2,

        /// <summary>
        /// 销售行动
        /// </summary>
        SellAction = 3,

        /// <summary>
        /// 市场分析
        /// </summary>
        MartAnalyse = 4,

        /// <summary>
        /// 基础资料
        /// </summary>
        BaseData = 5,
    }
}
