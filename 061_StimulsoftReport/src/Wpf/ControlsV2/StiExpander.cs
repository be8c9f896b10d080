/*
 * An Expander that loads its theme in the mode given by the virtual ThemeMode. It keeps a
 * reference to the ExpanderDecorator named ExpandSite in its template, and UpdateHeight forwards
 * to that decorator.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Wpf;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiExpander : Expander, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiExpander;
        }
        #endregion

        public virtual StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Win11;

        /// <summary>
        /// Null when the template has no ExpanderDecorator named ExpandSite; UpdateHeight then does
        /// nothing.
        /// </summary>
        private ExpanderDecorator decarator;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            decarator = GetTemplateChild("ExpandSite") as ExpanderDecorator;
            // Takes the animated path, but the decorator skips it until its own Loaded event has
            // fired.
            UpdateHeight();
        }

        public void UpdateHeight()
        {
            if (decarator != null)
                decarator.UpdateHeight();
        }

        public StiExpander()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, this.ThemeMode);
        }
    }
}
