/*
 * Defines a WinForms dialog for filling in an SQL source before it runs. It adds one row per
 * braced expression piece of the command (when the source allows expressions) and one per SQL
 * parameter, each a label plus an editor, growing the form 24 pixels per row. On any close except
 * Cancel, ThisClosed rebuilds the command into Value from the expression boxes and writes each
 * editor's content, converted to the parameter's type, into ParameterValue. The constructor and
 * ThisClosed share the editor list, the parameter-to-editor map and the expression pieces.
 */
#region Usings
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls;
using StiForm = Stimulsoft.Controls.StiForm;
#endregion

namespace Stimulsoft.Report.Dictionary.Design
{
	public class StiSqlExpressionsForm : StiForm
	{
        #region StiLabel
        /// <summary>
        /// Draws its text on one line, vertically centred and cut with an ellipsis, so long
        /// parameter names stay inside their 148-pixel cell.
        /// </summary>
        [ToolboxItem(false)]
        internal class StiLabel : Label
        {

            #region Methods
            /// <summary>
            /// Paints the control.
            /// </summary>
            /// <param name="e">The PaintEventArgs to use.</param>
            protected override void OnPaint(PaintEventArgs e)
            {
                using (StringFormat format = new StringFormat())
                {
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;
                    format.FormatFlags = StringFormatFlags.NoWrap;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    e.Graphics.DrawString(this.Text, this.Font, SystemBrushes.ControlText, ClientRectangle, format);
                }
            }
            #endregion
        }
        #endregion

		private Button btCancel;
		private Button btOk;
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Starts as the source's SQL command and is replaced on close only by a non-blank rebuilt
        /// text.
        /// </summary>
        public string Value;
        /// <summary>
        /// Becomes true once any row is added; it stays false when there is nothing to edit.
        /// </summary>
        public bool CheckResult = false;

        private StiReport report;
        private StiSqlSource sqlSource;
        /// <summary>
        /// Holds every editor in creation order, with expression text boxes first and parameter
        /// editors after them. ThisClosed reads the expression boxes from index 0 onward.
        /// </summary>
        private ArrayList texts = new ArrayList();
        private List<string> exps = new List<string>();
        /// <summary>
        /// Maps each parameter object to the editor created for it, so ThisClosed can find the
        /// control per parameter.
        /// </summary>
        private Hashtable parameters = new Hashtable();
		
		public StiSqlExpressionsForm(StiSqlSource source, List<string> exps, StiReport report)
		{
			InitializeComponent();

		    // In design mode the constructor stops here, leaving the fields unset.
		    if (base.DesignMode) return;
            this.sqlSource = source;

            this.Value = source.SqlCommand;
            this.exps = exps;
            this.Text = Base.Localization.StiLocalization.Get("FormTitles", "SqlExpressionsForm");

            this.report = report;

            // Gives the y position of the next row. Each row adds 24 to both it and the form
            // height, so two rows sit at 4 and 28 and the form grows by 48.
            int top = 4;
		    bool firstInit = true;

		    #region Add parameters controls

		    if (source.AllowExpressions)
		    {
		        for (int index = 0; index < exps.Count; index++)
		        {
		            string exp = exps[index];
		            // A piece qualifies when it has at least two characters and starts with '{'.
		            // For example, "{Name}" gets a row, while "{" alone or plain SQL text does
		            // not. The label shows the raw piece, and the box is prefilled from
		            // GetExpressionResult.
		            if ((exp != null) && (exp.Length > 1) && (exp[0] == '{'))
		            {
		                Label label = new Label {Left = 4, Top = top, Width = 148, Height = 20, Text = exp};

		                TextBox text = new TextBox {Left = 154, Top = top, Width = 100, Height = 16, Text = this.GetExpressionResult(exp)};
		                this.texts.Add(text);

		                this.Controls.Add(label);
		                this.Controls.Add(text);

		                // Only the first editor added, whether an expression or a parameter row,
		                // receives the focus call.
		                if (firstInit)
		                {
		                    text.Focus();
		                }

		                top += 24;
		                Height += 24;
		                CheckResult = true;

		                firstInit = false;
		            }
		        }
		    }
		    #endregion

            #region Add sql parameters controls
            if (sqlSource != null)
		    {
		        foreach (StiDataParameter parameter in source.Parameters)
		        {
		            Type type = source.ConvertDbTypeToType(parameter.Type);

		            //Label
		            StiLabel label = new StiLabel {Left = 4, Top = top, Width = 148, Height = 20, Text = parameter.Name};
                    Controls.Add(label);

		            // The date picker is not set from the parameter, so it opens at the control's
		            // default value.
		            if (type == typeof(DateTime))
		            {
		                DateTimePicker dateTimePicker = new DateTimePicker
		                {
		                    Left = 154, Top = top, Width = 100, Height = 16, Format = DateTimePickerFormat.Short
		                };

		                this.texts.Add(dateTimePicker);
                        this.parameters[parameter] = dateTimePicker;
		                Controls.Add(dateTimePicker);

		                if (firstInit)
		                {
		                    dateTimePicker.Focus();
		                }
		            }
		            else if (type == typeof(bool))
		            {
		                CheckBox checkBox = new CheckBox { Left = 154, Top = top, Width = 100, Height = 16 };
		                // The box starts from the stored value, else from an expression such as "true".
		                checkBox.Checked = bool.TryParse(Convert.ToString(parameter.GetParameterValue() ?? parameter.Expression), out var flag) && flag;

		                this.texts.Add(checkBox);
		                this.parameters[parameter] = checkBox;
		                Controls.Add(checkBox);

		                if (firstInit)
		                {
		                    checkBox.Focus();
		                }
		            }
		            else
		            {
		                TextBox text = new TextBox();
		                if (type != typeof(string))
		                {
		                    text.TextAlign = HorizontalAlignment.Right;
		                }
		                text.Left = 154;
		                text.Top = top;
		                text.Width = 100;
		                text.Height = 16;
		                // Prefills the box the same way as expression rows. The result is empty
		                // unless the expression names a dictionary variable or a component's Text
		                // or Value.
		                text.Text = this.GetExpressionResult(parameter.Expression);
		                this.texts.Add(text);
		                this.parameters[parameter] = text;
		                Controls.Add(text);

		                if (firstInit)
		                {
		                    text.Focus();
		                }
		            }

		            top += 24;
		            Height += 24;
		            CheckResult = true;
		            firstInit = false;

		        }
            }
            #endregion

            // Large tab indexes place OK and then Cancel after the editors added above.
            this.btCancel.TabIndex = 1001;
            this.btOk.TabIndex = 1000;
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing) 
			{
				if ( components != null ) 
				{
					components.Dispose();
					components = null;
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Both buttons are anchored bottom-right, so they move down as the constructor increases
		/// Height. The client height of 39 holds just the buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.btCancel = new System.Windows.Forms.Button();
			this.btOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btCancel
			// 
			this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(336, 8);
			this.btCancel.UseVisualStyleBackColor = true;
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(75, 23);
			this.btCancel.TabIndex = 6;
			this.btCancel.Text = "Cancel";
			// 
			// btOk
			// 
			this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOk.UseVisualStyleBackColor = true;
			this.btOk.Location = new System.Drawing.Point(256, 8);
			this.btOk.Name = "btOk";
			this.btOk.Size = new System.Drawing.Size(75, 23);
			this.btOk.TabIndex = 5;
			this.btOk.Text = "Ok";
			// 
			// StiSqlExpressionsForm
			// 
			this.AcceptButton = this.btOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(250)), ((System.Byte)(250)), ((System.Byte)(250)));
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(418, 39);
			this.Controls.Add(this.btOk);
			this.Controls.Add(this.btCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiSqlExpressionsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "StiSqlExpressionForm";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ThisClosed);
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Drops the first and last characters and returns the value of a dictionary variable with
        /// the remaining name. Failing that, if the text after the last dot is "text" or "value" in
        /// any case, it looks up the component named by the part before the dot. For example,
        /// "{Edit1.Text}" yields the text of text-box control Edit1, and "{Date1.Value}" yields the
        /// date picker's value as a string.
        /// </summary>
        private string GetExpressionResult(string exp)
        {
            if (string.IsNullOrEmpty(exp))
                return string.Empty;

            // Any exception during the lookup is swallowed, and the method then returns an empty
            // string.
            try
            {
                exp = exp.Substring(1, exp.Length - 2);
                foreach (StiVariable variable in report.Dictionary.Variables)
                {
                    if (variable.Name == exp)
                        return variable.Value;
                }

                // The last dot is used, so in "a.b.Text" the component name is "a.b".
                int pos = exp.LastIndexOf(".", StringComparison.InvariantCulture);
                if (pos != -1)
                {
                    string textOrValue = exp.Substring(pos + 1);
                    if ((textOrValue.ToLower(CultureInfo.InvariantCulture) == "text") ||
                        (textOrValue.ToLower(CultureInfo.InvariantCulture) == "value"))
                    {
                        exp = exp.Substring(0, pos);
                        StiComponentsCollection comps = report.GetComponents();
                        StiComponent comp = comps[exp];
                        if (comp != null)
                        {
                            if( (comp is IStiTextBoxControl) && (textOrValue.ToLower(CultureInfo.InvariantCulture) == "text"))
                                return ((IStiTextBoxControl)comp).Text;

                            if ((comp is IStiDateTimePickerControl) && (textOrValue.ToLower(CultureInfo.InvariantCulture) == "value"))
                                return ((IStiDateTimePickerControl)comp).Value.ToString();
                        }
                    }
                }
            }
            catch
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Runs after the form closes; a Cancel result leaves Value and every parameter untouched.
        /// </summary>
        private void ThisClosed(object sender, FormClosedEventArgs e)
		{
		    if (this.DialogResult == DialogResult.Cancel)
		        return;

		    string text = string.Empty;
            int textBoxIndex = 0;
            // Concatenates the pieces and replaces each qualifying one with the next expression
            // box. For example, pieces "select * from T where id = " and "{Id}" with the box
            // holding "5" give "select * from T where id = 5".
            for (int index = 0; index < exps.Count; index++)
            {
                string exp = exps[index];
                if (sqlSource.AllowExpressions && (exp != null) && (exp.Length > 1) && (exp[0] == '{'))
                {
                    // Uses the same test as the constructor, so the index stays in step with the
                    // expression boxes at the front of texts.
                    text += ((TextBox)texts[textBoxIndex++]).Text;
                }
                else
                {
                    text += exp;
                }
            }
            if (!string.IsNullOrWhiteSpace(text)) this.Value = text;

		    #region Parameters
            if (sqlSource != null)
            {
                // The current culture's decimal separator is used to normalise decimal and double
                // input below.
                string separator = Application.CurrentCulture.NumberFormat.NumberDecimalSeparator;

                foreach (StiDataParameter parameter in sqlSource.Parameters)
                {
                    try
                    {
                        // Date pickers and check boxes store their value directly; other
                        // parameters are parsed from the text box according to the converted type.
                        var control = this.parameters[parameter] as Control;

                        if (control is DateTimePicker)
                        {
                            parameter.ParameterValue = ((DateTimePicker)control).Value;
                        }
                        else if (control is CheckBox)
                        {
                            parameter.ParameterValue = ((CheckBox)control).Checked;
                        }
                        else
                        {
                            Type type = sqlSource.ConvertDbTypeToType(parameter.Type);

                            string value = ((TextBox)control).Text;

                            if (type == typeof(string))
                            {
                                parameter.ParameterValue = value;
                            }
                            else if (type == typeof(Int64))
                            {
                                // long.Parse, like the later parses, throws on malformed text.
                                // That exception is caught below for this parameter only.
                                parameter.ParameterValue = long.Parse(value);
                            }
                            else if (type == typeof(decimal))
                            {
                                // Dots are turned into commas and commas into the culture
                                // separator, so "1.5" and "1,5" both parse as one and a half under
                                // either separator.
                                parameter.ParameterValue = decimal.Parse((value.Replace(".", ",")).Replace(",", separator));
                            }
                            else if (type == typeof(double))
                            {
                                parameter.ParameterValue = double.Parse((value.Replace(".", ",")).Replace(",", separator));
                            }
                            else if (type == typeof(Guid))
                            {
                                parameter.ParameterValue = new Guid(value);
                            }
                            else
                            {
                                try
                                {
                                    // For other types a failed conversion is ignored, and the
                                    // parameter keeps its previous value.
                                    parameter.ParameterValue = Stimulsoft.Base.StiConvert.ChangeType(value, type);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Parse failures are reported to the user, and the loop continues with the
                        // next parameter.
                        StiExceptionProvider.Show(ex);
                    }
                }
			}
			#endregion
		}
	}
}
