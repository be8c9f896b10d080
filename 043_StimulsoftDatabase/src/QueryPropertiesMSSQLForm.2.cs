/*
 * A properties dialog for an MS SQL subquery that edits its TOP clause (row count or percent, WITH
 * TIES) and its GROUP BY options (ALL, WITH CUBE or ROLLUP). LoadProps reads the query's extenders
 * into the controls, and SaveProps writes the controls back to the same extenders. CheckCanClose
 * parses the TOP text before the dialog closes.
 */
using System;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Database
{
	public partial class QueryPropertiesMSSQLForm : BasePropertiesForm
	{
        #region Class Variables
        /// <summary>
        /// These four fields are set only in LoadProps and read in SaveProps, so LoadProps must run
        /// first.
        /// </summary>
        UnionSubQuery usq;
        SQLSubQuerySelectExpression q;
        MSSQLSubQuerySelectExpressionExtender e;

        MSSQLGroupByListExtender g;
        #endregion

        #region Methods
        public QueryPropertiesMSSQLForm()
        {
            // Double buffering is turned on before the controls are created.
            this.DoubleBuffered = true;
            InitializeComponent();

            // Localized texts are applied only outside the designer.
            if (!DesignMode)
            {
                this.Localize();
            }
        }

        private void Localize()
        {
            this.Text = StiLocalization.Get("QueryBuilder", "QueryProperties");

            bOk.Text = StiLocalization.Get("Buttons", "Ok");
            bCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }
        #endregion

        #region override
        protected override void LoadProps()
        {
            base.LoadProps();

            // Each cast throws InvalidCastException if the edited object or its extenders are not
            // the MS SQL types expected here.
            usq = (UnionSubQuery)obj;
            q = (SQLSubQuerySelectExpression)usq.QueryAST;
            e = (MSSQLSubQuerySelectExpressionExtender)q.Extender;

            g = (MSSQLGroupByListExtender)usq.SelectList.GroupByAST.Extender;

            checkboxTop.Checked = (e.Top != null);
            if (e.Top != null)
            {
                // The TOP kind comes from the runtime type, and any TOP that is not a percent node
                // is cast as a row-count node.
                checkboxTopPercent.Checked = e.Top is SQLSubQueryTopPercent;
                if (checkboxTopPercent.Checked)
                    textboxTop.Text = ((SQLSubQueryTopPercent)e.Top).Count.Token;
                else 
                    textboxTop.Text = ((SQLSubQueryTopRows)e.Top).Count.Token;

                checkboxTopWithTies.Checked = e.Top.WithTies != null;
            }

            // Called directly because setting Checked to its current value raises no
            // CheckedChanged, so the enabled state of the TOP controls could otherwise be stale.
            checkboxTop_CheckedChanged(this, EventArgs.Empty);

            checkboxGroupByAll.Checked = g.All;
            // The mapping is None=0, Cube=1 and Rollup=2, and any other value falls back to 0.
            // SaveProps uses the reverse mapping, so the two must change together.
            switch (g.GroupWith)
            {
                case MSSQLGroupByWith.None:
                    comboboxGroupByWith.SelectedIndex = 0;
                    break;

                case MSSQLGroupByWith.Cube:
                    comboboxGroupByWith.SelectedIndex = 1;
                    break;

                case MSSQLGroupByWith.Rollup:
                    comboboxGroupByWith.SelectedIndex = 2;
                    break;

                default:
                    comboboxGroupByWith.SelectedIndex = 0;
                    break;
            }
        }

		protected override void SaveProps()
        {
            base.SaveProps();

            //обработка Top
            if (checkboxTop.Checked)
            {
                // A new TOP node is always built, and the textbox text is copied unchanged as its
                // number token.
                SQLSubQueryTopPart newTop;
                if (checkboxTopPercent.Checked)
                {
                    SQLSubQueryTopPercent nt = new SQLSubQueryTopPercent(e.SyntaxProvider);
                    nt.Count = new AstTokenNumber(e.SyntaxProvider);
                    nt.Count.Token = textboxTop.Text;
                    newTop = nt;
                }
                else
                {
                    SQLSubQueryTopRows nt = new SQLSubQueryTopRows(e.SyntaxProvider);
                    nt.Count = new AstTokenNumber(e.SyntaxProvider);
                    nt.Count.Token = textboxTop.Text;
                    newTop = nt;
                }

                if(checkboxTopWithTies.Checked)
                {
                    if (newTop.WithTies == null)
                        newTop.WithTies = new SQLSubQueryTopWithTies(sp);
                }
                else
                {
                    newTop.WithTies = null;
                }

                // An existing node of the same kind is updated through Assign. It is replaced when
                // there was none or when the kind switched between rows and percent.
                if (e.Top == null)
                    e.Top = newTop;
                else
                    if (e.Top.GetType() != newTop.GetType())
                        e.Top = newTop;
                    else
                        e.Top.Assign(newTop);
            }
            else
            {
                // Clearing the checkbox removes the TOP clause entirely.
                e.Top = null;
            }

            g.All = checkboxGroupByAll.Checked;
            // This reverses the mapping in LoadProps, and an unselected index of -1 falls to None.
            switch(comboboxGroupByWith.SelectedIndex)
            {
                case 0:
                    g.GroupWith = MSSQLGroupByWith.None;
                    break;

                case 1:
                    g.GroupWith = MSSQLGroupByWith.Cube;
                    break;

                case 2:
                    g.GroupWith = MSSQLGroupByWith.Rollup;
                    break;

                default:
                    g.GroupWith = MSSQLGroupByWith.None;
                    break;
            }
        }

		protected override void CheckCanClose()
        {
            base.CheckCanClose();

            // Only whether the parse succeeds matters. For example, "10.5" passes double.Parse in
            // percent mode but makes int.Parse throw FormatException in rows mode, and
            // double.Parse follows the current culture.
            if (checkboxTop.Checked)
            {
                if (checkboxTopPercent.Checked)
                {
                    double topPercentValue = double.Parse(textboxTop.Text); 
                }
                else
                {
                    int topRowsValue = int.Parse(textboxTop.Text);
                }
            }
        }
        #endregion

        #region methods.events
        /// <summary>
        /// Serves both as the event handler and as the direct call from LoadProps, switching all
        /// three TOP controls on or off with the checkbox.
        /// </summary>
        private void checkboxTop_CheckedChanged(object sender, System.EventArgs e)
        {
            textboxTop.Enabled = checkboxTop.Checked;
            checkboxTopPercent.Enabled = checkboxTop.Checked;
            checkboxTopWithTies.Enabled = checkboxTop.Checked;
        }
        #endregion
    }
}
