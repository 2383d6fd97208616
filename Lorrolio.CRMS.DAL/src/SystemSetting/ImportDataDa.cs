/*
 * Drives a table import configured in IMPORT_TABLE and IMPORT_TABLE_COLUMN. IMPORT_TABLE holds one
 * row per importable table with its real name; IMPORT_TABLE_COLUMN holds one row per column with
 * its name, type and length. GetInsertIntoTableSql turns a table's column rows into an INSERT with
 * one @-parameter per column. InsertIntoTable builds matching typed parameters from the same rows
 * and fills them from a Hashtable keyed by column index. The other methods load the configuration,
 * or SQL supplied by the caller, into DataTables.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{
	public class ImportDataDa
	{
		/// <summary>
		/// Being public and static, this helper is shared by every instance and is also reachable
		/// from outside the class.
		/// </summary>
		public static SqlHelper database = SqlHelper.GetInstance();

		//获取可导入表数据集
		public DataTable GetImportTable()
		{
			string strSql = "SELECT * FROM IMPORT_TABLE";
			DataTable dtTable = null;
			// Uses the LoadData overload that takes no command type and no parameters.
			database.LoadData(strSql,ref dtTable);

			return dtTable;
		}

		//根据可导入表Id，获取真实表名
		public string GetImportTableNameById(int ImportTableId)
		{
			string strSql = "Select IT_TABLE_NAME FROM IMPORT_TABLE WHERE IT_TABLE_ID=@ImportTableId";

			SqlParameter[] parameters = new SqlParameter[]{
															  new SqlParameter("@ImportTableId",SqlDbType.Int)
														  };
			parameters[0].Value = ImportTableId;

			DataTable dtTable = null;

			database.LoadData(CommandType.Text,strSql,ref dtTable,parameters);

			// An unknown id gives an empty string.
			if(dtTable.Rows.Count>0)
				return dtTable.Rows[0][0].ToString();
			else
				return "";
		}

		//根据表Id，获取指定可导入表的详细内容
		public DataTable GetImportTableColumn(int ImportTableId)
		{
			string strSql = "SELECT * FROM IMPORT_TABLE_COLUMN WHERE ITC_TABLE_ID=@ImportTableId";

			SqlParameter[] parameters = new SqlParameter[]{
															  new SqlParameter("@ImportTableId",SqlDbType.Int)
														  };
			parameters[0].Value = ImportTableId;

			DataTable dtTable = null;

			database.LoadData(CommandType.Text,strSql,ref dtTable,parameters);

			return dtTable;
		}

		//根据可导入表的Id，获取该可导入表的详细内容的数量
		public int GetImportTableColumnsCount(int intImportTableId)
		{
			string strSql = "SELECT COUNT(*) FROM IMPORT_TABLE_COLUMN WHERE ITC_TABLE_ID=@ImportTableId";

			SqlParameter[] parameters = new SqlParameter[]{
															  new SqlParameter("@ImportTableId",SqlDbType.Int)
														  };
			parameters[0].Value = intImportTableId;

			DataTable dtTable = null;

			database.LoadData(CommandType.Text,strSql,ref dtTable,parameters);

			// COUNT always returns one row, so a result of 0 comes from the count itself.
			if(dtTable.Rows.Count>0)
				return Convert.ToInt32(dtTable.Rows[0][0]);
			else
				return 0;

		}

		//根据可导入表的Id，获取该可导入表的详细内容的表头
		public DataTable GetTableHead(int ImportTableId)
		{
			string strSql = "SELECT ITC_COLUMN_NAME,ITC_COLUMN_DESC FROM IMPORT_TABLE_COLUMN WHERE ITC_TABLE_ID=@ImportTableId";

			SqlParameter[] parameters = new SqlParameter[]{
															  new SqlParameter("@ImportTableId",SqlDbType.Int)
														  };
			parameters[0].Value = ImportTableId;

			DataTable dtTable = null;

			database.LoadData(CommandType.Text,strSql,ref dtTable,parameters);

			return dtTable;
		}

		//根据指定的表，和查询条件，获取其表体
		public DataTable GetTableBody(string strSql)
		{
			DataTable dtTable = null;

			// strSql runs exactly as given, with no parameters.
			database.LoadData(strSql,ref dtTable);

			return dtTable;
		}

		//返回写入指定表的一个Insert Into Sql 串
		public string GetInsertIntoTableSql(int intImportTableId)
		{
			DataTable dtTable = this.GetImportTableColumn(intImportTableId);

			string strColumnName = "";
			string strColumnValue = "";

			// For columns A and B this builds "A,B" and "@A,@B". The empty-string test leaves out
			// the comma before the first item.
			for(int i=0;i<dtTable.Rows.Count;i++)
			{
				strColumnName += (strColumnName=="")?dtTable.Rows[i]["ITC_COLUMN_NAME"].ToString():","+dtTable.Rows[i]["ITC_COLUMN_NAME"].ToString();
				strColumnValue += (strColumnValue=="")?"@"+dtTable.Rows[i]["ITC_COLUMN_NAME"].ToString():",@"+dtTable.Rows[i]["ITC_COLUMN_NAME"].ToString();
			}

			string strTableName = GetImportTableNameById(intImportTableId);

			// For table T this returns Insert Into T (A,B) VALUES (@A,@B). With no column rows,
			// both lists are empty.
			return "Insert Into "+strTableName+" ("+strColumnName+") VALUES ("+strColumnValue+")";
	
		}

		//根据Sql，写入表体
		public bool InsertIntoTable(Hashtable htBody,int intImportTableId,string strSql)
		{
			// The column rows are read again here, so strSql is expected to come from
			// GetInsertIntoTableSql for the same id. Parameters are bound by name, so their order
			// need not follow the placeholders.
			DataTable dtTableCulumn = this.GetImportTableColumn(intImportTableId);

			SqlParameter[] parameters = new SqlParameter[dtTableCulumn.Rows.Count];

			//生成参数定义
			for(int i=0;i<dtTableCulumn.Rows.Count;i++)
			{
				SqlParameter sParameter = new SqlParameter();
				sParameter.ParameterName="@"+dtTableCulumn.Rows[i]["ITC_COLUMN_NAME"].ToString();

				parameters[i] = sParameter;

				// Type names are matched case-insensitively. Only nvarchar, char, varchar and the
				// default case take a size from ITC_COLUMN_LEN. Any unlisted type name falls back
				// to nvarchar.
				switch(dtTableCulumn.Rows[i]["ITC_COLUMN_TYPE"].ToString().ToLower())
				{
					case "nvarchar":
						parameters[i].SqlDbType = SqlDbType.NVarChar;
						sParameter.Size = Convert.ToInt32(dtTableCulumn.Rows[i]["ITC_COLUMN_LEN"]);
						break;
					case "bigint":
						parameters[i].SqlDbType = SqlDbType.BigInt;
						break;
					case "binary":
						parameters[i].SqlDbType = SqlDbType.Binary;
						break;
					case "bit":
						parameters[i].SqlDbType = SqlDbType.Bit;
						break;
					case "char":
						parameters[i].SqlDbType = SqlDbType.Char;
						sParameter.Size = Convert.ToInt32(dtTableCulumn.Rows[i]["ITC_COLUMN_LEN"]);
						break;
					case "datetime":
						parameters[i].SqlDbType = SqlDbType.DateTime;
						break;
					case "decimal":
						parameters[i].SqlDbType = SqlDbType.Decimal;
						break;
					case "float":
						parameters[i].SqlDbType = SqlDbType.Float;
						break;
					case "image":
						parameters[i].SqlDbType = SqlDbType.Image;
						break;
					case "int":
						parameters[i].SqlDbType = SqlDbType.Int;
						break;
					case "money":
						parameters[i].SqlDbType = SqlDbType.Money;
						break;
					case "nchar":
						parameters[i].SqlDbType = SqlDbType.NChar;
						break;
					case "ntext":
						parameters[i].SqlDbType = SqlDbType.NText;
						break;
					case "real":
						parameters[i].SqlDbType = SqlDbType.Real;
						break;
					case "smalldatetime":
						parameters[i].SqlDbType = SqlDbType.SmallDateTime;
						break;
					case "smallint":
						parameters[i].SqlDbType = SqlDbType.SmallInt;
						break;
					case "smallmoney":
						parameters[i].SqlDbType = SqlDbType.SmallMoney;
						break;
					case "text":
						parameters[i].SqlDbType = SqlDbType.Text;
						break;
					case "timestamp":
						parameters[i].SqlDbType = SqlDbType.Timestamp;
						break;
					case "tinyint":
						parameters[i].SqlDbType = SqlDbType.TinyInt;
						break;
					case "udt":
						parameters[i].SqlDbType = SqlDbType.Udt;
						break;
					case "uniqueidentifier":
						parameters[i].SqlDbType = SqlDbType.UniqueIdentifier;
						break;
					case "varbinary":
						parameters[i].SqlDbType = SqlDbType.VarBinary;
						break;
					case "varchar":
						parameters[i].SqlDbType = SqlDbType.VarChar;
						sParameter.Size = Convert.ToInt32(dtTableCulumn.Rows[i]["ITC_COLUMN_LEN"]);
						break;
					case "variant":
						parameters[i].SqlDbType = SqlDbType.Variant;
						break;
					case "xml":
						parameters[i].SqlDbType = SqlDbType.Xml;
						break;
					default:
						parameters[i].SqlDbType = SqlDbType.NVarChar;
						sParameter.Size = Convert.ToInt32(dtTableCulumn.Rows[i]["ITC_COLUMN_LEN"]);
						break;
				}			
			}

			//对参数赋值
			for(int i=0;i<htBody.Count;i++)
			{
				// htBody is looked up by the integer i, so its keys must run from 0 to Count-1,
				// and htBody[i] belongs to the i-th column row. A null value or an empty string is
				// stored as DBNull.
				if(htBody[i] != null && !string.IsNullOrEmpty(htBody[i].ToString()))
					parameters[i].Value = htBody[i];
				else
					parameters[i].Value = DBNull.Value;
			}

			// Any exception from the insert is caught and reported only as false. A run that
			// succeeds returns true whatever the affected row count.
			try
			{
				database.ExecuteNonqueryWithParam(CommandType.Text,strSql,parameters);
				return true;
			}
			catch
			{
				return false;
			}
		}
	}
}
