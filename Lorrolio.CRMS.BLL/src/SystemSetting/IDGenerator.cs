/*
 * Static entry point that fetches a new ID of the given type from one shared AutoIDDA instance.
 */
namespace Lorrolio.CRMS.BLL.SystemSetting
{
    using Lorrolio.CRMS.DAL.SystemSetting;

    public class IDGenerator
    {
        private static AutoIDDA autoIDDA = new AutoIDDA();
        public static string GetID(string idType)
        {
            return IDGenerator.autoIDDA.GetID(idType);
        }
    }
}
