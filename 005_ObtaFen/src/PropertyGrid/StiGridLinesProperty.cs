/*
 * Edits a chart's grid-line settings by filling a vertical stack of sub-editors for the first
 * selected StiGridLines object. The panel is rebuilt from scratch whenever AllowApplyStyle is
 * toggled, so the set of visible editors follows that flag.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.PropertyGrid;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;


namespace ObtaFen.PropertyGrid
{
	[DesignTimeVisible(false)]
    public sealed class StiGridLinesProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            var obj = (StiGridLines)Objs[0];

            var stackPanel = new StackPanel();
            AddCheckBox(ref stackPanel, obj, "AllowApplyStyle", obj.AllowApplyStyle, this.AllowApplyStyleChanged);
            // The color pickers appear only when styles are not applied, because otherwise the
            // style supplies the colors.
            if (!obj.AllowApplyStyle)
            {
                AddColorButton(ref stackPanel, obj, "Color", obj.Color.ToWpfColor());
                AddColorButton(ref stackPanel, obj, "MinorColor", obj.MinorColor.ToWpfColor());
            }
            AddTextBoxInt(ref stackPanel, obj, "MinorCount", obj.MinorCount);
            AddComboBoxEnum(ref stackPanel, obj, "MinorStyle", obj.MinorStyle.GetType(), obj.MinorStyle);
            AddCheckBox(ref stackPanel, obj, "MinorVisible", obj.MinorVisible);
            AddComboBoxEnum(ref stackPanel, obj, "Style", obj.Style.GetType(), obj.Style);
            AddCheckBox(ref stackPanel, obj, "Visible", obj.Visible);

            // Replacing Content discards the previous panel, so each rebuild starts clean.
            this.Content = stackPanel;
        }

        /// <summary>
        /// Passed as the AllowApplyStyle checkbox callback, so toggling it re-runs Initialize and
        /// adds or removes the color rows.
        /// </summary>
        private void AllowApplyStyleChanged()
        {
            Initialize();
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= This_Loaded;
            this.Initialize();
        }
        #endregion

        public StiGridLinesProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "")
        {
            this.Loaded += this.This_Loaded;
        }
    }
}
