/*
 * Data holder for one table in a logic expression: its name, its key column, and the table and
 * column it depends on. All four are plain string properties with no checks, so any value, null
 * included, is kept exactly as given.
 */
namespace Lorrolio.CRMS.BLL.MarketAnalysis.LogicExpression
{
	/// <summary>
	/// 聚类对象（SQL表）
	/// </summary>
	public class SQLTable
	{
		private string _TableName;
		private string _TT_PK_COL_NM;
		private string _TT_FK_TBL_NM;
		private string _TT_FK_COL_NM;

		/// <summary>
		/// 表名
		/// </summary>
		public string TableName
		{
            get { return _TableName; }
            set { _TableName = value; }
        }

		/// <summary>
		/// 主键
		/// </summary>
		public string TT_PK_COL_NM
		{
            get { return _TT_PK_COL_NM; }
            set { _TT_PK_COL_NM = value; }
        }

		/// <summary>
		/// 依赖表
		/// </summary>
		public string TT_FK_TBL_NM
		{
            get { return _TT_FK_TBL_NM; }
            set { _TT_FK_TBL_NM = value; }
        }

		/// <summary>
		/// 依赖表字段
		/// </summary>
		public string TT_FK_COL_NM
		{
            get { return _TT_FK_COL_NM; }
            set { _TT_FK_COL_NM = value; }
        }
	}
}
