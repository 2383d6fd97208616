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

        /// <summary>
        /// 订单是否要复核 (SY_NO 4 为 Y)
        /// </summary>
        public bool OrderNeedAudit()
        {
            return SysValue(ORDER_CHECK) == "Y";
        }

        /// <summary>
        /// 订单是否要审批 (SY_NO 5 为 Y)
        /// </summary>
        public bool OrderNeedApprove()
        {
            return SysValue(ORDER_AGREE) == "Y";
        }

        /// <summary>
        /// 订单生效标志 (SY_NO 9)
        /// </summary>
        public int GetOrederEffectStatus()
        {
            return Lorrolio.CRMS.Common.Method.FixToInt(SysValue(ORDER_EFF_FLAG));
        }

        private string SysValue(int sysId)
        {
            System.Data.DataTable dt = GetListById(sysId).Tables[0];
            return dt.Rows.Count == 0 ? string.Empty : dt.Rows[0]["SY_VALUE"].ToString().Trim().ToUpper();
        }
    }
}
