// Stand-in for Telerik UI for ASP.NET AJAX (Telerik.Web.UI): only the members WebApplication1 uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Telerik.Web.UI
{
    public class RadCodeBlock : PlaceHolder
    {
        // Writes a client component that $find finds under the control's ClientID.
        internal static void WriteComponent(HtmlTextWriter writer, Control control, string members)
        {
            writer.Write("<script>var c = Object.assign(new Sys.Component(), " + members + "); c.set_id('" + control.ClientID + "'); Sys.Application.addComponent(c);</script>");
        }
    }

    public class RadAjaxPanel : Panel
    {
    }

    public class ImageSettings
    {
        public string ProxyURL { get; set; }
    }

    public class RadClientExportManager : Control
    {
        public ImageSettings ImageSettings { get; } = new ImageSettings();

        protected override void Render(HtmlTextWriter writer)
        {
            // In this stub only the first svg inside the element is rasterized to a PNG and posted
            // to the proxy. Telerik's manager exports the element's whole content.
            RadCodeBlock.WriteComponent(writer, this, @"{ exportImage: function (element, options) {
    var image = new Image(), svg = element.querySelector('svg');
    return new Promise(function (loaded) { image.onload = loaded; image.src = 'data:image/svg+xml,' + encodeURIComponent(svg.outerHTML); }).then(function () {
        var canvas = document.createElement('canvas'), context = canvas.getContext('2d');
        canvas.width = image.width;
        canvas.height = image.height;
        context.fillStyle = 'white';
        context.fillRect(0, 0, canvas.width, canvas.height);
        context.drawImage(image, 0, 0);
        var body = new URLSearchParams({ contentType: 'image/png', base64: canvas.toDataURL('image/png').split(',')[1], fileName: options.fileName });
        return fetch('" + ImageSettings.ProxyURL + @"', { method: 'POST', body: body });
    });
} }");
        }
    }

    [ParseChildren(true)]
    public class GridTemplateColumn
    {
        public string UniqueName { get; set; }

        [TemplateContainer(typeof(GridDataItem))]
        public ITemplate ItemTemplate { get; set; }
    }

    public class GridTableView
    {
        public List<GridTemplateColumn> Columns { get; } = new List<GridTemplateColumn>();
        public List<GridDataItem> Items { get; } = new List<GridDataItem>();
    }

    public class GridDataItem : TableRow, INamingContainer
    {
        public TableCell this[string uniqueName] => (TableCell)FindControl(uniqueName);
    }

    class FontResolver : IFontResolver
    {
        /// <summary>
        /// In this stub every font request resolves to the single DejaVuSans face, ignoring the
        /// family, bold and italic arguments. The next line reads that one file for any face name.
        /// </summary>
        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic) => new FontResolverInfo("DejaVuSans");
        public byte[] GetFont(string faceName) => File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf");
    }

    public class GridItemEventArgs : EventArgs
    {
        public GridDataItem Item { get; set; }
    }

    public class GridNeedDataSourceEventArgs : EventArgs
    {
    }

    public class GridCommandEventArgs : EventArgs
    {
        public string CommandName { get; set; }
    }

    [ParseChildren(true)]
    public class RadGrid : Table, INamingContainer, IPostBackEventHandler
    {
        public object DataSource { get; set; }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridTableView MasterTableView { get; } = new GridTableView();
        public event EventHandler<GridNeedDataSourceEventArgs> NeedDataSource;
        public event EventHandler<GridItemEventArgs> ItemDataBound;
        public event EventHandler<GridCommandEventArgs> ItemCommand;

        static RadGrid()
        {
            GlobalFontSettings.FontResolver = new FontResolver();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            NeedDataSource?.Invoke(this, new GridNeedDataSourceEventArgs());
            foreach (DataRowView row in ((DataTable)DataSource).DefaultView)
            {
                var item = new GridDataItem();
                Rows.Add(item);
                MasterTableView.Items.Add(item);
                foreach (DataColumn column in row.Row.Table.Columns)
                {
                    item.Cells.Add(new TableCell { ID = column.ColumnName, Text = row[column.ColumnName].ToString() });
                }
                foreach (var column in MasterTableView.Columns)
                {
                    var cell = new TableCell { ID = column.UniqueName };
                    item.Cells.Add(cell);
                    column.ItemTemplate.InstantiateIn(cell);
                }
                ItemDataBound?.Invoke(this, new GridItemEventArgs { Item = item });
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            RadCodeBlock.WriteComponent(writer, this, "{ get_masterTableView: function () { return { exportToPdf: function () { " + Page.ClientScript.GetPostBackEventReference(this, "ExportToPdf") + "; } }; } }");
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            ItemCommand?.Invoke(this, new GridCommandEventArgs { CommandName = eventArgument });
            if (eventArgument == "ExportToPdf")
            {
                var document = new PdfDocument();
                var graphics = XGraphics.FromPdfPage(document.AddPage());
                var font = new XFont("DejaVu Sans", 8);
                // In this stub the PDF export draws every row on one page at fixed 40-point column
                // steps and 110-point row steps, with no headers or paging. Telerik's grid export
                // lays out real columns and pages.
                double y = 20;
                foreach (var item in MasterTableView.Items)
                {
                    double x = 20;
                    foreach (TableCell cell in item.Cells)
                    {
                        var image = cell.Controls.OfType<Image>().FirstOrDefault();
                        if (image != null)
                        {
                            graphics.DrawImage(XImage.FromFile(Page.MapPath(image.ImageUrl)), x, y, 100, 100);
                        }
                        else
                        {
                            graphics.DrawString(cell.Text, font, XBrushes.Black, x, y + 10);
                        }
                        x += 40;
                    }
                    y += 110;
                }
                var stream = new MemoryStream();
                document.Save(stream);
                Page.Response.Clear();
                Page.Response.ContentType = "application/pdf";
                Page.Response.AddHeader("Content-Disposition", "attachment; filename=RadGridExport.pdf");
                Page.Response.BinaryWrite(stream.ToArray());
                Page.Response.End();
            }
        }
    }

    public class ColumnSeries
    {
        public string DataFieldY { get; set; }
    }

    public class PlotArea
    {
        public List<ColumnSeries> Series { get; } = new List<ColumnSeries>();
    }

    [ParseChildren(true)]
    public class RadHtmlChart : WebControl
    {
        List<double> values = new List<double>();
        public object DataSource { get; set; }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public PlotArea PlotArea { get; } = new PlotArea();

        public override void DataBind()
        {
            foreach (var row in (IEnumerable)DataSource)
            {
                // In this stub only the first series in PlotArea is bound, and each value is drawn
                // as a bar that many pixels high. Telerik's chart binds every series and scales
                // its axes.
                values.Add(Convert.ToDouble(DataBinder.Eval(row, PlotArea.Series[0].DataFieldY)));
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div class=\"RadHtmlChart\" id=\"{0}\"><svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{1}\" height=\"100\">", ClientID, values.Count * 20);
            for (int i = 0; i < values.Count; i++)
            {
                writer.Write("<rect x=\"{0}\" y=\"{1}\" width=\"16\" height=\"{2}\" fill=\"#4f81bd\"/>", i * 20 + 2, 100 - values[i], values[i]);
            }
            writer.Write("</svg></div>");
        }
    }
}
