/*
 * Reads and updates the automatic ID configuration by forwarding to SysAutoIDA. The data-access
 * object is static and readonly, so every SysAutoID instance shares the same one.
 */
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    public class SysAutoID
    {
        private readonly static SysAutoIDA autoIDDA = new SysAutoIDA();

        public bool Exists(string idClass)
        {
            return autoIDDA.Exists(idClass);
        }

        public SysAutoIDData GetModel(string idType)
        {
            return autoIDDA.GetModel(idType);
        }

        public SysAutoIDData GetAllIDConfig()
        {
            return autoIDDA.GetAllIDConfig();
        }

        public bool Update(SysAutoIDData model)
        {
            return autoIDDA.Update(model);
        }
    }
}
