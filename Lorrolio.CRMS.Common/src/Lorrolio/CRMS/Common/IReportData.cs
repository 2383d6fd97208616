/*
 * A report source supplies its data table and header formats, validates input and takes custom
 * settings.
 */
using System.Data;

namespace Lorrolio.CRMS.Common
{
    public interface IReportData
    {    
        DataTable GetReportData();  //获取报表显示数据
        void CustomSetting(object obj);       //自定义设置
        string Validate();   //数据验证
        string[] ReturnDataHead();   //表头格式
    }
}
