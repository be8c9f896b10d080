/*
 * Provides the dialog that edits a math formula component's LaTeX expression in the designer. The
 * constructor stores the designer control and the formula and localizes the captions, but filling
 * the dialog waits for the first Loaded event. Build then copies the current expression into the
 * text box and fills each tab with a selection control for one formula group. Those controls call
 * ProcessFormulaClick to insert snippets into the text. OK writes the text back to the formula,
 * closes the window and refreshes the designer view, while Cancel and Escape close without writing
 * anything.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Designer;
using ObtaFen.Helpers;
using ObtaFen.Images;
using ObtaFen.Visuals;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Themes;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using System.Windows;
using System.Windows.Input;

namespace ObtaFen.Components
{
    public partial class StiMathFormulaEditorWindow : StiWpfInplaceToolWindow
    {
        #region Fields
        private StiDesignerControl designerControl;
        /// <summary>
        /// The edited component is written only in ButtonOK_Click, so typing and snippet clicks
        /// stay in the text box until OK is pressed.
        /// </summary>
        private StiMathFormula mathFormula;
        #endregion

        public StiMathFormulaEditorWindow(StiDesignerControl designerControl, StiMathFormula mathFormula)
        {
            InitializeComponent();
            
            this.Icon = StiDesignerIconHelper.Get();

            this.designerControl = designerControl;
            this.mathFormula = mathFormula;
            
            // Captions are set here, before the window is shown; the Localize override reuses the
            // same method when they must be set again.
            this.LocalizeInternal();

            this.Loaded += This_Loaded;            
        }
        
        #region Properties
        public override bool AllowResize => false;
        #endregion

        #region IStiLocalizable
        public override void Localize()
        {
            this.LocalizeInternal();
        }

        private void LocalizeInternal()
        {
            this.Title = Loc.Get("Components", "StiMathFormula");

            this.tabPageBasic.Header = Loc.Get("Report", "Basic");
            this.tabPageOperators.Header = Loc.Get("MathFormula", "Operators");
            this.tabPageAlphabets.Header = Loc.Get("MathFormula", "Alphabets");
            this.tabPageMaths.Header = Loc.Get("MathFormula", "Maths");
            this.tabPageFunctions.Header = Loc.Get("PropertyMain", "Functions");
            this.tabPageArrows.Header = Loc.Get("MathFormula", "Arrows");
            this.tabPageFormula.Header = Loc.Get("MathFormula", "Formulas");

            // Removes the ampersand access-key marker from the localized text, so "&Cancel" would
            // be shown as "Cancel".
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            this.labelDescription.Text = Loc.Get("Messages", "LatexFormat");
        }
        #endregion


        /// <summary>
        /// Runs once, from the first Loaded event, so the formula's current expression is read when
        /// the window appears rather than when it is constructed.
        /// </summary>
        private void Build()
        {
            this.textBoxLaText.Text = mathFormula.LaTexExpression;

            this.tabPageBasic.Content = new StiMathFormulaSelectionControl(this, StiMathFormulaGroupType.Basic);
            this.tabPageOperators.Content = new StiMathFormulaSelectionControl(this, StiMathFormulaGroupType.Operators);
            this.tabPageAlphabets.Content = new StiMathFormulaSelectionControl(this, StiMathFormulaGroupType.Alphabets);
            this.tabPageFunctions.Content = new StiMathFormulaSelectionControl(this, StiMathFormulaGroupType.Functions);
            this.tabPageMaths.Content = new StiMathFormulaSelectionControl(this, StiMathFormulaGroupType.Maths);
            this.tabPageArrows.Content = new StiMathFormulaSelectionControl(this, StiMathFormulaGroupType.Arrows);
            this.tabPageFormula.Content = new StiMathFormulaSelectionControl(this, StiMathFormulaGroupType.Formula);

            // Opens the dialog on the first tab.
            this.tabControlArrow.SelectedIndex = 0;
        }

        /// <summary>
        /// Inserts at SelectionStart and leaves any selected text in place. The caret then moves to
        /// the end of the whole text, not to just after the snippet: text "ab" with the caret at 1
        /// and formula "x" gives "axb" with the caret at 3. A null or empty formula inserts nothing
        /// but still returns focus to the text box.
        /// </summary>
        internal void ProcessFormulaClick(string formula)
        {
            if (!string.IsNullOrEmpty(formula))
            {
                this.textBoxLaText.Text = this.textBoxLaText.Text.Insert(this.textBoxLaText.editor.SelectionStart, formula);
                this.textBoxLaText.editor.SelectionStart = this.textBoxLaText.Text.Length;
                this.textBoxLaText.editor.SelectionLength = 0;
            }

            this.textBoxLaText.Focus();
            this.textBoxLaText.Focus();
        }

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        { 
            // WPF can raise Loaded more than once, so the handler removes itself to keep Build
            // from running again and replacing the tab contents and the typed text.
            this.Loaded -= This_Loaded;

            this.Build();
            
            // Focuses the inner editor so the user can type at once.
            this.textBoxLaText.editor.Focus();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // The expression is stored before Close, and the designer view is refreshed
            // afterwards, so the refresh draws the new expression.
            this.mathFormula.LaTexExpression = this.textBoxLaText.Text;

            this.Close();

            StiVisualUpdater.SimpleUpdate(this.designerControl, this.mathFormula);
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.Close();
        }

        /// <summary>
        /// Escape behaves like Cancel, and marking the key handled keeps it from reaching other
        /// handlers.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion
    }
}
