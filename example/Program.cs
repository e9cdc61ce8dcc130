using System;
using System.Windows.Forms;
using DBConnectionLayer;
using SSTStatus.Business;
using SSTStatus.UserControls;

namespace Example
{
    /// <summary>
    /// Hosts ucRequests in a window: the modality with key 1 in its Tag, and the studies that the
    /// filter on the command line matches (without one: every study).
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            ucRequests requests = new ucRequests { Dock = DockStyle.Fill };
            requests.Tag = DBLayer.GetObjectByKey<TBL_MODALITY>(1, false);
            requests.FillExaminations(string.Join(" ", args));

            Form window = new Form { Text = "Studies", ClientSize = requests.Size };
            window.Controls.Add(requests);
            Application.Run(window);
        }
    }
}
