/*
 * Shows one maintenance definition taken from a grid row in a modal form and returns the edited
 * values. The constructor reads the row's cells and builds a Maintenance from the CMM's lifetime
 * data only to obtain its parameter table. It then fills the two formula editors and the other
 * controls. extrakt_mdefstructFromDialog later reads the controls back into a new MDefData.
 * MaintenID and Domain pass through unchanged, the names are edited as a copy in a separate
 * dialog, and every caption comes from Chartlabel with an English fallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace MaintenanceApp
{
    /// <summary>
    /// Edits one row of Maintenance_definition.xml (a row of the grid of MaintenanceDefinitionDlg).
    /// MaintenID and Domain are carried over unchanged.
    /// </summary>
    public class MaintenanceDialog : System.Windows.Forms.Form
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
            this.lbl_names = new System.Windows.Forms.Label();
            this.btn_names = new System.Windows.Forms.Button();
            this.lbl_note = new System.Windows.Forms.Label();
            this.txt_note = new System.Windows.Forms.TextBox();
            this.expr_formula = new MaintenanceApp.ExpressionEdit();
            this.btn_parameters = new System.Windows.Forms.Button();
            this.expr_nextaction = new MaintenanceApp.ExpressionEdit();
            this.lbl_nochangedays = new System.Windows.Forms.Label();
            this.num_nochangedays = new System.Windows.Forms.NumericUpDown();
            this.lbl_cmmtype = new System.Windows.Forms.Label();
            this.cmb_cmmtype = new System.Windows.Forms.ComboBox();
            this.lbl_workflow = new System.Windows.Forms.Label();
            this.cmb_workflow = new System.Windows.Forms.ComboBox();
            this.chk_active = new System.Windows.Forms.CheckBox();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.num_nochangedays)).BeginInit();
            this.SuspendLayout();
            //
            // lbl_names
            //
            this.lbl_names.AutoSize = true;
            this.lbl_names.Location = new System.Drawing.Point(12, 17);
            this.lbl_names.Name = "lbl_names";
            this.lbl_names.Size = new System.Drawing.Size(40, 13);
            this.lbl_names.TabIndex = 0;
            this.lbl_names.Text = "Name";
            //
            // btn_names
            //
            this.btn_names.Location = new System.Drawing.Point(105, 12);
            this.btn_names.Name = "btn_names";
            this.btn_names.Size = new System.Drawing.Size(132, 23);
            this.btn_names.TabIndex = 1;
            this.btn_names.Text = "Names ...";
            this.btn_names.UseVisualStyleBackColor = true;
            this.btn_names.Click += new System.EventHandler(this.btn_names_Click);
            //
            // lbl_note
            //
            this.lbl_note.AutoSize = true;
            this.lbl_note.Location = new System.Drawing.Point(12, 48);
            this.lbl_note.Name = "lbl_note";
            this.lbl_note.Size = new System.Drawing.Size(30, 13);
            this.lbl_note.TabIndex = 2;
            this.lbl_note.Text = "Note";
            //
            // txt_note
            //
            this.txt_note.Location = new System.Drawing.Point(105, 45);
            this.txt_note.Name = "txt_note";
            this.txt_note.Size = new System.Drawing.Size(397, 20);
            this.txt_note.TabIndex = 3;
            //
            // expr_formula
            //
            this.expr_formula.Location = new System.Drawing.Point(12, 75);
            this.expr_formula.Name = "expr_formula";
            this.expr_formula.Size = new System.Drawing.Size(490, 164);
            this.expr_formula.TabIndex = 4;
            //
            // btn_parameters
            //
            this.btn_parameters.Location = new System.Drawing.Point(370, 245);
            this.btn_parameters.Name = "btn_parameters";
            this.btn_parameters.Size = new System.Drawing.Size(132, 23);
            this.btn_parameters.TabIndex = 5;
            this.btn_parameters.Text = "Parameters ...";
            this.btn_parameters.UseVisualStyleBackColor = true;
            this.btn_parameters.Click += new System.EventHandler(this.btn_parameters_Click);
            //
            // expr_nextaction
            //
            this.expr_nextaction.Location = new System.Drawing.Point(12, 274);
            this.expr_nextaction.Name = "expr_nextaction";
            this.expr_nextaction.Size = new System.Drawing.Size(490, 164);
            this.expr_nextaction.TabIndex = 6;
            //
            // lbl_nochangedays
            //
            this.lbl_nochangedays.AutoSize = true;
            this.lbl_nochangedays.Location = new System.Drawing.Point(12, 452);
            this.lbl_nochangedays.Name = "lbl_nochangedays";
            this.lbl_nochangedays.Size = new System.Drawing.Size(85, 13);
            this.lbl_nochangedays.TabIndex = 7;
            this.lbl_nochangedays.Text = "No change days";
            //
            // num_nochangedays
            //
            this.num_nochangedays.Location = new System.Drawing.Point(140, 450);
            this.num_nochangedays.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.num_nochangedays.Name = "num_nochangedays";
            this.num_nochangedays.Size = new System.Drawing.Size(121, 20);
            this.num_nochangedays.TabIndex = 8;
            //
            // lbl_cmmtype
            //
            this.lbl_cmmtype.AutoSize = true;
            this.lbl_cmmtype.Location = new System.Drawing.Point(12, 482);
            this.lbl_cmmtype.Name = "lbl_cmmtype";
            this.lbl_cmmtype.Size = new System.Drawing.Size(55, 13);
            this.lbl_cmmtype.TabIndex = 9;
            this.lbl_cmmtype.Text = "CMM type";
            //
            // cmb_cmmtype
            //
            this.cmb_cmmtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_cmmtype.FormattingEnabled = true;
            this.cmb_cmmtype.Location = new System.Drawing.Point(140, 479);
            this.cmb_cmmtype.Name = "cmb_cmmtype";
            this.cmb_cmmtype.Size = new System.Drawing.Size(121, 21);
            this.cmb_cmmtype.TabIndex = 10;
            //
            // lbl_workflow
            //
            this.lbl_workflow.AutoSize = true;
            this.lbl_workflow.Location = new System.Drawing.Point(12, 512);
            this.lbl_workflow.Name = "lbl_workflow";
            this.lbl_workflow.Size = new System.Drawing.Size(52, 13);
            this.lbl_workflow.TabIndex = 11;
            this.lbl_workflow.Text = "Workflow";
            //
            // cmb_workflow
            //
            this.cmb_workflow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_workflow.FormattingEnabled = true;
            this.cmb_workflow.Location = new System.Drawing.Point(140, 509);
            this.cmb_workflow.Name = "cmb_workflow";
            this.cmb_workflow.Size = new System.Drawing.Size(121, 21);
            this.cmb_workflow.TabIndex = 12;
            //
            // chk_active
            //
            this.chk_active.AutoSize = true;
            this.chk_active.Location = new System.Drawing.Point(140, 540);
            this.chk_active.Name = "chk_active";
            this.chk_active.Size = new System.Drawing.Size(56, 17);
            this.chk_active.TabIndex = 13;
            this.chk_active.Text = "Active";
            this.chk_active.UseVisualStyleBackColor = true;
            //
            // btn_ok
            //
            this.btn_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_ok.Location = new System.Drawing.Point(370, 575);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(132, 33);
            this.btn_ok.TabIndex = 14;
            this.btn_ok.Text = "OK";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            //
            // btn_cancel
            //
            this.btn_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_cancel.Location = new System.Drawing.Point(220, 575);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(132, 33);
            this.btn_cancel.TabIndex = 15;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            //
            // MaintenanceDialog
            //
            this.AcceptButton = this.btn_ok;
            this.CancelButton = this.btn_cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(516, 620);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.chk_active);
            this.Controls.Add(this.cmb_workflow);
            this.Controls.Add(this.lbl_workflow);
            this.Controls.Add(this.cmb_cmmtype);
            this.Controls.Add(this.lbl_cmmtype);
            this.Controls.Add(this.num_nochangedays);
            this.Controls.Add(this.lbl_nochangedays);
            this.Controls.Add(this.expr_nextaction);
            this.Controls.Add(this.btn_parameters);
            this.Controls.Add(this.expr_formula);
            this.Controls.Add(this.txt_note);
            this.Controls.Add(this.lbl_note);
            this.Controls.Add(this.btn_names);
            this.Controls.Add(this.lbl_names);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MaintenanceDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Maintenance definition";
            ((System.ComponentModel.ISupportInitialize)(this.num_nochangedays)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lbl_names;
        private System.Windows.Forms.Button btn_names;
        private System.Windows.Forms.Label lbl_note;
        private System.Windows.Forms.TextBox txt_note;
        private ExpressionEdit expr_formula;
        private System.Windows.Forms.Button btn_parameters;
        private ExpressionEdit expr_nextaction;
        private System.Windows.Forms.Label lbl_nochangedays;
        private System.Windows.Forms.NumericUpDown num_nochangedays;
        private System.Windows.Forms.Label lbl_cmmtype;
        private System.Windows.Forms.ComboBox cmb_cmmtype;
        private System.Windows.Forms.Label lbl_workflow;
        private System.Windows.Forms.ComboBox cmb_workflow;
        private System.Windows.Forms.CheckBox chk_active;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;

        /// <summary>
        /// Language texts read by Label; must be assigned before set_labels runs.
        /// </summary>
        private Hashtable Chartlabel;
        private string MaintenID;
        private string Domain;
        /// <summary>
        /// Maps each LanguageType name to its Name_&lt;language&gt; cell; it is replaced only when
        /// the names dialog ends with OK.
        /// </summary>
        private Dictionary<string, string> Names;
        private Hashtable Parameters;     // parameters of the Maintenance built from the cmm

        /// <summary>
        /// Dialog of one maintenance definition
        /// </summary>
        /// <param name="row">row of the grid bound to Maintenance_definition.xml</param>
        /// <param name="chartlabel">language specific texts (a missing key falls back to English)</param>
        /// <param name="cmm">the CMM whose data give the formula parameters</param>
        /// <param name="culture">culture of the program</param>
        public MaintenanceDialog(DataGridViewRow row, Hashtable chartlabel, FileData.CMM cmm, CultureInfo culture)
        {
            // Chartlabel is assigned first, and InitializeComponent runs before set_labels,
            // because set_labels reads Chartlabel and writes captions into the controls created
            // there.
            Chartlabel = chartlabel;
            InitializeComponent();
            // Must run before " - MaintenID" is appended to the title below, since it overwrites
            // Text.
            set_labels();

            // This MDefData only feeds the Maintenance and the editors; the returned definition is
            // built afresh in extrakt_mdefstructFromDialog.
            MDefData mdef = new MDefData(GeneralApp.Tools.CurrentLanguage());
            MaintenID = Cell(row, "MaintenID");
            Domain = Cell(row, "Domain");
            foreach (string lang_str in Enum.GetNames(typeof(GeneralApp.LanguageType)))
            {
                mdef.Names[lang_str] = Cell(row, String.Format("Name_{0}", lang_str));
            }
            Names = mdef.Names;
            mdef.Formula = Cell(row, "Formula");
            mdef.FormulaType = Cell(row, "FormulaType");
            mdef.nextactionFormula = Cell(row, "nextactionFormula");
            mdef.Workflow = Cell(row, "WORKFLOW");
            // Domain, NoChangeDays and CMMType must hold an enum name or an integer. An empty or
            // unknown cell makes Enum.Parse or int.Parse throw, and the dialog cannot open. The
            // Maintenance itself is discarded; only its parameters table is kept.
            Parameters = new Maintenance((Maintenanc_Domain_type)Enum.Parse(typeof(Maintenanc_Domain_type), Domain),
                                         int.Parse(Cell(row, "NoChangeDays")),
                                         (GeneralApp.CMM_Type_type)Enum.Parse(typeof(GeneralApp.CMM_Type_type), Cell(row, "CMMType")),
                                         cmm.ltdata, new TimeSpan(), GeneralApp.DataHistoryEventType.INIT, mdef).parameters;

            // controls
            Text = String.Format("{0} - {1}", Text, MaintenID);
            txt_note.Text = Cell(row, "Note");
            // FormulaType must name a FormulaReturnType value, or Enum.Parse throws; the
            // next-action editor is always set to Action.
            expr_formula.SetReturntype((FormulaReturnType)Enum.Parse(typeof(FormulaReturnType), mdef.FormulaType));
            expr_formula.Set_Formula(mdef.Formula, Parameters);
            expr_nextaction.SetReturntype(FormulaReturnType.Action);
            expr_nextaction.Set_Formula(mdef.nextactionFormula, Parameters);
            // NumericUpDown throws for a value outside its range of 0 to 100000.
            num_nochangedays.Value = int.Parse(Cell(row, "NoChangeDays"));
            // Only All and Pro are offered. A stored value not in the list, such as Unknown,
            // leaves nothing selected, and extrakt_mdefstructFromDialog then returns null for
            // CMMType.
            cmb_cmmtype.Items.AddRange(new object[] { GeneralApp.CMM_Type_type.All.ToString(), GeneralApp.CMM_Type_type.Pro.ToString() });
            cmb_cmmtype.SelectedItem = Cell(row, "CMMType");
            cmb_workflow.Items.AddRange(Enum.GetNames(typeof(Workflow_type)));
            cmb_workflow.SelectedItem = mdef.Workflow;
            // "true" in any letter case checks the box; every other text, including "", clears it.
            chk_active.Checked = Cell(row, "Active").ToLower() == "true";
        }

        /// <summary>
        /// The definition as edited in the dialog
        /// </summary>
        /// <returns>MDefData filled from the controls</returns>
        public MDefData extrakt_mdefstructFromDialog()
        {
            // Reads the controls as they are, without checking them. NoChangeDays is written
            // without decimals (30 gives "30") and Active as "true" or "false", the forms the
            // constructor reads back.
            MDefData mdef = new MDefData(GeneralApp.Tools.CurrentLanguage());
            mdef.MaintenID = MaintenID;
            mdef.Domain = Domain;
            mdef.Names = Names;
            mdef.Note = txt_note.Text;
            mdef.Formula = expr_formula.get_FormulaText();
            mdef.FormulaType = expr_formula.Returntype.ToString();
            mdef.nextactionFormula = expr_nextaction.get_FormulaText();
            mdef.NoChangeDays = num_nochangedays.Value.ToString("0");
            mdef.CMMType = cmb_cmmtype.SelectedItem as string;
            mdef.Active = chk_active.Checked ? "true" : "false";
            // Null when no workflow is selected.
            mdef.Workflow = cmb_workflow.SelectedItem as string;
            return mdef;
        }

        private static string Cell(DataGridViewRow row, string column)
        {
            // Convert.ToString turns a null cell value into "", so absent names or notes read as
            // empty; a column name not in the grid throws.
            return Convert.ToString(row.Cells[column].Value);
        }

        /// <summary>
        /// Text of Chartlabel[key], or the English text if there is no such key
        /// </summary>
        private string Label(string key, string english)
        {
            // A key that is missing, or that holds something other than a string, falls back to
            // the English text.
            return Chartlabel[key] as string ?? english;
        }

        private void set_labels()
        {
            Text = Label("MaintenanceDialog_Title", "Maintenance definition");
            lbl_names.Text = Label("MaintenanceDialog_lbl_names", "Name");
            btn_names.Text = Label("MaintenanceDialog_btn_names", "Names ...");
            lbl_note.Text = Label("MaintenanceDialog_lbl_note", "Note");
            btn_parameters.Text = Label("MaintenanceDialog_btn_parameters", "Parameters ...");
            lbl_nochangedays.Text = Label("MaintenanceDialog_lbl_nochangedays", "No change days");
            lbl_cmmtype.Text = Label("MaintenanceDialog_lbl_cmmtype", "CMM type");
            lbl_workflow.Text = Label("MaintenanceDialog_lbl_workflow", "Workflow");
            chk_active.Text = Label("MaintenanceDialog_chk_active", "Active");
            btn_ok.Text = Label("MaintenanceDialog_btn_ok", "OK");
            btn_cancel.Text = Label("MaintenanceDialog_btn_cancel", "Cancel");

            // Both editors share the formula, result and type captions and differ only in their
            // box title.
            expr_formula.set_labels(ExpressionLabels(Label("MaintenanceDialog_box_formula", "Formula")));
            expr_nextaction.set_labels(ExpressionLabels(Label("MaintenanceDialog_box_nextaction", "Next action")));
        }

        /// <summary>
        /// the four labels ExpressionEdit.set_labels needs
        /// </summary>
        private Hashtable ExpressionLabels(string title)
        {
            Hashtable labels = new Hashtable();
            labels.Add("box_title", title);
            labels.Add("lbl_formula", Label("MaintenanceDialog_lbl_formula", "Formula"));
            labels.Add("lbl_result", Label("MaintenanceDialog_lbl_result", "Result"));
            labels.Add("lbl_type", Label("MaintenanceDialog_lbl_type", "Type"));
            return labels;
        }

        private void btn_names_Click(object sender, EventArgs e)
        {
            // The names dialog gets a copy, so Cancel leaves Names untouched; OK replaces Names
            // with the dialog's DATA.
            using (Edit_Names dlg = new Edit_Names(new Dictionary<string, string>(Names)))
            {
                dlg.Text = lbl_names.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    Names = dlg.DATA;
                }
            }
        }

        /// <summary>
        /// shows the parameters of the formula with their values
        /// </summary>
        private void btn_parameters_Click(object sender, EventArgs e)
        {
            // Lists each parameter found in the formula editor's current text (not the next-action
            // formula), matched against Parameters without regard to case. A name that is absent,
            // or whose value is null, shows the "not available" text.
            Hashtable shown = new Hashtable();
            foreach (string param in new ParameterFinder(expr_formula.get_FormulaText()).Parameters)
            {
                object value = null;
                foreach (DictionaryEntry entry in Parameters)   // ParameterFinder gives the names in upper case
                {
                    if (String.Equals(entry.Key as string, param, StringComparison.OrdinalIgnoreCase))
                    {
                        value = entry.Value;
                        break;
                    }
                }
                shown[param] = value ?? Label("MaintenanceDialog_not_available", "not available");
            }
            using (ParameterDisplay display = new ParameterDisplay(shown))
            {
                display.ShowDialog(this);
            }
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal form and makes ShowDialog return this value.
            DialogResult = DialogResult.OK;
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
} // namespace
