/*
 * Shows the entries of a string-to-string dictionary in an editable grid and hands them back on
 * request. The constructor keeps the caller's dictionary itself rather than a copy, copies each
 * pair into a list of key_pair items and binds that list to the grid. Reading DATA copies the list
 * back into that same dictionary and returns it, so the caller's object is changed in place. The
 * OK and cancel buttons only set DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MaintenanceApp
{
    public class Edit_Names : Form
    {
        private DataGridView dataGridView1;
        private Button btn_OK;
        private Button btn_cancel;
        private Dictionary<string, string> MyData;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(28, 23);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(360, 162);
            this.dataGridView1.TabIndex = 0;
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.Location = new System.Drawing.Point(245, 205);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(143, 23);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_cancel.Location = new System.Drawing.Point(78, 205);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(143, 23);
            this.btn_cancel.TabIndex = 2;
            this.btn_cancel.Text = "cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // Edit_Names
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 240);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.dataGridView1);
            this.Name = "Edit_Names";
            this.Text = "Edit_Names";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
        
        /// <summary>
        /// returns the Data that is returned from the dialog-gridfill
        /// </summary>
        public Dictionary<string, string> DATA
        {
            get
            {
                this.writekeypairlisttoData();
                return MyData;
            }
        }

        
        /// <summary>
        /// Write the KeyPairlist in DATA
        /// </summary>
        private void writekeypairlisttoData()
        {
            foreach (var item in keypairlist)
            {
                // The indexer overwrites an existing key or adds a new one, so an item whose key
                // matches no existing key adds an entry and leaves the earlier entry in place.
                MyData[item.key] = item.value;
            }
        }
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// datagridview with langdata
        /// </summary>
        /// <param name="langdata"></param>
        public Edit_Names(Dictionary<string, string> langdata)
        {
            MyData = langdata;
            InitializeComponent();
            // filldatagrid needs MyData assigned and the grid created by InitializeComponent,
            // hence this order.
            filldatagrid();
        }

        private void filldatagrid()
        {
            fillkeypairlist();
            dataGridView1.DataSource = keypairlist;
        }

        List<key_pair> keypairlist;
        private void fillkeypairlist()
        {
            keypairlist = new List<key_pair>();
            foreach( var key in MyData.Keys)
            {
                keypairlist.Add(new key_pair(key,MyData[key]));
            }
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
