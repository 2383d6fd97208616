/*
 * Window type codes; LinkMan is the single member, valued 10020.
 */
namespace Lorrolio.CRMS.Entities.SystemSetting
{
    public enum SetWindowsType
    {
        LinkMan = 10020
    }
}
