/*
 * Dialog that lists every entry of a parameter Hashtable as "[name] = value" lines in a multiline
 * text box. The OK button closes it.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using csUnit;

namespace MaintenanceApp
{
    public partial class ParameterDisplay : Form
    {
        public ParameterDisplay(Hashtable Parameters)
        {
            InitializeComponent();

            StringBuilder txtbox_text = new StringBuilder();
            // Hashtable enumeration order is not defined, so the lines come out unsorted.
            foreach (String param in Parameters.Keys)
            {
                txtbox_text.AppendLine(
                    String.Format("[{0}] = {1}", param, Parameters[param].ToString()));
            }
            this.txtBox_Params.Text = txtbox_text.ToString();
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
