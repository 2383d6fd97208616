/*
 * Converts permission grids to and from a packed form: each program row is stored as its uc_prog
 * plus one string holding one character per permission column. SetAccessString packs a grid and
 * saves it through AccessControlDB. GetAccessString reads the strings back and spreads their
 * characters, by position, into columns named by the Term elements of PermissionTerm.xml.
 */
namespace Lorrolio.CRMS.BLL.SystemSetting
{
    using System;
	using System.Data;
	using Lorrolio.CRMS.DAL.SystemSetting;
	using Lorrolio.CRMS.Common;
	using System.Xml;

	public class BuildAccessString
	{
        public BuildAccessString()
		{
		}
		public static void SetAccessString(DataTable dt, string modelID,string id,UC_Type type)
		{
			
			DataTable tbFunc = new DataTable();
			tbFunc.Columns.Add("uc_prog",typeof(string));
			tbFunc.Columns.Add("uc_cntl",typeof(string));

			string sBuf = "";
			foreach(DataRow dr in dt.Rows)
			{
				DataRow drFun = tbFunc.NewRow();
				drFun["uc_prog"] = dr["uc_prog"];

				sBuf = "";
				//构筑属性字符串(去除"uc_prog","uc_prog_nm"两项)
				for(int i = 2;i <= dt.Columns.Count -1;i++)
				{
					sBuf = sBuf + dr[i].ToString();
				}
				drFun["uc_cntl"] = sBuf;
				tbFunc.Rows.Add(drFun);
			}

			AccessControlDB.SetAccessToDB(tbFunc,int.Parse(modelID),id,type);
		}
		public static DataTable GetAccessString(string modelID,string id,UC_Type type,string permissionLen)
		{
			DataTable dtSrc = AccessControlDB.GetInstance().GetFunctionByModel(int.Parse(modelID),id,type,permissionLen);
			DataTable result = new DataTable();
			result.Columns.Add("uc_prog_nm",typeof(string));
			result.Columns.Add("uc_prog",typeof(string));

            //加载权限设定条目
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external references in the XML are not fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(System.Web.HttpContext.Current.Server.MapPath(@"~/SystemSetting/Files/PermissionTerm.xml"));
            XmlNodeList listInfo = xmlDoc.GetElementsByTagName("Term");
            foreach (XmlNode node in listInfo)
            {
                result.Columns.Add(node.Attributes["datafield"].Value, typeof(string));
            }

			string sBuf;
			int i;
			foreach(DataRow dr in dtSrc.Rows)
			{
				DataRow drAccess = result.NewRow();
				drAccess["uc_prog_nm"] = dr["uc_prog_nm"];
				drAccess["uc_prog"] = dr["uc_prog"];
					sBuf = dr["uc_cntl"].ToString();
					sBuf = sBuf.Trim();
					//展开到columns中。
					for(i = 0; i <= sBuf.Length-1; i ++)
					{
						drAccess[i+2] = sBuf[i].ToString();
					}

				result.Rows.Add(drAccess);
			}
			return result;
		}
	}
}
