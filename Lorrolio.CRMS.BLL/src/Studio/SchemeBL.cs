/*
 * Business layer for work schemes: add, update, delete and paged lists go through SchemeDA.
 * Participants are kept in MULTI_SELECT under PARTICIPANT_CLASS and the scheme key. Add and Update
 * save participants only after the scheme write returns true. Delete clears participants before
 * the scheme.
 */
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.Studio;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.Studio;

namespace Lorrolio.CRMS.BLL.Studio
{
    /// <summary>
    /// 业务逻辑类 SchemeBL (工作方案；参与者在 MULTI_SELECT 'SCHEME')
    /// </summary>
    public class SchemeBL
    {
        private const string PARTICIPANT_CLASS = "SCHEME";
        private readonly SchemeDA dal = new SchemeDA();
        private readonly MultiSelectDA msDal = new MultiSelectDA();

        public Scheme GetModel(string key)
        {
            return dal.GetModel(key);
        }

        public bool Add(Scheme model)
        {
            if (!dal.Add(model))
            {
                return false;
            }
            SaveParticipants(model);
            return true;
        }

        public bool Update(Scheme model)
        {
            if (!dal.Update(model))
            {
                return false;
            }
            SaveParticipants(model);
            return true;
        }

        public void Delete(string key)
        {
            msDal.Delete(PARTICIPANT_CLASS, key);
            dal.Delete(key);
        }

        public DataTable GetList(int pageIndex, string strWhere, string strSort, string empNo, out int totalCount)
        {
            // empNo is passed through with the default page size, and totalCount is filled by the
            // data layer.
            return dal.GetList(pageIndex, Method.GetDefaultPageSize(), strWhere, strSort, empNo, out totalCount);
        }

        private void SaveParticipants(Scheme model)
        {
            // A null SCH_PARTICIPANTS leaves the stored participants unchanged. A non-null list,
            // even an empty one, is handed to Save.
            if (model.SCH_PARTICIPANTS != null)
            {
                msDal.Save(PARTICIPANT_CLASS, model.SCH_KEY, 0, model.SCH_PARTICIPANTS);
            }
        }
    }
}
