#pragma warning disable 1591
namespace GuiTools
{
    partial class MaintenanceDisplay
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.wcv_mainten_meter = new ChartDirector.WinChartViewer();
            this.tableLayout_ltdata_general = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_dd_z = new System.Windows.Forms.Label();
            this.lbl_dd_y = new System.Windows.Forms.Label();
            this.lbl_dd_X = new System.Windows.Forms.Label();
            this.lbl_VMax = new System.Windows.Forms.Label();
            this.lbl_collisions = new System.Windows.Forms.Label();
            this.lbl_probings = new System.Windows.Forms.Label();
            this.lbl_DrivesOff = new System.Windows.Forms.Label();
            this.lbl_DrivesOn = new System.Windows.Forms.Label();
            this.lbl_workinghours = new System.Windows.Forms.Label();
            this.lbl_collisions_value = new System.Windows.Forms.Label();
            this.lbl_probings_value = new System.Windows.Forms.Label();
            this.lbl_DrivesOff_value = new System.Windows.Forms.Label();
            this.lbl_DrivesOn_value = new System.Windows.Forms.Label();
            this.lbl_workinghours_value = new System.Windows.Forms.Label();
            this.lbl_total = new System.Windows.Forms.Label();
            this.lbl_sincelast = new System.Windows.Forms.Label();
            this.lbl_collisions_critical = new System.Windows.Forms.Label();
            this.lbl_collisions_noncritical = new System.Windows.Forms.Label();
            this.lbl_collisions_critical_value = new System.Windows.Forms.Label();
            this.lbl_dd_z_value = new System.Windows.Forms.Label();
            this.lbl_dd_y_value = new System.Windows.Forms.Label();
            this.lbl_dd_x_value = new System.Windows.Forms.Label();
            this.lbl_vmax_val = new System.Windows.Forms.Label();
            this.lbl_collisions_noncritical_value = new System.Windows.Forms.Label();
            this.lbl_workinghours_diff_value = new System.Windows.Forms.Label();
            this.lbl_DrivesOn_diff_value = new System.Windows.Forms.Label();
            this.lbl_DrivesOff_diff_value = new System.Windows.Forms.Label();
            this.lbl_probings_diff_value = new System.Windows.Forms.Label();
            this.lbl_collisions_diff_value = new System.Windows.Forms.Label();
            this.lbl_collisions_critical_diff_value = new System.Windows.Forms.Label();
            this.lbl_collisions_noncritical_diff_value = new System.Windows.Forms.Label();
            this.lbl_vmax_diff_value = new System.Windows.Forms.Label();
            this.lbl_dd_x_diff_value = new System.Windows.Forms.Label();
            this.lbl_dd_z_diff_value = new System.Windows.Forms.Label();
            this.lbl_dd_y_diff_value = new System.Windows.Forms.Label();
            this.lbl_title = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.wcv_mainten_meter)).BeginInit();
            this.tableLayout_ltdata_general.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // wcv_mainten_meter
            // 
            this.wcv_mainten_meter.Location = new System.Drawing.Point(3, 53);
            this.wcv_mainten_meter.Name = "wcv_mainten_meter";
            this.wcv_mainten_meter.Size = new System.Drawing.Size(191, 42);
            this.wcv_mainten_meter.TabIndex = 21;
            this.wcv_mainten_meter.TabStop = false;
            // 
            // tableLayout_ltdata_general
            // 
            this.tableLayout_ltdata_general.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tableLayout_ltdata_general.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayout_ltdata_general.ColumnCount = 3;
            this.tableLayout_ltdata_general.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38.33333F));
            this.tableLayout_ltdata_general.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.22223F));
            this.tableLayout_ltdata_general.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 29.44445F));
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_dd_z, 0, 11);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_dd_y, 0, 10);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_dd_X, 0, 9);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_VMax, 0, 8);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_collisions, 0, 5);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_probings, 0, 4);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_DrivesOff, 0, 3);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_DrivesOn, 0, 2);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_workinghours, 0, 1);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_collisions_value, 1, 5);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_probings_value, 1, 4);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_DrivesOff_value, 1, 3);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_DrivesOn_value, 1, 2);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_workinghours_value, 1, 1);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_total, 1, 0);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_sincelast, 2, 0);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_collisions_critical, 0, 6);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_collisions_noncritical, 0, 7);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_collisions_critical_value, 1, 6);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_dd_z_value, 1, 11);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_dd_y_value, 1, 10);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_dd_x_value, 1, 9);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_vmax_val, 1, 8);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_collisions_noncritical_value, 1, 7);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_workinghours_diff_value, 2, 1);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_DrivesOn_diff_value, 2, 2);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_DrivesOff_diff_value, 2, 3);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_probings_diff_value, 2, 4);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_collisions_diff_value, 2, 5);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_collisions_critical_diff_value, 2, 6);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_collisions_noncritical_diff_value, 2, 7);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_vmax_diff_value, 2, 8);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_dd_x_diff_value, 2, 9);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_dd_z_diff_value, 2, 11);
            this.tableLayout_ltdata_general.Controls.Add(this.lbl_dd_y_diff_value, 2, 10);
            this.tableLayout_ltdata_general.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout_ltdata_general.Location = new System.Drawing.Point(3, 173);
            this.tableLayout_ltdata_general.Name = "tableLayout_ltdata_general";
            this.tableLayout_ltdata_general.RowCount = 12;
            this.tableLayout_ltdata_general.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayout_ltdata_general.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayout_ltdata_general.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayout_ltdata_general.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayout_ltdata_general.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayout_ltdata_general.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayout_ltdata_general.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayout_ltdata_general.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayout_ltdata_general.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayout_ltdata_general.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayout_ltdata_general.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayout_ltdata_general.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayout_ltdata_general.Size = new System.Drawing.Size(593, 251);
            this.tableLayout_ltdata_general.TabIndex = 22;
            // 
            // lbl_dd_z
            // 
            this.lbl_dd_z.AutoSize = true;
            this.lbl_dd_z.Location = new System.Drawing.Point(4, 232);
            this.lbl_dd_z.Name = "lbl_dd_z";
            this.lbl_dd_z.Size = new System.Drawing.Size(14, 13);
            this.lbl_dd_z.TabIndex = 33;
            this.lbl_dd_z.Text = "Z";
            // 
            // lbl_dd_y
            // 
            this.lbl_dd_y.AutoSize = true;
            this.lbl_dd_y.Location = new System.Drawing.Point(4, 211);
            this.lbl_dd_y.Name = "lbl_dd_y";
            this.lbl_dd_y.Size = new System.Drawing.Size(12, 13);
            this.lbl_dd_y.TabIndex = 34;
            this.lbl_dd_y.Text = "y";
            // 
            // lbl_dd_X
            // 
            this.lbl_dd_X.AutoSize = true;
            this.lbl_dd_X.Location = new System.Drawing.Point(4, 190);
            this.lbl_dd_X.Name = "lbl_dd_X";
            this.lbl_dd_X.Size = new System.Drawing.Size(12, 13);
            this.lbl_dd_X.TabIndex = 35;
            this.lbl_dd_X.Text = "x";
            // 
            // lbl_VMax
            // 
            this.lbl_VMax.AutoSize = true;
            this.lbl_VMax.Cursor = System.Windows.Forms.Cursors.Help;
            this.lbl_VMax.Location = new System.Drawing.Point(4, 169);
            this.lbl_VMax.Name = "lbl_VMax";
            this.lbl_VMax.Size = new System.Drawing.Size(32, 13);
            this.lbl_VMax.TabIndex = 24;
            this.lbl_VMax.Text = "vmax";
            // 
            // lbl_collisions
            // 
            this.lbl_collisions.AutoSize = true;
            this.lbl_collisions.Location = new System.Drawing.Point(4, 106);
            this.lbl_collisions.Name = "lbl_collisions";
            this.lbl_collisions.Size = new System.Drawing.Size(49, 13);
            this.lbl_collisions.TabIndex = 19;
            this.lbl_collisions.Text = "collisions";
            // 
            // lbl_probings
            // 
            this.lbl_probings.AutoSize = true;
            this.lbl_probings.Location = new System.Drawing.Point(4, 85);
            this.lbl_probings.Name = "lbl_probings";
            this.lbl_probings.Size = new System.Drawing.Size(63, 13);
            this.lbl_probings.TabIndex = 18;
            this.lbl_probings.Text = "lbl_probings";
            // 
            // lbl_DrivesOff
            // 
            this.lbl_DrivesOff.AutoSize = true;
            this.lbl_DrivesOff.Location = new System.Drawing.Point(4, 64);
            this.lbl_DrivesOff.Name = "lbl_DrivesOff";
            this.lbl_DrivesOff.Size = new System.Drawing.Size(67, 13);
            this.lbl_DrivesOff.TabIndex = 30;
            this.lbl_DrivesOff.Text = "lbl_DrivesOff";
            // 
            // lbl_DrivesOn
            // 
            this.lbl_DrivesOn.AutoSize = true;
            this.lbl_DrivesOn.Location = new System.Drawing.Point(4, 43);
            this.lbl_DrivesOn.Name = "lbl_DrivesOn";
            this.lbl_DrivesOn.Size = new System.Drawing.Size(67, 13);
            this.lbl_DrivesOn.TabIndex = 29;
            this.lbl_DrivesOn.Text = "lbl_DrivesOn";
            // 
            // lbl_workinghours
            // 
            this.lbl_workinghours.AutoSize = true;
            this.lbl_workinghours.Location = new System.Drawing.Point(4, 22);
            this.lbl_workinghours.Name = "lbl_workinghours";
            this.lbl_workinghours.Size = new System.Drawing.Size(86, 13);
            this.lbl_workinghours.TabIndex = 20;
            this.lbl_workinghours.Text = "lbl_workinghours";
            // 
            // lbl_collisions_value
            // 
            this.lbl_collisions_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_collisions_value.AutoSize = true;
            this.lbl_collisions_value.Location = new System.Drawing.Point(316, 106);
            this.lbl_collisions_value.Name = "lbl_collisions_value";
            this.lbl_collisions_value.Size = new System.Drawing.Size(97, 13);
            this.lbl_collisions_value.TabIndex = 22;
            this.lbl_collisions_value.Text = "lbl_collisions_value";
            // 
            // lbl_probings_value
            // 
            this.lbl_probings_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_probings_value.AutoSize = true;
            this.lbl_probings_value.Location = new System.Drawing.Point(318, 85);
            this.lbl_probings_value.Name = "lbl_probings_value";
            this.lbl_probings_value.Size = new System.Drawing.Size(95, 13);
            this.lbl_probings_value.TabIndex = 21;
            this.lbl_probings_value.Text = "lbl_probings_value";
            // 
            // lbl_DrivesOff_value
            // 
            this.lbl_DrivesOff_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_DrivesOff_value.AutoSize = true;
            this.lbl_DrivesOff_value.Location = new System.Drawing.Point(314, 64);
            this.lbl_DrivesOff_value.Name = "lbl_DrivesOff_value";
            this.lbl_DrivesOff_value.Size = new System.Drawing.Size(99, 13);
            this.lbl_DrivesOff_value.TabIndex = 32;
            this.lbl_DrivesOff_value.Text = "lbl_DrivesOff_value";
            // 
            // lbl_DrivesOn_value
            // 
            this.lbl_DrivesOn_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_DrivesOn_value.AutoSize = true;
            this.lbl_DrivesOn_value.Location = new System.Drawing.Point(314, 43);
            this.lbl_DrivesOn_value.Name = "lbl_DrivesOn_value";
            this.lbl_DrivesOn_value.Size = new System.Drawing.Size(99, 13);
            this.lbl_DrivesOn_value.TabIndex = 31;
            this.lbl_DrivesOn_value.Text = "lbl_DrivesOn_value";
            // 
            // lbl_workinghours_value
            // 
            this.lbl_workinghours_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_workinghours_value.AutoSize = true;
            this.lbl_workinghours_value.Location = new System.Drawing.Point(295, 22);
            this.lbl_workinghours_value.Name = "lbl_workinghours_value";
            this.lbl_workinghours_value.Size = new System.Drawing.Size(118, 13);
            this.lbl_workinghours_value.TabIndex = 23;
            this.lbl_workinghours_value.Text = "lbl_workinghours_value";
            // 
            // lbl_total
            // 
            this.lbl_total.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_total.AutoSize = true;
            this.lbl_total.Location = new System.Drawing.Point(386, 1);
            this.lbl_total.Name = "lbl_total";
            this.lbl_total.Size = new System.Drawing.Size(27, 13);
            this.lbl_total.TabIndex = 36;
            this.lbl_total.Text = "total";
            // 
            // lbl_sincelast
            // 
            this.lbl_sincelast.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_sincelast.AutoSize = true;
            this.lbl_sincelast.Location = new System.Drawing.Point(538, 1);
            this.lbl_sincelast.Name = "lbl_sincelast";
            this.lbl_sincelast.Size = new System.Drawing.Size(51, 13);
            this.lbl_sincelast.TabIndex = 37;
            this.lbl_sincelast.Text = "since last";
            // 
            // lbl_collisions_critical
            // 
            this.lbl_collisions_critical.AutoSize = true;
            this.lbl_collisions_critical.Location = new System.Drawing.Point(4, 127);
            this.lbl_collisions_critical.Name = "lbl_collisions_critical";
            this.lbl_collisions_critical.Size = new System.Drawing.Size(82, 13);
            this.lbl_collisions_critical.TabIndex = 38;
            this.lbl_collisions_critical.Text = "critical collisions";
            // 
            // lbl_collisions_noncritical
            // 
            this.lbl_collisions_noncritical.AutoSize = true;
            this.lbl_collisions_noncritical.Location = new System.Drawing.Point(4, 148);
            this.lbl_collisions_noncritical.Name = "lbl_collisions_noncritical";
            this.lbl_collisions_noncritical.Size = new System.Drawing.Size(100, 13);
            this.lbl_collisions_noncritical.TabIndex = 39;
            this.lbl_collisions_noncritical.Text = "noncritical collisions";
            // 
            // lbl_collisions_critical_value
            // 
            this.lbl_collisions_critical_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_collisions_critical_value.AutoSize = true;
            this.lbl_collisions_critical_value.Location = new System.Drawing.Point(280, 127);
            this.lbl_collisions_critical_value.Name = "lbl_collisions_critical_value";
            this.lbl_collisions_critical_value.Size = new System.Drawing.Size(133, 13);
            this.lbl_collisions_critical_value.TabIndex = 40;
            this.lbl_collisions_critical_value.Text = "lbl_collisions_critical_value";
            // 
            // lbl_dd_z_value
            // 
            this.lbl_dd_z_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_dd_z_value.AutoSize = true;
            this.lbl_dd_z_value.Location = new System.Drawing.Point(347, 232);
            this.lbl_dd_z_value.Name = "lbl_dd_z_value";
            this.lbl_dd_z_value.Size = new System.Drawing.Size(66, 13);
            this.lbl_dd_z_value.TabIndex = 28;
            this.lbl_dd_z_value.Text = "lbl_dd_z_val";
            // 
            // lbl_dd_y_value
            // 
            this.lbl_dd_y_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_dd_y_value.AutoSize = true;
            this.lbl_dd_y_value.Location = new System.Drawing.Point(347, 211);
            this.lbl_dd_y_value.Name = "lbl_dd_y_value";
            this.lbl_dd_y_value.Size = new System.Drawing.Size(66, 13);
            this.lbl_dd_y_value.TabIndex = 12;
            this.lbl_dd_y_value.Text = "lbl_dd_y_val";
            // 
            // lbl_dd_x_value
            // 
            this.lbl_dd_x_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_dd_x_value.AutoSize = true;
            this.lbl_dd_x_value.Location = new System.Drawing.Point(353, 190);
            this.lbl_dd_x_value.Name = "lbl_dd_x_value";
            this.lbl_dd_x_value.Size = new System.Drawing.Size(60, 13);
            this.lbl_dd_x_value.TabIndex = 15;
            this.lbl_dd_x_value.Text = "lbl_ddx_val";
            // 
            // lbl_vmax_val
            // 
            this.lbl_vmax_val.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_vmax_val.AutoSize = true;
            this.lbl_vmax_val.Location = new System.Drawing.Point(345, 169);
            this.lbl_vmax_val.Name = "lbl_vmax_val";
            this.lbl_vmax_val.Size = new System.Drawing.Size(68, 13);
            this.lbl_vmax_val.TabIndex = 25;
            this.lbl_vmax_val.Text = "lbl_vmax_val";
            // 
            // lbl_collisions_noncritical_value
            // 
            this.lbl_collisions_noncritical_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_collisions_noncritical_value.AutoSize = true;
            this.lbl_collisions_noncritical_value.Location = new System.Drawing.Point(262, 148);
            this.lbl_collisions_noncritical_value.Name = "lbl_collisions_noncritical_value";
            this.lbl_collisions_noncritical_value.Size = new System.Drawing.Size(151, 13);
            this.lbl_collisions_noncritical_value.TabIndex = 41;
            this.lbl_collisions_noncritical_value.Text = "lbl_collisions_noncritical_value";
            // 
            // lbl_workinghours_diff_value
            // 
            this.lbl_workinghours_diff_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_workinghours_diff_value.AutoSize = true;
            this.lbl_workinghours_diff_value.Location = new System.Drawing.Point(451, 22);
            this.lbl_workinghours_diff_value.Name = "lbl_workinghours_diff_value";
            this.lbl_workinghours_diff_value.Size = new System.Drawing.Size(138, 13);
            this.lbl_workinghours_diff_value.TabIndex = 42;
            this.lbl_workinghours_diff_value.Text = "lbl_workinghours_diff_value";
            // 
            // lbl_DrivesOn_diff_value
            // 
            this.lbl_DrivesOn_diff_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_DrivesOn_diff_value.AutoSize = true;
            this.lbl_DrivesOn_diff_value.Location = new System.Drawing.Point(470, 43);
            this.lbl_DrivesOn_diff_value.Name = "lbl_DrivesOn_diff_value";
            this.lbl_DrivesOn_diff_value.Size = new System.Drawing.Size(119, 13);
            this.lbl_DrivesOn_diff_value.TabIndex = 43;
            this.lbl_DrivesOn_diff_value.Text = "lbl_DrivesOn_diff_value";
            // 
            // lbl_DrivesOff_diff_value
            // 
            this.lbl_DrivesOff_diff_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_DrivesOff_diff_value.AutoSize = true;
            this.lbl_DrivesOff_diff_value.Location = new System.Drawing.Point(490, 64);
            this.lbl_DrivesOff_diff_value.Name = "lbl_DrivesOff_diff_value";
            this.lbl_DrivesOff_diff_value.Size = new System.Drawing.Size(99, 13);
            this.lbl_DrivesOff_diff_value.TabIndex = 44;
            this.lbl_DrivesOff_diff_value.Text = "lbl_DrivesOff_value";
            // 
            // lbl_probings_diff_value
            // 
            this.lbl_probings_diff_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_probings_diff_value.AutoSize = true;
            this.lbl_probings_diff_value.Location = new System.Drawing.Point(474, 85);
            this.lbl_probings_diff_value.Name = "lbl_probings_diff_value";
            this.lbl_probings_diff_value.Size = new System.Drawing.Size(115, 13);
            this.lbl_probings_diff_value.TabIndex = 45;
            this.lbl_probings_diff_value.Text = "lbl_probings_diff_value";
            // 
            // lbl_collisions_diff_value
            // 
            this.lbl_collisions_diff_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_collisions_diff_value.AutoSize = true;
            this.lbl_collisions_diff_value.Location = new System.Drawing.Point(472, 106);
            this.lbl_collisions_diff_value.Name = "lbl_collisions_diff_value";
            this.lbl_collisions_diff_value.Size = new System.Drawing.Size(117, 13);
            this.lbl_collisions_diff_value.TabIndex = 46;
            this.lbl_collisions_diff_value.Text = "lbl_collisions_diff_value";
            // 
            // lbl_collisions_critical_diff_value
            // 
            this.lbl_collisions_critical_diff_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_collisions_critical_diff_value.AutoSize = true;
            this.lbl_collisions_critical_diff_value.Location = new System.Drawing.Point(436, 127);
            this.lbl_collisions_critical_diff_value.Name = "lbl_collisions_critical_diff_value";
            this.lbl_collisions_critical_diff_value.Size = new System.Drawing.Size(153, 13);
            this.lbl_collisions_critical_diff_value.TabIndex = 47;
            this.lbl_collisions_critical_diff_value.Text = "lbl_collisions_critical_diff_value";
            // 
            // lbl_collisions_noncritical_diff_value
            // 
            this.lbl_collisions_noncritical_diff_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_collisions_noncritical_diff_value.AutoSize = true;
            this.lbl_collisions_noncritical_diff_value.Location = new System.Drawing.Point(424, 148);
            this.lbl_collisions_noncritical_diff_value.Name = "lbl_collisions_noncritical_diff_value";
            this.lbl_collisions_noncritical_diff_value.Size = new System.Drawing.Size(165, 20);
            this.lbl_collisions_noncritical_diff_value.TabIndex = 48;
            this.lbl_collisions_noncritical_diff_value.Text = "lbl_collisions_noncritical_diff_value";
            // 
            // lbl_vmax_diff_value
            // 
            this.lbl_vmax_diff_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_vmax_diff_value.AutoSize = true;
            this.lbl_vmax_diff_value.Location = new System.Drawing.Point(489, 169);
            this.lbl_vmax_diff_value.Name = "lbl_vmax_diff_value";
            this.lbl_vmax_diff_value.Size = new System.Drawing.Size(100, 13);
            this.lbl_vmax_diff_value.TabIndex = 49;
            this.lbl_vmax_diff_value.Text = "lbl_vmax_diff_value";
            // 
            // lbl_dd_x_diff_value
            // 
            this.lbl_dd_x_diff_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_dd_x_diff_value.AutoSize = true;
            this.lbl_dd_x_diff_value.Location = new System.Drawing.Point(491, 190);
            this.lbl_dd_x_diff_value.Name = "lbl_dd_x_diff_value";
            this.lbl_dd_x_diff_value.Size = new System.Drawing.Size(98, 13);
            this.lbl_dd_x_diff_value.TabIndex = 51;
            this.lbl_dd_x_diff_value.Text = "lbl_dd_x_diff_value";
            // 
            // lbl_dd_z_diff_value
            // 
            this.lbl_dd_z_diff_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_dd_z_diff_value.AutoSize = true;
            this.lbl_dd_z_diff_value.Location = new System.Drawing.Point(491, 232);
            this.lbl_dd_z_diff_value.Name = "lbl_dd_z_diff_value";
            this.lbl_dd_z_diff_value.Size = new System.Drawing.Size(98, 13);
            this.lbl_dd_z_diff_value.TabIndex = 50;
            this.lbl_dd_z_diff_value.Text = "lbl_dd_z_diff_value";
            // 
            // lbl_dd_y_diff_value
            // 
            this.lbl_dd_y_diff_value.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbl_dd_y_diff_value.AutoSize = true;
            this.lbl_dd_y_diff_value.Location = new System.Drawing.Point(491, 211);
            this.lbl_dd_y_diff_value.Name = "lbl_dd_y_diff_value";
            this.lbl_dd_y_diff_value.Size = new System.Drawing.Size(98, 13);
            this.lbl_dd_y_diff_value.TabIndex = 52;
            this.lbl_dd_y_diff_value.Text = "lbl_dd_y_diff_value";
            // 
            // lbl_title
            // 
            this.lbl_title.AutoSize = true;
            this.lbl_title.BackColor = System.Drawing.Color.Transparent;
            this.lbl_title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_title.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_title.Location = new System.Drawing.Point(3, 0);
            this.lbl_title.Name = "lbl_title";
            this.lbl_title.Size = new System.Drawing.Size(593, 30);
            this.lbl_title.TabIndex = 23;
            this.lbl_title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lbl_title, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.wcv_mainten_meter, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayout_ltdata_general, 0, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(599, 427);
            this.tableLayoutPanel1.TabIndex = 24;
            // 
            // MaintenanceDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "MaintenanceDisplay";
            this.Size = new System.Drawing.Size(599, 427);
            ((System.ComponentModel.ISupportInitialize)(this.wcv_mainten_meter)).EndInit();
            this.tableLayout_ltdata_general.ResumeLayout(false);
            this.tableLayout_ltdata_general.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ChartDirector.WinChartViewer wcv_mainten_meter;
        private System.Windows.Forms.TableLayoutPanel tableLayout_ltdata_general;
        private System.Windows.Forms.Label lbl_workinghours_value;
        private System.Windows.Forms.Label lbl_workinghours;
        private System.Windows.Forms.Label lbl_dd_z_value;
        private System.Windows.Forms.Label lbl_dd_y_value;
        private System.Windows.Forms.Label lbl_dd_x_value;
        private System.Windows.Forms.Label lbl_VMax;
        private System.Windows.Forms.Label lbl_vmax_val;
        private System.Windows.Forms.Label lbl_collisions;
        private System.Windows.Forms.Label lbl_collisions_value;
        private System.Windows.Forms.Label lbl_probings_value;
        private System.Windows.Forms.Label lbl_probings;
        private System.Windows.Forms.Label lbl_DrivesOn;
        private System.Windows.Forms.Label lbl_DrivesOff;
        private System.Windows.Forms.Label lbl_DrivesOn_value;
        private System.Windows.Forms.Label lbl_DrivesOff_value;
        private System.Windows.Forms.Label lbl_dd_z;
        private System.Windows.Forms.Label lbl_dd_X;
        private System.Windows.Forms.Label lbl_dd_y;
        private System.Windows.Forms.Label lbl_total;
        private System.Windows.Forms.Label lbl_sincelast;
        private System.Windows.Forms.Label lbl_collisions_critical;
        private System.Windows.Forms.Label lbl_collisions_noncritical;
        private System.Windows.Forms.Label lbl_collisions_critical_value;
        private System.Windows.Forms.Label lbl_collisions_noncritical_value;
        private System.Windows.Forms.Label lbl_title;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lbl_workinghours_diff_value;
        private System.Windows.Forms.Label lbl_DrivesOn_diff_value;
        private System.Windows.Forms.Label lbl_DrivesOff_diff_value;
        private System.Windows.Forms.Label lbl_probings_diff_value;
        private System.Windows.Forms.Label lbl_collisions_diff_value;
        private System.Windows.Forms.Label lbl_collisions_critical_diff_value;
        private System.Windows.Forms.Label lbl_collisions_noncritical_diff_value;
        private System.Windows.Forms.Label lbl_vmax_diff_value;
        private System.Windows.Forms.Label lbl_dd_x_diff_value;
        private System.Windows.Forms.Label lbl_dd_z_diff_value;
        private System.Windows.Forms.Label lbl_dd_y_diff_value;
    }
}
#pragma warning restore 1591
