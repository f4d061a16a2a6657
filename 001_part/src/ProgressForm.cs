/*
 * Window with a status label and a progress bar; each text or value change forces an immediate
 * repaint through Refresh.
 */
using System.Windows.Forms;

namespace C99ConnectApp
{
	public partial class ProgressForm : Form
	{
		/// <summary>
        /// Initializes a new instance of the ProgressForm class.
        /// </summary>
        public ProgressForm(string Title)
        {
            StartPosition = FormStartPosition.CenterParent;
            InitializeComponent();
            this.Text = Title;
        }
        
        public void SetMessageText(string msg)
        {
        	MsgText.Text = msg;
        	this.Refresh();
        }
        public void initialize_pgbar(int max)
        {
        	progressBar.Maximum = max;	
        }
        public void SetPGbarValue(int val)
        {
        	// ProgressBar.Value throws outside Minimum to Maximum, so initialize_pgbar must first
        	// set a maximum covering every value passed.
        	progressBar.Value = val;
        	this.Refresh();
        }
	}
}
