/*
 * Only values 0, 1 and 2 exist; every other name is an alias of one of them and compares equal to
 * it.
 */
namespace Lorrolio.CRMS.Common
{
	public enum SQLType
	{
		Text = 0,
		TextParameter =1,
		StoredProcedure=2,
		StoreProcedure = StoredProcedure,
		/// <summary>
		/// Insert maps to 2, unlike the other aliases, which all map to Text.
		/// </summary>
		Insert = StoredProcedure,
		Select = Text,
		Select_Text = Text,
		Search = Text,
		NormalQuery = Text,
		QueryList = Text,
		RetrieveSQL = Text,
		defaultSql = Text,
		custom = Text,
		Complex = Text,
		ACTUAL = Text,
		DataList = Text,
		EUSP_SELECT = Text,
		GetDataByDataSource = Text,
		MySql = Text
	}
}
