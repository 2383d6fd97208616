namespace Lorrolio.CRMS.Common
{
	/// <summary>
	/// Zero is Text, so an unset value means plain command text.
	/// </summary>
	public enum SQLType
	{
		Text = 0,
		TextParameter =1,
		StoredProcedure=2
	}
}
