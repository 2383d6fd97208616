// RemaidMail imports this namespace and uses nothing from it: the customer follow-up cycle runs
// in the stored procedure UP_CustFollowUpCycle (db/procedures/), called by
// SendMail.CheckCustFollowupCycle.
namespace CRMService_CustomerFollowUp
{
}
