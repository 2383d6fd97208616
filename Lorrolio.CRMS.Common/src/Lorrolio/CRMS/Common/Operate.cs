namespace Lorrolio.CRMS.Common
{
	/// <summary>
	/// Values start at one, so a default zero matches no operation.
	/// </summary>
	public enum Operate
	{
		Execute=1,
		Review=2,
		Create=3,
		Update=4,
		Delete=5,
		Check=6,
		Approve=7,
        Print=8,
        // Reading and searching are the rights screen's Review (UserGroupList's eight terms have no others).
        Read=Review,
        Search=Review,
        Design=11,
        // The names the flow pages use for the operations above.
        Add=Create,
        Modify=Update,
        O_Write=Create,
        O_Query=Search,
        // The names the communication screens use.
        Insert=Create,
        Query=Search,
        // The name the sales-goal pages use.
        View=Read,
        // The names the contact screens use for the change of a contact.
        MODIFY=Update,
        Change=Update,
        // The names the older marketing search uses.
        ADD=Create,
        UPDATE=Update,
        DELETE=Delete,
        // The name the older product screens use (and View).
        Edit=Update,
        // The names the sales-cost pages use.
        NEW=Create,
        EDIT=Update,
        Show=Read,
        // The names the older customer screens use.
        BROWSE=Read,
        SELECT=Search,
        ACCESS=Execute,
        OPERATE=Execute,
        EMPLOYEE_ASSIGN=Execute,
        // The name the studio screens use for viewing (and View).
        view=Read,
        // The names the complaint screens and the complaint detail control use (and View).
        READ=Read,
        Save=Update,
        Write=Create,
        // The names the sales-chance pages use.
        新增=Create,
        修改=Update,
        删除=Delete,
        显示=Read,
        // The names the settings user controls use (CREATE and VIEW; no screen uses LIST).
        CREATE=Create,
        VIEW=Read,
        LIST=Search,
        // The names the studio's calendar, bulletin and plan-or-task screens use (and SELECT, VIEW).
        ENQUIRY=Search,
        APPEND=Create,
        INSERT=Create,
        // The bulletin list asks this right before it lists.
        TransferToCenter=Search,
        // The name the customer-demand view uses.
        QUERY=Search,
        // The name the service process list uses.
        Browse=Read,
        // The names the customer's detail and service pages use.
        VISIT=Read,
        SAVE=Update,
        INQUERY=Search,
        AUDIT=Check,
        // The names the order screens use: approve an order, and the check and approval links.
        Audit=Approve,
        REJECT_SP=Check,
        APPROVE_SP=Approve,
        // The name the customer merge uses.
        查询=Search,
        // The name the settings pages use.
        CRMS_UPDATE=Update
	}
}
