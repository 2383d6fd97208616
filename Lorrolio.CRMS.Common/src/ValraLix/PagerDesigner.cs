/*
 * Produces the design-surface preview for AspNetPager. GetDesignTimeHtml gives the component a
 * sample record count and clamps the current page into range. It then works out which block of
 * numeric buttons to show and renders the pager as table markup into a string. The markup runs
 * through first/previous, forward, the page numbers, back, next/last, an optional jump box with a
 * submit button, and optional custom info. CustomInfoAlign picks between two nearly identical
 * branches that differ mainly in where the info cell sits, so button logic must be changed in
 * both. Any exception becomes placeholder markup through GetErrorDesignTimeHtml, and GetNbsp
 * supplies the spacing between buttons.
 */
using System;
using System.Security.Permissions;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace ValraLix
{
	/// <summary>
	/// PagerDesigner 控件
	/// </summary>
	public class PagerDesigner : PanelDesigner
	{
		public PagerDesigner ()
		
		{
			// The designer's ReadOnly flag is set once, at construction, before any preview is
			// requested.
			ReadOnly = true;
		}
		
		/// <summary>
		/// 获取模样
		/// </summary>
		public override string GetDesignTimeHtml ()
		{
			try
			{

				// The component is cast directly, so a component that is not an AspNetPager throws
				// here and ends up in the catch block below.
				AspNetPager p = (AspNetPager)this.Component;

				StringWriter stringWriter = new StringWriter() ;
				// Every control is rendered into this writer, which wraps stringWriter, so the
				// text it collects becomes the returned preview.
				HtmlTextWriter writer = new HtmlTextWriter(stringWriter) ;

				// A fixed sample record count is assigned before PageCount is read. That way the
				// page count used below is taken after the sample is in place.
				p.RecordCount = 225;
				// The button count read here drives the block arithmetic, while later comparisons
				// read NumericButtonCount from the control again.
				int buttonCount = p.NumericButtonCount;
                int PageCount = p.PageCount;
                

				// Clamps the current page to the range 1 to PageCount, and the order matters. If
				// PageCount is 0, the first test sets the index to 0 and the second raises it to
				// 1.
				if ( p.CurrentPageIndex > PageCount )
					p.CurrentPageIndex = PageCount ;
				if ( p.CurrentPageIndex <=0)
					p.CurrentPageIndex =1;

				// Integer division finds the zero-based block that holds the current page. With 10
				// buttons and page 13: Block = 12/10 = 1, StartPageBlock = 10 and EndPageBlock =
				// 20, so pages 11 to 20 are shown. If PageCount is 15, EndPageBlock is capped to
				// 15.
				int Block = ( p.CurrentPageIndex -1) / buttonCount ;
				int StartPageBlock = Block * buttonCount ;
				int EndPageBlock = StartPageBlock + buttonCount ;
                EndPageBlock = EndPageBlock > PageCount ? PageCount : EndPageBlock;
				int i;

				HtmlAnchor a;

				//---------设计按钮的链接------------------
				HtmlInputText SelectPage;
				// SelectPage and GO are declared once and used by whichever layout branch runs.
				HtmlInputButton GO;
				//------------------------------------------------

				if ( p.CustomInfoAlign == Align.Left)
				{
					// In the left-aligned layout, the info cell comes first, and its width is
					// CustomInfoSelectionWidth as a percentage.
					new LiteralControl("<table width=100%><tr><td align='left' width='" + 
						p.CustomInfoSelectionWidth.ToString() + "%'>").RenderControl(writer);

					if ( p.ShowCustomInfo == true )
					{
						// An empty CustomInfoStyle shows CustomInfoText as is. Any other value,
						// including null since it is not equal to "", builds a sample line from
						// PageSize, CurrentPageIndex and PageCount wrapped in a font tag. For
						// example, size 10 on page 3 of 23 shows "10", then "3/23".
						if (p.CustomInfoStyle == "")
						{
							new LiteralControl(p.CustomInfoText).RenderControl(writer);
						}
						else
						{
							string infoText = "<font style=\"font-name:宋体;font-size:11pt;\">每页：" + 
								p.PageSize + "条记录, 当前页/总页数：" + p.CurrentPageIndex + "/" + p.PageCount + "</font>";
							new LiteralControl("<font style=\"" + p.CustomInfoStyle + "\">" + infoText + "</font>").RenderControl(writer);
						}
					}
					new LiteralControl("</tr></td><td align='right'>").RenderControl(writer);
	
					//----------上一级和第一页---------------------------
					if ( p.CurrentPageIndex > 1 )
					{
						//第一页及上一页功能是否打开
						if ( p.ShowFirstLast == true )
						{   
							//加入第一页
							a = new HtmlAnchor();
							a.InnerHtml = p.FirstPageText;
							a.HRef = p.FirstPageText;
							a.RenderControl( writer );
							// Each shown button is followed by PagingButtonSpacing copies of the
							// spacing entity.
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}

						//上一页功能是否打开
						if ( p.ShowPrevNext == true )
						{
							//加入上一页
							a = new HtmlAnchor();
							a.InnerHtml = p.PrevPageText;
							a.HRef = p.PrevPageText;
							a.RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}
					}
					else
					{
						//第一页及上一页功能是否打开
						if ( p.ShowFirstLast == true )
						{   
							//加入第一页
							new LiteralControl("<font title='第一页'>" +
								p.FirstPageText + "</font>").RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}

						//上一页功能是否打开
						if ( p.ShowPrevNext == true )
						{
							//加入上一页
							new LiteralControl("<font title='上一页'>" +
								p.PrevPageText + "</font>").RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}

					}

					//----------------------------向前以及向后----------
					if ( p.CurrentPageIndex > p.NumericButtonCount)
					{
						//后退按钮是否打开
						if ( p.ShowForwardBack == true )
						{
							a = new HtmlAnchor();
							a.InnerHtml = p.ForwardText;
							a.HRef = p.ForwardText;
							a.RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}
					}
					else
					{
						//后退按钮是否打开
						if ( p.ShowForwardBack == true )
						{                                             
							new LiteralControl("<font title='向前翻'>" +
								p.ForwardText + "</font>").RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);;
						}
					}


					//分页数字
					
					if ( p.ShowPageIndex == true )
					{
						// The range runs from StartPageBlock+1 to EndPageBlock inclusive. The
						// current page is drawn bold with PageSelectStyle, and every other number
						// becomes an anchor styled with PageStyle.
						for( i=StartPageBlock+1 ;i<=EndPageBlock; i++ )
						{
							if ( i == p.CurrentPageIndex )
							{
								new LiteralControl("<font style=" + p.PageSelectStyle + " title='第"  
									+ i.ToString() + "页'><b>" + string.Format(p.NumericButtonTextFormatString,i.ToString()) + "</b></font>").RenderControl ( writer );
								new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
							}
							else
							{
								a = new HtmlAnchor();
								// The page number is passed to the format string as text, so the
								// format only places it and does not apply numeric formatting.
								a.InnerHtml =  string.Format(p.NumericButtonTextFormatString,i.ToString());						
								a.HRef =  string.Format(p.NumericButtonTextFormatString,i.ToString());	
                                a.Attributes.Add("style", p.PageStyle);	
								a.RenderControl( writer );
								new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
							}
						}
					}

                    // The back link is a real anchor only when there are more pages than buttons
                    // and the shown block stops before the last page. With 23 pages and 10
                    // buttons, block 11 to 20 gets a link, while block 21 to 23 gets plain text.
                    if (PageCount > p.NumericButtonCount && EndPageBlock < p.PageCount)
					{	
						//后退按钮是否打开
						if ( p.ShowForwardBack == true )
						{
							a = new HtmlAnchor();
							a.InnerHtml = p.BackText;
							a.HRef = "向后翻";
							a.RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}
					}
					else
					{
						//后退按钮是否打开
						if ( p.ShowForwardBack == true )
						{						
							new LiteralControl("<font title='向后翻'>" +
								p.BackText + "</font>").RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}
					}
			

					//-----------------------下一页和最后一页---------------------
					if ( p.CurrentPageIndex < p.PageCount )
					{							
						//下一页功能是否打开
						if ( p.ShowPrevNext == true )
						{
							//加入下一页
							a = new HtmlAnchor();
							a.InnerHtml = p.NextPageText;
							a.HRef = "下一页";
							a.RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}

						//最后一页功能是否打开
						if ( p.ShowFirstLast == true )
						{
							//加入最后一页
							a = new HtmlAnchor();
							a.InnerHtml = p.LastPageText;
							a.HRef = "最后一页";
							a.RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}
					}
					else
					{                           
						//下一页功能是否打开
						if ( p.ShowPrevNext == true )
						{
							new LiteralControl("<font title='下一页'>" +
								p.NextPageText + "</font>").RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}
						//最后一页功能是否打开
						if ( p.ShowFirstLast == true )
						{
							new LiteralControl("<font title='最后一页'>" +
								p.LastPageText + "</font>").RenderControl( writer );
						}
					}

					//加入选择页
					if ( p.ShowInputBox == true )
					{
						//--8个空格的空隙-------
						new LiteralControl("&nbsp;&nbsp;&nbsp;&nbsp;").RenderControl(writer);
						//加入选择页
						SelectPage = new HtmlInputText("Text");
						SelectPage.Size = 1;
						SelectPage.Attributes.Add("style",  p.InputBoxStyle);
						SelectPage.RenderControl ( writer );

						GO = new HtmlInputButton("Submit");
						if ( p.SubmitButtonText == "")
						{
							GO.Value =  "GO";
						}
						else
						{
							GO.Value = p.SubmitButtonText;
						}
						GO.Attributes.Add("style", p.SubmitButtonStyle);
						GO.RenderControl ( writer );
						// In this layout, the closing cell, row and table markup is written only
						// inside the jump-box branch.
						new LiteralControl("</td></tr></table>").RenderControl ( writer );
					}
				}
				else
				{
					// In the other alignment, the buttons take the first cell and the custom info
					// is written after them.
					new LiteralControl("<table width=100%><tr><td align='left'>").RenderControl ( writer );

					//----------上一级和第一页---------------------------
					if ( p.CurrentPageIndex > 1 )
					{
						//第一页及上一页功能是否打开
						if ( p.ShowFirstLast == true )
						{   
							//加入第一页
							a = new HtmlAnchor();
							a.InnerHtml = p.FirstPageText;
							a.HRef = p.FirstPageText;
							a.RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}

						//上一页功能是否打开
						if ( p.ShowPrevNext == true )
						{
							//加入上一页
							a = new HtmlAnchor();
							a.InnerHtml = p.PrevPageText;
							a.HRef = p.PrevPageText;
							a.RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}
					}
					else
					{
						//第一页及上一页功能是否打开
						if ( p.ShowFirstLast == true )
						{   
							//加入第一页
							new LiteralControl("<font title='第一页'>" +
								p.FirstPageText + "</font>").RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}

						//上一页功能是否打开
						if ( p.ShowPrevNext == true )
						{
							//加入上一页
							new LiteralControl("<font title='上一页'>" +
								p.PrevPageText + "</font>").RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}

					}

					//----------------------------向前以及向后----------
					if ( p.CurrentPageIndex > p.NumericButtonCount)
					{
						//后退按钮是否打开
						if ( p.ShowForwardBack == true )
						{
							a = new HtmlAnchor();
							a.InnerHtml = p.ForwardText;
							a.HRef = p.ForwardText;
							a.RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}
					}
					else
					{
						//后退按钮是否打开
						if ( p.ShowForwardBack == true )
						{                                             
							new LiteralControl("<font title='向前翻'>" +
								p.ForwardText + "</font>").RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);;
						}
					}


					//分页数字
					
					if ( p.ShowPageIndex == true )
					{
						// This is the same block range and current-page highlighting as in the
						// left-aligned branch.
						for( i=StartPageBlock+1 ;i <= EndPageBlock; i++ )
						{
							if ( i == p.CurrentPageIndex )
							{
								new LiteralControl("<font style=" + p.PageSelectStyle + " title='第"  
									+ i.ToString() + "页'><b>" + string.Format(p.NumericButtonTextFormatString,i.ToString()) + "</b></font>").RenderControl ( writer );
								new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
							}
							else
							{
								a = new HtmlAnchor();
								a.InnerHtml =  string.Format(p.NumericButtonTextFormatString,i.ToString());	
                                a.Attributes.Add("style", p.PageStyle);							
								a.HRef =  string.Format(p.NumericButtonTextFormatString,i.ToString());	
								a.RenderControl( writer );
								new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
							}
						}
					}

					if (PageCount > p.NumericButtonCount && EndPageBlock < p.PageCount)
					{	
						//后退按钮是否打开
						if ( p.ShowForwardBack == true )
						{
							a = new HtmlAnchor();
							a.InnerHtml = p.BackText;
							a.HRef = "向后翻";
							a.RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}
					}
					else
					{
						//后退按钮是否打开
						if ( p.ShowForwardBack == true )
						{						
							new LiteralControl("<font title='向后翻'>" +
								p.BackText + "</font>").RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}
					}
			

					//-----------------------下一页和最后一页---------------------
					if ( p.CurrentPageIndex < p.PageCount )
					{							
						//下一页功能是否打开
						if ( p.ShowPrevNext == true )
						{
							//加入下一页
							a = new HtmlAnchor();
							a.InnerHtml = p.NextPageText;
							a.HRef = "下一页";
							a.RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}

						//最后一页功能是否打开
						if ( p.ShowFirstLast == true )
						{
							//加入最后一页
							a = new HtmlAnchor();
							a.InnerHtml = p.LastPageText;
							a.HRef = "最后一页";
							a.RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}
					}
					else
					{                           
						//下一页功能是否打开
						if ( p.ShowPrevNext == true )
						{
							new LiteralControl("<font title='下一页'>" +
								p.NextPageText + "</font>").RenderControl( writer );
							new LiteralControl(GetNbsp(p.PagingButtonSpacing)).RenderControl(writer);
						}
						//最后一页功能是否打开
						if ( p.ShowFirstLast == true )
						{
							new LiteralControl("<font title='最后一页'>" +
								p.LastPageText + "</font>").RenderControl( writer );
						}
					}

					//加入选择页
					if ( p.ShowInputBox == true )
					{
						//--8个空格的空隙-------
						new LiteralControl("&nbsp;&nbsp;&nbsp;&nbsp;").RenderControl(writer);
						//加入选择页
						SelectPage = new HtmlInputText("Text");
						SelectPage.Attributes.Add("style",  p.InputBoxStyle);
					
						SelectPage.Size = 1;
						SelectPage.RenderControl ( writer );

						GO = new HtmlInputButton("Submit");
						if ( p.SubmitButtonText == "")
						{
							GO.Value =  "GO";
						}
						else
						{
							GO.Value = p.SubmitButtonText;
						}
						GO.Attributes.Add("style",  p.SubmitButtonStyle);
						GO.RenderControl ( writer );

						// When the jump box is shown, it is followed by a cell sized by
						// CustomInfoSelectionWidth, which the custom info fills.
						new LiteralControl("</tr></td><td align='right' width='" + 
							p.CustomInfoSelectionWidth.ToString() + "%'>").RenderControl ( writer );
					}

					// The info text is chosen by the same empty-style rule as in the left-aligned
					// layout.
					if ( p.ShowCustomInfo == true )
					{
						if (p.CustomInfoStyle == "")
						{
							new LiteralControl(p.CustomInfoText).RenderControl(writer);
						}
						else
						{
							string infoText = "<font style=\"font-name:宋体;font-size:11pt;\">每页：" + 
								p.PageSize + "条记录, 当前页/总页数：" + p.CurrentPageIndex + "/" + p.PageCount + "</font>";
							new LiteralControl("<font style=\"" + p.CustomInfoStyle + "\">" + infoText + "</font>").RenderControl(writer);
						}
					}
				
					new LiteralControl("</tr></td><td align='right'>").RenderControl ( writer );
				
					// This branch always writes the closing table markup, whether or not the jump
					// box was shown.
					new LiteralControl("</td></tr></table>").RenderControl ( writer );
				}

				// Returns everything rendered into the wrapped writer as one HTML string.
				return stringWriter.ToString() ;
			}

			catch ( Exception ex )
			{
				// Any failure during rendering, including the cast above, is turned into
				// placeholder markup instead of being thrown to the design host.
				return GetErrorDesignTimeHtml ( ex ) ;
			}
		}

		
		/// <summary>
		///  加载Design显示模式
		/// </summary>
		protected override string GetErrorDesignTimeHtml ( Exception e )
		{
		

			// Puts a fixed message in front of the exception text, and the base designer's
			// CreatePlaceHolderDesignTimeHtml wraps the result in a placeholder.
			string errorMessage = "创建控件时出错！" + e.Message ;
			return CreatePlaceHolderDesignTimeHtml ( errorMessage ) ;
		}

		/// <summary>
		/// 返回一个由“&amp;nbsp”组成的字符串
		/// </summary>
		/// <param name="count"></param>
		/// <returns></returns>
		protected string GetNbsp ( int count )
		{
			// The entity text is appended count times. For example, count 3 gives
			// "&nbsp&nbsp&nbsp", and zero or a negative count gives an empty string.
			string nbsp = "";
			for ( int j=1; j <= count ; j++)
			{
				nbsp = nbsp + "&nbsp";
			}
			return nbsp;
		}
	}
}
