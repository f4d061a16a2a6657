/*
 * Shows the data history in a dialog. The constructor stores the labels and logger, sets the
 * captions, then has CMMDataHistory fill the grid, and it closes the form when loading reports an
 * error or throws.
 */
using System;
using System.Collections;
using System.Windows.Forms;


namespace MaintenanceApp
{
    public partial class DataHistoryDlg : Form
    {
        private Hashtable Chartlabel;
        private GeneralApp.FileLogger log = null;

        public DataHistoryDlg(Hashtable chartlabel, String xmlpath, GeneralApp.FileLogger log)
        {

            // +++ 2010-12-15 ++++ log to File

            this.log = log;

            // +++ 2010-12-15 ++++ log to File

            Chartlabel = chartlabel;

            InitializeComponent();

            // A missing key or a non-string value gives null through the as cast.
            this.Text = Chartlabel["Datahistory_Title"] as String;
            btn_close.Text = Chartlabel["Datahistory_Close"] as String;


            ShowTable(xmlpath);
        }


        private void ShowTable(String xmlpath)
        {
            try
            {
                // The grid is handed to CMMDataHistory, and only its error state is read back
                // here.
                CMMDataHistory histdata = new CMMDataHistory(xmlpath, GeneralApp.Tools.xsdpath_DataHistory(),
                                                             dgv_Mainten_def, Chartlabel, log);
                if (histdata.IsError())
                {
                    this.Close();
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ERROR");
                this.Close();
            }
        }


        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();

        }


    }
}
