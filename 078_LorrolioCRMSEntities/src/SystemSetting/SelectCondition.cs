namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 列表的查询条件
    /// </summary>
    public class SelectCondition
    {
    }
}
