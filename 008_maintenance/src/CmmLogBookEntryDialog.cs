/*
 * A modal form collects one log book entry: a user name chosen or typed in an editable combo box,
 * a free-text entry and a hidden entry type. The constructor replaces each caption with text from
 * the supplied label table. OK closes the form only when the text and the user name are non-empty,
 * and the caller then reads the values through Entryvalues.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MaintenanceApp
{
    public class CmmLogBookEntryDialog : System.Windows.Forms.Form
    {
        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CmmLogBookEntryDialog));
            this.lbl_username = new System.Windows.Forms.Label();
            this.username     = new System.Windows.Forms.ComboBox();
            this.lbl_entry    = new System.Windows.Forms.Label();
            this.entrytxt     = new System.Windows.Forms.TextBox();
            this.btn_OK       = new System.Windows.Forms.Button();
            this.btn_cancel   = new System.Windows.Forms.Button();
            this.lbl_entrytype = new System.Windows.Forms.Label();
            this.entrytype     = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            //
            // lbl_username
            // 
            this.lbl_username.AutoSize = true;
            this.lbl_username.Location = new System.Drawing.Point(23, 15);
            this.lbl_username.Name = "lbl_username";
            this.lbl_username.Size = new System.Drawing.Size(53, 13);
            this.lbl_username.TabIndex = 3;
            this.lbl_username.Text = "username";
            // 
            // username
            // 
            this.username.FormattingEnabled = true;
            this.username.Location = new System.Drawing.Point(108, 15);
            this.username.Name = "username";
            this.username.Size = new System.Drawing.Size(166, 21);
            this.username.TabIndex = 4;
            // 
            // lbl_entry
            // 
            this.lbl_entry.AutoSize = true;
            this.lbl_entry.Location = new System.Drawing.Point(37, 52);
            this.lbl_entry.Name = "lbl_entry";
            this.lbl_entry.Size = new System.Drawing.Size(39, 13);
            this.lbl_entry.TabIndex = 5;
            this.lbl_entry.Text = "eintrag";
            // 
            // entrytxt
            // 
            this.entrytxt.Location = new System.Drawing.Point(108, 52);
            this.entrytxt.Name = "entrytxt";
            this.entrytxt.Size = new System.Drawing.Size(286, 20);
            this.entrytxt.TabIndex = 6;
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(243, 75);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(151, 28);
            this.btn_OK.TabIndex = 7;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(78, 75);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(159, 28);
            this.btn_cancel.TabIndex = 8;
            this.btn_cancel.Text = "cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // lbl_entrytype
            // 
            this.lbl_entrytype.AutoSize = true;
            this.lbl_entrytype.Location = new System.Drawing.Point(280, 12);
            this.lbl_entrytype.Name = "lbl_entrytype";
            this.lbl_entrytype.Size = new System.Drawing.Size(59, 13);
            this.lbl_entrytype.TabIndex = 9;
            this.lbl_entrytype.Text = "eingabetyp";
            this.lbl_entrytype.Visible = false;
            // 
            // entrytype
            // 
            this.entrytype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.entrytype.FormattingEnabled = true;
            this.entrytype.Items.AddRange(new object[] {
            "incident" ,
            "Grosse Wartung" ,
            "kleine Wartung" });
            this.entrytype.Location = new System.Drawing.Point(345, 12);
            this.entrytype.Name = "entrytype";
            this.entrytype.Size = new System.Drawing.Size(52, 21);
            this.entrytype.TabIndex = 10;
            this.entrytype.Visible = false;
            // 
            // CmmLogBookEntryDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 119);
            this.Controls.Add(this.entrytype);
            this.Controls.Add(this.lbl_entrytype);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.entrytxt);
            this.Controls.Add(this.lbl_entry);
            this.Controls.Add(this.username);
            this.Controls.Add(this.lbl_username);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CmmLogBookEntryDialog";
            this.Text = "CmmLogBookEntryDialog";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.Label lbl_username;
        private System.Windows.Forms.ComboBox username;
        private System.Windows.Forms.Label lbl_entry;
        private System.Windows.Forms.TextBox entrytxt;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Label lbl_entrytype;
        private System.Windows.Forms.ComboBox entrytype;
        /// <summary>
        /// Label table keyed by names such as CMMLogBook_lbl_ok; a missing key yields null through
        /// 'as string'.
        /// </summary>
        private System.Collections.Hashtable Chartlabel;

        public CmmLogBookEntryDialog(System.Collections.Hashtable chartlabel, List<string> usernameoptions)
        {
            InitializeComponent();
            
            StartPosition                = FormStartPosition.CenterScreen;
            Chartlabel              = chartlabel;                        
            lbl_entry.Text          = Chartlabel["CMMLogBook_lbl_entry"] as string;
            lbl_entrytype.Text      = Chartlabel["CMMLogBook_lbl_entrytype"] as string;
            lbl_username.Text       = Chartlabel["CMMLogBook_lbl_username"] as string;
            btn_OK.Text             = Chartlabel["CMMLogBook_lbl_ok"] as string;
            btn_cancel.Text         = Chartlabel["CMMLogBook_lbl_cancel"] as string;

            // The three items from InitializeComponent are cleared and replaced by one localized
            // entry, which is selected, so EntryType always carries that one text even though the
            // combo box stays hidden.
            entrytype.Items.Clear();
            entrytype.Items.Add(Chartlabel["CMMLogBook_entrytype_customer_incident"] as string);           
            entrytype.Text = entrytype.Items[0].ToString();
           
            foreach(string s in usernameoptions)
            {
                username.Items.Add(s);
            }
            // usernameoptions must hold at least one name, because indexing [0] on an empty list
            // throws.
            username.Text = usernameoptions[0];
        }
        
        private void btn_OK_Click(object sender, EventArgs e)
        {
            // get all txtfield s that are empty
            if (Check_all_Fields())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                // When input is missing the dialog stays open, so the user can correct it.
                MessageBox.Show(Chartlabel["CMMLogBook_MissingValues"] as string);
            }
        }

        private bool Check_all_Fields()
        {
            bool check=true;
            // Only empty text fails; a text made only of spaces passes both checks.
            if (entrytxt.Text.Length == 0)
            {
                check = false;
            }
            if (username.Text.Length == 0)
            {
                check = false;
            }           
            return check;
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

       /// <summary>
       /// The keys UserName, EntryType and EntryTxt hold the current control texts. A modal form is
       /// hidden, not disposed, when it closes, so this still works after ShowDialog returns.
       /// </summary>
       public Dictionary<string,string> Entryvalues()
        {
            Dictionary<string, string> entryvalues = new Dictionary<string, string>();

            entryvalues.Add("UserName", username.Text);
            entryvalues.Add("EntryType", entrytype.Text);
            entryvalues.Add("EntryTxt", entrytxt.Text);
            return entryvalues;
        }
    } // class
} // end of namespace
