/*
 * Reads and saves auto-numbering settings through SysAutoID, copying each edited row into its own
 * SysAutoIDData set before saving it.
 */
using System.Data;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 SysAutoIDBL (自动编号配置 SYS_AUTOID)，按 SysAutoID 读写
    /// </summary>
    public class SysAutoIDBL
    {
        private readonly SysAutoID autoID = new SysAutoID();

        /// <summary>
        /// 取全部自动编号配置
        /// </summary>
        public DataTable GetAllIDConfig()
        {
            // Returns only the SYS_AUTOID table from the data set that SysAutoID gives back.
            return autoID.GetAllIDConfig().Tables[SysAutoIDData.SYS_AUTOID_TABLE];
        }

        /// <summary>
        /// 逐行保存前缀、起始号和序号位数，有一行失败即返回 false
        /// </summary>
        public bool Update(DataTable dt)
        {
            foreach (DataRow dr in dt.Rows)
            {
                // A new data set for each row means each update sends exactly one row, with only
                // class, prefix, starting number and length copied.
                SysAutoIDData model = new SysAutoIDData();
                DataRow row = model.Tables[SysAutoIDData.SYS_AUTOID_TABLE].NewRow();
                row["SAI_CLASS"] = dr["SAI_CLASS"];
                row["SAI_PRE"] = dr["SAI_PRE"];
                row["SAI_SINCE"] = dr["SAI_SINCE"];
                row["SAI_LONG"] = dr["SAI_LONG"];
                model.Tables[SysAutoIDData.SYS_AUTOID_TABLE].Rows.Add(row);
                // Stops at the first failure. Rows already saved stay saved, and later rows are
                // not tried.
                if (!autoID.Update(model))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
