/*
 * Reads and writes system parameters stored by numeric ID through SysslbDA, and derives the
 * document approval flow from them. The public constants are those IDs. The order flag getters
 * each query one ID and return the SY_VALUE column of its first row, and GetFlowFlag combines the
 * check and approval flags into a flow code.
 */
using System;
using System.Data;
using System.Collections;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
 


namespace Lorrolio.CRMS.BLL.SystemSetting
{
    public class Sysslb
    {
        private SysslbDA dal;
        /// <summary>
        /// Parameter IDs passed to GetListById; each one names a single row of system settings.
        /// </summary>
        public const int MONEY_NO = 3;
        public const int ORDER_CHECK = 4;
        public const int ORDER_AGREE = 5;
        public const int PRICE_CHECK = 6;
        public const int PRICE_AGREE = 7;
        //添加订单状态控制字段
        public const int ORDER_FINISH_FLAG = 8;
        public const int ORDER_EFF_FLAG = 9;

        /// <summary>
        /// 参数值 (SysslbBL.GetListById 按 CheckContrl 取出的一行)
        /// </summary>
        public int SY_VALUE { get; set; }

        public Sysslb()
        {
            dal = new SysslbDA();
        }
        

        public DataSet GetList(SysslbData sslbReal)
        {
            return dal.GetList(sslbReal);
        }

        public DataSet GetListById(int sysId)
        {
            return dal.GetListById(sysId);
        }


        public void Update(string theValue,int sysId)
        {
            dal.Update(theValue, sysId);
        }


        public bool UpdateBatch(ArrayList arrValue, ArrayList sysId)
        {
            return dal.UpdateBatch(arrValue, sysId);
        }
        /// <summary>
        /// 获取订单完结标记
        /// </summary>
        /// <returns></returns>
        public object GetCompleteFlag()
        {
            // Each call runs a fresh query. If no row comes back, Rows[0] throws
            // IndexOutOfRangeException, and a database null comes back as DBNull.Value rather than
            // null.
            return this.GetListById(ORDER_FINISH_FLAG).Tables[0].Rows[0]["SY_VALUE"];
        }

        public object GetInureFlag()
        {
            return this.GetListById(ORDER_EFF_FLAG).Tables[0].Rows[0]["SY_VALUE"];
        }

        public object GetCheckFlag()
        {
            return GetListById(ORDER_CHECK).Tables[0].Rows[0]["SY_VALUE"];
        }

        public object GetAudiFlag()
        {
            return GetListById(ORDER_AGREE).Tables[0].Rows[0]["SY_VALUE"];
        }

        /// <summary>
        /// 单据审批流程
        /// 1-复核，不审批
        /// 2-复核，审批
        /// 3-不复核，审批
        /// 4-不复核，不审批
        /// </summary>
        /// <returns></returns>
        public object GetFlowFlag()
        {
            // Every Get*Flag call runs its own GetListById query, and the tests below call the
            // getters again. One GetFlowFlag call therefore reads the settings several times and
            // throws if any of the four rows is missing.
            object completeFlag = this.GetCompleteFlag();
            object inureFlag = this.GetInureFlag();
            object checkFlag = this.GetCheckFlag();
            object orderFinishFlag = this.GetCompleteFlag();

            object returnFlow = null;
                       
            // A flag counts as on only when its text, upper-cased, equals Y, so "y" is on and
            // DBNull, whose text is empty, is off. Check on with approval off gives "1"; both off
            // gives "4".
            if (this.GetCheckFlag()!=null && this.GetCheckFlag().ToString().ToUpper().Equals("Y"))
            {
                if (this.GetAudiFlag()!=null && this.GetAudiFlag().ToString().ToUpper().Equals("Y"))
                {
                    returnFlow = "2";
                }
                else
                {
                    returnFlow = "1";
                }
            }
            else
            {
                if (this.GetAudiFlag()!=null && this.GetAudiFlag().ToString().ToUpper().Equals("Y"))
                {
                    returnFlow = "3";
                }
                else
                {
                    returnFlow = "4";
                }
            }

            return returnFlow;
        }


    }
}
