/*
 * Builds a property-name label's tooltip lazily, on its first opening. It looks up a localized
 * description for the property on the value's type, then on each base type in turn. The result is
 * either the plain localized name or a panel that holds the name and the description.
 */
using System;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
using System.Windows;
using System.Windows.Controls;
using StiLocalizationExt = Stimulsoft.Report.Helper.StiLocalizationExt;

namespace ObtaFen.PropertyGrid.UI
{
    internal static class StiPropertyGridUIHelper
    {
        #region UI
        public static void LabelName_ToolTipOpening(System.Object sender, System.Windows.Controls.ToolTipEventArgs e)
        {
            var label = (StiLabel)sender;
            // Detaching means the tooltip is built only once per label.
            label.ToolTipOpening -= LabelName_ToolTipOpening;
            // The label's Tag must hold the property details; otherwise this cast throws.
            var details = (PropertyGridV2Details)label.Tag;
            var objType = details.Value.GetType();

            var descr = StiLocalizationExt.Get(objType.Name, details.PropName, false);

            if (descr == null)
            {
                // Walks up the inheritance chain until a description is found. It stops before
                // System.Object, or at the root when there is no further base type.
                var objBaseType = objType;
                do
                {
                    objBaseType = objBaseType.BaseType;

                    if (objBaseType == null || objBaseType == typeof(object)) break;

                    descr = StiLocalizationExt.Get(objBaseType.Name, details.PropName, false);
                } while (descr == null);
            }

            var name = PropertyGridV2Helper.GetLocalizeProperty(details.PropName, false);

            if (descr == null)
            {
                label.ToolTip = name;
            }
            else
            {
                var textBlockName = new TextBlock
                {
                    Margin = new Thickness(4),
                    FontWeight = FontWeights.SemiBold,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    Text = name,
                };

                var textBlockDescr = new TextBlock
                {
                    Margin = new Thickness(4),
                    TextWrapping = TextWrapping.WrapWithOverflow,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    Text = descr,
                };

                // Capping the width at 350 makes long descriptions wrap. Turning off hit testing
                // keeps the panel from taking mouse input.
                var panel = new StackPanel
                {
                    IsHitTestVisible = false,
                    MaxWidth = 350,
                };
                panel.Children.Add(textBlockName);
                panel.Children.Add(textBlockDescr);

                label.ToolTip = panel;
            }
        }
        #endregion
    }
}
