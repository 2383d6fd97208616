/*
 * Kind of principal: a user, role or group, stored as 0, 1 and 2.
 */
namespace Lorrolio.CRMS.Common
{
    public enum UC_Type : int
    {
        User = 0,
        Role = 1,
        Group = 2
    }
}
