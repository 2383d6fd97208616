/*
 * Renders a paging bar as a postback-driven server control with page links, first, previous, next
 * and last links, block jump links, an optional go-to box and an optional custom text area. Every
 * setting and the current page live in ViewState. PageCount is derived from RecordCount and
 * PageSize on each read, and CurrentPageIndex is clamped into 1..PageCount. A link click posts
 * back its page number to RaisePostBackEvent. The go-to box is read in LoadPostData, which stores
 * a valid number and asks the page to raise the event, whose empty argument then falls back to
 * that number. Either way PageChanged carries the new index; nothing in the control assigns it, so
 * a handler must set CurrentPageIndex.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Collections.Specialized;

namespace ValraLix
{
	/// <summary>
	/// AspNetPager一个ASP.Net服务器分页控件,
	/// 可实现多样化的分页显示效果，并可在前台进行可视化设置。
	/// 还可以快速实现AspNet DataGrid、Repeater和DataList控件分页的效果。
	/// </summary>
	///
	[DefaultEvent("PageChanged"), ToolboxData(@"<{0}:AspNetPager runat=server></{0}:AspNetPager>"), DefaultProperty("PageSize"), Designer(typeof(PagerDesigner))]
	[PersistChildren(false), Description("专用于ASP.Net Web应用程序的分页控件"), ParseChildren(false)]
	public class AspNetPager : System.Web.UI.WebControls.Panel, System.Web.UI.INamingContainer, System.Web.UI.IPostBackEventHandler, System.Web.UI.IPostBackDataHandler
	{
		/// <summary>
		/// Copy of ShowInputBox taken in OnPreRender; it only decides whether the docheck script is
		/// registered.
		/// </summary>
		bool ShowInput=false;

		/// <summary>
		/// Backing delegate for PageChanged; the add and remove accessors lock on the control while
		/// combining handlers.
		/// </summary>
		private PageChangedEventHandler PageChangedEvent;
		/// <summary>
		/// 单击页导航按钮后，将引发 PageChanged 事件
		/// </summary>
		public event PageChangedEventHandler PageChanged
		{
			add
			{
				lock (this)
				{
					this.PageChangedEvent += value;
				}
			}
			remove
			{
				lock (this)
				{
					this.PageChangedEvent -= value;
				}
			}
		}
	
		#region AspWebPager需要的方法函数成员

		/// <summary>
		/// 获取页数之间间隔字符的个数
		/// </summary>
		/// <param name="count">页数之间间隔字符的个数</param>
		/// <param name="writer">HtmlTextWriter对象</param>
		protected void GetNbsp(int count, HtmlTextWriter writer)
		{
			for (int i = 1; i <= count; i++)
			{
				writer.Write("&nbsp;");
			}
		}
		/// <summary>
		/// 加载提交按钮
		/// </summary>
		/// <param name="writer">HtmlTextWriter对象</param>
		private void InputBoxSubmit(HtmlTextWriter writer)
		{
			// The text box is named UniqueID plus "_input", the name LoadPostData reads back, and
			// is prefilled with the last accepted go-to number. The submit button carries the
			// control's own UniqueID as its name, so pressing it posts a field under that key.
			if(ShowInputBox)
			{
				writer.Write("&nbsp;&nbsp;&nbsp;&nbsp;");
				writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
				writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "30px");
				writer.AddAttribute(HtmlTextWriterAttribute.Value, this.InputPageNumber);
				writer.AddAttribute(HtmlTextWriterAttribute.Style, this.InputBoxStyle);
				writer.AddAttribute(HtmlTextWriterAttribute.Name, this.UniqueID + "_input");
				writer.RenderBeginTag(HtmlTextWriterTag.Input);
				writer.RenderEndTag();
				writer.AddAttribute(HtmlTextWriterAttribute.Type, "Submit");

				// An explicitly empty text still yields GO, the same as the unset default, so the
				// button never has a blank label.
				if(this.SubmitButtonText=="")
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Value, "GO");
				}
				else
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Value, this.SubmitButtonText);
				}
				writer.AddAttribute(HtmlTextWriterAttribute.Name, this.UniqueID);
				// docheck is only present when OnPreRender registered it, which depends on the
				// same ShowInputBox flag tested above. Returning false from it cancels the submit.
				writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "return docheck(document.all['" + this.UniqueID + "_input'])");
				writer.AddAttribute(HtmlTextWriterAttribute.Style, this.SubmitButtonStyle);
				writer.RenderBeginTag(HtmlTextWriterTag.Input);
				writer.RenderEndTag();
			}
		}
		/// <summary>
		/// 加载自定义区信息
		/// </summary>
		/// <param name="writer"></param>
		private void InputCustonInfo(HtmlTextWriter writer)
		{
			if(this.ShowCustomInfo)
			{
				// An empty style writes CustomInfoText bare; otherwise it is wrapped in a font
				// element carrying the style. The text is written as is, so any markup in it is
				// rendered as HTML.
				if(CustomInfoStyle=="")
				{
					writer.Write(CustomInfoText);
				}
				else
				{
					writer.Write("<font style=\""+CustomInfoStyle+"\">"+CustomInfoText+"</font>");
				}
			}
		}
   
		/// <summary>
		/// 加载页信息
		/// </summary>
		/// <param name="writer">HtmlTextWriter对象</param>
		protected void InputPage(HtmlTextWriter writer)
		{
			
			// Numbers are shown in fixed blocks of NumericButtonCount pages. With the default of
			// 10 and current page 13, blockIndex = 1, blockStart = 10 and blockEnd = min(20, PageCount). The block then
			// shows pages 11..20, or stops at PageCount on the final block.
			int blockIndex = (CurrentPageIndex - 1) / NumericButtonCount; //获取当前CurrentPageIndex所在要显示的页面集的索引
			int blockStart = blockIndex * NumericButtonCount;						 //获取当前页面集的记录开始的索引
			int blockEnd = ((blockStart + this.NumericButtonCount) > this.PageCount) ? this.PageCount : (blockStart + this.NumericButtonCount); //获取当前页面集的记录结束的索引
			int prevPage,forwardPage,page, backPage,nextPage;

			//显示首页和上一页信息
			if (CurrentPageIndex > 1)
			{
				if (this.ShowFirstLast)
				{
					// Each link's href is a client postback call whose event argument is the
					// target page number as text, which RaisePostBackEvent parses.
					writer.AddAttribute(HtmlTextWriterAttribute.Href, this.Page.GetPostBackClientHyperlink(this, "1"));
					writer.AddAttribute("title", "第一页");
					writer.RenderBeginTag(HtmlTextWriterTag.A);
					writer.Write(this.FirstPageText);
					writer.RenderEndTag();
					GetNbsp(PagingButtonSpacing, writer);
				}
				if (this.ShowPrevNext)
				{
					prevPage = this.CurrentPageIndex - 1;
					writer.AddAttribute(HtmlTextWriterAttribute.Href, this.Page.GetPostBackClientHyperlink(this, prevPage.ToString()));
					writer.AddAttribute("title", "上一页");
					writer.RenderBeginTag(HtmlTextWriterTag.A);
					writer.Write(this.PrevPageText);
					writer.RenderEndTag();
					GetNbsp(PagingButtonSpacing, writer);
				}
			}
			else
			{
				// On page 1 the same first and previous texts are still written, but as plain font
				// labels with no link.
				if(ShowFirstLast)
				{
					writer.Write("<font title='第一页'>"+FirstPageText+"</font>");
					GetNbsp(PagingButtonSpacing, writer);
				}
				if (ShowPrevNext)
				{
					writer.Write("<font title='上一页'>"+this.PrevPageText+"</font>");
					GetNbsp(PagingButtonSpacing, writer);
				}
			}

			//显示前翻 、索引和后翻页信息
			if (this.CurrentPageIndex > this.NumericButtonCount )
			{
				if (this.ShowForwardBack)
				{
					// This jumps to the first page of the previous block. With block size 10 and
					// blockStart = 10, it gives 10 - 10 + 1 = 1. The branch is only reached when
					// CurrentPageIndex > NumericButtonCount, so blockStart >= NumericButtonCount and the
					// target is at least 1.
					forwardPage = blockStart - this.NumericButtonCount + 1;
					writer.AddAttribute(HtmlTextWriterAttribute.Href, this.Page.GetPostBackClientHyperlink(this,  forwardPage.ToString()));
					writer.AddAttribute("title", "向前翻");
					writer.RenderBeginTag(HtmlTextWriterTag.A);
					writer.Write(this.ForwardText);
					writer.RenderEndTag();
					GetNbsp(PagingButtonSpacing, writer);
				}
			}
			else
			{
				// Within the first block there is no earlier block to jump to, so the forward text
				// appears as a label only.
				if (this.ShowForwardBack)
				{
					writer.Write("<font title='向前翻'>"+this.ForwardText+"</font>");
					GetNbsp(PagingButtonSpacing, writer);
				}
			}

			if (this.ShowPageIndex)
			{
				// Buttons run from blockStart + 1 to blockEnd. The current page is bold in
				// PageSelectStyle without a link, and the others are links in PageStyle. Each
				// label is NumericButtonTextFormatString filled with the number, so page 13 shows
				// as "[13]" under the default format.
				for (page = blockStart + 1; page <= blockEnd; page++)
				{
					if (page == this.CurrentPageIndex)
					{
						writer.Write("<font style=" + PageSelectStyle + " title='第" + page.ToString() + "页'><b>" + string.Format(this.NumericButtonTextFormatString, page.ToString()) + "</b></font>");
						GetNbsp(PagingButtonSpacing, writer);
					}
					else
					{
						writer.AddAttribute("href", this.Page.GetPostBackClientHyperlink(this, page.ToString()));
						writer.AddAttribute("title", "第" + page.ToString() + "页");
						writer.AddAttribute("Style", PageStyle);
						writer.RenderBeginTag("a");
						writer.Write(string.Format(this.NumericButtonTextFormatString, page.ToString()));
						writer.RenderEndTag();
						GetNbsp(PagingButtonSpacing, writer);
					}
				}
			}
			// The "back" link is shown only when there are pages beyond the current block. blockEnd + 1
			// is then the first page of the next block. On the final block blockEnd equals PageCount, so
			// a plain label is written instead.
			if (this.PageCount > this.NumericButtonCount && blockEnd < this.PageCount)
			{
				if (this.ShowForwardBack)
				{
					backPage = blockEnd + 1;
					writer.AddAttribute(HtmlTextWriterAttribute.Href, this.Page.GetPostBackClientHyperlink(this,  backPage.ToString()));
					writer.AddAttribute("title", "向后翻");
					writer.RenderBeginTag(HtmlTextWriterTag.A);
					writer.Write(this.BackText);
					writer.RenderEndTag();
					GetNbsp(PagingButtonSpacing, writer);
				}
			}
			else
			{
				if (this.ShowForwardBack)
				{
					writer.Write("<font title='向后翻'>"+this.BackText+"</font>");
					GetNbsp(PagingButtonSpacing, writer);
				}
			}

			//显示下一页和尾页信息
			if (this.CurrentPageIndex < this.PageCount)
			{
				// Before the last page, next and last are links; on the last page both become
				// labels. No spacing follows the last text because it ends the bar.
				if (this.ShowPrevNext)
				{
					nextPage = this.CurrentPageIndex + 1;
					writer.AddAttribute(HtmlTextWriterAttribute.Href, this.Page.GetPostBackClientHyperlink(this, nextPage.ToString()));
					writer.AddAttribute("title", "下一页");
					writer.RenderBeginTag(HtmlTextWriterTag.A);
					writer.Write(this.NextPageText);
					writer.RenderEndTag();
					GetNbsp(PagingButtonSpacing, writer);
				}
				if (this.ShowFirstLast)
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Href, this.Page.GetPostBackClientHyperlink(this, this.PageCount.ToString()));
					writer.AddAttribute("title", "最后一页");
					writer.RenderBeginTag(HtmlTextWriterTag.A);
					writer.Write(this.LastPageText);
					writer.RenderEndTag();
				}
			}
			else
			{
				if(ShowPrevNext)
				{
					writer.Write("<font title='下一页'>"+this.NextPageText+"</font>");
					GetNbsp(PagingButtonSpacing, writer);
				}
				if(ShowFirstLast)
				{
					writer.Write("<font title='最后一页'>"+this.LastPageText+"</font>");
				}
			}
		}

		#endregion


		#region  Control Public Members
		

		/// <summary>
		/// 加载回发数据
		/// </summary>
		/// <param name="pkey"></param>
		/// <param name="pcol"></param>
		/// <returns></returns>
		public virtual bool LoadPostData(string pkey, NameValueCollection pcol)
		{
			// Reads the go-to box under the name InputBoxSubmit gave it. A missing or blank value
			// does nothing.
			string inputText=pcol[this.UniqueID+"_input"];
			int inputPage;
			if(inputText!=null&& inputText.Trim().Length>0)
			{
				try
				{
					inputPage=Int32.Parse(inputText);
					// Only a number within 1..PageCount is kept. Anything else leaves
					// InputPageNumber unchanged and raises no event. Text that cannot be parsed
					// is ignored the same way.
					if(inputPage>0 && inputPage<=this.PageCount)
					{
						this.InputPageNumber=inputText;
						// Asks the page to call RaisePostBackEvent later in this request. That
						// call receives no event argument, so it falls back to the InputPageNumber
						// just stored.
						Page.RegisterRequiresRaiseEvent(this);
					}
				}
				catch(FormatException)
				{
				}
				catch(OverflowException)
				{
				}
				catch(InvalidCastException)
				{
					throw new ArgumentException("输入的页索引无效！");
				}
				catch(Exception ee)
				{
					// Any other failure is rethrown as a plain Exception carrying only the
					// original message text.
					throw new Exception("出错了："+ee.Message);
				}
			}
			// Returning false means RaisePostDataChangedEvent, which is empty here, is never
			// requested. A page change travels only through RaisePostBackEvent.
			return false;
		}		
		
		

		/// <summary>
		/// 单击页导航按钮后，将引发 PageChanged 事件。
		/// </summary>
		/// <param name="e">Event arguments for the page change event</param>
		protected virtual void OnPageChanged(PageChangedEventArgs e)
		{
			// With no handler attached, a page change raises nothing.
			if (this.PageChangedEvent != null)
			{
				this.PageChangedEvent(this, e);
			}
		}

		/// <summary>
		/// 使用于页设置的数据做处理
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnPreRender(EventArgs e)
		{
			ShowInput=ShowInputBox;
			// The script is built on every request with the current PageCount as its upper bound.
			// It accepts only digits with optional surrounding whitespace in 1..PageCount. With
			// PageCount 23, "0" and "24" both get an alert, and the field is selected and focused.
			string checkScript="<script language=\"Javascript\">function docheck(el){var r=new RegExp(\"^\\\\s*(\\\\d+)\\\\s*$\");if(r.test(el.value)){"
				+"if(RegExp.$1<1||RegExp.$1>"+PageCount.ToString()+"){alert(\"页数必须介于1和"+PageCount.ToString()+"之间！\");el.select();el.focus();"
				+"return false;}return true;}alert(\"输入的页索引无效！\");el.select();el.focus();return false;}</script>";

			// The key "checkinput" lets only the first pager on a page register the script. Later
			// pagers reuse it with that first pager's bound.
			if(ShowInput && !this.Page.IsClientScriptBlockRegistered("checkinput"))
			{
				Page.RegisterClientScriptBlock("checkinput", checkScript);
			}
			base.OnPreRender(e);
		}

		/// <summary>
		/// RaisePostBackEvent(使用于IPostBackEventHandler类)
		/// </summary>
		/// <param name="args">Post-back arguments</param>
		public void RaisePostBackEvent(string  args)
		{
			try
			{
				// A null or empty argument comes from the go-to path set up in LoadPostData, while
				// links pass their page number. If InputPageNumber is also empty, Int32.Parse
				// fails and the general catch rethrows. The parsed number is passed on without a
				// range check; the CurrentPageIndex getter clamps it when later read.
				if(args==null||args=="")
				{
					args=InputPageNumber;
				}

				// Convert the CommandArgument to an integer, and
				// raise the PageChanged event
				OnPageChanged(new PageChangedEventArgs(Int32.Parse(args)));
			}
			catch(InvalidCastException)
			{
				throw new ArgumentException("页索引参数无效！");
			}
			catch(Exception ee)
			{
				throw new Exception("出错了："+ee.Message);
			}
		}
		/// <summary>
		/// 引发 PostDataChanged 事件。用于实现 IPostBackDataHandler 的情形。
		/// </summary>
		public virtual void RaisePostDataChangedEvent()
		{
		}
		/// <summary>
		/// 输出控件报文信息到客户端
		/// </summary>
		/// <param name="writer">输出控件标记文.</param>
		protected override void RenderContents(HtmlTextWriter writer)
		{
			// CurrentPageIndex reads 0 when PageCount is 0, for example with RecordCount 0. Then 1
			// is stored and nothing is rendered. Otherwise output appears only when there is more
			// than one page.
			if (CurrentPageIndex == 0)
			{
				CurrentPageIndex=1;
			}
			else
			{
				if(PageCount>1)
				{
					// Align.Left puts the custom info first, in a cell sized
					// CustomInfoSelectionWidth percent, with the pager right-aligned after it. Any
					// other value, including the unset default Right, puts the pager and go-to box
					// first and the info cell second.
					if(CustomInfoAlign==Align.Left)
					{
						writer.Write("<table width=100%><tr><td align='left' width='"+CustomInfoSelectionWidth+"%'>");
						InputCustonInfo(writer);
						writer.Write("</td><td align='right'>");
						InputPage(writer);
						InputBoxSubmit(writer);
                            
						writer.Write("</td></tr></table>");	
					}
					else
					{
						writer.Write("<table width=100%><tr><td align='left'>");
						InputPage(writer);
						InputBoxSubmit(writer);
						
						writer.Write("</td><td align='left' width='"+CustomInfoSelectionWidth+"%'>");
						InputCustonInfo(writer);
                            
						writer.Write("</td></tr></table>");	
					}
				}
				
			}
		}

        #endregion

		#region  	控件的属性


		/// <summary>
		/// 获取或设置向后翻按钮上显示的文本
		/// </summary>
		[Category("Appearance"), DefaultValue("..."), Description("向后翻按钮上显示的文本"), Browsable(true)]
		public string BackText
		{
			// Every property below except PageCount keeps its value in ViewState under an
			// underscore-prefixed key and returns a fixed fallback when the key is unset. Those
			// fallbacks, not the DefaultValue attributes, decide what renders.
			get
			{
				object o = this.ViewState["_BackText"];
				return (o == null) ? "..." : (string)o; ;
			}
			set
			{
				this.ViewState["_BackText"] = value;
			}
		}

		/// <summary>
		/// 当前显示页的索引
		/// </summary>
		[Category("分页"), Browsable(true), Description("当前显示页的索引"), ReadOnly(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(1)]
		public int CurrentPageIndex
		{
			get
			{
				// Clamped on read, not on write. A stored 0 reads 1; a stored 40 with PageCount 23
				// reads 23. With PageCount 0, any stored value of 1 or more reads 0, which is the
				// case RenderContents checks for.
				object o = this.ViewState["_CurrentPageIndex"];
				int _CurrentPageIndex = (o == null) ? 1 : (int)o;
				if (_CurrentPageIndex < 1)
				{
					return 1;
				}
				else if (_CurrentPageIndex > this.PageCount)
				{
					return this.PageCount;
				}
				return _CurrentPageIndex;
			}
			set
			{
				this.ViewState["_CurrentPageIndex"] = value;
			}
		}

		/// <summary>
		/// 自定义信息区位置。
		/// </summary>
		[Category("自定义信息区"), Description("自定义信息区位置。"), Browsable(true)]
		public Align CustomInfoAlign
		{
			get
			{
				// Only Align.Left changes the layout in RenderContents; the fallback is Right.
				object o = this.ViewState["_CustomInfoAlign"];
				return (o == null) ? Align.Right : (Align)o; ;
			}
			set
			{
				this.ViewState["_CustomInfoAlign"] = value;
			}
		}
		/// <summary>
		/// 自定义信息区占整个控件大小。
		/// </summary>
		[Category("自定义信息区"), Description("自定义信息区占整个控件大小。"), Browsable(true), DefaultValue(60)]
		public int CustomInfoSelectionWidth
		{
			get
			{
				// The percentage is written straight into the td width attribute with no range
				// check.
				object o = this.ViewState["_CustomInfoSelectionWidth"];
				return (o == null) ? 60 : (int)o; ;
			}
			set
			{
				this.ViewState["_CustomInfoSelectionWidth"] = value;
			}
		}
		/// <summary>
		/// 自定义信息区样式。
		/// </summary>
		[Category("自定义信息区"), Description("自定义信息区占整个控件大小。"), Browsable(true), DefaultValue("font-name:宋体;font-size:11pt;color:#666666")]
		public string CustomInfoStyle
		{
			get
			{
				object o = this.ViewState["_CustomInfoStyle"];
				return (o == null) ? "font-name:宋体;font-size:11pt;color:#666666" : (string)o; 
			}
			set
			{
				this.ViewState["_CustomInfoStyle"] = value;
			}
		}
		/// <summary>
		/// 自定义信息区文字。
		/// </summary>
		[Category("自定义信息区"), Description("提交按钮文字。"), Browsable(true),DefaultValue(false)]
		public string CustomInfoText
		{
			get
			{
				object o = this.ViewState["_CustomInfoText"];
				return (o == null) ? "" : (string)o; 
			}
			set
			{
				this.ViewState["_CustomInfoText"] = value;
			}
		}

		/// <summary>
		/// 获取或设置第一页按钮上显示的文本
		/// </summary>
		[Category("Appearance"), Description("第一页按钮上显示的文本"), Browsable(true), DefaultValue("<font face=\"webdings\" style=\"font-size:11pt;color:#666666\">9</font>")]
		public string FirstPageText
		{
			get
			{
				// The navigation texts are written into the output without encoding, so the
				// defaults' font markup renders as HTML inside the links and labels.
				object o = this.ViewState["_FirstPageText"];
				return (o == null) ? "<font face=\"webdings\" style=\"font-size:11pt;color:#666666\">9</font>" : (string)o; ;
			}
			set
			{
				this.ViewState["_FirstPageText"] = value;
			}
		}

		/// <summary>
		/// 获取或设置向前翻按钮上显示的文本
		/// </summary>
		[Category("Appearance"), DefaultValue("..."), Description("向前翻按钮上显示的文本"), Browsable(true)]
		public string ForwardText
		{
			get
			{
				object o = this.ViewState["_ForwardText"];
				return (o == null) ? "..." : (string)o; ;
			}
			set
			{
				this.ViewState["_ForwardText"] = value;
			}
		}

		/// <summary>
		/// 获取或设置style样式。
		/// </summary>
		[Category("文本框及提交按钮"), DefaultValue("border:1px #0000FF solid;text-align:center"), Description("获取或设置style样式。"), Browsable(true)]
		public string InputBoxStyle
		{
			get
			{
				object o = this.ViewState["_InputBoxStyle"];
				return (o == null) ? "border:1px #0000FF solid;text-align:center" : (string)o; ;
			}
			set
			{
				this.ViewState["_InputBoxStyle"] = value;
			}
		}
		
		/// <summary>
		/// 获取或设置最后一个输入框中的页索引
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		private string InputPageNumber
		{
			get
			{
				// Holds the last go-to number accepted by LoadPostData, as text. It prefills the
				// input box and is the fallback argument in RaisePostBackEvent; being private,
				// only this control sets it.
				object o = this.ViewState["_InputPageNumber"];
				return (o == null) ? "" : (string)o;
			}
			set
			{
				this.ViewState["_InputPageNumber"] = value;;
			}
		}

		/// <summary>
		/// 获取或设置最后一页按钮上显示的文本
		/// </summary>
		[Category("Appearance"), DefaultValue("<font face=\"webdings\" style=\"font-size:11pt;color:#666666\">:</font>"), Description("最后一页按钮上显示的文本"), Browsable(true)]
		public string LastPageText
		{
			get
			{
				object o = this.ViewState["_LastPageText"];
				return (o == null) ? "<font face=\"webdings\" style=\"font-size:11pt;color:#666666\">:</font>" : (string)o; ;
			}
			set
			{
				this.ViewState["_LastPageText"] = value;
			}
		}

		
		/// <summary>
		/// 获取或设置下一页按钮上显示的文本
		/// </summary>
		[Category("Appearance"), DefaultValue("<font face=\"webdings\" style=\"font-size:11pt;color:#666666\">4</font>"), Description("下一页按钮上显示的文本"), Browsable(true)]
		public string NextPageText
		{
			get
			{
				object o = this.ViewState["_NextPageText"];
				return (o == null) ? "<font face=\"webdings\" style=\"font-size:11pt;color:#666666\">4</font>" : (string)o; ;
			}
			set
			{
				this.ViewState["_NextPageText"] = value;
			}
		}

		/// <summary>
		/// 获取或设置要显示的页索引数值按钮的数目
		/// </summary>
		[Category("分页"), Description("要显示的页索引数值按钮的数目"), Browsable(true), DefaultValue(10)]
		public int NumericButtonCount
		{
			get
			{
				object o = this.ViewState["_NumericButtonCount"];
				// The stored value is read back through Int32.Parse of its text. InputPage divides
				// by it as the block size, so zero makes rendering throw.
				return (o == null) ? 10 : Int32.Parse(o.ToString());
			}
			set
			{
				this.ViewState["_NumericButtonCount"] = value;
			}
		}

		/// <summary>
		/// 获取或设置数值按钮上显示的文本格式
		/// </summary>
		[Category("分页"), Description("页码格式"), Browsable(true)]
		public string NumericButtonTextFormatString
		{
			get
			{
				object o = this.ViewState["_NumericButtonTextFormatString"];
				// {0} receives the page number's text, so the default renders page 7 as "[7]".
				return (o == null) ? "[{0}]" : o.ToString();
			}
			set
			{
				this.ViewState["_NumericButtonTextFormatString"] = value;
			}
		}

		/// <summary>
		/// 获取要分页的总页数，为只读属性
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int PageCount
		{
			get
			{
				// Rounds up, so 225 records at 10 per page give 22.5 and then 23 pages, and 0
				// records give 0. It is recomputed on every read, so a new RecordCount or PageSize
				// takes effect at once.
				return (int)Math.Ceiling(Convert.ToDouble(this.RecordCount) / this.PageSize);
			}
		}

		/// <summary>
		/// 获取或设置当前页样式
		/// </summary>
		[Category("分页"), Browsable(true), DefaultValue("font-name:宋体;font-size:11pt;color:red"), Description("要显示的页索引数值按钮的数目")]
		public string PageSelectStyle
		{
			get
			{
				object o = this.ViewState["_PageSelectStyle"];
				return (o == null) ? "font-name:宋体;font-size:11pt;color:red" : (string)o; ;
			}
			set
			{
				this.ViewState["_PageSelectStyle"] = value;
			}
		}

		/// <summary>
		/// 获取或设置要分页的每页的记录数
		/// </summary>
		[Category("分页"), Description("每页显示的记录数"), Browsable(true), DefaultValue(10)]
		public int PageSize
		{
			get
			{
				object o = this.ViewState["_PageSize"];
				return (o == null) ? 10 : (int)o; ;
			}
			set
			{
				this.ViewState["_PageSize"] = value;
			}
		}

		/// <summary>
		/// 获取或设置页索引按钮样式
		/// </summary>
		[Category("分页"), Browsable(true), DefaultValue("font-name:宋体;font-size:11pt;color:#666666"), Description("要显示的页索引数值按钮的数目")]
		public string PageStyle
		{
			get
			{
				object o = this.ViewState["_PageStyle"];
				return (o == null) ? "font-name:宋体;font-size:11pt;color:#666666" : (string)o; 
			}
			set
			{
				this.ViewState["_PageStyle"] = value;
			}
		}

		/// <summary>
		/// 获取页数之间间隔像素。
		/// </summary>
		[Category("分页"), DefaultValue(5), Description("获取页数之间间隔像素。"), Browsable(true)]
		public int PagingButtonSpacing
		{
			get
			{
				object o = this.ViewState["_PagingButtonSpacing"];
				// The fallback here is 1, while the attribute declares 5. Each unit writes one
				// &nbsp; through GetNbsp, and zero or negative values write none.
				return (o == null) ? 1 : Int32.Parse(o.ToString());
			}
			set
			{
				this.ViewState["_PagingButtonSpacing"] = value;
			}
		}

		/// <summary>
		/// 获取或设置上一页按钮上显示的文本
		/// </summary>
		[Category("Appearance"), Description("上一页按钮上显示的文本"), Browsable(true), DefaultValue("<font face=\"webdings\" style=\"font-size:11pt;color:#666666\">3</font>")]
		public string PrevPageText
		{
			get
			{
				object o = this.ViewState["_PrevPageText"];
				return (o == null) ? "<font face=\"webdings\" style=\"font-size:11pt;color:#666666\">3</font>" : (string)o; ;
			}
			set
			{
				this.ViewState["_PrevPageText"] = value;
			}
		}

		/// <summary>
		/// 获取或设置要分页的所有记录的总数
		/// </summary>
		[Category("Data"), Browsable(true), Description("要分页的所有记录的总数，该值须在程序运行时设置，默认值为225是为设计时支持而设置的参照值。"), DefaultValue(225)]
		[ReadOnly(true)]
		public int RecordCount
		{
			get
			{
				object o = this.ViewState["_RecordCount"];
				// An unset value reads 0, not the 225 in the attribute, so PageCount is 0 and the
				// bar renders nothing until the page assigns a count.
				return (o == null) ? 0 : (int)o;
			}
			set
			{
				this.ViewState["_RecordCount"] = value;
			}
		}

		/// <summary>
		/// 指定是否显示自定义区位置。
		/// </summary>
		[Category("自定义信息区"), Browsable(true), Description("自定义信息区位置。")]
		public bool ShowCustomInfo
		{
			get
			{
				// The unset fallback differs per flag. ShowCustomInfo, ShowForwardBack and
				// ShowInputBox test o != null && ..., so they default to false. ShowFirstLast,
				// ShowPageIndex and ShowPrevNext test o == null || ..., so they default to true.
				object o = this.ViewState["_ShowCustomInfo"];
				return (o != null && (bool)o);
			}
			set
			{
				this.ViewState["_ShowCustomInfo"] = value;
			}
		}

		/// <summary>
		/// 获取或设置是否在页导航元素中显示第一页和最后一页按钮
		/// </summary>
		[Category("Appearance"), Browsable(true), Description("是否在页导航元素中显示第一页和最后一页按钮"), DefaultValue(true)]
		public bool ShowFirstLast
		{
			get
			{
				object o = this.ViewState["_ShowFirstLast"];
				return (o == null || (bool)o);
			}
			set
			{
				this.ViewState["_ShowFirstLast"] = value;
			}
		}

		/// <summary>
		/// 获取或设置是否在页导航元素中显示上翻页和下翻页按钮
		/// </summary>
		[Category("Appearance"), DefaultValue(false), Description("是否在页导航元素中显示上翻页和下翻页按钮"), Browsable(true)]
		public bool ShowForwardBack
		{
			get
			{
				object o = this.ViewState["_ShowForwardBack"];
				return (o != null && (bool)o);
			}
			set
			{
				this.ViewState["_ShowForwardBack"] = value;
			}
		}

		/// <summary>
		/// 获取或设置指定页索引文本框的显示方式
		/// </summary>
		[Category("文本框及提交按钮"), Browsable(true), Description("指定页索引文本框的显示方式"), DefaultValue(false)]
		public bool ShowInputBox
		{
			get
			{
				object o = this.ViewState["_ShowInputBox"];
				return (o != null && (bool)o);
			}
			set
			{
				this.ViewState["_ShowInputBox"] = value;
			}
		}
		
		/// <summary>
		/// 获取或设置是否在页导航元素中显示数值按钮
		/// </summary>
		[Category("Appearance"), DefaultValue(true), Description("是否在页导航元素中显示数值按钮"), Browsable(true)]
		public bool ShowPageIndex
		{
			get
			{
				object o = this.ViewState["_ShowPageIndex"];
				return (o == null || (bool)o);
			}
			set
			{
				this.ViewState["_ShowPageIndex"] = value;
			}
		}

		/// <summary>
		/// 获取或设置是否在页导航元素中显示上一页和下一页按钮
		/// </summary>
		[Category("Appearance"), DefaultValue(true), Description("是否在页导航元素中显示上一页和下一页按钮"), Browsable(true)]
		public bool ShowPrevNext
		{
			get
			{
				object o = this.ViewState["_ShowPrevNext"];
				return (o == null || (bool)o);
			}
			set
			{
				this.ViewState["_ShowPrevNext"] = value;
			}
		}

		/// <summary>
		/// 获取或设置style样式。
		/// </summary>
		[Category("文本框及提交按钮"), DefaultValue("border:1px solid #000066;height:20px;width:30px"), Description("提交按钮style样式。"), Browsable(true)]
		public string SubmitButtonStyle
		{
			get
			{
				object o = this.ViewState["_SubmitButtonStyle"];
				return (o == null) ? "border:1px solid #000066;height:20px;width:30px" : (string)o; ;
			}
			set
			{
				this.ViewState["_SubmitButtonStyle"] = value;
			}
		}
		/// <summary>
		/// 提交按钮的文本
		/// </summary>
		[Category("文本框及提交按钮"), Description("提交按钮文字。"), Browsable(true), DefaultValue("GO")]
		public string SubmitButtonText
		{
			get
			{
				object o = this.ViewState["_SubmitButtonText"];
				// Assigning an empty string here still renders GO, because InputBoxSubmit
				// substitutes it.
				return (o == null) ? "GO" : (string)o; ;
			}
			set
			{
				this.ViewState["_SubmitButtonText"] = value;
			}
		}

	    #endregion
    }
}
