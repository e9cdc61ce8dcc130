// Stand-in for DevExpress XtraPrinting and XtraReports: a PrintableComponentLink that takes a grid's
// columns and rows into its PrintingSystem's document, a PDF export of that document through PdfPig,
// and an XtraReport whose Print() sends its lines to the stand-in printer, the standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace DevExpress.XtraPrinting
{
    public enum XlsExportMode { SingleFile, DifferentFiles }
    public enum TextExportMode { Value, Text }

    public class XlsExportOptions
    {
        public XlsExportMode ExportMode { get; set; }
        public bool ShowGridLines { get; set; }
        public TextExportMode TextExportMode { get; set; }
    }

    public class Document
    {
        public float ScaleFactor { get; set; } = 1;
        public int AutoFitToPagesWidth { get; set; }
        internal bool Landscape;
        internal List<(string Caption, int Width)> Columns = new List<(string, int)>();
        internal List<string[]> Rows = new List<string[]>();
    }

    public class PrintingSystem : Component
    {
        const double Margin = 36, FontSize = 10;

        public Document Document { get; } = new Document();

        /// <summary>Writes the document as a PDF: A4, the column captions, then one line per row, on as many pages as they need.</summary>
        public void ExportToPdf(string path)
        {
            var builder = new PdfDocumentBuilder();
            PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
            double size = FontSize * Document.ScaleFactor, line = size * 1.5;
            PdfPageBuilder page = null;
            double y = 0;
            foreach (string[] row in new[] { Document.Columns.Select(c => c.Caption).ToArray() }.Concat(Document.Rows))
            {
                if (page == null || y < Margin)
                {
                    page = builder.AddPage(PageSize.A4, !Document.Landscape);
                    y = page.PageSize.Height - Margin - size;
                }
                double x = Margin;
                for (int i = 0; i < row.Length; i++)
                {
                    page.AddText(row[i], size, new PdfPoint(x, y), font);
                    x += Document.Columns[i].Width * Document.ScaleFactor;
                }
                y -= line;
            }
            File.WriteAllBytes(path, builder.Build());
        }
    }

    public class PrintableComponentLink : Component
    {
        public PrintableComponentLink(PrintingSystem printingSystem) { PrintingSystem = printingSystem; }

        public PrintingSystem PrintingSystem { get; }
        public object Component { get; set; }
        public bool Landscape { get; set; }

        /// <summary>Takes the grid's visible columns and rows into the printing system's document.</summary>
        public void CreateDocument()
        {
            var view = (GridView)((GridControl)Component).MainView;
            Document document = PrintingSystem.Document;
            document.Landscape = Landscape;
            document.Columns = view.VisibleColumns.Select(c => (c.Caption, c.Width)).ToList();
            document.Rows = view.DisplayRows().ToList();
        }
    }
}

namespace DevExpress.XtraReports.UI
{
    public class XRBinding
    {
        public string PropertyName, DataMember, FormatString;
    }

    public class XRBindingCollection : List<XRBinding>
    {
        public void Add(string propertyName, object dataSource, string dataMember, string formatString) =>
            Add(new XRBinding { PropertyName = propertyName, DataMember = dataMember, FormatString = formatString });
    }

    public class XRLabel
    {
        public string Name { get; set; }
        public string Text { get; set; } = "";
        public XRBindingCollection DataBindings { get; } = new XRBindingCollection();

        /// <summary>The label's text for one record: its bound field, formatted, else its own Text.</summary>
        public string TextFor(object record)
        {
            XRBinding binding = DataBindings.FirstOrDefault(b => b.PropertyName == "Text");
            if (binding == null || record == null)
                return Text;
            object value = TypeDescriptor.GetProperties(record)[binding.DataMember]?.GetValue(record);
            return string.IsNullOrEmpty(binding.FormatString) ? Convert.ToString(value) : string.Format(binding.FormatString, value);
        }
    }

    public class Band
    {
        public List<XRLabel> Controls { get; } = new List<XRLabel>();
    }

    public class PageHeaderBand : Band { }
    public class DetailBand : Band { }

    public class XtraReport : Component
    {
        public List<Band> Bands { get; } = new List<Band>();
        public object DataSource { get; set; }
        public List<object> Parameters { get; } = new List<object>();

        /// <summary>Prints to the stand-in printer: each header label on a line, then the detail labels of every record of DataSource, one line a record.</summary>
        public void Print()
        {
            foreach (XRLabel label in Bands.Where(b => !(b is DetailBand)).SelectMany(b => b.Controls))
                Console.WriteLine(label.Text);
            foreach (object record in (DataSource as IEnumerable ?? new object[0]))
                foreach (DetailBand band in Bands.OfType<DetailBand>())
                    Console.WriteLine(string.Join("  ", band.Controls.Select(l => l.TextFor(record))));
        }
    }
}
