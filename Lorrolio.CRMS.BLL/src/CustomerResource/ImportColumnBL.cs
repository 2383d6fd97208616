using System.Collections.Generic;
using System.Data;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 业务逻辑类 ImportColumnBL (客户导入的栏位与写入)
    /// </summary>
    public class ImportColumnBL
    {
        private readonly ImportColumnDAL dal = new ImportColumnDAL();

        /// <summary>
        /// 在一个事务中执行一笔导入资料的语句；成功返回 1，失败返回 0
        /// </summary>
        public int ImportData(List<string> sqls)
        {
            return dal.ImportData(sqls);
        }

        /// <summary>
        /// 地区类型的栏位按名称查编号的语句 (Import_Column.IC_COL_EXT)
        /// </summary>
        public string getCOL_EXT(colType type)
        {
            return dal.GetColExt((int)type);
        }

        /// <summary>
        /// 国家名称对应的编号，查不到时为空
        /// </summary>
        public string getCountryID(string template, string name)
        {
            return dal.GetAreaID(template, name);
        }

        /// <summary>
        /// 省份名称对应的编号，查不到时为空
        /// </summary>
        public string getProvinceID(string template, string name)
        {
            return dal.GetAreaID(template, name);
        }

        /// <summary>
        /// 城市名称对应的编号，查不到时为空
        /// </summary>
        public string getCityID(string template, string name)
        {
            return dal.GetAreaID(template, name);
        }

        /// <summary>
        /// 系统参数 (SYS_INFO 的 SYS_VALUE)
        /// </summary>
        public DataTable GetSysInfo(string sysId)
        {
            return dal.GetSysInfo(sysId);
        }

        /// <summary>
        /// 是否有客户尚无名称关键字
        /// </summary>
        public bool getCustNamaKey()
        {
            return dal.HasCustWithoutNameKey();
        }

        /// <summary>
        /// 名称为 custName 且尚无关键字的客户，关键字设为 nameKey
        /// </summary>
        public void UpdateCustNamaKey(string nameKey, string custName)
        {
            dal.UpdateCustNameKey(nameKey, custName);
        }
    }
}
