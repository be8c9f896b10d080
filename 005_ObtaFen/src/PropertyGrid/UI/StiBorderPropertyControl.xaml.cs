/*
 * Shows a border-type property as a labelled expander whose sub-properties are built only when it
 * is first expanded. The handler reads the border value from each selected object, asks
 * PropertyGridV2Helper for their categories, and fills the expander from the first category.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiBorderPropertyControl : UserControl
    {
        #region Fields

        private StiPropertyState propertyState;

        private StiPropertyDetails property;

        private object[] objs;

        #endregion

        public StiBorderPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            var textBlock = new TextBlock();
            PropertyGridV2Helper.ApplyLocalizeName(textBlock, property, propertyState.Shell);

            expander.Header = textBlock;
        }

        private void Expander_ExpandedChanged(object sender, RoutedEventArgs e)
        {
            // Detaching the handler first makes the build run once; later toggles reuse the rows.
            // If GetProperties returns null the expander stays empty, because the handler is
            // already gone.
            this.expander.ExpandedChanged -= this.Expander_ExpandedChanged;
            // subObjs runs parallel to objs: subObjs[i] is the border value of objs[i], so several
            // selected components are shown together.
            var subObjs = new object[this.objs.Length];

            for (var index = 0; index < this.objs.Length; index++)
            {
                subObjs[index] = this.objs[index].GetType().GetProperty(this.property.Name).GetValue(this.objs[index]);
            }

            var catsDetails = PropertyGridV2Helper.GetProperties(this.propertyState.Shell, subObjs, false);

            if (catsDetails == null)
                return;

            // Shell and Objs are set before ExpandCategory so the rows it builds know which shell
            // and which border objects they belong to.
            this.expander.Shell = this.propertyState.Shell;
            this.expander.Objs = subObjs;
            PropertyGridV2Helper.ExpandCategory(this.expander, catsDetails[0]);
        }
    }
}
