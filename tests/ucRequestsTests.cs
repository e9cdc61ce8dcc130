/*
 * Drives a ucRequests control on a visible form: AddStudy seeds VW_STUDIES_STAT, then each test
 * calls FillExaminations or clicks named items of the Actions tool strip. Rows reads the grid back
 * as text, and Export returns the file that a click wrote, after a timer has closed the message
 * box that the export opens. xUnit builds a new instance for each test, so every test gets its own
 * form, which Dispose closes. Each test uses its own study ids and referrer, so its filter sees
 * only its own rows.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DBConnectionLayer;
using DevExpress.XtraGrid;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using SSTStatus.Business;
using SSTStatus.UserControls;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using Xunit;

namespace Tests
{
    /// <summary>A real ucRequests on a shown form, clicked through its bar as a user would.</summary>
    public class ucRequestsTests : IDisposable
    {
        readonly Form form = new Form();
        readonly ucRequests control = new ucRequests { Dock = DockStyle.Fill };

        public ucRequestsTests()
        {
            form.Controls.Add(control);
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// REQUEST_TIME is set two days before the appointment date, which the grid and print
        /// assertions expect in the last column; the procedure is always CT Thorax.
        /// </summary>
        static void AddStudy(int id, string referrer, DateTime date, string patient)
        {
            new PARISConnector().ExecuteCommend("EXE_ME", "INSERT INTO VW_STUDIES_STAT (STUDY_ID, TERMIN_DATUM, PATIENT_FULL_NAME, PROCEDURE_NAME, REFERRER, REQUEST_TIME) VALUES (@p0, @p1, @p2, 'CT Thorax', @p3, @p4)",
                id, date, patient, referrer, date.AddDays(-2));
        }

        /// <summary>
        /// Turns each grid row into an array of its cell values, cast to string, in column order.
        /// </summary>
        string[][] Rows
        {
            get { return control.Controls.OfType<GridControl>().Single().Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).ToArray()).ToArray(); }
        }

        void Click(string item)
        {
            // Find searches nested children for the Actions tool strip; the item is then picked by
            // its Name and clicked.
            control.Controls.Find("Actions", true).OfType<ToolStrip>().Single().Items[item].PerformClick();
        }

        /// <summary>Clicks an export and closes the message box that it shows; answers the file that it wrote.</summary>
        string Export(string item, string file)
        {
            string path = Path.Combine(Path.GetTempPath(), file);
            // Deleting first means only this click can make the file exist.
            File.Delete(path);
            Timer closer = new Timer { Interval = 100 };
            // The click blocks while the message box is open, but the WinForms timer still ticks
            // in that box's message loop and closes every form other than the test form.
            closer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Where(f => f != form).ToList().ForEach(f => f.Close());
            closer.Start();
            Click(item);
            closer.Dispose();
            Assert.True(File.Exists(path));
            return path;
        }

        [Fact]
        public void FillExaminations_ShowsTheMatchingStudiesSorted_AndKeepsThemForTheSameFilter()
        {
            AddStudy(1001, "Dr. Young", new DateTime(2026, 5, 4), "Zeta");
            AddStudy(1002, "Dr. Adams", new DateTime(2026, 5, 4), "Beta");
            AddStudy(1003, "Dr. Adams", new DateTime(2026, 5, 3), "Gamma");
            AddStudy(1004, "Dr. Adams", new DateTime(2026, 5, 4), "Alpha");
            const string filter = "STUDY_ID > 1000 AND STUDY_ID < 1100";
            control.FillExaminations(filter);
            Assert.Equal(new[] { "Referrer", "Date", "Patient Name", "Examination Description", "Request Time" },
                control.Controls.OfType<GridControl>().Single().Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            // Expected order: the 5/3 study first, then the 5/4 studies Alpha, Beta, Zeta.
            Assert.Equal(new[] { "Gamma", "Alpha", "Beta", "Zeta" }, Rows.Select(r => r[2]));
            // Date uses the short date format and Request Time the general format of the current
            // culture; 5/3 minus two days gives 5/1.
            Assert.Equal(new[] { "Dr. Adams", new DateTime(2026, 5, 3).ToString("d"), "Gamma", "CT Thorax", new DateTime(2026, 5, 1).ToString("g") }, Rows[0]);

            // Repeating the same filter keeps the earlier rows, so Delta is not added; a different
            // filter loads again and finds nothing.
            AddStudy(1005, "Dr. Adams", new DateTime(2026, 5, 5), "Delta");
            control.FillExaminations(filter);
            Assert.Equal(4, Rows.Length);

            control.FillExaminations("STUDY_ID = 0");
            Assert.Empty(Rows);
        }

        [Fact]
        public void Refresh_LoadsAgainWithTheLastFilter()
        {
            AddStudy(1101, "Dr. Refresh", new DateTime(2026, 6, 1), "Before");
            // With no filter given yet, Refresh loads the whole view, so the row count equals the
            // view's count.
            Click("iRefresh");
            Assert.Equal(new PARISConnector().ExecuteCommend("EXE_ME", "SELECT count(*) FROM VW_STUDIES_STAT").Trim(), Rows.Length.ToString());

            control.FillExaminations("REFERRER = 'Dr. Refresh'");
            AddStudy(1102, "Dr. Refresh", new DateTime(2026, 6, 2), "After");
            // Refresh reuses the last filter passed to FillExaminations and now also finds the
            // study added after it.
            Click("iRefresh");
            Assert.Equal(new[] { "Before", "After" }, Rows.Select(r => r[2]));
        }

        [Fact]
        public void Print_SendsTheWorklistWithTheModalitysAetToThePrinter()
        {
            AddStudy(1201, "Dr. Print", new DateTime(2026, 7, 1), "Patient One");
            AddStudy(1202, "Dr. Print", new DateTime(2026, 7, 2), "Patient Two");
            new PARISConnector().ExecuteCommend("EXE_ME", "INSERT INTO TBL_MODALITY (MODALITY_ID, MODALITY_NAME) VALUES (1200, 'CT_AET')");
            // The control's Tag carries the modality whose name appears as AET in the print
            // header.
            control.Tag = DBLayer.GetObjectByKey<TBL_MODALITY>(1200, false);
            control.FillExaminations("REFERRER = 'Dr. Print'");
            bool heard = false;
            control.OnReportRequest += (sender, e) => heard = true;

            StringWriter printer = new StringWriter();
            TextWriter standardOutput = Console.Out;
            // Printing writes to Console, so standard output is swapped for a StringWriter and
            // restored in finally even if the click throws.
            Console.SetOut(printer);
            try
            {
                Click("iPrint");
            }
            finally
            {
                Console.SetOut(standardOutput);
            }

            Assert.True(heard);
            string[] lines = printer.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // One header line plus one line per row, with cells joined by two spaces; 7/1 minus
            // two days gives 6/29.
            Assert.Equal(3, lines.Length);
            Assert.Equal("Criteria: <Same as per current tab page>, AET: CT_AET", lines[0]);
            Assert.Equal(string.Join("  ", "Dr. Print", new DateTime(2026, 7, 1).ToString("d"), "Patient One", "CT Thorax", new DateTime(2026, 6, 29).ToString("g")), lines[1]);
            Assert.Contains("Patient Two", lines[2]);
        }

        [Fact]
        public void ExportToExcel_WritesTheGridsColumnsAndRows()
        {
            AddStudy(1301, "Dr. Excel", new DateTime(2026, 8, 2), "Excel Two");
            AddStudy(1302, "Dr. Excel", new DateTime(2026, 8, 1), "Excel One");
            control.FillExaminations("REFERRER = 'Dr. Excel'");

            ISheet sheet;
            using (FileStream file = File.OpenRead(Export("iExcel", "Excel_Export.xls")))
            {
                sheet = new HSSFWorkbook(file).GetSheetAt(0);
            }
            // Every cell is read as a string; row 0 holds the headers and the remaining rows must
            // equal Rows.
            string[][] cells = Enumerable.Range(0, sheet.LastRowNum + 1).Select(r => sheet.GetRow(r).Cells.Select(c => c.StringCellValue).ToArray()).ToArray();
            Assert.Equal(new[] { "Referrer", "Date", "Patient Name", "Examination Description", "Request Time" }, cells[0]);
            Assert.Equal(Rows, cells.Skip(1));
        }

        [Fact]
        public void ExportToPdf_WritesTheRowsOnALandscapePageScaledByTheSetting()
        {
            AddStudy(1401, "Dr. Pdf", new DateTime(2026, 9, 1), "PdfOne");
            AddStudy(1402, "Dr. Pdf", new DateTime(2026, 9, 2), "PdfTwo");
            control.FillExaminations("REFERRER = 'Dr. Pdf'");

            using (PdfDocument pdf = PdfDocument.Open(Export("iPDF", "PDF_Export.pdf")))
            {
                Page page = pdf.GetPage(1);
                // Width above height means a landscape page; the first letter's size is compared
                // to two decimal places.
                Assert.True(page.Width > page.Height);
                Assert.Contains("PdfOne", page.Text);
                Assert.Contains("PdfTwo", page.Text);
                Assert.Equal(10 * 0.7, page.Letters[0].PointSize, 2);
            }
        }
    }
}
