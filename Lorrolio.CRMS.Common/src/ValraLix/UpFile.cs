/*
 * Renders an ASP.NET upload box as an HTML table holding a file input, upload and delete buttons,
 * a preview textbox or dropdown, and a message label, and saves posted files under a configurable
 * virtual folder. CreateChildControls adds the children in a fixed order, and both click handlers
 * find them again by their positions in Controls. Names are kept in ViewState under "text" (folder
 * plus original name) and "value" (folder plus stored name), comma-joined in multi-file mode, and
 * CreateChildControls rebuilds the preview from them. Every property setter clears
 * ChildControlsCreated, so the next EnsureChildControls, as in Render, rebuilds the markup with
 * the new settings.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace ValraLix
{
/// <summary>
/// Chooses between keeping one file, previewed in the textbox, and keeping a list of files,
/// previewed in the dropdown.
/// </summary>
public enum type_Mode
	{
		Single,
		Several
	}
	/// <summary>
	/// Chooses whether a saved file keeps its posted name or gets a name from GetDataRandom.
	/// </summary>
	public enum type_Ran
	{
		No,
		Yes
	}
	public class UpFile : System.Web.UI.WebControls.WebControl,INamingContainer 
	{
		/// <summary>
		/// Backing fields of the properties below; an Empty value here makes the matching getter
		/// substitute its default.
		/// </summary>
		public System.Drawing.Color cl_BorderColor;
		public System.Drawing.Color cl_HeaderBgColor;
		public System.Drawing.Color cl_TitleFontColor;
		public type_Mode enum_Mode;
		public type_Ran enum_Ran;
		public int int_Size;
		public string str_Http;
		public string str_ImageUrl;
		public string str_Type;
		public System.Web.UI.WebControls.Unit unit_Ctl_Height;
		public System.Web.UI.WebControls.Unit unit_Ctl_Width;

		public UpFile()
		{
			// Empty strings, colors and units mark each setting as unset, so the getters fall back
			// to their defaults, e.g. Http becomes "downloads/".
			str_ImageUrl = string.Empty;
			cl_HeaderBgColor = System.Drawing.Color.Empty;
			cl_BorderColor = System.Drawing.Color.Empty;
			cl_TitleFontColor = System.Drawing.Color.Empty;
			unit_Ctl_Width = Unit.Empty;
			unit_Ctl_Height = Unit.Empty;
			str_Http = string.Empty;
			str_Type = string.Empty;
		}

	    /// <summary>
	    /// Deletes the current file in single mode, or the selected dropdown entry in multi mode,
	    /// and removes its name from the ViewState lists.
	    /// </summary>
	    protected void btn_Del_Click(object sender, System.EventArgs e)
		{
			                                               //控件集合
			System.Web.UI.HtmlControls.HtmlInputFile FileUp = (System.Web.UI.HtmlControls.HtmlInputFile)Controls[3];
			// These indexes follow the order CreateChildControls adds children: 3 file input, 5
			// upload button, 7 textbox, 8 dropdown, 10 delete button, 12 message label; adding or
			// removing any child there shifts them.
			System.Web.UI.WebControls.TextBox txt_View = (System.Web.UI.WebControls.TextBox)Controls[7];
			System.Web.UI.WebControls.DropDownList ddl_View = (System.Web.UI.WebControls.DropDownList)Controls[8];
			System.Web.UI.WebControls.Button btn_Del = (System.Web.UI.WebControls.Button)Controls[10];
		    System.Web.UI.WebControls.Button btn_UpFile = (System.Web.UI.WebControls.Button)Controls[5];
			System.Web.UI.WebControls.Label lbl_Msg = (System.Web.UI.WebControls.Label)Controls[12];
			string str_Value,str_Text;

			if(Mode == type_Mode.Single)
			{
				///如果设为单文件上传，则执行此循环
				if(System.IO.File.Exists(Page.Server.MapPath(Value)) == true && IsInUploadFolder(Value))
				{
					// The file is deleted only when it exists and IsInUploadFolder confirms that
					// Value resolves inside the Http folder.
					System.IO.File.Delete(Page.Server.MapPath(Value));
					txt_View.Text = "";
					btn_UpFile.Enabled = true;
					btn_Del.Enabled = false;
					ViewState["text"]  = "";
					ViewState["value"]  = "";
					lbl_Msg.Text = "请上传文件!";
				}
				else
				{
					// State is cleared even when no file was deleted, so the control returns to an
					// empty, uploadable state.
					txt_View.Text = "";
					btn_UpFile.Enabled = true;
					btn_Del.Enabled = false;
					ViewState["text"]  = "";
					ViewState["value"]  = "";
					lbl_Msg.Text = "请上传文件!";
				}
			}
			else
			{
				///如果设为多文件上传，则执行此循环
				if(ddl_View.SelectedItem != null && System.IO.File.Exists(Page.Server.MapPath(Http + ddl_View.SelectedItem.Value)) == true && IsInUploadFolder(Http + ddl_View.SelectedItem.Value))
				{
					// Dropdown items hold names without the folder, so Http is prepended to match
					// the entries stored in ViewState.
					str_Value = Http + ddl_View.SelectedItem.Value;
					str_Text = Http + ddl_View.SelectedItem.Text;
					// The first entry has no leading comma and is followed by one unless it is
					// alone. E.g. value "downloads/a.txt,downloads/b.txt": deleting index 0
					// removes "downloads/a.txt," and leaves "downloads/b.txt"; deleting index 1
					// removes ",downloads/b.txt".
					if(ddl_View.SelectedIndex == 0)
					{
						if(ViewState["value"].ToString().IndexOf(",") == -1)
						{
							ViewState["text"] = ViewState["text"].ToString().Replace(str_Text,"");
							ViewState["value"] = ViewState["value"].ToString().Replace(str_Value,"");
						}
						else
						{
							ViewState["text"] = ViewState["text"].ToString().Replace(str_Text + ",","");
							ViewState["value"] = ViewState["value"].ToString().Replace(str_Value + ",","");
						}
					}
					else
					{
						ViewState["text"] = ViewState["text"].ToString().Replace("," + str_Text,"");
						ViewState["value"] = ViewState["value"].ToString().Replace("," + str_Value,"");
					}
					// The list item is removed first, and the file is then deleted only if it
					// still exists on disk.
					ddl_View.Items.RemoveAt(ddl_View.SelectedIndex);
					if(System.IO.File.Exists(Page.Server.MapPath(str_Value)) == true)
					{
						System.IO.File.Delete(Page.Server.MapPath(str_Value));
					}
					// Once the list is empty the delete button is disabled and the prompt is shown
					// again.
					if(ddl_View.Items.Count == 0)
					{
						btn_UpFile.Enabled = true;
						btn_Del.Enabled = false;
						lbl_Msg.Text = "请上传文件!";
					}
				}
			}
		}

		/// <summary>
		/// Validates the posted file, saves it under Http with its own or a generated name, and
		/// records it in ViewState and the preview controls.
		/// </summary>
		protected void btn_UpFile_Click(object sender, System.EventArgs e)
		{
			                                               //控件集合
			System.Web.UI.HtmlControls.HtmlInputFile FileUp = (System.Web.UI.HtmlControls.HtmlInputFile)Controls[3];
			// Same child indexes as in btn_Del_Click, fixed by the add order in
			// CreateChildControls.
			System.Web.UI.WebControls.TextBox txt_View = (System.Web.UI.WebControls.TextBox)Controls[7];
			System.Web.UI.WebControls.DropDownList ddl_View = (System.Web.UI.WebControls.DropDownList)Controls[8];
			System.Web.UI.WebControls.Button btn_Del = (System.Web.UI.WebControls.Button)Controls[10];
            System.Web.UI.WebControls.Button btn_UpFile = (System.Web.UI.WebControls.Button)Controls[5];
			System.Web.UI.WebControls.Label lbl_Msg = (System.Web.UI.WebControls.Label)Controls[12];
			//文件变量
			string str_FileRandom,str_FileRandomName,str_UpFilePath;
			System.Web.UI.WebControls.ListItem list;
			//判断FILE域是否为空
			if(FileUp.PostedFile.FileName == "")
			{
				lbl_Msg.Text = "请选择上传文件!";
			}
			else
			{
				///判断上传文件大小
				if(Size.ToString() != "0" && FileUp.PostedFile.ContentLength > Size)
				{
					// Size 0 means no limit; otherwise any file larger than Size bytes is
					// rejected.
					lbl_Msg.Text = "请上传小于" + Size.ToString() + "字节文件!";
				}
				else
				{
					//如果指定了文件类型限制则执行
					if(Type != "")
					{
						// The extension is the text after the last dot, lowercased; with no dot
						// the whole name is used. It must occur somewhere in the Type string, e.g.
						// Type "rar,zip" accepts "a.ZIP".
						string str_Extension = GetLastStr(FileUp.PostedFile.FileName,".").ToLower();
						if(Type.IndexOf(str_Extension) == -1)
						{
							lbl_Msg.Text = "请上传" + Type + "类型的文件!";
							return;
						}
					}
					//服务器可执行的文件 (如 aspx) 不论是否指定了类型都不允许上传
					if(Lorrolio.CRMS.Common.Method.IsBlockedExtension(System.IO.Path.GetExtension(FileUp.PostedFile.FileName.TrimEnd('.',' '))))
					{
						// Trailing dots and spaces are trimmed before the extension is taken, so
						// "x.aspx." is judged as ".aspx"; this check runs even when Type is empty.
						lbl_Msg.Text = "不允许上传服务器可执行类型的文件!";
						return;
					}
					//如果文件名不改变
					if(IsRandom == type_Ran.No)
					{
						//判断服务器上是否已经存在该文件
						if(System.IO.File.Exists(Page.Server.MapPath(Http + System.IO.Path.GetFileName(FileUp.PostedFile.FileName))) == true)
						{
							// Without renaming, an existing file of the same name under Http stops
							// the upload instead of being overwritten.
							lbl_Msg.Text = "该文件已经存在,请换个名字再上传!";
							return;
						}
					}
					else
					{
						// Random mode also checks for a collision on a generated name before
						// saving.
						str_FileRandomName = GetDataRandom();
						str_FileRandomName = str_FileRandomName + "." + GetLastStr(FileUp.PostedFile.FileName,".");
						if(System.IO.File.Exists(Page.Server.MapPath(Http + str_FileRandomName)) == true)
						{
							lbl_Msg.Text = "该文件已经存在,请换个名字再上传!";
							return;
						}
					}
					//文件上传开始
					if(Mode == type_Mode.Single)
					{
						//判断是否不修改文件名
						if(IsRandom == type_Ran.No)
						{
							// Single mode stores folder plus original name in both Text and Value,
							// and disables uploading until the file is deleted.
							txt_View.Text = System.IO.Path.GetFileName(FileUp.PostedFile.FileName);
							ViewState["text"] = Http + System.IO.Path.GetFileName(FileUp.PostedFile.FileName);
							ViewState["value"] = Http + System.IO.Path.GetFileName(FileUp.PostedFile.FileName);
							FileUp.PostedFile.SaveAs(Page.Server.MapPath(ViewState["value"].ToString()));
							lbl_Msg.Text = "文件上传成功!";
							btn_Del.Enabled = true;
							btn_UpFile.Enabled = false;
						}
						else
						{
							//判断是否需要将文件名修改为随机
							if(IsRandom == type_Ran.Yes)
							{
								// Text keeps the original name for display while Value holds the
								// generated name the file is saved as.
								str_FileRandom = GetDataRandom();
								str_FileRandom = str_FileRandom + "." + GetLastStr(FileUp.PostedFile.FileName,".");
								txt_View.Text = System.IO.Path.GetFileName(FileUp.PostedFile.FileName);
								ViewState["text"] = Http + System.IO.Path.GetFileName(FileUp.PostedFile.FileName);
								ViewState["value"] = Http + str_FileRandom;
								FileUp.PostedFile.SaveAs(Page.Server.MapPath(ViewState["value"].ToString()));
								lbl_Msg.Text = "文件上传成功!";
								btn_Del.Enabled = true;
								btn_UpFile.Enabled = false;
							}
						}
					}
					else
					{
						if(IsRandom == type_Ran.No)
						{
							///判断是否为第一次添加文件，如果是则执行
							if(ViewState["value"] == null)
							{
								// A null or empty list starts fresh; otherwise the new entry is
								// appended after a comma, in the same order the dropdown items are
								// added.
								ViewState["text"] = Http + System.IO.Path.GetFileName(FileUp.PostedFile.FileName);
								ViewState["value"] = Http + System.IO.Path.GetFileName(FileUp.PostedFile.FileName);
							}
							else if(ViewState["value"].ToString() == "")
							{
								ViewState["text"] = Http + System.IO.Path.GetFileName(FileUp.PostedFile.FileName);
								ViewState["value"] = Http + System.IO.Path.GetFileName(FileUp.PostedFile.FileName);
							}
								//否则执行
							else
							{
								ViewState["text"] = ViewState["text"].ToString() + "," + Http + System.IO.Path.GetFileName(FileUp.PostedFile.FileName);
								ViewState["value"] = ViewState["value"].ToString() + "," + Http + System.IO.Path.GetFileName(FileUp.PostedFile.FileName);
							}
							str_UpFilePath = Page.Server.MapPath(Http + System.IO.Path.GetFileName(FileUp.PostedFile.FileName));
							FileUp.PostedFile.SaveAs(str_UpFilePath);
							lbl_Msg.Text = "文件上传成功!";
							// Dropdown items omit the Http prefix; btn_Del_Click adds it back when
							// matching ViewState.
							list = new ListItem();
							list.Text = System.IO.Path.GetFileName(FileUp.PostedFile.FileName);
							list.Value = System.IO.Path.GetFileName(FileUp.PostedFile.FileName);
							ddl_View.Items.Add(list);
							btn_Del.Enabled = true;
						}
						else
						{                             //如果上传的文件名为随机则执行

							if(IsRandom == type_Ran.Yes)
							{
								str_FileRandom = GetDataRandom();
								str_FileRandom = str_FileRandom + "." + GetLastStr(FileUp.PostedFile.FileName,".");
								///判断是否为第一次添加文件，如果是则执行
								if(ViewState["value"] == null)
								{
									ViewState["text"] = Http + System.IO.Path.GetFileName(FileUp.PostedFile.FileName);
									ViewState["value"] = Http + str_FileRandom;
								}
								else if(ViewState["value"].ToString() == "")
								{
									ViewState["text"] = Http + System.IO.Path.GetFileName(FileUp.PostedFile.FileName);
									ViewState["value"] = Http + str_FileRandom;
								}
                                    //否则执行
								else
								{
									ViewState["text"] = ViewState["text"].ToString() + "," + Http + System.IO.Path.GetFileName(FileUp.PostedFile.FileName);
									ViewState["value"] = ViewState["value"].ToString() + "," + Http + str_FileRandom;
								}
								str_UpFilePath = Page.Server.MapPath(Http + str_FileRandom);
								FileUp.PostedFile.SaveAs(str_UpFilePath);
								lbl_Msg.Text = "文件上传成功!";
								list = new ListItem();
								// The item value is the generated stored name and its text is the
								// original name, mirroring the value and text lists.
								list.Value = str_FileRandom;
								list.Text = System.IO.Path.GetFileName(FileUp.PostedFile.FileName);
								ddl_View.Items.Add(list);
								btn_Del.Enabled = true;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Rebuilds all children from scratch; the Controls.Add order below fixes the indexes the
		/// click handlers cast by.
		/// </summary>
		protected override void CreateChildControls()            //重写以添加子控件
		{
			Controls.Clear();
			//////创建表头控件//////
			string str_Img,str_Table;
			if(ImageUrl != "")
			{
				str_Img = "<img src='" + ImageUrl + "' border=0 align='absmiddle'>";
			}
			// The Width and Height getters supply 430 and 100 when unset, and colors go through
			// GetRGB to become hex strings.
			str_Table = "<table style='FILTER:dropshadow(color=#EDEDF8,offx=3.3,offy=3.3,positive=1);' cellSpacing='0' cellPadding='0' width='" + Width.ToString() + "' height='" + Height.ToString() + "' border='0'>";
			str_Table = str_Table + "<tr><td><table width='100%' height='100%' cellSpacing='0' borderColorDark='#ffffff' cellPadding='1' align='center' bgColor='#FFFFFF' borderColorLight=" + GetRGB(BorderColor) + " border='1'>";
			str_Table = str_Table + "<tr bgcolor='" + GetRGB(HeaderBgColor) + "' height='28'><td colSpan='2'><TABLE cellSpacing='0' cellPadding='0' width='100%' border='0'><tr><td>&nbsp;&nbsp;" + ImageUrl + "<font style='font-size: 14px; color: " + GetRGB(TitleFontColor) + ";'>上传文件 </font><font style='font-size: 13px; color: " + GetRGB(TitleFontColor) + ";'>";
			Controls.Add(new LiteralControl(str_Table));
			//提示标签控件
			Label newLbl_Type;
			newLbl_Type = new Label();
			// The hint combines the limits: empty when Type is empty and Size is 0, otherwise the
			// size, the type, or both.
			if(Type == "")
			{
				if(Size == 0)
				{
					newLbl_Type.Text = ""; 
				}
				else
				{
					newLbl_Type.Text = "(请上传小于" + Size + "字节文件!)"; 
				}
			}
			else
			{
				if(Size == 0)
				{
					newLbl_Type.Text = "(请上传" + Type + "类型文件!)"; 
				}
				else
				{
					newLbl_Type.Text = "(请上传小于" + Size + "字节," + Type + "类型文件!)"; 
				}
			}
			Controls.Add(newLbl_Type);
			Controls.Add(new LiteralControl("</font></td></tr></table></td></tr><tr  height='28'><td><TABLE cellSpacing='0' cellPadding='0' width='100%' height='100%' border='0'><tr><td  style='FILTER: dropshadow(color=#F2F8DA,offx=1,offy=1);' vAlign='center'><FONT face='宋体'  size='2' color='#666666'>&nbsp;&nbsp;上传文件&nbsp;&nbsp;</font></td></tr></table></td><td><TABLE cellSpacing='0' cellPadding='0' width='100%' height='100%' border='0'><tr><td  style='FILTER: dropshadow(color=#F2F8DA,offx=1,offy=1);'>&nbsp;&nbsp;"));
			//创建文件域控件
			System.Web.UI.HtmlControls.HtmlInputFile newFileUp;
			newFileUp = new System.Web.UI.HtmlControls.HtmlInputFile();
			// Keypresses in the file box are cancelled on the client, so a file is picked through
			// the browse dialog.
			newFileUp.Attributes.Add("onkeypress","return false;");
			newFileUp.Attributes.Add("style","height:21px;width:220px;BORDER-RIGHT: graytext 1px solid; BORDER-TOP: graytext 1px solid; BORDER-LEFT: graytext 1px solid; BORDER-BOTTOM: graytext 1px solid");
			Controls.Add(newFileUp);
			Controls.Add(new LiteralControl("&nbsp;&nbsp;"));
			//创建上传按钮控件
			System.Web.UI.WebControls.Button newBtn_UpFile;
			newBtn_UpFile = new System.Web.UI.WebControls.Button();
			// Handlers are wired on every rebuild, since the buttons are created anew each time.
			newBtn_UpFile.Click += new System.EventHandler(this.btn_UpFile_Click); 
			newBtn_UpFile.Text = "上传";
			newBtn_UpFile.Attributes.Add("style","background-color:Gainsboro;border-color:Gray;border-width:1px;border-style:solid;height:21px;width:60px;");
			newBtn_UpFile.ID = "btn_Up";
			Controls.Add(newBtn_UpFile);
			Controls.Add(new LiteralControl("</td></tr></table></td></tr><tr  height='28'><td><TABLE cellSpacing='0' cellPadding='0' width='100%' height='100%' border='0'><tr><td  style='FILTER: dropshadow(color=#F2F8DA,offx=1,offy=1);' vAlign='center'><FONT face='宋体' size='2' color='#666666'>&nbsp;&nbsp;删除文件</font></td></tr></table></td><td><TABLE cellSpacing='0' cellPadding='0' width='100%' height='100%' border='0'><tr><td  style='FILTER: dropshadow(color=#F2F8DA,offx=1,offy=1);' vAlign='center'>&nbsp;&nbsp;"));
			//创建文件预览文本控件
			System.Web.UI.WebControls.TextBox newTxt_View;
			newTxt_View = new System.Web.UI.WebControls.TextBox();
			newTxt_View.Attributes.Add("style","BORDER-RIGHT: graytext 1px solid; BORDER-TOP: graytext 1px solid; BORDER-LEFT: graytext 1px solid; BORDER-BOTTOM: graytext 1px solid");
			// The textbox is disabled and only shows the name of the stored file.
			newTxt_View.Enabled = false;
			newTxt_View.ID = "txt_View";
			Controls.Add(newTxt_View);
			//创建文件预览下拉列表控件
			System.Web.UI.WebControls.DropDownList newDdl_View;
			newDdl_View = new System.Web.UI.WebControls.DropDownList();
			newDdl_View.ID = "ddl_View";
			Controls.Add(newDdl_View);
			Controls.Add(new LiteralControl("&nbsp;&nbsp;"));
			//创建删除按钮控件
			System.Web.UI.WebControls.Button newBtn_Del;
			newBtn_Del = new System.Web.UI.WebControls.Button();
			newBtn_Del.Text = "删除";
			newBtn_Del.Enabled = false;
			newBtn_Del.Click += new System.EventHandler(this.btn_Del_Click);
			newBtn_Del.Attributes.Add("style","background-color:Gainsboro;border-color:Gray;border-width:1px;border-style:solid;height:21px;width:60px;");
			newBtn_Del.ID = "btn_Del";
			Controls.Add(newBtn_Del);
			string[] str_Text,str_Value;
			int i;
			///如果设为单文件操作，则执行此循环
			if(Mode == type_Mode.Single)
			{
				newTxt_View.Visible = true; 
				newDdl_View.Visible = false;
				// A stored file read from ViewState enables deleting and disables uploading.
				if(Value != "" && Text != "")
				{
					newTxt_View.Text = Text.Replace(Http,"");
					newBtn_Del.Enabled = true;
					newBtn_UpFile.Enabled = false;
				}
			}
			else
			{
				///如果设为多文件操作，则执行此循环
				newTxt_View.Visible = false; 
				newDdl_View.Visible = true;
				if(Value != "" && Text != "")
				{
					// Value and Text are split on commas and paired by index, with Http stripped,
					// to refill the dropdown; e.g. Value "downloads/x1.zip,downloads/x2.zip" gives
					// item values "x1.zip" and "x2.zip".
					str_Value = Value.Split(',');
					str_Text = Text.Split(',');
					for(i = 0; i < str_Value.Length; i++)
					{
						ListItem list = new ListItem(str_Text[i].Replace(Http,""),str_Value[i].Replace(Http,""));
						newDdl_View.Items.Add(list);
					}
					newTxt_View.Text = Text.Replace(Http,"");
					newBtn_Del.Enabled = true;
					newBtn_UpFile.Enabled = true;
				}
				// In multi-file mode both buttons end up enabled whether or not any file is
				// stored.
				newBtn_Del.Enabled = true;
				newBtn_UpFile.Enabled = true;
			}
			Controls.Add(new LiteralControl("</td></tr></table></td></tr><tr><td colSpan='2'><TABLE cellSpacing='0' cellPadding='0' width='100%' height='100%' border='0'><tr  height='28'><td  style='FILTER: dropshadow(color=#F2F8DA,offx=1,offy=1);' vAlign='center'><FONT face='宋体' size='2' color='#666666'>&nbsp;&nbsp;"));
			//创建附加信息控件
			Label newLbl_Msg;
			newLbl_Msg = new Label();
			newLbl_Msg.Attributes.Add("style","color:Gray;font-size:10pt;");
			// Default prompt; the click handlers overwrite it with their result on postback.
			newLbl_Msg.Text = "请上传文件!";
			newLbl_Msg.ID = "lbl_Msg";
			Controls.Add(newLbl_Msg);
			Controls.Add(new LiteralControl("</font></td></tr></table></td><tr></table></td></tr></table>"));
		}
		/// <summary>
		/// Maps the upload folder and the candidate path to normalized absolute paths and tests the
		/// prefix ignoring case. The appended separator keeps a sibling such as "downloads2" from
		/// matching "downloads", and GetFullPath resolves "..", so "downloads/../web.config"
		/// returns false.
		/// </summary>
		private bool IsInUploadFolder(string virtualPath)     //判断路径是否位于上传目录内
		{
			string basePath = System.IO.Path.GetFullPath(Page.Server.MapPath(Http));
			if(!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
			{
				basePath = basePath + System.IO.Path.DirectorySeparatorChar;
			}
			string fullPath = System.IO.Path.GetFullPath(Page.Server.MapPath(virtualPath));
			return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}
		/// <summary>
		/// Builds a name from the current local time's string form, with colons, slashes, hyphens
		/// and spaces removed, followed by a number from 0 to 99999. The time text follows the
		/// current culture, so its length and digits depend on server settings.
		/// </summary>
		public string GetDataRandom()                		//获得日期格式的随机数
		{
			string str_DataRandom;
			str_DataRandom = DateTime.Now.ToString();
			str_DataRandom = str_DataRandom.Replace(":","");
			str_DataRandom = str_DataRandom.Replace("/","");
			str_DataRandom = str_DataRandom.Replace("-","");
			str_DataRandom = str_DataRandom.Replace(" ","");
			Random ran = new Random();
			return str_DataRandom + ran.Next(100000);
		}
		/// <summary>
		/// Returns the text before the first strSymbol, or the whole string if it is absent; e.g.
		/// ("name.tar.gz", ".") gives "name".
		/// </summary>
		public string GetFirstStr(string strOriginal,string strSymbol)  //字符串截取指定符号前所有字符
		{                                                
			///源字符串         须截取符号
			int i = strOriginal.IndexOf(strSymbol);
			if(i != -1)
			{
				strOriginal = strOriginal.Substring(0,i);
			}
			return strOriginal;
		}
		/// <summary>
		/// LastIndexOf plus the symbol length gives the start of the tail; e.g. ("report.v2.zip",
		/// ".") finds 9, starts at 10 and returns "zip". With a one-character symbol that is
		/// absent, -1 + 1 = 0 returns the whole string.
		/// </summary>
		public string GetLastStr(string strOriginal,string strSymbol)     //字符串截取指定符号后所有字符
		{                                           
			///源字符串         须截取符号
			int i = strOriginal.LastIndexOf(strSymbol)+strSymbol.Length;
			strOriginal = strOriginal.Substring(i);
			return strOriginal;
		}
		/// <summary>
		/// A color made by Color.FromName from a "#rrggbb" string keeps that string as its Name and
		/// is returned as is; any other color is written as "#" plus two hex digits each for R, G
		/// and B, e.g. Color.Red gives "#FF0000".
		/// </summary>
		public string GetRGB(System.Drawing.Color cl)      //将其他色转为RGB16进制
		{
			///处理色彩参数
			if(cl.ToString().IndexOf("#")!=-1)
			{
				return cl.Name;
			}
			else
			{
				return "#" + cl.R.ToString("X2") + cl.G.ToString("X2") + cl.B.ToString("X2");
			}
		}
		/// <summary>
		/// Cuts at the first strLast, then keeps what follows the last strFirst; e.g. ("a[b]c",
		/// "[", "]") gives "a[b" and then "b".
		/// </summary>
		public string GetTwoMiddleFirstStr(string strOriginal,string strFirst,string strLast)
		{
			strOriginal = GetFirstStr(strOriginal,strLast);
			strOriginal = GetLastStr(strOriginal,strFirst);
			return strOriginal;
		}
		/// <summary>
		/// EnsureChildControls rebuilds the children if a setter cleared ChildControlsCreated, so
		/// the output reflects current property values.
		/// </summary>
		protected override void Render(HtmlTextWriter output)              
		{
			EnsureChildControls();
			base.Render(output);
		}
		////上传基本属性////
		[Category("上传属性设置")]
        [RefreshProperties(RefreshProperties.Repaint)]
		[Description("表格边框颜色,默认值为蓝色")]  
		public override System.Drawing.Color BorderColor 						//表格边框色		
		{
			// An empty color falls back to "#3677b1", which is stored so later reads return it
			// directly.
			get
			{
				if(cl_BorderColor.IsEmpty) 
				{
					cl_BorderColor = System.Drawing.Color.FromName("#3677b1");
				}
				return cl_BorderColor;
			}
			set 
			{
				cl_BorderColor = value;
				// Clearing ChildControlsCreated makes the next EnsureChildControls rebuild the
				// table with the new value; the other setters do the same.
				ChildControlsCreated = false; 
			}
		}

		[Category("上传属性设置")]
        [RefreshProperties(RefreshProperties.Repaint)]
		[Description("表格表头背景色,默认值为蓝色")]  
		public System.Drawing.Color HeaderBgColor 							//背景色	
		{
			get
			{
				if(cl_HeaderBgColor.IsEmpty) 
				{
					cl_HeaderBgColor = System.Drawing.Color.FromName("#7EA2E2");
				}
				return cl_HeaderBgColor;
			}
			set 
			{
				cl_HeaderBgColor = value;
				ChildControlsCreated = false; 
			}
		}

        [Category("上传属性设置")]
		[Description("控件高度")]  
		public override System.Web.UI.WebControls.Unit Height						//控件高度
		{
			get
			{
				if(unit_Ctl_Height.IsEmpty) 
				{
					// An unset height becomes 100 pixels through the implicit conversion from int
					// to Unit.
					unit_Ctl_Height = 100;
				}
				return unit_Ctl_Height;
			}
			set 
			{
				unit_Ctl_Height = value;
				ChildControlsCreated = false; 
			}
		}

		[Category("上传属性设置")]
        [RefreshProperties(RefreshProperties.Repaint)]
		[Description("上传文件指定目录。请使用相对路径,路径最后需带斜杠,默认为downloads/")]  
		public string Http 											//上传文件指定目录
		{
			get
			{
				// An empty folder falls back to "downloads/". The value is joined directly to file
				// names, so it needs its trailing slash.
				if(str_Http == "")
				{
					str_Http = "downloads/";
				}
				return str_Http;
			}
			set 
			{
				str_Http = value;
				ChildControlsCreated = false; 
			}
		}

		[Category("上传属性设置")]
        [RefreshProperties(RefreshProperties.Repaint)]
		[Description("表格图标")]  
		[Editor(typeof(System.Web.UI.Design.ImageUrlEditor),typeof(System.Drawing.Design.UITypeEditor))] //编辑器指向文件名
		public string ImageUrl 									//表格图标
		{
			get
			{
				return str_ImageUrl;
			}
			set 
			{
				str_ImageUrl = value;
				ChildControlsCreated = false; 
			}
		}

        [Category("上传属性设置")]
        [RefreshProperties(RefreshProperties.Repaint)]
		[Description("上传的文件名是否修改为随机")]  
		public type_Ran IsRandom 									//控制是否修改上传的文件的文件名为随机
		{
			get
			{
				return enum_Ran;
			}
			set 
			{
				enum_Ran = value;
				ChildControlsCreated = false; 
			}
		}

		[Category("上传属性设置")]
        [RefreshProperties(RefreshProperties.Repaint)]
		[Description("是否支持多个文件上传")]  
		public type_Mode Mode 									//是否支持多文件上传
		{
			get
			{
				return enum_Mode;
			}
			set 
			{
				enum_Mode = value;
				ChildControlsCreated = false; 
			}
		}

		[Category("上传属性设置")]
        [RefreshProperties(RefreshProperties.Repaint)]
		[Description("限制上传文件大小,默认上传多大都可以,以字节为单位")] 
		public int Size 										//限制上传文件大小
		{
			get
			{
				// Size is in bytes, and 0 turns the size check off.
				return int_Size;
			}
			set 
			{
				int_Size = value;
				ChildControlsCreated = false; 
			}
		}

		[Category("上传属性设置")]
        [RefreshProperties(RefreshProperties.Repaint)]
		[Description("限制上传文件类型,默认任何类型(服务器可执行的类型除外),比如只能上传rar,zip文件:'rar,zip'")] 
		public string Type 										//限制文件上传类型
		{
			get
			{
				// Type is a comma list that btn_UpFile_Click searches for the lowercased extension
				// as a substring.
				return str_Type;
			}
			set 
			{
				str_Type = value;
				ChildControlsCreated = false; 
			}
		}

		[Category("上传属性设置")]
		[Description("获得上传文件原名字")]  
		[Browsable(false)]
        [RefreshProperties(RefreshProperties.Repaint)]
		public string Text 										//保存文件上传的原名字
		{
			get
			{
				// A missing entry is stored back as an empty string, so later reads find a value.
				if(ViewState["text"] == null)
				{
					ViewState["text"] = "";
				}
				return (string)ViewState["text"];
			}
			set 
			{
				ViewState["text"] = value;
				ChildControlsCreated = false; 
			}
		}

		[Category("上传属性设置")]
        [RefreshProperties(RefreshProperties.Repaint)]
		[Description("标题文字颜色,默认值为白色")]  
		public System.Drawing.Color TitleFontColor 	 						//标题文字颜色
		{
			get
			{
				if(cl_TitleFontColor.IsEmpty) 
				{
					cl_TitleFontColor = System.Drawing.Color.FromName("#ffffff");
				}
				return cl_TitleFontColor;
			}
			set 
			{
				cl_TitleFontColor = value;
				ChildControlsCreated = false; 
			}
		}

		[Category("上传属性设置")]
        [RefreshProperties(RefreshProperties.Repaint)]
		[Description("获得上传文件随机文件名")]  
		[Browsable(false)]
		public string Value 										//保存上传文件所生成的随机名字
		{
			get
			{
				// Holds folder plus stored name, comma-joined in multi-file mode; a missing entry
				// is stored back as an empty string.
				if(ViewState["value"] == null)
				{
					ViewState["value"] = "";
				}
				return (string)ViewState["value"];
			}
			set 
			{
				ViewState["value"] = value;
				ChildControlsCreated = false; 
			}
		}

		[Category("上传属性设置")]
		[Bindable(true)]
		[Description("控件宽度")]  //控件宽度
		public override System.Web.UI.WebControls.Unit Width 						///Web控件通用属性
		{
			get
			{
				if(unit_Ctl_Width.IsEmpty) 
				{
					// An unset width becomes 430 pixels through the implicit conversion from int
					// to Unit.
					unit_Ctl_Width = 430;
				}
				return unit_Ctl_Width;
			}
			set 
			{
				unit_Ctl_Width = value;
				ChildControlsCreated = false; 
			}
		}
	}
}
