/*
 * Builds the worklist report in code: a page header that holds only the criteria label, and a
 * detail band of labels that each bind to one property of every record, with the date shown as a
 * short date and the request time as a short date and time.
 */
using DevExpress.XtraReports.UI;

namespace SSTStatus.Reports
{
    /// <summary>
    /// The worklist that ucRequests prints: the criteria in its header, then one line per study with
    /// the grid's five fields.
    /// </summary>
    public class rptWorklistByDay : XtraReport
    {
        public XRLabel xrCriteria;

        public rptWorklistByDay()
        {
            xrCriteria = new XRLabel { Name = "xrCriteria" };
            PageHeaderBand header = new PageHeaderBand();
            header.Controls.Add(xrCriteria);

            DetailBand detail = new DetailBand();
            detail.Controls.Add(Field("Referrer", null));
            detail.Controls.Add(Field("TerminDatum", "{0:d}"));
            detail.Controls.Add(Field("PatientFullName", null));
            detail.Controls.Add(Field("Procedure", null));
            detail.Controls.Add(Field("RequestTime", "{0:g}"));

            Bands.Add(header);
            Bands.Add(detail);
        }

        /// <summary>
        /// Binds the label's Text to the record's dataMember property; a null formatString prints
        /// the value unformatted.
        /// </summary>
        private static XRLabel Field(string dataMember, string formatString)
        {
            XRLabel label = new XRLabel { Name = "xr" + dataMember };
            label.DataBindings.Add("Text", null, dataMember, formatString);
            return label;
        }
    }
}
