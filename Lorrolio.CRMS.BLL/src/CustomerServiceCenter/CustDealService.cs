/*
 * Thin business wrapper over CustDealServiceDA for service-handling records. Add is the only
 * method with logic of its own: it assigns the key and translates errors into a return code.
 */
namespace Lorrolio.CRMS.BLL.CustomerServiceCenter
{
    using Lorrolio.CRMS.DAL.CustomerServiceCenter;
    using Lorrolio.CRMS.Entities.CustomerServiceCenter;
    using System.Data;
    using System.Text;

    public class CustDealService
    {
        private readonly CustDealServiceDA dal = new CustDealServiceDA();

        /// <summary>
        /// Overload that passes the request number as a StringBuilder; the string overload further
        /// down forwards the same way.
        /// </summary>
        public void Delete(string objectType, StringBuilder requestNo)
        {
            this.dal.Delete(objectType, requestNo);
        }

        public bool Exists(string type, string NO)
        {
            return this.dal.Exists(type, NO);
        }

        public int GetMaxId()
        {
            return this.dal.GetMaxId();
        }

        public CustDealServiceData GetModel(string objectType, string requestNo)
        {
            return this.dal.GetModel(objectType, requestNo);
        }

        /// <summary>
        /// Takes the key from GetMaxId, stores it on the model before inserting, and returns it. An
        /// exception from either call yields -1, so -1 signals that fetching the key or inserting
        /// failed.
        /// </summary>
        public int Add(CustDealServiceData model)
        {
            try
            {
                model.CdsKey = this.GetMaxId();
                this.dal.Add(model);
            }
            catch
            {
                return -1;
            }
            return model.CdsKey;
        }

        public void Delete(string objectType, string requestNo)
        {
            this.dal.Delete(objectType, requestNo);
        }

        /// <summary>
        /// Static and forwarded to a static data-layer method, so callers need no instance.
        /// </summary>
        public static DataTable GetCustVisitInfoByTypeAndObject(int typeID, string objectNo)
        {
            return CustDealServiceDA.GetCustVisitInfoByTypeAndObject(typeID, objectNo);
        }

        public void Update(CustDealServiceData model)
        {
            this.dal.Update(model);
        }
    }
}
