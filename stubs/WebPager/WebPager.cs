// Replaces the outside pager server control Standny.WebControls.WebPager (and its nested
// WebPager.PageChangedEventArgs), written from how the site's pages and the global Pager.Paging
// use it: PageSize, CurrentPageIndex (1-based), RecordCount, and the PageChanged event raised by
// page links that post back.
// Markup: <%@ Register Assembly="WebPager" Namespace="Standny.WebControls" TagPrefix="cc1" %>
//         <cc1:WebPager ID="WebPager1" runat="server" OnPageChanged="WebPager1_PageChanged" />
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Standny.WebControls
{
    /// <summary>Handler of <see cref="WebPager.PageChanged"/>.</summary>
    public delegate void PageChangedEventHandler(object src, WebPager.PageChangedEventArgs e);

    /// <summary>
    /// Pager control: shows the record count, the current page and links to the first, previous,
    /// numbered, next and last pages. A link posts the page back; the control then raises
    /// PageChanged with the chosen page, and the page's handler sets CurrentPageIndex and binds
    /// its list again. Its state (page size, current page, record count) lives in ViewState.
    /// </summary>
    public class WebPager : WebControl, IPostBackEventHandler
    {
        /// <summary>How many numbered links are shown around the current page.</summary>
        private const int NumericButtonCount = 10;

        /// <summary>Data of the PageChanged event: the page (1-based) the user chose.</summary>
        public class PageChangedEventArgs : EventArgs
        {
            private readonly int newPageIndex;

            public PageChangedEventArgs(int newPageIndex)
            {
                this.newPageIndex = newPageIndex;
            }

            public int NewPageIndex
            {
                get { return newPageIndex; }
            }
        }

        public event PageChangedEventHandler PageChanged;

        public WebPager()
            : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>Rows on one page (10 unless set).</summary>
        public int PageSize
        {
            get { object o = ViewState["PageSize"]; return o == null ? 10 : (int)o; }
            set { ViewState["PageSize"] = value; }
        }

        /// <summary>The page shown, counted from 1 (1 unless set).</summary>
        public int CurrentPageIndex
        {
            get { object o = ViewState["CurrentPageIndex"]; return o == null ? 1 : (int)o; }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        /// <summary>Rows in the whole list, set by whoever binds the list (Pager.Paging).</summary>
        public int RecordCount
        {
            get { object o = ViewState["RecordCount"]; return o == null ? 0 : (int)o; }
            set { ViewState["RecordCount"] = value; }
        }

        /// <summary>Number of pages for RecordCount and PageSize (at least 1).</summary>
        public int PageCount
        {
            get
            {
                int size = PageSize > 0 ? PageSize : 10;
                int count = (RecordCount + size - 1) / size;
                return count < 1 ? 1 : count;
            }
        }

        protected virtual void OnPageChanged(PageChangedEventArgs e)
        {
            PageChangedEventHandler handler = PageChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>Called by the page for a postback whose target is this control; the argument is the page number.</summary>
        public void RaisePostBackEvent(string eventArgument)
        {
            int page;
            if (!int.TryParse(eventArgument, NumberStyles.Integer, CultureInfo.InvariantCulture, out page))
            {
                return;
            }
            if (page > PageCount) page = PageCount;
            if (page < 1) page = 1;
            OnPageChanged(new PageChangedEventArgs(page));
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // The links call __doPostBack: ask the page for that script before the form renders.
            if (Page != null)
            {
                Page.ClientScript.GetPostBackEventReference(this, string.Empty);
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int pageCount = PageCount;
            int current = CurrentPageIndex;
            if (current > pageCount) current = pageCount;
            if (current < 1) current = 1;

            writer.Write("共<b>" + RecordCount + "</b>条记录&nbsp;第<b>" + current + "</b>/<b>" + pageCount + "</b>页&nbsp;");

            RenderLink(writer, "首页", 1, current > 1);
            RenderLink(writer, "上一页", current - 1, current > 1);

            int first = current - NumericButtonCount / 2;
            if (first + NumericButtonCount - 1 > pageCount) first = pageCount - NumericButtonCount + 1;
            if (first < 1) first = 1;
            int last = first + NumericButtonCount - 1;
            if (last > pageCount) last = pageCount;
            for (int i = first; i <= last; i++)
            {
                if (i == current)
                {
                    writer.Write("<b>" + i + "</b>&nbsp;");
                }
                else
                {
                    RenderLink(writer, i.ToString(CultureInfo.InvariantCulture), i, true);
                }
            }

            RenderLink(writer, "下一页", current + 1, current < pageCount);
            RenderLink(writer, "尾页", pageCount, current < pageCount);
        }

        /// <summary>A link that posts back with the page number as argument, or plain text when disabled.</summary>
        private void RenderLink(HtmlTextWriter writer, string text, int page, bool enabled)
        {
            if (enabled && Page != null)
            {
                string href = Page.ClientScript.GetPostBackClientHyperlink(this, page.ToString(CultureInfo.InvariantCulture));
                writer.AddAttribute(HtmlTextWriterAttribute.Href, href);
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write(text);
                writer.RenderEndTag();
            }
            else
            {
                writer.Write(text);
            }
            writer.Write("&nbsp;");
        }
    }
}
