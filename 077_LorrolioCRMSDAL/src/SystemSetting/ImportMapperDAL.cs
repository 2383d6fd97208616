using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
    /// <summary>
    /// 数据访问类 Import_Mapper (导入时保存的字段对应方案)
    /// </summary>
    public class ImportMapperDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 删除对应方案及其明细
        /// </summary>
        /// <returns>方案存在并已删除</returns>
        public bool Delete(int mapId)
        {
            int n = database.ExecuteNonqueryWithParam(CommandType.Text,
                "DELETE FROM Import_Mapper_Detail WHERE IMD_Mapper_ID = @IMR_MAP_ID; DELETE FROM Import_Mapper WHERE IMR_MAP_ID = @IMR_MAP_ID",
                new SqlParameter("@IMR_MAP_ID", mapId));
            return n > 0;
        }
    }
}
