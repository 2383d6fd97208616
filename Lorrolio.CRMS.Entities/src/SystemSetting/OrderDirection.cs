/*
 * Sort direction choices: UP has value 0, DOWN has 1.
 */
namespace Lorrolio.CRMS.Entities.SystemSetting
{
    public enum OrderDirection
    {
        UP = 0,

        DOWN = 1,
    }
}
