/*
 * Property-grid editors for report components: each UITypeEditor reports a modal or drop-down
 * style and, in EditValue, opens a designer form, a check-box drop-down or a file dialog, then
 * returns the new property value. When the grid passes several selected components as an Array,
 * the data source and filters editors edit the first element and copy the result onto the rest.
 * Most editors record an undo step on the report designer before opening their form, so the change
 * can be undone as one action. The two in-place designer classes build the editor forms that the
 * base StiInplaceDesigner shows for data transformations and electronic signatures.
 */
using System;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Design.CrossTab;
using Stimulsoft.Report.Design.DataTransformation;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Design.Chart.Editor;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Controls;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Report.Components.Design
{
    using StiCheckBox = Stimulsoft.Controls.StiCheckBox;
    using StiPanel = Stimulsoft.Controls.StiPanel;

    /// <summary>
    /// Represents the editor for a editing the DataSource name.
    /// </summary>
    public class StiDataSourceEditor : UITypeEditor
    {
        #region Methods
        /// <summary>
        /// Gets the editing style of the EditValue method.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The modal dialog is offered only when the grid supplies a target object; without one
            // the base style is used.
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        /// <summary>
        /// Edits the specified object's value using the editor style indicated by the GetEditStyle method.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The type of the first selected object picks the form: cross-tabs and chart wrappers
            // get their own data source forms, and every other object is treated as a
            // StiComponent.
            object instance = GetInstance(context);

            if (instance is StiCrossTab)
                return EditCrossTabDataSource(context);

            if (instance is StiChartCommon)
                return EditChartCommonDataSource(context);

            return EditComponentDataSource(context);
        }

        /// <summary>
        /// With a multi-selection the grid passes an Array, and the first element stands for the
        /// whole selection.
        /// </summary>
        private static object GetInstance(ITypeDescriptorContext context)
        {
            if (context.Instance is Array)
                return (context.Instance as Array).GetValue(0);

            return context.Instance;
        }

        private static object EditCrossTabDataSource(ITypeDescriptorContext context)
        {
            object instance = GetInstance(context);
            var crossTab = instance as StiCrossTab;

            // The cross-tab form opens on its DataSource tab; the result is applied whatever the
            // dialog returns.
            using (var form = new StiCrossTabDataSourceForm(crossTab, StiCrossTabDataSourceForm.StartTab.DataSource))
            {
                SaveUndoRedoItem(crossTab, form);
                form.ShowDialog();
                return ApplyResult(context, crossTab);
            }
        }

        private static object EditChartCommonDataSource(ITypeDescriptorContext context)
        {
            object instance = GetInstance(context);
            var chartCommon = instance as StiChartCommon;
            // The wrapper's underlying Chart is what the band form edits, so the undo step, owned
            // form and copied name all use the chart.
            var chart = chartCommon.Chart;

            using (var form = new StiBandForm(chart, StiDataSelectionControl.StartTab.DataSource))
            {
                SaveUndoRedoItem(chart, form);
                form.ShowDialog();
                return ApplyResult(context, chart);
            }
        }

        private static object EditComponentDataSource(ITypeDescriptorContext context)
        {
            object instance = GetInstance(context);
            var component = instance as StiComponent;

            using (var form = new StiBandForm(component, StiDataSelectionControl.StartTab.DataSource))
            {
                SaveUndoRedoItem(component, form);
                // On cancel the current data source is returned and other selected objects are
                // left untouched.
                if (form.ShowDialog() != DialogResult.OK)
                    return (component as IStiDataSource)?.DataSource;

                return ApplyResult(context, component);
            }
        }

        /// <summary>
        /// Takes the edited object's DataSourceName and writes it onto every IStiDataSource in a
        /// multi-selection; elements that are not data sources are skipped. For example, with three
        /// bands selected and the first edited, all three end up with the first band's name, the
        /// first simply being rewritten with its own value.
        /// </summary>
        private static object ApplyResult(ITypeDescriptorContext context, object component)
        {
            var ds = context.Instance as Array;

            // Single selection: nothing to copy, and no explicit designer refresh is done on this
            // path.
            if (ds == null)
                return (component as IStiDataSource)?.DataSource;

            for (int i = 0; i < ds.Length; i++)
            {
                var dataSource = ds.GetValue(i) as IStiDataSource;
                if (dataSource != null)
                    dataSource.DataSourceName = (component as IStiDataSource)?.DataSourceName;
            }

            (component as StiComponent)?.Report?.Designer?.Refresh();
            // The value handed back to the grid is the data source of the edited object.
            return (component as IStiDataSource)?.DataSource;
        }

        private static void SaveUndoRedoItem(StiComponent component, Form form)
        {
            // The undo step is saved before the dialog is shown so the state it restores is the
            // one before editing; the form is made owned by the designer so it stays above the
            // designer window.
            component?.Report?.Designer?.UndoRedoSave(StiLocalization.Get("PropertyMain", "DataSource"), true);
            component?.Report?.Designer?.AddOwnedForm(form);
        }
        #endregion
    }

    /// <summary>
    /// Represents the editor for a editing the TopN values.
    /// </summary>
    public class StiDataTopNEditor : UITypeEditor
    {
        #region Methods
        /// <summary>
        /// Gets the editing style of the EditValue method.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Without a target instance the grid falls back to the base editor style and no dialog
            // button appears.
            if (context == null || context.Instance == null)
                return base.GetEditStyle(context);

            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Edits the specified object's value using the editor style indicated by the GetEditStyle method.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Missing context or provider leaves the property at its incoming value; an object
            // that is not IStiDataTopN yields null instead.
            if (context == null || context.Instance == null || provider == null)
                return value;

            var component = context.Instance as StiComponent;
            if (!(component is IStiDataTopN))
                return null;

            // A TopN object is created first so the designer opened below always has one to edit
            // and the returned value is not null.
            if (((IStiDataTopN)component).TopN == null)
                ((IStiDataTopN)component).TopN = new StiDataTopN();

            // The designer is looked up by the component's runtime type; if none is registered, or
            // restrictions forbid changes, nothing is opened and null is returned.
            var designer = StiDataTopNDesigner.GetDesigner(component.Report.Designer, component.GetType());
            if (designer == null || !StiRestrictionsHelper.IsAllowChange(component))
                return null;

            // The undo step precedes OnDoubleClick, which opens the TopN editor for the component.
            component.Report.Designer.UndoRedoSave(component.LocalizedName, true);
            designer.OnDoubleClick(component);

            // Returns the component's TopN object as it stands after the designer has run.
            return ((IStiDataTopN)component).TopN;
        }
        #endregion
    }

    /// <summary>
    /// Represents the editor for a editing the main data transformations.
    /// </summary>
    public class StiDataTransformationDesigner : StiInplaceDesigner
    {
        /// <summary>
        /// Opens the transformation editor form on the component cast to StiDataTransformation; the
        /// form is owned by the designer control when one exists, so it stays on top of it.
        /// </summary>
        protected override StiInplaceEditorForm CreateEditorForm(object component)
        {
            var form = new StiDataTransformationEditorForm(component as StiDataTransformation, false, StiDataTransformationRestrictions.None, true);

            if (Designer != null && Designer.DesignerControl != null)
                Designer.DesignerControl.AddOwnedForm(form);

            return form;
        }
        public StiDataTransformationDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }

    /// <summary>
    /// Represents the editor for a editing the main data transformations.
    /// </summary>
    public class StiDataTransformationEditor : UITypeEditor
    {
        #region Methods
        /// <summary>
        /// Gets the editing style of the EditValue method.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal only when there is a target instance to edit.
            if (context == null || context.Instance == null)
                return base.GetEditStyle(context);

            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Edits the specified component's value using the editor style indicated by the GetEditStyle method.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Every path of this method returns null; the change itself is made on the component
            // by the designer opened below.
            if (context == null || context.Instance == null || provider == null)
                return null;

            var component = context.Instance as StiComponent;
            // Accepts a component that supports any one of actions, filters or sorts; any other
            // type leaves without opening a designer.
            if (!(component is IStiTransformActions || component is IStiTransformFilters || component is IStiTransformSorts))
                return null;

            // The designer is resolved from the Dashboard namespace's
            // StiDataTransformationDesigner, not the in-place class declared above, by the
            // component's type.
            var designer = Stimulsoft.Report.Dashboard.StiDataTransformationDesigner.GetTransformationDesigner(component.Report.Designer, component.GetType());
            if (designer == null || !StiRestrictionsHelper.IsAllowChange(component))
                return null;

            // Undo is saved before the designer opens so the whole transformation edit can be
            // reverted in one step.
            component.Report.Designer.UndoRedoSave(component.LocalizedName, true);
            designer.OnDoubleClick(component);

            return null;
        }
        #endregion
    }

    /// <summary>
    /// Represents the editor for a editing the main electronic signature component.
    /// </summary>
    public class StiElectronicSignatureDesigner : StiInplaceDesigner
    {
        #region Methods
        /// <summary>
        /// The undo step is saved only when FirstRun is set, so repeated Design calls in one
        /// editing session do not stack extra undo entries.
        /// </summary>
        public override DialogResult Design(StiComponent component)
        {
            if (FirstRun)
                Designer.UndoRedoSave(component.LocalizedName, true);

            return base.Design(component);
        }

        protected override StiInplaceEditorForm CreateEditorForm(object component)
        {
            // Builds the editor form for the component cast to StiElectronicSignature; the base
            // class shows it.
            return new StiElectronicSignatureEditorForm(component as StiElectronicSignature);
        }
        #endregion

        public StiElectronicSignatureDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }

    /// <summary>
    /// Represents the editor for a editing the signature image of the electronic signature.
    /// </summary>
    public class StiElectronicSignatureImageEditor : UITypeEditor
    {
        #region Methods
        /// <summary>
        /// Gets the editing style of the EditValue method.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal only when the grid supplies an instance.
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        /// <summary>
        /// Edits the specified component's value using the editor style indicated by the GetEditStyle method.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The instance is expected to be the StiSignatureImage itself; the form edits it and
            // its Image is returned afterwards regardless of how the dialog closed.
            var signatureImage = context.Instance as StiSignatureImage;

            using (var form = new StiSignatureImageEditorForm(signatureImage))
            {
                form.ShowDialog();
            }

            return signatureImage.Image;
        }
        #endregion
    }

    /// <summary>
    /// Represents an editor for editing the element interactions.
    /// </summary>
    public class StiElementInteractionEditor : UITypeEditor
    {
        #region Methods
        /// <summary>
        /// Gets the style of the used editor.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Without a target instance the base editor style is used.
            if (context == null || context.Instance == null)
                return base.GetEditStyle(context);

            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// The method that will be called to edit a "EditValue" value.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Same guard pattern as the TopN editor: incomplete context returns the incoming
            // value, an unsupported component returns null.
            if (context == null || context.Instance == null || provider == null)
                return value;

            var component = context.Instance as StiComponent;
            if (!(component is IStiElementInteraction))
                return null;

            // Designer lookup is by runtime type; no designer or a restricted component means no
            // dialog and a null result.
            var designer = StiElementInteractionDesigner.GetDesigner(component.Report.Designer, component.GetType());
            if (designer == null || !StiRestrictionsHelper.IsAllowChange(component))
                return null;

            // Undo first, then OnDoubleClick opens the interaction editor; the component's
            // Interaction is returned once it has run.
            component.Report.Designer.UndoRedoSave(component.LocalizedName, true);
            designer.OnDoubleClick(component);

            return component.Interaction;
        }
        #endregion
    }

    /// <summary>
    /// Represents a class that provides ability to show/edit a ExceedMargins property.
    /// </summary>
    public class StiExceedMarginsEditor : UITypeEditor
    {
        #region Fields
        /// <summary>
        /// Set from the provider on each EditValue call and used to show the drop-down panel.
        /// </summary>
        private IWindowsFormsEditorService edSvc;
        #endregion

        #region Methods
        /// <summary>
        /// Gets the editing style of the EditValue method.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // ExceedMargins is edited in a drop-down, not a dialog.
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.DropDown;

            return base.GetEditStyle(context);
        }

        /// <summary>
        /// Edits the specified component's value using the editor style indicated by the GetEditStyle method.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
                return null;

            // The editor service hosts the panel as a drop-down under the grid row.
            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            // The value is a flags enum; each check box starts from one bit, so Left|Top checks
            // the Left and Top boxes only.
            var exceed = (StiExceedMargins)value;

            StiPanel panel = new StiPanel();
            panel.Width = StiScaleUI.XXI(130);
            panel.Height = StiScaleUI.YYI(130);

            var leftCheckBox = new StiCheckBox() { Checked = (exceed & StiExceedMargins.Left) > 0, Text = Loc.GetEnum("StiBorderSidesLeft") };
            var rightCheckBox = new StiCheckBox() { Checked = (exceed & StiExceedMargins.Right) > 0, Text = Loc.GetEnum("StiBorderSidesRight") };
            var topCheckBox = new StiCheckBox() { Checked = (exceed & StiExceedMargins.Top) > 0, Text = Loc.GetEnum("StiBorderSidesTop") };
            var bottomCheckBox = new StiCheckBox() { Checked = (exceed & StiExceedMargins.Bottom) > 0, Text = Loc.GetEnum("StiBorderSidesBottom") };

            // Boxes are stacked 28 scaled units apart (12, 40, 68, 96) inside a 130-unit-high
            // panel.
            leftCheckBox.SetBounds(StiScaleUI.XXI(12), StiScaleUI.YYI(12), StiScaleUI.XXI(200), StiScaleUI.YYI(16));
            rightCheckBox.SetBounds(StiScaleUI.XXI(12), StiScaleUI.YYI(40), StiScaleUI.XXI(200), StiScaleUI.YYI(16));
            topCheckBox.SetBounds(StiScaleUI.XXI(12), StiScaleUI.YYI(68), StiScaleUI.XXI(200), StiScaleUI.YYI(16));
            bottomCheckBox.SetBounds(StiScaleUI.XXI(12), StiScaleUI.YYI(96), StiScaleUI.XXI(200), StiScaleUI.YYI(16));

            panel.Controls.Add(leftCheckBox);
            panel.Controls.Add(rightCheckBox);
            panel.Controls.Add(topCheckBox);
            panel.Controls.Add(bottomCheckBox);

            // DropDownControl returns only when the drop-down closes, so the check states read
            // below are the user's final choice.
            edSvc.DropDownControl(panel);

            // The result is rebuilt from zero rather than patched, so unchecked sides are cleared;
            // unchecking Top and checking Bottom on Left|Top gives Left|Bottom.
            exceed = 0;
            if (leftCheckBox.Checked)
                exceed |= StiExceedMargins.Left;
            if (rightCheckBox.Checked)
                exceed |= StiExceedMargins.Right;
            if (topCheckBox.Checked)
                exceed |= StiExceedMargins.Top;
            if (bottomCheckBox.Checked)
                exceed |= StiExceedMargins.Bottom;

            return exceed;
        }
        #endregion
    }

    /// <summary>
    /// Represents an image file editor.
    /// </summary>
    public class StiFileImageEditor : UITypeEditor
    {
        #region Methods.Override

        ///<inheritdoc/>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The open-file dialog is offered only for an actual instance.
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        ///<inheritdoc/>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
                return null;

            using (var dialog = new OpenFileDialog())
            {
                // Filter groups list every supported extension first, then raster files, then
                // metafiles; the first group is the default.
                dialog.Filter = "All image files (*.bmp,*.jpg,*.jpeg,*.gif,*.tiff,*.png,*.webp,*.ico,*.wmf,*.emf)|*.bmp;*.jpg;*.jpeg;*.gif;*.tiff;*.png;*.webp;*.ico;*.wmf;*.emf" +
                                "|Bitmap files (*.bmp,*.jpg,*.jpeg,*.gif,*.tiff,*.png,*.webp,*.ico)|*.bmp;*.jpg;*.jpeg;*.gif;*.tiff;*.png;*.webp;*.ico" +
                                "|Meta files (*.wmf,*.emf)|*.wmf;*.emf";

                // RestoreDirectory puts the current directory back after the dialog closes.
                dialog.RestoreDirectory = true;

                // The chosen file path string becomes the new value; cancelling or an empty name
                // keeps the old value.
                if (dialog.ShowDialog() == DialogResult.OK && dialog.FileName.Length > 0)
                    return dialog.FileName;

                return value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents the editor for a editing the Filters.
    /// </summary>
    public class StiFiltersCollectionEditor : UITypeEditor
    {
        #region Methods
        /// <summary>
        /// Gets the editing style of the EditValue method.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        /// <summary>
        /// Edits the specified object's value using the editor style indicated by the GetEditStyle method.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            StiComponent component = null;
            Array ds = null;

            // With multi-selection the first element is edited and the array is kept for copying
            // filters afterwards.
            if (context.Instance is Array)
            {
                ds = context.Instance as Array;
                component = ds.GetValue(0) as StiComponent;
            }
            else
            {
                component = context.Instance as StiComponent;
            }

            // A chart wrapper is replaced by its Chart, since the band form edits the chart's
            // filters.
            if (context.Instance is StiChartCommon)
            {
                var chartCommon = context.Instance as StiChartCommon;
                component = chartCommon.Chart;
            }

            // Cross-tabs use their own data source form opened on the Filters tab; its dialog
            // result is not checked and no copying to other selected objects happens here.
            if (component is StiCrossTab)
            {
                using (StiCrossTabDataSourceForm form = new StiCrossTabDataSourceForm((StiCrossTab)component, StiCrossTabDataSourceForm.StartTab.Filters))
                {
                    // The undo step for the cross-tab branch is saved under the localized Relation
                    // caption.
                    component?.Report?.Designer?.UndoRedoSave(StiLocalization.Get("PropertyMain", "Relation"), true);
                    component?.Report?.Designer?.AddOwnedForm(form);
                    form.ShowDialog();
                    return ((IStiFilter)component).Filters;
                }
            }
            else
            {
                using (StiBandForm form = new StiBandForm(component, StiDataSelectionControl.StartTab.Filters))
                {
                    component?.Report?.Designer?.UndoRedoSave(StiLocalization.Get("PropertyMain", "Filters"), true);
                    component?.Report?.Designer?.AddOwnedForm(form);

                    // Filters are copied only when the user confirms and more than one object was
                    // selected through an array.
                    if (form.ShowDialog() == DialogResult.OK && ds != null)
                    {
                        StiFiltersCollection filters = ((IStiFilter)component).Filters;

                        // Each selected component gets its own Clone of the filters, so later
                        // edits to one do not change the others; the first element also receives a
                        // clone of its own collection.
                        foreach (StiComponent comp in ds)
                        {
                            ((IStiFilter)comp).Filters = (StiFiltersCollection)filters.Clone();
                        }
                    }

                    return ((IStiFilter)component).Filters;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents a class that provides ability to show/edit a Footers property.
    /// </summary>
    public class StiFootersEditor : UITypeEditor
    {
        #region Fields
        /// <summary>
        /// Assigned from the provider on each EditValue call and used to show the footer list.
        /// </summary>
        private IWindowsFormsEditorService edSvc;
        #endregion

        #region Methods
        /// <summary>
        /// Gets the editing style of the EditValue method.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Footers are chosen from a check-box drop-down.
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.DropDown;

            return base.GetEditStyle(context);
        }

        /// <summary>
        /// Edits the specified component's value using the editor style indicated by the GetEditStyle method.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
                return null;

            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            // The value is a semicolon-separated list of footer names; trimmed names go into a
            // Hashtable used as a set, so "Footer1; Footer2" marks both and duplicates collapse
            // into one entry.
            string[] strs = ((string)value).Split(';');
            Hashtable hash = new Hashtable();
            foreach (string str in strs)
            {
                string s = str.Trim();
                hash[s] = s;
            }

            var component = context.Instance as StiHierarchicalBand;
            // FindFooters runs before the DataBandInfoV2 footer lists are read, and ResetFooters
            // runs after the drop-down closes, so the two calls bracket the whole edit.
            var builder = new StiDataBandV2Builder();
            builder.FindFooters(component);

            StiPanel panel = new StiPanel();
            panel.Width = StiScaleUI.XXI(220);
            panel.Height = StiScaleUI.YYI(60);
            int count = 0;

            // One check box per footer, first those shown on all pages, then those on the last
            // page; the shared count keeps stacking them 28 scaled units apart.
            foreach (StiFooterBand footer in component.DataBandInfoV2.FootersOnAllPages)
            {
                var check = new StiCheckBox();
                check.Text = footer.Name;
                // A box is checked when its name was in the incoming list; names no longer among
                // the footers get no box and drop out of the result.
                check.Checked = hash[footer.Name] != null;
                check.SetBounds(StiScaleUI.I12, StiScaleUI.I12 + (count * StiScaleUI.YYI(28)), StiScaleUI.XXI(200), StiScaleUI.YYI(24));

                panel.Controls.Add(check);

                count++;
            }

            foreach (StiFooterBand footer in component.DataBandInfoV2.FootersOnLastPage)
            {
                var check = new StiCheckBox();
                check.Text = footer.Name;
                check.Checked = hash[footer.Name] != null;
                check.SetBounds(StiScaleUI.I12, StiScaleUI.I12 + (count * StiScaleUI.YYI(28)), StiScaleUI.XXI(200), StiScaleUI.YYI(24));

                panel.Controls.Add(check);

                count++;
            }

            // Height grows with the number of boxes: three footers give 3 × 28 + 24 = 108 scaled
            // units.
            panel.Height = panel.Controls.Count * StiScaleUI.I(28) + StiScaleUI.I(24);

            edSvc.DropDownControl(panel);

            StringBuilder stringBuilder = new StringBuilder();
            // Checked names are joined in panel order with ";" and no spaces, so the earlier
            // example comes back as "Footer1;Footer2"; nothing checked gives an empty string.
            foreach (StiCheckBox check in panel.Controls)
            {
                if (check.Checked)
                {
                    if (stringBuilder.Length == 0)
                        stringBuilder.Append(check.Text);
                    else
                    {
                        stringBuilder.Append(";");
                        stringBuilder.Append(check.Text);
                    }
                }
            }

            builder.ResetFooters(component);

            return stringBuilder.ToString();
        }
        #endregion
    }

    /// <summary>
    /// Represents a class that provides ability to show/edit a group condition.
    /// </summary>
    public class StiGroupConditionEditor : UITypeEditor
    {
        #region Methods
        /// <summary>
        /// Draws a representation of the property's value, using the specified System.Drawing.Graphics, within the specified rectangle.
        /// </summary>
        public override void PaintValue(PaintValueEventArgs e)
        {
            // Nothing is drawn for a null value; otherwise the cell is filled and the Function
            // image is centred in it.
            if (e.Value == null)
                return;

            Rectangle realBounds = e.Bounds;
            Graphics g = e.Graphics;
            g.FillRectangle(Brushes.WhiteSmoke, realBounds);

            // The icon is drawn 4 scaled units smaller than the data image size in each direction.
            var w = StiDataImages.ImageWidth - StiScaleUI.I4;
            var h = StiDataImages.ImageHeight - StiScaleUI.I4;

            // Centring: with bounds 20 wide and an icon 12 wide, x = X + (20 - 12) / 2 = X + 4;
            // integer division rounds odd gaps down.
            int x = realBounds.X + (realBounds.Width - w) / 2;
            int y = realBounds.Y + (realBounds.Height - h) / 2;
            Rectangle imageBounds = new Rectangle(x, y, w, h);

            g.DrawImage(StiDataImages.Get("Function"), imageBounds);
        }

        /// <summary>
        /// Gets a value indicating whether the editor supports the painting of a representation of an object's value.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            // Painting is always supported so the icon shows in the grid cell.
            return true;
        }

        /// <summary>
        /// Gets the editing style of the EditValue method.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        /// <summary>
        /// Edits the specified component's value using the editor style indicated by the GetEditStyle method.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The instance is cast to IStiGroup for the condition editor, which opens on its
            // Expression page.
            var component = context.Instance as StiComponent;

            // On OK the group's Condition, as edited in place by the dialog, becomes the result;
            // any other result keeps the old value.
            if (StiConditionEditor.EditCondition((IStiGroup)component, StiConditionEditorForm.StartPage.Expression) == DialogResult.OK)
                return ((IStiGroup)component).Condition;

            return value;
        }
        #endregion
    }

    /// <summary>
    /// Represents a class that provides ability to show/edit a group summary.
    /// </summary>
    public class StiGroupSummaryEditor : UITypeEditor
    {
        #region Methods
        /// <summary>
        /// Draws a representation of the property's value, using the specified System.Drawing.Graphics, within the specified rectangle.
        /// </summary>
        public override void PaintValue(PaintValueEventArgs e)
        {
            // Same painting as the condition editor: background fill plus a centred Function icon.
            if (e.Value == null)
                return;

            Rectangle realBounds = e.Bounds;
            Graphics g = e.Graphics;
            g.FillRectangle(Brushes.WhiteSmoke, realBounds);

            // Icon size is the data image size less 4 scaled units, centred as in the condition
            // editor.
            int w = StiDataImages.ImageWidth - StiScaleUI.I4;
            int h = StiDataImages.ImageHeight - StiScaleUI.I4;

            int x = realBounds.X + (realBounds.Width - w) / 2;
            int y = realBounds.Y + (realBounds.Height - h) / 2;
            Rectangle imageBounds = new Rectangle(x, y, w, h);

            g.DrawImage(StiDataImages.Get("Function"), imageBounds);
        }

        /// <summary>
        /// Gets a value indicating whether the editor supports the painting of a representation of an object's value.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            // Painting is always supported so the icon shows in the grid cell.
            return true;
        }

        /// <summary>
        /// Gets the editing style of the EditValue method.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal only when the grid supplies an instance.
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        /// <summary>
        /// Edits the specified component's value using the editor style indicated by the GetEditStyle method.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The condition editor opens on its Summary page; its dialog result is not checked and
            // the incoming value is returned unchanged.
            var group = context.Instance as IStiGroup;
            StiConditionEditor.EditCondition(group, StiConditionEditorForm.StartPage.Summary);

            return value;
        }
        #endregion
    }
}
