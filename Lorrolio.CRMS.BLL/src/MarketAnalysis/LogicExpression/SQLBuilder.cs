/*
 * Turns customer-group conditions into one SQL query that selects CUST_KEY from CUST. The
 * constructor loads the TBL_TBL_REL rows into SQLTables, and JoinTable later walks them to add
 * left joins back to CUST. BuildSQL makes one subquery per condition group in SQLTerms, turns the
 * group's fields into WHERE or HAVING text, and links the groups with each group's LogicOperate
 * inside CUST_KEY IN (...) tests; the result is also stored in SQL. BuildExpressions renders the
 * same groups as readable text rows. _JoinSQL is scratch state shared by BuildSQL and JoinTable
 * and is reset for every group.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

namespace Lorrolio.CRMS.BLL.MarketAnalysis.LogicExpression
{
    /// <summary>
    /// 客户群体中条件逻辑表达式构建器类
    /// </summary>
    public class SQLBuilder
    {
        /// <summary>
        /// Used only by InitTable to read the relation table, so constructing a SQLBuilder always
        /// runs a database query.
        /// </summary>
        Lorrolio.CRMS.DAL.MarketAnalysis.CustomerGroup.CustomerGroupDA dal = new Lorrolio.CRMS.DAL.MarketAnalysis.CustomerGroup.CustomerGroupDA();

        /// <summary>
        /// Holds the join text for the group being built; JoinTable appends to it and checks it so
        /// it does not add a table twice.
        /// </summary>
        private string _JoinSQL;
        private colSQLTerm _SQLTerms;
        private colSQLTable _SQLTables;

        /// <summary>
        /// 构造器
        /// </summary>
        public SQLBuilder()
        {
            // _SQLTables must exist before InitTable runs, because InitTable adds to the field
            // directly rather than through the lazy property getter.
            _SQLTerms = new colSQLTerm();
            _SQLTables = new colSQLTable();
            InitTable();
            _JoinSQL = string.Empty;
        }

        /// <summary>
        /// 逻辑表达式
        /// </summary>
        public colSQLTerm SQLTerms
        {
            // Recreates an empty collection if null was assigned, so callers of the property never
            // see null; BuildSQL and BuildExpressions read the field itself.
            get
            {
                if (_SQLTerms == null)
                {
                    _SQLTerms = new colSQLTerm();
                }
                return _SQLTerms;
            }
            set
            {
                _SQLTerms = value;
            }
        }

        /// <summary>
        /// 表间关系
        /// </summary>
        public colSQLTable SQLTables
        {
            get
            {
                if (_SQLTables == null)
                {
                    _SQLTables = new colSQLTable();
                }
                return _SQLTables;
            }
            set
            {
                _SQLTables = value;
            }
        }




        /// <summary>
        /// 生成SQL
        /// </summary>
        /// <returns></returns>
        public string BuildSQL()
        {
            // "0" matches neither type case in BuildSQL(string), so no CUS_TYP_CD filter is
            // appended.
            return BuildSQL("0");
        }

        /// <summary>
        /// 生成SQL (CustType：0 全部客户，1 个人，2 非个人)
        /// </summary>
        public string BuildSQL(string CustType)
        {
            string FinalSQL;       //最后输出的SQL
            string TermSQL;        //每一项条件的SQL
            string GroupbySQL;     //Having部分SQL
            string LogicTemp;

            bool blFirST;
            // Example: take one group with one field whose TableName is T, FieldName is F, SqlFunc
            // is empty, FieldType is "200", Operator is "=" and Value is a'b, where T links to
            // CUST with columns P (TT_PK_COL_NM) and K (TT_FK_COL_NM). JoinTable gives ' left join
            // T on T.P=CUST.K' and TermSQL becomes ' WHERE T.F = 'a''b' '. The result is SELECT
            // CUST_KEY FROM CUST WHERE (CUST_KEY IN (Select CUST.CUST_KEY From CUST left join T on
            // T.P=CUST.K WHERE T.F = 'a''b' )), followed by ' And CUS_TYP_CD=1' when CustType is
            // "1".
            FinalSQL = "SELECT CUST_KEY FROM CUST ";


            blFirST = false;
            // With no groups the method returns an empty string.
            if (_SQLTerms.Count > 0)
            {
                foreach (colSQLField SQLTerm in _SQLTerms)
                {
                    TermSQL = string.Empty;
                    // Each group is its own subquery, so the join, WHERE and HAVING text all start
                    // empty for every group.
                    _JoinSQL = string.Empty;
                    LogicTemp = "Select CUST.CUST_KEY From CUST";

                    GroupbySQL = string.Empty;
                    foreach (SQLField OneTerm in SQLTerm)
                    {
                        // Runs for every field, whichever branch follows, so a table used only in
                        // a HAVING term is still joined.
                        JoinTable(OneTerm.TableName);

                        // An empty SqlFunc or "1" means a plain column test in WHERE, and with "1"
                        // the field name is written without a table prefix. Any other SqlFunc is
                        // copied verbatim as the left side of a HAVING condition.
                        if (OneTerm.SqlFunc == "" || OneTerm.SqlFunc == "1")
                        {
                            // FieldType decides how the value is written. The first list of codes
                            // quotes and escapes it. The second list also maps IS NULL tests to
                            // ISNULL(...,'') comparisons and supports a ~v~ placeholder. Every
                            // other code writes the value unquoted after a numeric check.
                            switch (OneTerm.FieldType)
                            {
                                case "7":
                                case "133":
                                case "134":
                                case "135":
                                case "64":
                                    // The first field of a group opens with ' WHERE '. Later
                                    // fields are appended after their LogicValue, which is
                                    // concatenated with no separating space.
                                    if (string.IsNullOrEmpty(TermSQL))
                                    {
                                        // IS NULL and IS NOT NULL take no value, so Value is
                                        // ignored for them.
                                        if (OneTerm.Operator == "IS NULL" || OneTerm.Operator == "IS NOT NULL")
                                        {
                                            if (OneTerm.SqlFunc == "1")// 主表中的字段
                                            {
                                                TermSQL = " WHERE " + OneTerm.FieldName
                                                                       + " " + OneTerm.Operator + " ";
                                            }
                                            else
                                            {
                                                TermSQL = " WHERE " + OneTerm.TableName + "." + OneTerm.FieldName
                                                       + " " + OneTerm.Operator + " ";
                                            }
                                        }
                                        else
                                        {
                                            if (OneTerm.SqlFunc == "1")
                                            {
                                                TermSQL = " WHERE " + OneTerm.FieldName
                                                       + " " + OneTerm.Operator + " '" + EscapeLiteral(OneTerm.Value) + "' ";
                                            }
                                            else
                                            {
                                                TermSQL = " WHERE " + OneTerm.TableName + "." + OneTerm.FieldName
                                                       + " " + OneTerm.Operator + " '" + EscapeLiteral(OneTerm.Value) + "' ";
                                            }
                                        }

                                    }
                                    else
                                    {
                                        if (OneTerm.Operator != "IS NULL" && OneTerm.Operator != "IS NOT NULL")
                                        {
                                            if (OneTerm.SqlFunc == "1")
                                            {
                                                TermSQL = TermSQL + OneTerm.LogicValue + OneTerm.FieldName + " "
                                                           + OneTerm.Operator + " '" + EscapeLiteral(OneTerm.Value) + "' ";
                                            }
                                            else
                                            {
                                                TermSQL = TermSQL + OneTerm.LogicValue + OneTerm.TableName + "." + OneTerm.FieldName + " "
                                                       + OneTerm.Operator + " '" + EscapeLiteral(OneTerm.Value) + "' ";
                                            }
                                        }
                                        else
                                        {
                                            if (OneTerm.SqlFunc == "1")
                                            {
                                                TermSQL = TermSQL + OneTerm.LogicValue + OneTerm.FieldName + " "
                                                           + OneTerm.Operator + " ";
                                            }
                                            else
                                            {
                                                TermSQL = TermSQL + OneTerm.LogicValue + OneTerm.TableName + "." + OneTerm.FieldName + " "
                                                         + OneTerm.Operator + " ";
                                            }
                                        }
                                    }
                                    break;
                                case "8":
                                case "12":
                                case "129":
                                case "130":
                                case "200":
                                case "201":
                                case "202":
                                case "203":
                                    if (string.IsNullOrEmpty(TermSQL))
                                    {
                                        // Here an empty string counts the same as NULL: IS NULL
                                        // becomes ISNULL(T.F,'')='' and IS NOT NULL becomes
                                        // ISNULL(T.F,'')<>''. This branch always writes the table
                                        // prefix, whatever SqlFunc is.
                                        if (OneTerm.Operator == "IS NULL" || OneTerm.Operator == "IS NOT NULL")
                                        {
                                            TermSQL = " WHERE ISNULL(" + OneTerm.TableName + "." + OneTerm.FieldName + ",'')"
                                                          + (OneTerm.Operator == "IS NULL" ? "='' " : "<>'' ");
                                        }
                                        else if (OneTerm.Operator.IndexOf("~v~") == -1)
                                        {
                                            TermSQL = " WHERE " + OneTerm.TableName + "." + OneTerm.FieldName + " "
                                                + OneTerm.Operator + " '" + EscapeLiteral(OneTerm.Value) + "' ";
                                        }
                                        else
                                        {
                                            // An operator containing ~v~ acts as a template: the
                                            // escaped value replaces the marker and no quotes are
                                            // added. For example, LIKE '%~v~%' with the value ab
                                            // gives T.F LIKE '%ab%'.
                                            TermSQL = " WHERE " + OneTerm.TableName + "." + OneTerm.FieldName
                                                + " " + OneTerm.Operator.Replace("~v~", EscapeLiteral(OneTerm.Value))
                                                + " ";
                                        }
                                    }
                                    else
                                    {
                                        // The same three cases as for the first field, tested in a
                                        // different order, with LogicValue in front of each.
                                        if (OneTerm.Operator.IndexOf("~v~") == -1)
                                        {
                                            if (OneTerm.Operator == "IS NULL" || OneTerm.Operator == "IS NOT NULL")
                                            {
                                                if (OneTerm.Operator == "IS NULL")
                                                {
                                                    TermSQL = TermSQL +
                                                        OneTerm.LogicValue + " ISNULL(" + OneTerm.TableName + "." + OneTerm.FieldName + ",'')=''" + " ";
                                                }
                                                else
                                                {
                                                    TermSQL = TermSQL +
                                                       OneTerm.LogicValue + " ISNULL(" + OneTerm.TableName + "." + OneTerm.FieldName + ",'')<>''" + " ";
                                                }
                                            }
                                            else
                                            {
                                                TermSQL = TermSQL + OneTerm.LogicValue + OneTerm.TableName + "." + OneTerm.FieldName
                                             + " " + OneTerm.Operator + " '" + EscapeLiteral(OneTerm.Value) + "' ";
                                            }
                                        }
                                        else
                                        {
                                            TermSQL = TermSQL + OneTerm.LogicValue + OneTerm.TableName + "." + OneTerm.FieldName
                                             + " " + OneTerm.Operator.Replace("~v~", EscapeLiteral(OneTerm.Value)) + " ";
                                        }
                                    }
                                    break;
                                default:
                                    if (string.IsNullOrEmpty(TermSQL))
                                    {
                                        if (OneTerm.Operator == "IS NULL" || OneTerm.Operator == "IS NOT NULL")
                                        {
                                            if (OneTerm.SqlFunc == "1")
                                            {
                                                TermSQL = " WHERE " + OneTerm.FieldName
                                                       + " " + OneTerm.Operator + " ";
                                            }
                                            else
                                            {
                                                TermSQL = " WHERE " + OneTerm.TableName + "." + OneTerm.FieldName
                                                       + " " + OneTerm.Operator + "   ";
                                            }
                                        }
                                        else
                                        {
                                            if (OneTerm.SqlFunc == "1")
                                            {
                                                // NumericLiteral leaves the value unquoted and
                                                // throws ArgumentException if it does not parse as a
                                                // number, so a non-numeric value stops the whole
                                                // build.
                                                TermSQL = " WHERE " + OneTerm.FieldName
                                                       + " " + OneTerm.Operator + " " + NumericLiteral(OneTerm.Value) + "  ";
                                            }
                                            else
                                            {
                                                TermSQL = " WHERE " + OneTerm.TableName + "." + OneTerm.FieldName
                                                       + " " + OneTerm.Operator + " " + NumericLiteral(OneTerm.Value) + "  ";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (OneTerm.Operator != "IS NULL" && OneTerm.Operator != "IS NOT NULL")
                                        {
                                            if (OneTerm.SqlFunc == "1")
                                            {
                                                TermSQL = TermSQL + OneTerm.LogicValue + OneTerm.FieldName + " "
                                                           + OneTerm.Operator + " " + NumericLiteral(OneTerm.Value) + "  ";
                                            }
                                            else
                                            {
                                                TermSQL = TermSQL + OneTerm.LogicValue + OneTerm.TableName + "." + OneTerm.FieldName + " "
                                                       + OneTerm.Operator + " " + NumericLiteral(OneTerm.Value) + "  ";
                                            }
                                        }
                                        else
                                        {
                                            if (OneTerm.SqlFunc == "1")
                                            {
                                                TermSQL = TermSQL + OneTerm.LogicValue + OneTerm.FieldName + " "
                                                           + OneTerm.Operator + " ";
                                            }
                                            else
                                            {
                                                TermSQL = TermSQL + OneTerm.LogicValue + OneTerm.TableName + "." + OneTerm.FieldName + " "
                                                         + OneTerm.Operator + "   ";
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            // A group's HAVING terms are collected apart from its WHERE text. The
                            // first term opens the GROUP BY clause and later ones are joined by
                            // LogicValue. For example, SqlFunc COUNT(T.F), Operator '>' and Value
                            // 2 give ' GROUP BY CUST.CUST_KEY HAVING COUNT(T.F) >2 '.
                            if ((string.IsNullOrEmpty(GroupbySQL)))
                            {
                                GroupbySQL = " GROUP BY CUST.CUST_KEY HAVING " + OneTerm.SqlFunc + " "
                                                + OneTerm.Operator + NumericLiteral(OneTerm.Value) + " ";
                            }
                            else
                            {
                                // Unlike the first HAVING term, no space is put between SqlFunc
                                // and Operator here.
                                GroupbySQL = GroupbySQL + OneTerm.LogicValue + " " + OneTerm.SqlFunc + OneTerm.Operator + NumericLiteral(OneTerm.Value) + " ";
                            }
                        }
                    }

                    // Joins come before the WHERE and GROUP BY/HAVING text, which gives a complete
                    // subquery for this group.
                    LogicTemp = LogicTemp + _JoinSQL + TermSQL + GroupbySQL;

                    // The first group opens ' WHERE (' and each later group is prefixed with its
                    // own LogicOperate text.
                    if (!blFirST)
                    {
                        FinalSQL = FinalSQL + " WHERE (CUST_KEY IN (" + LogicTemp + ")";
                        blFirST = true;
                    }
                    else
                    {
                        FinalSQL = FinalSQL + SQLTerm.LogicOperate + " CUST_KEY IN (" + LogicTemp + ")";
                    }
                }
                // Closes the parenthesis opened by the first group, so the type filter below
                // applies to the combined result of all groups.
                FinalSQL = FinalSQL + ")";
                // Only "1" and "2" add a CUS_TYP_CD filter; any other value, including null, adds
                // nothing.
                switch (CustType)
                {
                    case "1":
                        FinalSQL = FinalSQL + " And CUS_TYP_CD=1";
                        break;
                    case "2":
                        FinalSQL = FinalSQL + " And CUS_TYP_CD=2";
                        break;

                }

                // SQL is updated only on this path, so an empty term list leaves its previous
                // value.
                _SQL = FinalSQL;
                return FinalSQL;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Holds the last SQL text BuildSQL produced, or whatever a caller assigned.
        /// </summary>
        private string _SQL;

        /// <summary>
        /// 生成的SQL
        /// </summary>
        public string SQL
        {
            get { return _SQL; }
            set { _SQL = value; }
        }

        /// <summary>
        /// 构建表达式并返回一个表达式集合
        /// </summary>
        /// <returns></returns>
        public DataTable BuildExpressions()
        {
            // One row per condition group. The ExtendedProperties entry strExpression builds up
            // all rows, each followed by CRLF.
            DataTable dtExpressions = new DataTable();
            dtExpressions.Columns.Add("Expression");
            dtExpressions.ExtendedProperties.Add("strExpression", string.Empty);
            // i counts groups and j counts fields. j is never reset, so only the first field of
            // the first group is written without its LogicDesc.
            int i = 1;
            int j = 1;
            string strExpression = string.Empty;
            foreach (colSQLField Field in _SQLTerms)
            {
                // Groups after the first start fresh with their LogicOperateDesc and an opening
                // parenthesis, while the first group builds on the empty initial string. For
                // example, with LogicOperateDesc D and LogicDesc L, a second group holding F = 1
                // becomes 'D ( L(F = 1) )'.
                if (i != 1)
                    strExpression = Field.LogicOperateDesc + " (";
                foreach (SQLField Expression in Field)
                {
                    if (j == 1)
                    {
                        strExpression = strExpression + "(" + Expression.FieldDesc
                                    + " " + Expression.OperatorDesc + " " + Expression.ValueDesc + ")";
                    }
                    else
                    {
                        strExpression = strExpression + " " + Expression.LogicDesc + "(" + Expression.FieldDesc
                                        + " " + Expression.OperatorDesc + " " + Expression.ValueDesc + ")";
                    }
                    j++;
                }
                if (i != 1)
                    strExpression = strExpression + " )";

                DataRow drNewRow = dtExpressions.NewRow();
                drNewRow["Expression"] = strExpression;
                dtExpressions.Rows.Add(drNewRow);
                // ExtendedProperties values are objects, so this concatenates the stored text with
                // the new row as strings.
                dtExpressions.ExtendedProperties["strExpression"] = dtExpressions.ExtendedProperties["strExpression"] + strExpression + "\r\n";
                i++;
            }

            return dtExpressions;
        }

        /// <summary>
        /// Runs only from the constructor. Each TBL_TBL_REL row becomes one SQLTable named by its
        /// TT_PK_TBL_NM, recording which column links it to which parent table. Values go through
        /// ToString, so a DBNull column becomes an empty string.
        /// </summary>
        private void InitTable()
        {
            string strSQL;
            strSQL = "SELECT * FROM TBL_TBL_REL";

            DataTable dtTbl = dal.GetDataTable(strSQL);

            SQLTable myTable;
            foreach (DataRow dr in dtTbl.Rows)
            {
                myTable = new SQLTable();
                myTable.TableName = dr["TT_PK_TBL_NM"].ToString();
                myTable.TT_FK_COL_NM = dr["TT_FK_COL_NM"].ToString();
                myTable.TT_FK_TBL_NM = dr["TT_FK_TBL_NM"].ToString();
                myTable.TT_PK_COL_NM = dr["TT_PK_COL_NM"].ToString();
                _SQLTables.Add(myTable);
            }
        }

        /// <summary>
        /// Adds left joins so the given table is reachable from CUST. When the table's TT_FK_TBL_NM
        /// is not CUST, the parent is joined first by recursion and the table afterwards. For
        /// example, T2 under T1 under CUST yields ' left join T1 on T1.P1=CUST.K1 left join T2 on
        /// T2.P2=T1.K2'. A name not found in the relation list adds nothing.
        /// </summary>
        private void JoinTable(string JoinTableName)
        {
            // A plain substring test on the join text built so far: any table name that already
            // appears in it is treated as joined.
            if (_JoinSQL.IndexOf(JoinTableName) == -1)
            {
                if (CheckTableName(JoinTableName))
                {
                    if (_SQLTables[JoinTableName].TT_FK_TBL_NM == "CUST")
                    {
                        _JoinSQL = _JoinSQL + " left join "
                            + JoinTableName + " on "
                            + _SQLTables[JoinTableName].TableName + "."
                            + _SQLTables[JoinTableName].TT_PK_COL_NM + "="
                            + _SQLTables[JoinTableName].TT_FK_TBL_NM + "."
                            + _SQLTables[JoinTableName].TT_FK_COL_NM;
                    }
                    else
                    {

                        JoinTable(_SQLTables[JoinTableName].TT_FK_TBL_NM);
                        // Checked again after the parent join, because _JoinSQL has changed since
                        // the first test.
                        if (_JoinSQL.IndexOf(JoinTableName) == -1)
                        {
                            _JoinSQL = _JoinSQL + " left join "
                                + JoinTableName + " on "
                                + _SQLTables[JoinTableName].TableName + "."
                                + _SQLTables[JoinTableName].TT_PK_COL_NM + "="
                                + _SQLTables[JoinTableName].TT_FK_TBL_NM + "."
                                + _SQLTables[JoinTableName].TT_FK_COL_NM;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside its quoted literal, turning a'b into
        /// a''b; null becomes an empty string.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the trimmed text rather than the parsed decimal, so the SQL keeps the caller's
        /// spelling. Parsing uses the invariant culture without thousands separators, so 1.5 passes
        /// and 1,5 throws.
        /// </summary>
        private static string NumericLiteral(string value)
        {
            decimal number;
            if (string.IsNullOrEmpty(value)) return string.Empty;   // IS NULL / IS NOT NULL on an aggregate take no value
            if (!decimal.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                throw new ArgumentException("Value must be numeric.", "value");
            }
            return value.Trim();
        }

        /// <summary>
        /// Linear search of the relation list by TableName; returns true on the first exact,
        /// case-sensitive match.
        /// </summary>
        private bool CheckTableName(string TableName)
        {
            bool returnValue;
            returnValue = false;

            foreach (SQLTable myTable in _SQLTables)
            {
                if (myTable.TableName == TableName)
                {
                    returnValue = true;
                    break;
                }
            }

            return returnValue;
        }
    }
}
