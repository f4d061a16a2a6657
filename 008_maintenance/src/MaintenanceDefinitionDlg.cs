/*
 * A form lists maintenance definitions in a grid and lets the user edit the selected row. The
 * constructor stores its arguments, builds the controls and then calls ShowTable, which creates a
 * Mainten_definition over the definition XML and XSD paths and the grid. Edit opens a
 * MaintenanceDialog on the current row and, on OK, writes the edited definition back through that
 * same Mainten_definition instance.
 */
using System;

namespace MaintenanceApp
{
    public class MaintenanceDefinitionDlg : System.Windows.Forms.Form
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaintenanceDefinitionDlg));
            this.btn_close = new System.Windows.Forms.Button();
            this.btn_add = new System.Windows.Forms.Button();
            this.btn_edit = new System.Windows.Forms.Button();
            this.btn_delete = new System.Windows.Forms.Button();
            this.dgv_Mainten_def = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Mainten_def)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_close
            // 
            this.btn_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_close.Location = new System.Drawing.Point(755, 285);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(132, 33);
            this.btn_close.TabIndex = 0;
            this.btn_close.Text = "Close";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // btn_add
            // 
            this.btn_add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_add.Location = new System.Drawing.Point(400, 285);
            this.btn_add.Name = "btn_add";
            this.btn_add.Size = new System.Drawing.Size(132, 33);
            this.btn_add.TabIndex = 1;
            this.btn_add.Text = "add";
            this.btn_add.UseVisualStyleBackColor = true;
            this.btn_add.Click += new System.EventHandler(this.btn_add_Click);
            //
            // btn_edit
            //
            this.btn_edit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_edit.Location = new System.Drawing.Point(583, 285);
            this.btn_edit.Name = "btn_edit";
            this.btn_edit.Size = new System.Drawing.Size(132, 33);
            this.btn_edit.TabIndex =2;
            this.btn_edit.Text = "edit";
            this.btn_edit.UseVisualStyleBackColor = true;
            this.btn_edit.Click += new System.EventHandler(this.btn_edit_Click);
            //
            // btn_delete
            //
            this.btn_delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_delete.Location = new System.Drawing.Point(237, 285);
            this.btn_delete.Name = "btn_delete";
            this.btn_delete.Size = new System.Drawing.Size(132, 33);
            this.btn_delete.TabIndex = 3;
            this.btn_delete.Text = "del";
            this.btn_delete.UseVisualStyleBackColor = true;
            this.btn_delete.Click += new System.EventHandler(this.btn_delete_Click);
            //
            // dgv_Mainten_def
            //
            this.dgv_Mainten_def.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv_Mainten_def.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_Mainten_def.Location = new System.Drawing.Point(38, 24);
            this.dgv_Mainten_def.Name = "dgv_Mainten_def";
            this.dgv_Mainten_def.Size = new System.Drawing.Size(849, 230);
            this.dgv_Mainten_def.TabIndex = 4;
            // 
            // MaintenanceDefinitionDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(928, 343);
            this.Controls.Add(this.dgv_Mainten_def);
            this.Controls.Add(this.btn_delete);
            this.Controls.Add(this.btn_edit);
            this.Controls.Add(this.btn_add);
            this.Controls.Add(this.btn_close);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MaintenanceDefinitionDlg";
            this.Text = "MaintenanceDefinition";
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Mainten_def)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btn_close;
        private System.Windows.Forms.Button btn_add;
        private System.Windows.Forms.Button btn_edit;
        private System.Windows.Forms.Button btn_delete;
        private System.Windows.Forms.DataGridView dgv_Mainten_def;
        private System.Collections.Hashtable Chartlabel;
        private string DataPath;
        private GeneralApp.FileLogger log;
        private FileData.CMM cmm;
        private System.Globalization.CultureInfo Culture;
        /// <summary>
        /// Set by ShowTable; it stays null if its construction throws.
        /// </summary>
        private Mainten_definition mainten_definition;

        public MaintenanceDefinitionDlg(System.Collections.Hashtable chartlabel, 
                                        string datapath,
                                        GeneralApp.FileLogger log, 
                                        FileData.CMM cmm, 
                                        System.Globalization.CultureInfo culture)
        {
            Culture               = culture;
            this.log              = log;
            Chartlabel            = chartlabel;
            // Chartlabel, Culture and log are set before InitializeComponent, and ShowTable runs
            // last because it needs the grid that InitializeComponent creates.
            InitializeComponent();
            DataPath              = datapath;
            this.cmm              = cmm;
            ShowTable();
        }

        private void ShowTable()
        {
            try
            {
                // The file paths come from GeneralApp.Tools, not from DataPath.
                mainten_definition = new Mainten_definition(GeneralApp.Tools.xmlpath_Maintenance_definition(),
                                                            GeneralApp.Tools.xsdpath_Maintenance_definition(),
                                                            dgv_Mainten_def,
                                                            Chartlabel,
                                                            log);
                // Close is deferred to the Load event because the form is not shown yet while the
                // constructor runs, so the form closes as soon as it loads.
                if (mainten_definition.IsError())
                {
                    Load += delegate { Close(); };
                }
            }
            catch (Exception ex)
            {
                string msg     = string.Format("Error:{0}", ex.Message);
                // A separate ERROR logger at the data path records the failure, and the message is
                // also shown to the user.
                GeneralApp.FileLogger errorlog = new GeneralApp.FileLogger(GeneralApp.LogType.ERROR,
                                            GeneralApp.Tools.datapath());
                errorlog.append(msg, GeneralApp.LogType.ERROR);
                System.Windows.Forms.MessageBox.Show(msg, "ERROR");
            }

        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btn_delete_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("delete entry .....");
        }

        private void btn_add_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("add entry .....");
        }

        private void btn_edit_Click(object sender, EventArgs e)
        {
            try
            {
                // CurrentRow is the row holding the current cell, or null when there is none.
                System.Windows.Forms.DataGridViewRow row = dgv_Mainten_def.CurrentRow;
                MaintenanceDialog dlg = new MaintenanceDialog(row, Chartlabel,cmm, Culture);
                // ShowDialog blocks until the dialog closes, so DialogResult is final by the time
                // it is checked.
                dlg.ShowDialog();
                if (dlg.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    // The definition is read from the dialog before Dispose, while its controls
                    // still exist.
                    MDefData mdef = dlg.extrakt_mdefstructFromDialog();
                    mainten_definition.writeDef(mdef);
                }
                dlg.Dispose();
            }
            catch (Exception ex)
            {
                // Any exception from opening the dialog, reading it or writing the file is logged
                // with the form's own logger and shown to the user, and this form stays open.
                log.append(ex.Message, GeneralApp.LogType.ERROR);
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error");
            }
        }
    }
} // namespace
