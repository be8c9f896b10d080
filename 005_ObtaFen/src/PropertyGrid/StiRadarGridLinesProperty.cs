/*
 * Builds the WPF editor panel for radar chart grid lines, reading the first object in Objs as
 * StiRadarGridLines. The Color editor is present only while AllowApplyStyle is false. When that
 * check box changes, AllowApplyStyleChanged reruns Initialize to rebuild the panel.
 */
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.PropertyGrid
{
    #region StiRadarGridLinesProperty

    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiRadarGridLinesProperty : StiProperty
    {
        #region Methods

        private void Initialize()
        {
            var gridLines = (StiRadarGridLines)this.Objs[0];

            var mainStackPanel = new StackPanel();

            AddCheckBox(ref mainStackPanel, gridLines, "AllowApplyStyle", gridLines.AllowApplyStyle, AllowApplyStyleChanged);

            if (!gridLines.AllowApplyStyle)
            {
                AddColorButton(ref mainStackPanel, gridLines, "Color", gridLines.Color.ToWpfColor(), null);
            }

            // The enum list is taken from the runtime type of the current Style value through
            // GetType rather than from a fixed typeof. It therefore follows whatever enum type the
            // boxed value has.
            AddComboBoxEnum(ref mainStackPanel, gridLines, "Style", gridLines.Style.GetType(), gridLines.Style, null);
            AddCheckBox(ref mainStackPanel, gridLines, "Visible", gridLines.Visible, null);

            this.Content = mainStackPanel;
        }

        private void AllowApplyStyleChanged()
        {
            this.Initialize();
        }
        #endregion

        #region Properties
        #endregion

        /// <summary>
        /// Uses the three-argument base constructor with an empty name. The area panels instead
        /// pass a name and three flags.
        /// </summary>
        public StiRadarGridLinesProperty(IStiPropertyGrid propertyGrid, object[] objs)
			: base(propertyGrid, objs, "")
		{
            this.Initialize();
		}
    }
    #endregion
}
