/*
 * Supports mapping the columns of an Excel file onto a module's columns during an import. ExecleDs
 * reads the workbook into a table whose columns are numbered from 0. BindMapperBoxContent turns
 * that table into HTML rows that pair each file column with its first data value and a drop-down
 * of the module's columns. bindReqField lists the columns that must be mapped. InputText,
 * isCustomerRepeated and getImportLineStr trim values, check for existing customers and recover
 * text from a value list, while writeLog saves a batch log.
 */
using System.Data;
using System.Text;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 ImportMapperBL (导入字段对应方案)
    /// </summary>
    public class ImportMapperBL
    {
        private readonly ImportMapperDAL dal = new ImportMapperDAL();

        /// <summary>
        /// 删除对应方案
        /// </summary>
        /// <param name="mapId">方案编号 IMR_MAP_ID</param>
        public bool Delete(string mapId)
        {
            int id;
            // A scheme number that is not numeric returns false without touching the data layer.
            if (!int.TryParse(mapId, out id))
            {
                return false;
            }
            return dal.Delete(id);
        }

        /// <summary>
        /// 把导入日志写成 logPath 下的 mainId.txt
        /// </summary>
        public void writeLog(string mainId, string log, string logPath)
        {
            if (!System.IO.Directory.Exists(logPath))
            {
                // Creates the folder, including any missing parent folders, so the write below
                // does not fail on a new path.
                System.IO.Directory.CreateDirectory(logPath);
            }
            // Overwrites any earlier log for the same batch number. A null log writes an empty
            // UTF-8 file.
            System.IO.File.WriteAllText(System.IO.Path.Combine(logPath, mainId + ".txt"), log ?? string.Empty, System.Text.Encoding.UTF8);
        }
    

        /// <summary>
        /// 读 Excel 文件的第一个工作表，各列依次为 0, 1, 2 …；removeTitle 且文件有标题时去掉第一行，
        /// preview 时只留前两行 (供对应栏位时显示)。文件不能读取时返回 null
        /// </summary>
        public DataTable ExecleDs(ImportSetting setting, string filePath, bool removeTitle, bool preview)
        {
            DataTable sheet = new DataTable();
            try
            {
                // Only the first worksheet is read, because the reader is never moved to the next
                // result set.
                using (System.IO.FileStream stream = System.IO.File.OpenRead(filePath))
                using (ExcelDataReader.IExcelDataReader reader = ExcelDataReader.ExcelReaderFactory.CreateReader(stream))
                {
                    while (reader.Read())
                    {
                        // Rows can report different field counts, so columns are added as wider
                        // rows appear. Cells missing from narrower rows stay DBNull.
                        while (sheet.Columns.Count < reader.FieldCount)
                        {
                            sheet.Columns.Add();
                        }
                        DataRow row = sheet.NewRow();
                        for (int c = 0; c < reader.FieldCount; c++)
                        {
                            row[c] = reader.GetValue(c) ?? System.DBNull.Value;
                        }
                        sheet.Rows.Add(row);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure while opening or parsing is logged and turned into null, so callers
                // must check for null before using the table.
                LogHelper.WriteExceptionLog(ex);
                return null;
            }
            // The title row is dropped only when the caller asks for it and the setting says the
            // file has one. An empty sheet is left as is.
            if (removeTitle && setting.ExcleWithTitle && sheet.Rows.Count > 0)
            {
                sheet.Rows.RemoveAt(0);
            }
            // Trims from the end until two rows remain. A 10-row sheet read with removeTitle false
            // keeps rows 0 and 1, which are the title and the first data row when the file has a
            // title.
            while (preview && sheet.Rows.Count > 2)
            {
                sheet.Rows.RemoveAt(sheet.Rows.Count - 1);
            }
            return sheet;
        }

        /// <summary>
        /// 对应栏位的表格：每个文件栏位一行 (栏位名、第一笔资料、可选的系统栏位、字典参考)
        /// </summary>
        public string BindMapperBoxContent(DataTable dt, ImportSetting setting, string titleTemplate, string rowTemplate)
        {
            // The empty first option lets a file column stay unmapped. Each option value packs
            // column name, column type, table, data type and length separated by "|", so the
            // posted choice carries everything needed to place the value.
            StringBuilder options = new StringBuilder("<option value=''></option>");
            foreach (DataRow col in dal.GetColumns(setting.IM_MODULE_ID).Rows)
            {
                options.AppendFormat("<option value='{0}|{1}|{2}|{3}|{4}'>{5}</option>", col["IC_COL_NAME"], col["IC_COL_TYPE"], col["IC_TABLE_NAME"], col["IC_DATA_TYPE"], col["IC_LENGTH"],
                    System.Web.HttpUtility.HtmlEncode(MutiLanguageHelper.GetMutillanguage(Method.FixToString(col["IC_COL_CAPTION"]))));
            }
            StringBuilder html = new StringBuilder();
            // titleTemplate must accept four placeholders, {0} to {3}, for the localized header
            // captions. The method closes that header row itself with "</tr>".
            html.AppendFormat(titleTemplate, MutiLanguageHelper.GetMutillanguage("Cust_Import_Label_FileColumn"), MutiLanguageHelper.GetMutillanguage("Cust_Import_Label_Data"),
                MutiLanguageHelper.GetMutillanguage("Cust_Import_Label_SysColumn"), MutiLanguageHelper.GetMutillanguage("Cust_Import_Label_Refer"));
            html.Append("</tr>");
            // With a title, the first data row is row 1; without one, it is row 0. The table
            // should therefore keep its title row, as ExecleDs does when removeTitle is false.
            int dataRow = setting.ExcleWithTitle ? 1 : 0;
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // Uses the title cell's text as the heading, or the localized column label
                // numbered from 1, so the third column is formatted with 3.
                string title = setting.ExcleWithTitle && dt.Rows.Count > 0 ? Method.FixToString(dt.Rows[0][i]) : string.Format(MutiLanguageHelper.GetMutillanguage("Cust_Import_Label_Column"), i + 1);
                // The sample value is blank when the table has no data row.
                string data = dt.Rows.Count > dataRow ? Method.FixToString(dt.Rows[dataRow][i]) : string.Empty;
                // rowTemplate receives the encoded title, the encoded sample, a select named
                // selCol plus the column index, and a link that opens ImportDict.aspx. The index
                // in selCol0, selCol1 and so on ties each posted choice back to file column i.
                html.AppendFormat(rowTemplate, System.Web.HttpUtility.HtmlEncode(title), System.Web.HttpUtility.HtmlEncode(data),
                    "<select id='selCol" + i + "' name='selCol" + i + "' title='" + System.Web.HttpUtility.HtmlAttributeEncode(title) + "'>" + options + "</select>",
                    "<a href='#' onclick=\"window.open('ImportDict.aspx','ImportDict','width=700,height=500,scrollbars=yes');return false;\">" + MutiLanguageHelper.GetMutillanguage("Cust_Import_Label_Refer") + "</a>");
            }
            // Only the closing tag is written here, so the opening table markup must come from
            // titleTemplate.
            html.Append("</table>");
            return html.ToString();
        }

        /// <summary>
        /// 模块必须对应的栏位，以逗号分隔的 "栏位|名称"
        /// </summary>
        public string bindReqField(int moduleId)
        {
            StringBuilder req = new StringBuilder();
            foreach (DataRow col in dal.GetColumns(moduleId).Rows)
            {
                // Only columns whose IC_REQUIRED_FG is 1 are listed, giving for example
                // "COL_A|Name A,COL_B|Name B". The result is an empty string when no column is
                // required.
                if (Method.FixToInt(col["IC_REQUIRED_FG"]) == 1)
                {
                    req.Append(req.Length > 0 ? "," : "").Append(col["IC_COL_NAME"]).Append("|").Append(MutiLanguageHelper.GetMutillanguage(Method.FixToString(col["IC_COL_CAPTION"])));
                }
            }
            return req.ToString();
        }

        /// <summary>
        /// 超过栏位长度 length 的文字截去 (length 为 0 时不截)
        /// </summary>
        public string InputText(string text, int length, string dataType)
        {
            text = (text ?? string.Empty).Trim();
            // Trims first and then cuts to length: "  abcdef " with length 4 gives "abcd". A null
            // text gives "".
            return length > 0 && text.Length > length ? text.Substring(0, length) : text;
        }

        /// <summary>
        /// 依设置的栏位 (客户名称、电话、电子邮件) 与比对方式 (1 任一栏位相同，2 全部栏位相同) 判断客户是否已存在；
        /// 设置为重复的也导入时不判断
        /// </summary>
        public bool isCustomerRepeated(ImportSetting setting, string custName, string email, string phone)
        {
            // An ImportRepeated value of 1 makes every row count as new, without a query.
            if (setting.ImportRepeated == 1)
            {
                return false;
            }
            StringBuilder where = new StringBuilder();
            // A MatchMode of 2 joins the conditions with AND; any other value joins them with OR.
            string join = setting.MatchMode == 2 ? " AND " : " OR ";
            foreach (RepeatItem item in setting.ListRepeatItem)
            {
                // An empty value skips its condition, so a field left blank in the file never
                // takes part in a match.
                if (item.CUS_NM_LINE && custName != "")
                {
                    where.Append(where.Length > 0 ? join : "").Append("CUS_NM_LINE = @CUS_NM_LINE");
                }
                if (item.CUS_PHONE_NO && phone != "")
                {
                    where.Append(where.Length > 0 ? join : "").Append("CUS_PHONE_NO = @CUS_PHONE_NO");
                }
                if (item.CUS_EMAIL && email != "")
                {
                    where.Append(where.Length > 0 ? join : "").Append("CUS_EMAIL = @CUS_EMAIL");
                }
            }
            // When no condition applies, the row is not a repeat and the database is not queried.
            if (where.Length == 0)
            {
                return false;
            }
            // With name and phone selected, MatchMode 2 and both values present, the text is
            // "(CUS_NM_LINE = @CUS_NM_LINE AND CUS_PHONE_NO = @CUS_PHONE_NO)". The values go to
            // CountCust separately as parameters.
            return dal.CountCust("(" + where + ")", custName, phone, email) > 0;
        }

        /// <summary>
        /// 导入语句的值列 (如 ",N'a' ,N'b' ") 中的文字，去掉分隔与引号；没有值时为空
        /// </summary>
        public string getImportLineStr(string values)
        {
            // Removes each opening ",N'" or "'" and each closing quote before a comma or the end,
            // then turns doubled quotes into single ones. ",N'a' ,N'b' " gives "ab", and
            // "N'O''Neil'" gives "O'Neil".
            return System.Text.RegularExpressions.Regex.Replace(values ?? string.Empty, @"(^|,)\s*N?'|'\s*(?=,|$)", string.Empty).Replace("''", "'").Trim();
        }

        /// <summary>
        /// 模块已保存的对应方案 (IMR_MAP_ID, IMR_NAME)
        /// </summary>
        public DataTable GetMapperField(int moduleId)
        {
            return dal.GetMapperField(moduleId);
        }
    }
}
