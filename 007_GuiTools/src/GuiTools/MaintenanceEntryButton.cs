/*
 * Wraps one button in a user control that holds a maintenance ID; initialize sets the ID and
 * caption, and a button click is re-raised as Clicked with this control as sender, so handlers can
 * read maintenanceID.
 */
using System;
using System.Windows.Forms;

namespace GuiTools {
    public delegate void ClickedEventHandler(object sender, EventArgs e);

    public partial class MaintenanceEntryButton : UserControl {
        public event ClickedEventHandler Clicked;

        private string MaintenanceID;

        public string maintenanceID {
            get { return MaintenanceID; }
        }

        private void BtnCreateEntry_Click(object sender, EventArgs e) {
            // With no subscriber the click is dropped instead of raised.
            if (Clicked != null)
                Clicked(this, e);
        }

        /// <summary>
        /// Until this is called, maintenanceID is null and the button shows its designer caption.
        /// </summary>
        public void initialize(string mID, string BtnText) {
            this.MaintenanceID = mID;
            this.BtnCreateEntry.Text = BtnText;
        }

        public MaintenanceEntryButton() {
            InitializeComponent();
        }
    }
}
