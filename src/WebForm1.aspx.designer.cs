namespace WebApplication1
{
    public partial class WebForm1
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::Telerik.Web.UI.RadCodeBlock RadCodeBlock1;

        protected global::Telerik.Web.UI.RadClientExportManager RadClientExportManager1;

        protected global::Telerik.Web.UI.RadAjaxPanel radajaxpanel2;

        protected global::Telerik.Web.UI.RadGrid RadGrid1;
    }
}
