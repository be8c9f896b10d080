/*
 * Displays one group of LaTeX snippets as a panel of image buttons inside the formula editor
 * window. The group type given at construction selects both the snippet list and the image set.
 * Each snippet is turned into an image name to look up its picture. Buttons are built
 * asynchronously on the first Loaded event, and each button carries its snippet in Tag. A click
 * forwards that snippet to the owning window's ProcessFormulaClick.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.MathFormula;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.Components
{
    [DesignTimeVisible(false)]
    public partial class StiMathFormulaSelectionControl : UserControl
    {
        #region Fields
        private StiMathFormulaEditorWindow window;
        private StiMathFormulaGroupType groupType;
        #endregion

        public StiMathFormulaSelectionControl(StiMathFormulaEditorWindow window, StiMathFormulaGroupType groupType)
        {
            InitializeComponent();

            this.window = window;
            this.groupType = groupType;

            this.Loaded += This_Loaded;
        }

        #region Helpers
        /// <summary>
        /// An unlisted group falls back to the arrow snippets here. However, BuildAsync calls
        /// GetFolderImages first, and that method throws NotSupportedException for such a group.
        /// </summary>
        private string[] GetArrayFormula()
        {
            switch (this.groupType)
            {
                case StiMathFormulaGroupType.Basic: return StiMathFormulaHelper.BasicArray;
                case StiMathFormulaGroupType.Arrows: return StiMathFormulaHelper.ArrowArray;
                case StiMathFormulaGroupType.Alphabets: return StiMathFormulaHelper.AlphabetsArray;
                case StiMathFormulaGroupType.Functions: return StiMathFormulaHelper.FunctionArray;
                case StiMathFormulaGroupType.Formula: return StiMathFormulaHelper.FormulaArray;
                case StiMathFormulaGroupType.Operators: return StiMathFormulaHelper.OperatorsArray;
                case StiMathFormulaGroupType.Maths: return StiMathFormulaHelper.MathArray;

                default: return StiMathFormulaHelper.ArrowArray;
            }
        }

        private StiScaleImageHelper.MethodGetByName GetFolderImages()
        {
            switch (this.groupType)
            {
                case StiMathFormulaGroupType.Basic: return StiDesignerWpfImages.MathBasic.GetByName;
                case StiMathFormulaGroupType.Alphabets: return StiDesignerWpfImages.MathAlphabets.GetByName;
                case StiMathFormulaGroupType.Arrows: return StiDesignerWpfImages.MathArrows.GetByName;
                case StiMathFormulaGroupType.Functions: return StiDesignerWpfImages.MathFunctions.GetByName;
                case StiMathFormulaGroupType.Formula: return StiDesignerWpfImages.MathFormula.GetByName;
                case StiMathFormulaGroupType.Maths: return StiDesignerWpfImages.MathMaths.GetByName;
                case StiMathFormulaGroupType.Operators: return StiDesignerWpfImages.MathOperators.GetByName;

                default: throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Maps a snippet to an image name by removing backslashes and bars and turning spaces into
        /// dashes. Basic snippets also get symbols spelled out, so "a = b" becomes "a-eq-b". The
        /// text is split before every uppercase letter except the first and joined with
        /// underscores, so "aB" becomes "a_b". A leading capital gains an underscore before
        /// lowercasing, so "\Delta" becomes "_delta" while "\delta" becomes "delta".
        /// </summary>
        private string GetNameFile(string formula)
        {
            formula = formula.Replace("\\", "").Replace("|", "").Replace(" ", "-");

            if (this.groupType == StiMathFormulaGroupType.Basic)
            {
                formula = formula
                    .Replace(":", "space")
                    .Replace("=", "eq")
                    .Replace("(", "lgroup")
                    .Replace(")", "rgroup");

                // After the backslash is removed, "\sti{}" reaches this check as "sti{}" and
                // returns "sti" directly, skipping the case split.
                if (formula.Equals("sti{}"))
                    return "sti";
            }

            string[] array = Regex.Split(formula, "(?<!^)(?=[A-Z])");
            formula = string.Join("_", array);

            if (formula.Length > 0 && char.IsUpper(formula[0]))
                formula = "_" + formula;

            return formula.ToLower();
        }        
        #endregion


        private async Task BuildAsync()
        {
            var folder = this.GetFolderImages();
            var formulas = this.GetArrayFormula();

            int count = 0;
            foreach (var formula in formulas)
            {
                // Images are requested at the 50x50 size, and each button is made 2 units wider
                // and taller than its image.
                var image = folder.Invoke(this.GetNameFile(formula), StiImageSize.Size50x50);

                // Tag keeps the original snippet text, not the derived image name, because that
                // text is what gets inserted into the editor.
                var button = new StiButton2 
                { 
                    Width = image.Width + 2, 
                    Height = image.Height + 2, 
                    Margin = new Thickness(1), 
                    Tag = formula,
                    Content = image.ToImage()
                };

                button.Click += Button_Click;
                this.panelItems.Children.Add(button);

                count++;
                // After every 16 buttons the count resets and the method awaits a short delay.
                // This returns control to the dispatcher, so the window can render and respond
                // between batches instead of freezing while a long group loads.
                if (count > 15)
                {
                    count = 0;
                    await Task.Delay(1);
                }
            }
        }


        #region Handlers
        /// <summary>
        /// The clicked button's Tag holds its snippet. If the owning window is null, the click does
        /// nothing beyond being marked handled.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {   
            e.Handled = true;

            var formula = (string)((Button)sender).Tag;
            this.window?.ProcessFormulaClick(formula);
        }

        /// <summary>
        /// The handler removes itself so that a later Loaded event cannot add a second set of
        /// buttons to the panel.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= This_Loaded;

            await this.BuildAsync();
        }
        #endregion
    }
}
