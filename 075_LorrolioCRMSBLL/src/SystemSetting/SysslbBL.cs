namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 SysslbBL (系统参数 SYSSLB)，成员同 Sysslb
    /// </summary>
    public class SysslbBL : Sysslb
    {
        /// <summary>
        /// 取一个系统参数 (SY_NO 为 id 的值)，没有时返回null
        /// </summary>
        public Sysslb GetListById(Lorrolio.CRMS.Entities.ConstantEnum.CheckContrl id)
        {
            System.Data.DataTable dt = GetListById((int)id).Tables[0];
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            Sysslb model = new Sysslb();
            model.SY_VALUE = Lorrolio.CRMS.Common.Method.FixToInt(dt.Rows[0]["SY_VALUE"]);
            return model;
        }
    }
}
