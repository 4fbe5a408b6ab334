/*
 * Fills a grid with six in-memory rows and, as each row binds, feeds its chart the performance
 * rows whose prowid equals that row's rowid. On ExportToPdf, each row's chart is swapped for an
 * image from the files folder named after the chart's client ID, and Page_Load points the client
 * export manager's image proxy at the endpoint that writes such files.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Telerik.Web.UI;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Drawing;

namespace WebApplication1
{
    public partial class WebForm1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // ResolveUrl turns the app-relative path into one the browser can post to, whatever
            // virtual directory the site runs under.
            RadClientExportManager1.ImageSettings.ProxyURL = this.ResolveUrl("~/api/export/file");
        }

        /// <summary>
        /// Grid rows: rowid 1 to 6 are the keys that GetData1's prowid column refers to; the other
        /// columns are strings shown as they are.
        /// </summary>
        protected DataTable GetData()
        {
            DataTable table = new DataTable();
            table.Columns.Add("rowid", typeof(int));
            table.Columns.Add("col1", typeof(string));
            table.Columns.Add("col2", typeof(string));
            table.Columns.Add("col3", typeof(string));
            table.Columns.Add("col4", typeof(string));
            table.Columns.Add("col5", typeof(string));
            table.Columns.Add("col6", typeof(string));
            table.Columns.Add("col7", typeof(string));
            table.Columns.Add("col8", typeof(string));
            table.Columns.Add("col9", typeof(string));
            table.Columns.Add("col10", typeof(string));
            table.Rows.Add(1, "max", "mca", "male", "single", "ac", "A1", "B1", "207", "led", "Red");
            table.Rows.Add(2, "Arun", "bsc", "male", "single", "delux", "C1", "B1", "508", "lcd", "blue");
            table.Rows.Add(3, "max", "mca", "male", "single", "ac", "A1", "B1", "207", "led", "Red");
            table.Rows.Add(4, "max", "mca", "female", "single", "ac", "A1", "B1", "850", "led", "yellow");
            table.Rows.Add(5, "arun", "mca", "male", "single", "ac", "B1", "B1", "55", "lcd", "orange");
            table.Rows.Add(6, "max", "bsc", "female", "married", "ac", "A1", "B1", "207", "led", "Red");
            return table;
        }
        /// <summary>
        /// Chart points: five rows per parent, six parents, with prowid linking to GetData's rowid;
        /// for example prowid 2 yields perf 2 to 6 with perfPct 20, 50, 70, 80, 5.
        /// </summary>
        protected DataTable GetData1()
        {
            DataTable table = new DataTable();
            table.Columns.Add("rowid", typeof(int));
            table.Columns.Add("prowid", typeof(int));
            table.Columns.Add("perf", typeof(int));
            table.Columns.Add("perfPct", typeof(int));
            // table emp1
            table.Rows.Add(1, 1, 1, 50);
            table.Rows.Add(2, 1, 2, 10);
            table.Rows.Add(3, 1, 3, 20);
            table.Rows.Add(4, 1, 4, 30);
            table.Rows.Add(5, 1, 5, 40);
            // table emp2
            table.Rows.Add(6, 2, 2, 20);
            table.Rows.Add(7, 2, 3, 50);
            table.Rows.Add(8, 2, 4, 70);
            table.Rows.Add(9, 2, 5, 80);
            table.Rows.Add(10, 2, 6, 5);
            // table emp3
            table.Rows.Add(11, 3, 1, 5);
            table.Rows.Add(12, 3, 2, 10);
            table.Rows.Add(13, 3, 3, 15);
            table.Rows.Add(14, 3, 4, 20);
            table.Rows.Add(15, 3, 5, 25);
            // table emp4
            table.Rows.Add(16, 4, 2, 20);
            table.Rows.Add(17, 4, 3, 40);
            table.Rows.Add(18, 4, 4, 5);
            table.Rows.Add(19, 4, 5, 6);
            table.Rows.Add(20, 4, 6, 7);
            // table emp5
            table.Rows.Add(21, 5, 1, 50);
            table.Rows.Add(22, 5, 2, 10);
            table.Rows.Add(23, 5, 3, 20);
            table.Rows.Add(24, 5, 4, 30);
            table.Rows.Add(25, 5, 5, 40);
            // table emp6
            table.Rows.Add(26, 6, 2, 20);
            table.Rows.Add(27, 6, 3, 50);
            table.Rows.Add(28, 6, 4, 70);
            table.Rows.Add(29, 6, 5, 80);
            table.Rows.Add(30, 6, 6, 5);

            return table;
        }
        protected void RadGrid1_ItemCommand(object sender, GridCommandEventArgs e)
        {
            // Other commands pass through untouched; only the PDF export replaces charts.
            if (e.CommandName == "ExportToPdf")
            {
                foreach (GridDataItem item in RadGrid1.MasterTableView.Items)
                {
                    var control = item.FindControl("RadHtmlChart1");
                    var parent = control.Parent;
                    // The image expects a PNG named after the chart's ClientID already saved in
                    // the files folder, as the export endpoint writes them.
                    var file = new System.Web.UI.WebControls.Image() { ImageUrl = "~/files/" + control.ClientID + ".png" };
                    // Clearing the parent drops the chart and any sibling controls before the
                    // image takes their place.
                    parent.Controls.Clear();
                    parent.Controls.Add(file);
                }
            }
        }

        protected void RadGrid1_ItemDataBound(object sender, GridItemEventArgs e)
        {
            if (e.Item is Telerik.Web.UI.GridDataItem)
            {
                // The border colour is parsed once per item and applied to every cell as a
                // one-pixel border.
                ColorConverter converter = new ColorConverter();
                Color color = (Color)converter.ConvertFromString("#e7e7e7");
                GridDataItem dataItem = (GridDataItem)e.Item;
                foreach (TableCell cell in dataItem.Cells)
                {
                    cell.BorderColor = color;
                    cell.BorderWidth = Unit.Pixel(1);
                }
                // group charts
                RadHtmlChart chart = dataItem["ChartColumn"].FindControl("RadHtmlChart1") as RadHtmlChart;
                // A fresh copy of all thirty rows is built for each data item, and the view
                // filters it by this row's rowid text; for rowid 3 the filter prowid=3 keeps rows
                // 11 to 15.
                DataTable sourceTable = GetData1();
                DataView dv = new DataView(sourceTable);
                dv.RowFilter = "prowid=" + dataItem["rowid"].Text;
                chart.DataSource = dv;
                chart.DataBind();
            }
        }

        protected void RadGrid1_NeedDataSource(object sender, GridNeedDataSourceEventArgs e)
        {
            // The grid raises this whenever it needs rows, so the table is rebuilt on each bind
            // rather than kept between requests.
            RadGrid1.DataSource = GetData();
        }
    }
}
