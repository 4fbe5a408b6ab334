<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WebForm1.aspx.cs" Inherits="WebApplication1.WebForm1" %>
<%@ Register TagPrefix="telerik" Namespace="Telerik.Web.UI" Assembly="Telerik.Web.UI" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Employees</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <telerik:RadCodeBlock ID="RadCodeBlock1" runat="server">
            <script>
                function exportCharts()
                {
                    var charts = document.querySelectorAll(".RadHtmlChart");
                    var saved = Array.prototype.map.call(charts, function (chart)
                    {
                        return $find("<%= RadClientExportManager1.ClientID %>").exportImage(chart, { fileName: chart.id + ".png" });
                    });
                    Promise.all(saved).then(function ()
                    {
                        $find("<%= RadGrid1.ClientID %>").get_masterTableView().exportToPdf();
                    });
                }
            </script>
        </telerik:RadCodeBlock>
        <telerik:RadClientExportManager ID="RadClientExportManager1" runat="server" />
        <input type="button" value="Export to PDF" onclick="exportCharts()" />
        <telerik:RadAjaxPanel ID="radajaxpanel2" runat="server">
            <telerik:RadGrid ID="RadGrid1" runat="server" OnNeedDataSource="RadGrid1_NeedDataSource" OnItemDataBound="RadGrid1_ItemDataBound" OnItemCommand="RadGrid1_ItemCommand">
                <MasterTableView>
                    <Columns>
                        <telerik:GridTemplateColumn UniqueName="ChartColumn">
                            <ItemTemplate>
                                <telerik:RadHtmlChart ID="RadHtmlChart1" runat="server">
                                    <PlotArea>
                                        <Series>
                                            <telerik:ColumnSeries DataFieldY="perfPct" />
                                        </Series>
                                    </PlotArea>
                                </telerik:RadHtmlChart>
                            </ItemTemplate>
                        </telerik:GridTemplateColumn>
                    </Columns>
                </MasterTableView>
            </telerik:RadGrid>
        </telerik:RadAjaxPanel>
    </form>
</body>
</html>
