// RemaidMail names this namespace in a using alias (SP) and uses nothing from it: the stored
// procedures that SendMail calls by name are T-SQL under db/procedures/.
namespace CRMService.Stored_Procedure
{
}
