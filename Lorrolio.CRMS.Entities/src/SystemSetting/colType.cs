/*
 * Gives fixed numbers 3 to 5 to the region kinds of an import column.
 */
namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 导入栏位的地区类型 (Import_Column.IC_COL_TYPE)：国家、省份、城市的名称导入时换成编号
    /// </summary>
    public enum colType
    {
        country = 3,
        provice = 4,
        city = 5
    }
}
