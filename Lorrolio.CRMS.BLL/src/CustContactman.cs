/*
 * Contact-person business logic that forwards every call to one CustContactmanDA created with the
 * object. It adds no checks of its own, so null keys, missing rows and failures behave as the DA
 * layer defines them.
 */
using System.Data;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL
{
	public class CustContactman
	{
		private readonly CustContactmanDA dal=new CustContactmanDA();
		public CustContactman()
		{}
		public bool Add(CustContactmanData model)
		{
			return dal.Add(model);
		}
		public bool Update(CustContactmanData model)
		{
			return dal.Update(model);
		}
		public void Delete(string ccmKey)
		{
			
			dal.Delete(ccmKey);
		}
		public CustContactmanData GetModel(string ccmKey)
		{		
			return dal.GetModel(ccmKey);
		}
        public DataSet GetTranModel(string ccmKey)
        {
            return dal.GetTranCodeModel(ccmKey);
        }
		public DataSet GetList(string strWhere)
		{
			return dal.GetTranslateList(strWhere);
		}
		public DataSet GetByCustKey(string custKey)
		{
			return dal.GetTranslateListByCustKey(custKey);
		}
		public DataSet GetAllList()
		{
			// An empty filter string asks GetTranslateList for the whole list without a condition.
			return dal.GetTranslateList("");
		}
		public bool Exists(string ccmKey)
		{
			return dal.Exists(ccmKey);
		}

        /// <summary>
        /// Same DA call as GetByCustKey, so both return the same data.
        /// </summary>
        public DataSet GetTranslateListByCustKey(string custKey)
        {
            return dal.GetTranslateListByCustKey(custKey);
        }
	}
}
