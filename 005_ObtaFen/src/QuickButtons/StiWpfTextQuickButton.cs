/*
 * Adds a text quick button to the WPF report designer for components that implement IStiText.
 * GetButtons caches one toggle button, and its click opens a context menu with text format and
 * clear content items. The menu also lists fields from the enclosing data band's data source and
 * business object. Field and clear handlers save an undo step, write into the text component
 * captured by buttonClick, and redraw the component. Exceptions raised while building the menu or
 * while setting a business object field are shown through StiWpfExceptionProvider and not passed
 * on.
 */
extern alias StiReportDesign;
using StiDataBuilder = StiReportDesign::Stimulsoft.Report.Dictionary.StiDataBuilder;
using Stimulsoft.Base.Localization;
using ObtaFen.Components.TextFormats;
using ObtaFen.Images;
using ObtaFen.Visuals;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using System;
using System.Windows;
using Stimulsoft.Report.Wpf;
using StiWpfExceptionProvider = Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider;

namespace ObtaFen.QuickButtons
{
    public sealed class StiWpfTextQuickButton : StiWpfQuickButton
    {
        #region Properties
        public override string Name => StiLocalization.Get("Components", "StiText");
        #endregion

        #region Fields
        /// <summary>
        /// Text component captured each time the menu opens. The field handlers also cast it to
        /// StiText to set its Type.
        /// </summary>
        private IStiText textComponent;
        private string componentContent;
        #endregion

        #region Methods
        /// <summary>
        /// Stores the component on every call but creates and wires the button only once, returning
        /// the cached instance after that.
        /// </summary>
        public override StiQuickToggleButton GetButtons(StiComponent comp)
        {
            this.component = comp;

            if (this.button != null) return this.button;

            this.button = new StiQuickToggleButton
            {
                ToolTip = Name,
                ImageNormal = StiDesignerWpfImages.QuickButtons.Text().ToBitmapImage(),
                ImagePressed = StiDesignerWpfImages.QuickButtons.TextPressed().ToBitmapImage(),
                Tag = this
            };

            this.button.Click += buttonClick;
            return this.button;
        }

        /// <summary>
        /// Wraps the column path of a dictionary tree node in braces; a path P gives {P}.
        /// </summary>
        private static string GetColumnPathFromNode(System.Windows.Forms.TreeNode treeNode)
        {
            return @"{" + StiDataBuilder.GetColumnPathFromNode(treeNode) + "}";
        }

        /// <summary>
        /// Rebuilds the menu on every click. If building fails, the exception is shown and the menu
        /// stays closed, because IsOpen is set only at the end.
        /// </summary>
        private void buttonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var menu = new StiContextMenu();

                textComponent = component as IStiText;
                componentContent = (string)textComponent.Text;

                #region Change Text Format & Clear Text
                var addItem = new StiMenuItem
                {
                    Header = StiLocalization.Get("FormFormatEditor", "TextFormat"),
                    Icon = StiDesignerWpfImages.Actions.TextFormat().ToImage()
                };
                addItem.Click += OnSetTextFormat;
                menu.Items.Add(addItem);

                addItem = new StiMenuItem
                {
                    Header = StiLocalization.Get("MainMenu", "menuEditClearContents"),
                    Icon = StiControlsWpfImages.Editor.ClearContent().ToImage()
                };
                addItem.Click += OnClearContent;
                menu.Items.Add(addItem);

                // A data band can add items for both its data source and its business object; each
                // source is added only when present.
                var dataBand = component.GetDataBand();
                if (dataBand != null)
                {
                    if (dataBand.DataSource != null)
                        StiWpfQuickButtonHelper.BuildDataSource(menu, dataBand, componentContent, OnSetField);

                    if (dataBand.BusinessObject != null)
                        StiWpfQuickButtonHelper.BuildBusinessaObject(menu, dataBand, componentContent, OnSetBusinessObjectField);
                }
                #endregion

                StiWpfV3ThemeHelper.InitTheme(menu);

                menu.PlacementTarget = this.button;
                menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
                menu.IsOpen = true;
            }
            catch (Exception ex)
            {
                StiWpfExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Business object items carry their path in Tag, and its ToString is wrapped in braces; a
        /// null Tag gives "{}". Any failure is shown to the user, but only after the undo step may
        /// already have been saved.
        /// </summary>
        private void OnSetBusinessObjectField(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            try
            {
                var menuItem = sender as StiMenuItem;

                designerControl.UndoRedoSave(StiLocalization.Get("Components", "StiText"), true);

                textComponent.Text = "{" + menuItem.Tag?.ToString() + "}";
                ((Stimulsoft.Report.Components.StiText)textComponent).Type = StiSystemTextType.DataColumn;
                designerControl.TextAliasesHash.Clear();

                StiVisualUpdater.SimpleUpdate(this.designerControl, component);
            }
            catch (Exception ex)
            {
                StiWpfExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// The clicked item's Tag holds the tree node of the chosen column. The undo step is saved
        /// before the text is replaced by the braced path and the type is set to data column.
        /// </summary>
        private void OnSetField(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var menuItem = sender as StiMenuItem;

            this.designerControl.UndoRedoSave(StiLocalization.Get("Components", "StiText"), true);

            textComponent.Text = GetColumnPathFromNode(menuItem.Tag as System.Windows.Forms.TreeNode);
            ((Stimulsoft.Report.Components.StiText)textComponent).Type = StiSystemTextType.DataColumn;
            this.designerControl.DesignerControl.TextAliasesHash.Clear();

            StiVisualUpdater.SimpleUpdate(this.designerControl, component);
        }

        /// <summary>
        /// The undo step is recorded before the dialog opens, even if the user cancels. The
        /// component is passed to the editor as IStiTextFormat and is redrawn only when ShowDialog
        /// returns true.
        /// </summary>
        private void OnSetTextFormat(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.designerControl.UndoRedoSave(StiLocalization.Get("FormFormatEditor", "TextFormat"), true);

            var formatEditor = new StiTextFormatEditorWindow(designerControl, textComponent as Stimulsoft.Report.Components.IStiTextFormat)
            {
                Owner = this.designerControl.Parameters.GetRootWindow()
            };
            if (formatEditor.ShowDialog().GetValueOrDefault())
            {

                StiVisualUpdater.SimpleUpdate(this.designerControl, component);
            }
        }

        /// <summary>
        /// Sets the text to an empty string after an undo step is saved, then clears the alias
        /// table and redraws the component.
        /// </summary>
        private void OnClearContent(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.designerControl.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditClearContents"), true);

            textComponent.Text = string.Empty;
            this.designerControl.DesignerControl.TextAliasesHash.Clear();

            StiVisualUpdater.SimpleUpdate(this.designerControl, component);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Hands the designer control to the base class; the button is built lazily in GetButtons.
        /// </summary>
        public StiWpfTextQuickButton(StiDesignerControl designerControl)
            : base(designerControl)
        {
        }
        #endregion
    }
}
