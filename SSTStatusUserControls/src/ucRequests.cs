/*
 * Shows study rows in a read-only grid, loaded through PARISCollection from a filter string, with
 * toolbar actions to reload, print, and export to Excel or PDF. FillExaminations is the entry
 * point and records the last filter in _criteria, which Refresh reuses, so Refresh before any fill
 * passes null to the loader. Print raises OnReportRequest first, then prints a report fed from the
 * grid's data source. Both exports write a fixed file name in the temp folder and then try to open
 * it through the shell.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using System.Diagnostics;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.IO;

using DBConnectionLayer;

using SSTStatus.Business;
using SSTStatus.Reports;

namespace SSTStatus.UserControls
{
    public partial class ucRequests : DevExpress.XtraEditors.XtraUserControl
    {
        public delegate void ReportRequestEventHandler(object sender, EventArgs e);

        /* declare our event handler */
        public event ReportRequestEventHandler OnReportRequest;

        public bool IsInitialized;

        private string _criteria;

        public ucRequests()
        {
            InitializeComponent();
        }

        public void FillExaminations(string whereFilter)
        {
            // A repeated filter skips the reload; because _criteria starts null, a null filter on
            // the first call loads nothing.
            if (_criteria != whereFilter)
            {
                GetData(whereFilter);

                // Recorded only after GetData returns, so if loading throws, the next call with
                // the same filter tries again.
                _criteria = whereFilter;
            }
        }

        private void GetData(string whereFilter)
        {
            // The grid columns bind to this collection's TerminDatum, PatientFullName, Procedure,
            // Referrer and RequestTime fields, sorted by referrer, date, then patient.
            PARISCollection<SSTStatus.Business.VW_STUDIES_STAT> studies = new PARISCollection<SSTStatus.Business.VW_STUDIES_STAT>(true, whereFilter);

            gridRequests.DataSource = studies;
        }

        #region barButtonItems
        void iRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            GetData(_criteria);
            Cursor.Current = Cursors.Default;
        }

        void iPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (OnReportRequest != null)
            {
                OnReportRequest(this, EventArgs.Empty);
            }

            using (rptWorklistByDay report = new rptWorklistByDay ())
            {
                // When Tag holds no TBL_MODALITY, the AET part of the criteria text is left empty.
                TBL_MODALITY modality = Tag as TBL_MODALITY;
                report.xrCriteria.Text = string.Format ( "Criteria: <Same as per current tab page>, AET: {0}" , modality == null ? "" : modality.ModalityName ) ;
                // The report reads the collection the grid is bound to, not the grid's view.
                report.DataSource = gridRequests.DataSource;
                report.Parameters.Clear();
                report.Print();
            } 
            
           
        }

        void iExcel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string path = "Excel_Export";
            // Replace finds no dash in this literal, so the path is always the temp folder plus
            // Excel_Export.xls and each export overwrites the last.
            path = Path.GetTempPath() + path.Replace("-", string.Empty) + ".xls";

            DevExpress.XtraPrinting.XlsExportOptions opt = new DevExpress.XtraPrinting.XlsExportOptions();
            opt.ExportMode = DevExpress.XtraPrinting.XlsExportMode.SingleFile;
            opt.ShowGridLines = true;
            opt.TextExportMode = DevExpress.XtraPrinting.TextExportMode.Text;
            vwRequests.ExportToXls(path, opt);
            MessageBox.Show("File saved as: " + path);
            Process p = new Process();
            p.StartInfo = new ProcessStartInfo(path);
            // Opening relies on the shell's file association; any failure is ignored, since the
            // file is already saved.
            try
            {
                p.Start();
            }
            catch
            {
                // leave it alone ...
            }
        }

        void iPDF_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string path = "PDF_Export";
            path = Path.GetTempPath() + path.Replace("-", string.Empty) + ".pdf";

            // This change stays on the view after the export ends.
            vwRequests.OptionsPrint.AutoWidth = false;
            DevExpress.XtraPrinting.PrintingSystem ps = new DevExpress.XtraPrinting.PrintingSystem();
            DevExpress.XtraPrinting.PrintableComponentLink link = new DevExpress.XtraPrinting.PrintableComponentLink(ps);
            link.Component = this.gridRequests;
            link.Landscape = true;
            link.CreateDocument();
            link.PrintingSystem.Document.ScaleFactor = SSTStatus.Properties.Settings.Default.ExportScaleFactor;
            // Zero turns off fit-to-page-width, so the ScaleFactor from settings decides the size.
            link.PrintingSystem.Document.AutoFitToPagesWidth = 0;
            link.PrintingSystem.ExportToPdf(path);
            link.Dispose();
            ps.Dispose();
            MessageBox.Show("File saved as: " + path);
            Process p = new Process();
            p.StartInfo = new ProcessStartInfo(path);
            try
            {
                p.Start(); // open the file
            }
            catch
            {
                // leave it alone ...
            }
        }

        #endregion
    }
}
