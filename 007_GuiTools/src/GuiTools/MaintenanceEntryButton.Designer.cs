namespace GuiTools {
    partial class MaintenanceEntryButton {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.BtnCreateEntry = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // BtnCreateEntry
            // 
            this.BtnCreateEntry.Location = new System.Drawing.Point(3, 3);
            this.BtnCreateEntry.Name = "BtnCreateEntry";
            this.BtnCreateEntry.Size = new System.Drawing.Size(148, 36);
            this.BtnCreateEntry.TabIndex = 0;
            this.BtnCreateEntry.Text = "BtnCreateEntry";
            this.BtnCreateEntry.UseVisualStyleBackColor = true;
            this.BtnCreateEntry.Click += new System.EventHandler(this.BtnCreateEntry_Click);
            // 
            // MaintenanceEntryButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BtnCreateEntry);
            this.Name = "MaintenanceEntryButton";
            this.Size = new System.Drawing.Size(154, 42);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button BtnCreateEntry;
    }
}
