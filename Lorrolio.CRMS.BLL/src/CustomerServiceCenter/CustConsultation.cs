/*
 * Serves customer consultations at the business layer and mostly forwards to CustConsultationDA.
 * Two methods do more. Update builds a fresh CustConsultationData from loose arguments, saves it,
 * and then calls CustDealService.Delete for that consultation. SearchConsuList strips quote
 * characters from the customer name before searching.
 */
using System;
using System.Data;
using System.Text;

namespace Lorrolio.CRMS.BLL.CustomerServiceCenter {
    /// <summary>
    /// 客户服务中心 -- 客户咨询业务逻辑层
    /// </summary>
    public class CustConsultation {
        #region 属性定义

        private readonly Lorrolio.CRMS.DAL.CustomerServiceCenter.CustConsultationDA dal = new Lorrolio.CRMS.DAL.CustomerServiceCenter.CustConsultationDA();

        #endregion

        #region 构造函数

        public CustConsultation() { }

        #endregion

        /// <summary>
        /// 是否存在指定编号
        /// </summary>
        public bool Exists(string consNO) {
            return dal.Exists(consNO);
        }

        /// <summary>
        /// 新增一条客户咨询
        /// </summary>
        public string Add(Lorrolio.CRMS.Entities.CustomerServiceCenter.CustConsultationData model, string userID) {
            // The return value is read from the model after the call, not taken from the data
            // layer, so the caller gets whatever CcnConsNo holds once Add returns.
            dal.Add(model, userID);
            return model.CcnConsNo;
        }

        /// <summary>
        /// 增加一个客户咨询
        /// </summary>
        public bool AddToSERVICE(Lorrolio.CRMS.Entities.CustomerServiceCenter.CustConsultationData model) {
            return dal.AddToSERVICE(model);
        }

        /// <summary>
        /// 修改
        /// </summary>
        public void Update(string ccnConsNo, string ccnCustKey, string ccnCcmKey, short ccnStatusCd, short ccnConsTypeCd, short CcnEmerCd, string ccnConsContent, bool ccnAnswerFg, string ccnAnswerEmpNo, string agent, DateTime lastDt) {
            // Only the fields passed in are set on this new model; no existing record is loaded
            // first.
            Lorrolio.CRMS.Entities.CustomerServiceCenter.CustConsultationData model = new Lorrolio.CRMS.Entities.CustomerServiceCenter.CustConsultationData();
            DataRow dr = model.NewRow();
            model.Index = 0;
            model.CcnConsNo = ccnConsNo;
            model.CcnCustKey = ccnCustKey;
            model.CcnCcmKey = ccnCcmKey;
            model.CcnStatusCd = ccnStatusCd;
            model.CcnConsTypeCd = ccnConsTypeCd;
            model.CcnEmerCd = CcnEmerCd;
            model.CcnConsContent = ccnConsContent;
            model.CcnAnswerFg = ccnAnswerFg;
            model.CcnAnswerEmpNo = ccnAnswerEmpNo;
            model.CcnLstMaintBy = agent;
            model.CcnLstMaintDt = lastDt;

            // Runs before the deletion below, so if it throws, CustDealService.Delete is never
            // reached.
            dal.Update(model);

            CustDealService custDealService = new CustDealService();
            // "1" and the consultation number go to CustDealService.Delete after every update,
            // whichever fields changed.
            custDealService.Delete("1", ccnConsNo);
        }

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId() {
            return dal.GetMaxId();
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Lorrolio.CRMS.Entities.CustomerServiceCenter.CustConsultationData GetModel(string consNO) {
            return dal.GetModel(consNO);
        }

        /// <summary>
        /// GetAnalyseList
        /// </summary>
        public DataSet SearchAnalyse(string typeCd, string content, string beginDate, string endDate) {
            return dal.SearchAnalyse(typeCd, content, beginDate, endDate);
        }

        /// <summary>
        /// SearchConsuList
        /// </summary>
        public DataSet SearchConsuList(string custName, string consuType, DateTime startDate, DateTime endDate, int isRequestAnswer, int hasAnswerd, string emerDegree, string state, string processer, string creater, string empID, bool hasFullPermission, bool blur) {
            // Single quotes become spaces and double quotes are removed; for example O'Neil "Jr"
            // becomes O Neil Jr. A null custName throws NullReferenceException here.
            custName = custName.Replace("'", " ").Replace("\"", "");
            return dal.SearchConsuList(custName, consuType, startDate, endDate, isRequestAnswer, hasAnswerd, emerDegree, state, processer, creater, empID, hasFullPermission, blur);
        }

        /// <summary>
        /// Delete 删除指定咨询编号
        /// </summary>
        public void Delete(StringBuilder consNO) {
            // The StringBuilder is forwarded as it is; the format of its content is defined by the
            // data layer.
            dal.Delete(consNO);
        }
    }

    
}
