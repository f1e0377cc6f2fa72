// Stand-in for the paging control Wuqi.Webdiyer.AspNetPager, which no registry serves here: only the
// members the pages use. It keeps the current page in ViewState, renders first, previous, page
// numbers, next and last as postback links, and raises PageChanged once it has moved to the page clicked.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        public event EventHandler PageChanged;

        public int RecordCount
        {
            get { return (int)(ViewState["RecordCount"] ?? 0); }
            set { ViewState["RecordCount"] = value; }
        }

        public int PageSize
        {
            get { return (int)(ViewState["PageSize"] ?? 10); }
            set { ViewState["PageSize"] = value; }
        }

        int CurrentPageIndex
        {
            get { return Math.Min((int)(ViewState["CurrentPageIndex"] ?? 1), PageCount); }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        int PageCount
        {
            get { return Math.Max(1, (RecordCount + PageSize - 1) / PageSize); }
        }

        /// <summary>The 1-based index of the first record of the current page.</summary>
        public int StartRecordIndex
        {
            get { return (CurrentPageIndex - 1) * PageSize + 1; }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            CurrentPageIndex = int.Parse(eventArgument);
            if (PageChanged != null)
                PageChanged(this, EventArgs.Empty);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int current = CurrentPageIndex, count = PageCount;
            writer.Write("共" + RecordCount + "条记录 第" + current + "/" + count + "页 ");
            RenderLink(writer, "首页", 1, current);
            RenderLink(writer, "上一页", Math.Max(1, current - 1), current);
            for (int i = 1; i <= count; i++)
                RenderLink(writer, i.ToString(), i, current);
            RenderLink(writer, "下一页", Math.Min(count, current + 1), current);
            RenderLink(writer, "尾页", count, current);
        }

        void RenderLink(HtmlTextWriter writer, string text, int page, int current)
        {
            if (page == current)
                writer.Write(text + " ");
            else
                writer.Write("<a href=\"javascript:" + Page.ClientScript.GetPostBackEventReference(this, page.ToString()) + "\">" + text + "</a> ");
        }
    }
}
