namespace Lorrolio.CRMS.Common
{
	/// <summary>
	/// SALES_REFERRL.SRF_PHASE of a sales opportunity (CODE_DESCR 'SRF_PHASE'): tracking sets 1,
	/// a contract or order made from the opportunity sets 2.
	/// </summary>
	public enum ProjectChancePhase
	{
		order = 2
	}
}
