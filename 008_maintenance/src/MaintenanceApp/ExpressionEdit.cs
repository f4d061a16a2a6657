/*
 * A WinForms user control for editing one formula, showing its live result and choosing the kind
 * of result it must produce. Each edit of the formula text box runs calculate_formula, which hands
 * the text to a MaintenExpression, evaluates it, and shows either the value or the exception
 * message framed as ">>>message<<<". The outcome is stored in IsValid, and Changed is raised only
 * after a successful evaluation. Value and ValueIsOK read IsValid and the chosen return type. The
 * test fixture checks that set_labels rejects a label table with a missing key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MaintenanceApp;
using System.Collections;

using csUnit;


namespace MaintenanceApp
{
	
	/// <summary>
	/// 
	/// ExpressionEdit
	/// 
	/// </summary>
	public class ExpressionEdit : System.Windows.Forms.UserControl
	{

		
        #region private

        /// <summary>
        /// Caption texts keyed by control name; the table from the last set_labels call is kept as
        /// given.
        /// </summary>
        private Hashtable Labels;
		private MaintenExpression mexpression;
		private FormulaReturnType returntype;
		public event ChangedEventHandler Changed;
		private System.Windows.Forms.GroupBox box_title;
		private System.Windows.Forms.Label lbl_result_value;
		private System.Windows.Forms.Label lbl_result;
		private System.Windows.Forms.TextBox txtbox_Formula;
		private System.Windows.Forms.Label lbl_formula;
		private System.Windows.Forms.Label lbl_type;
		private System.Windows.Forms.ComboBox combo_type;
		/// <summary>
		/// True only when the latest calculate_formula ran without an exception; ValueIsOK and
		/// Value depend on it.
		/// </summary>
		private bool IsValid;
    	#endregion

		#region properties


		public FormulaReturnType Returntype
		{	set
			{ returntype = value;
			}
			get
			{ return returntype;
			}
		}



		#endregion
		
		#region init
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ExpressionEdit()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

			// InitializeComponent must run first, because calculate_formula reads txtbox_Formula
			// and writes lbl_result_value.
			Returntype = FormulaReturnType.Number;
			IsValid = false;
			// The placeholder text is replaced at once: calculate_formula copies the text box
			// content into the expression, so the first result reflects the empty initial box.
			mexpression = new MaintenExpression("1");
			calculate_formula();
			
		}
		
		/// <summary>
		/// Items are appended, not cleared, on each call; Action mode offers only Action, while any
		/// other mode offers every name except Action.
		/// </summary>
		public void SetReturntype(FormulaReturnType newreturntype)
		{
			if (newreturntype == FormulaReturnType.Action)
            {
                combo_type.Items.Add(newreturntype.ToString());
            }
            else
            {
                foreach(string enumtext in Enum.GetNames(typeof(FormulaReturnType)))
                {
                    if (enumtext != Enum.GetName (typeof(FormulaReturnType), FormulaReturnType.Action))
                    {
                        combo_type.Items.Add(enumtext);
                    }
                }
            }
			            
            Returntype = newreturntype;
            // Setting the combo text fires combo_type_TextChanged, which parses the name back into
            // returntype and evaluates the formula again.
            combo_type.Text = newreturntype.ToString ();
        }
        
		public void set_labels (Hashtable newlabels)
		{
			Labels = newlabels;
			
			
			Hashtable controlsByKey = new Hashtable();
			
			controlsByKey.Add ("box_title", box_title);
			controlsByKey.Add ("lbl_formula", lbl_formula );
			controlsByKey.Add ("lbl_result", lbl_result );
			controlsByKey.Add ("lbl_type", lbl_type );
				
			// Hashtable key order is not insertion order, so captions before the first missing key
			// may already be applied when the exception is thrown.
			foreach (string s in controlsByKey.Keys)
			{
				if (Labels.ContainsKey(s))
				{
					((Control)controlsByKey[s]).Text = (Labels[s] as string);
				}
				else
				{
					string message = string.Format( "Missing key :{0}",s);
					throw new ArgumentException(message);
					
				}			
			}
			    				
		}
		#endregion

		#region logic
		/// <summary>
		/// 
		/// ValueIsOK
		/// 
		/// </summary>
        public bool ValueIsOK()
        {
            
            
            
            bool ret = false;
            if (!IsValid) { return ret; }

			// Only Interval, Number and Action are accepted once the formula is valid; any other
			// value yields false.
			switch (returntype)
			{
				case FormulaReturnType.Interval:
					
					ret = true;
					break;

                case FormulaReturnType.Number:
					
					ret = true;
					break;

				case FormulaReturnType.Action:
					
                    ret = true;
					break;

				

				default:
					
					ret = false;
					break;

			} // switch 


			return ret;
			
        }
        
        /// <summary>
        ///   
        ///   get_FormulaText
        ///
        /// </summary>
        public string get_FormulaText()
        {
            return txtbox_Formula.Text;
        }
        
       
        /// <summary>
        ///   
        /// Value
        ///
        /// </summary>
        public Object Value()
        {
            if (!ValueIsOK())
            {
                return null;
            }
            else
            {
                // Evaluates again instead of reading the label, so the result reflects the current
                // parameters; the value is returned in its string form.
                return mexpression.Evaluate().ToString();
            }
        }
        
        private void txtbox_Formula_TextChanged(object sender, System.EventArgs e)
        {
            calculate_formula();
        }



		protected virtual void OnChanged(EventArgs e)
		{
			if (Changed != null) Changed(this, e);
		}



	#endregion

	#region helper

	
		
		
        private void calculate_formula()
        {
			try
			{
				// Any exception, whether from building the expression from the text or from
				// evaluating it, lands in the catch below.
				mexpression.Expression_txt = txtbox_Formula.Text;
				lbl_result_value.Text = mexpression.Evaluate().ToString();
				IsValid = true;
			}
			catch (Exception exc)
			{
				lbl_result_value.Text = string.Format(">>>{0}<<<",exc.Message);
				IsValid = false;
			}
			

			// Subscribers are told only about formulas that evaluated, never about failed ones.
			if (IsValid)
			{
				OnChanged(EventArgs.Empty);
			}
        }

        public void Set_Formula (string formula_txt , Hashtable newparams)
        {
            // Parameters are set before the text because assigning the text fires TextChanged,
            // which evaluates at once. If the text equals the current one, no TextChanged fires
            // and nothing is evaluated again.
            mexpression.parameters = newparams;
            txtbox_Formula.Text = formula_txt;
        }

		#endregion
		
		private void combo_type_TextChanged(object sender, System.EventArgs e)
		{
            returntype = (FormulaReturnType) Enum.Parse(typeof(FormulaReturnType), combo_type.Text);
			calculate_formula();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.box_title = new System.Windows.Forms.GroupBox();
			this.combo_type = new System.Windows.Forms.ComboBox();
			this.lbl_type = new System.Windows.Forms.Label();
			this.lbl_result_value = new System.Windows.Forms.Label();
			this.lbl_result = new System.Windows.Forms.Label();
			this.txtbox_Formula = new System.Windows.Forms.TextBox();
			this.lbl_formula = new System.Windows.Forms.Label();
			this.box_title.SuspendLayout();
			this.SuspendLayout();
			// 
			// box_title
			// 
			this.box_title.BackColor = System.Drawing.SystemColors.Control;
			this.box_title.Controls.Add(this.combo_type);
			this.box_title.Controls.Add(this.lbl_type);
			this.box_title.Controls.Add(this.lbl_result_value);
			this.box_title.Controls.Add(this.lbl_result);
			this.box_title.Controls.Add(this.txtbox_Formula);
			this.box_title.Controls.Add(this.lbl_formula);
			this.box_title.Dock = System.Windows.Forms.DockStyle.Fill;
			this.box_title.Location = new System.Drawing.Point(0, 0);
			this.box_title.Name = "box_title";
			this.box_title.Size = new System.Drawing.Size(490, 164);
			this.box_title.TabIndex = 5;
			this.box_title.TabStop = false;
			this.box_title.Text = "box_title";
			// 
			// combo_type
			// 
			this.combo_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combo_type.FormattingEnabled = true;
			this.combo_type.Location = new System.Drawing.Point(93, 121);
			this.combo_type.Name = "combo_type";
			this.combo_type.Size = new System.Drawing.Size(121, 21);
			this.combo_type.TabIndex = 10;
			this.combo_type.TextChanged += new System.EventHandler(this.combo_type_TextChanged);
			// 
			// lbl_type
			// 
			this.lbl_type.AutoSize = true;
			this.lbl_type.Location = new System.Drawing.Point(18, 121);
			this.lbl_type.Name = "lbl_type";
			this.lbl_type.Size = new System.Drawing.Size(43, 13);
			this.lbl_type.TabIndex = 8;
			this.lbl_type.Text = "lbl_type";
			// 
			// lbl_result_value
			// 
			this.lbl_result_value.AutoSize = true;
			this.lbl_result_value.Location = new System.Drawing.Point(90, 82);
			this.lbl_result_value.Name = "lbl_result_value";
			this.lbl_result_value.Size = new System.Drawing.Size(80, 13);
			this.lbl_result_value.TabIndex = 7;
			this.lbl_result_value.Text = "lbl_result_value";
			// 
			// lbl_result
			// 
			this.lbl_result.AutoSize = true;
			this.lbl_result.Location = new System.Drawing.Point(18, 82);
			this.lbl_result.Name = "lbl_result";
			this.lbl_result.Size = new System.Drawing.Size(48, 13);
			this.lbl_result.TabIndex = 6;
			this.lbl_result.Text = "lbl_result";
			// 
			// txtbox_Formula
			// 
			this.txtbox_Formula.Location = new System.Drawing.Point(93, 31);
			this.txtbox_Formula.Name = "txtbox_Formula";
			this.txtbox_Formula.Size = new System.Drawing.Size(391, 20);
			this.txtbox_Formula.TabIndex = 5;
			this.txtbox_Formula.TextChanged += new System.EventHandler(this.txtbox_Formula_TextChanged);
			// 
			// lbl_formula
			// 
			this.lbl_formula.AutoSize = true;
			this.lbl_formula.Location = new System.Drawing.Point(18, 38);
			this.lbl_formula.Name = "lbl_formula";
			this.lbl_formula.Size = new System.Drawing.Size(57, 13);
			this.lbl_formula.TabIndex = 0;
			this.lbl_formula.Text = "lbl_formula";
			// 
			// ExpressionEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.box_title);
			this.Name = "ExpressionEdit";
			this.Size = new System.Drawing.Size(490, 164);
			this.box_title.ResumeLayout(false);
			this.box_title.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}


	/// <summary>
	/// 
	/// ExpressionEdit_tests
	/// 
	/// </summary>
	[ TestFixture() ]
    public class ExpressionEdit_tests
    {
		[ Test()]
		public void Constructor_labels()
		{
			Hashtable myLabels = new Hashtable();
			
			
			myLabels.Add ("box_title" , "Labelbox_title");
			myLabels.Add ("lbl_formula" , "label lbl_formula" );
			myLabels.Add ("lbl_result" , " label  lbl_result" );
			myLabels.Add ("lbl_type" , " label  lbl_type" );

			ExpressionEdit eedit = new ExpressionEdit ();
			
			eedit.set_labels (myLabels);
			
			System.Collections.Generic.List<object> objs = new System.Collections.Generic.List<object>();

			objs.Add (eedit);

			myLabels.Remove ("lbl_formula");
			int anzFehler = 0;
			try
			{
				// After lbl_formula is removed, set_labels is expected to throw, so eedit2 never
				// reaches the list and the error count becomes 1.
				ExpressionEdit eedit2 = new ExpressionEdit ();
				eedit2.set_labels (myLabels);
				objs.Add (eedit2);
			}
			catch (Exception exc)
			{
				string txt = "Missing key :lbl_formula";
				Assert.Equals (txt,exc.Message);
				anzFehler++;
			}

			Assert.AreInstancesOfType (typeof(ExpressionEdit),objs);
			Assert.Equals (1,anzFehler);

		}

    
    }

}
