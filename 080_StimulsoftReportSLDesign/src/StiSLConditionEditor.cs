/*
 * Opens a condition editor window for a group component and, when that window closes, gives focus
 * back to the report's designer if it is a StiSLDesignerControl. The component reaches the Closed
 * handler through the window's Tag.
 */
using System.Windows;
using System.Windows.Browser;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.SL;
using RichTextBox=System.Windows.Controls.RichTextBox;
using System;

namespace Stimulsoft.Report.SLDesign
{
    #region StiConditionEditor
    public sealed class StiSLConditionEditor
    {
        #region Methods
        public static void EditCondition(IStiGroup component) 
        {
            var сonditionEditorWindow = new StiSLConditionEditorWindow(component);
            // The Closed handler is static, so Tag is its only route back to the component.
            сonditionEditorWindow.Tag = component;
            сonditionEditorWindow.Closed += сonditionEditorWindow_Closed;
            сonditionEditorWindow.Show();            
        }
        #endregion

        private static void сonditionEditorWindow_Closed(object sender, System.EventArgs e)
        {
            // If the Tag isn't a StiComponent, the cast yields null and no focus reset happens.
            var component = ((StiWindow)sender).Tag as StiComponent;
            if (component != null && component.Report.Designer is StiSLDesignerControl)
            {
                ((StiSLDesignerControl)component.Report.Designer).ResetFocus();
            }
                
        }
    }
    #endregion

    public static class StiSLConstants
    {
        public static int DistanceFromLeft = 10;
        public static int DistanceFromTop = 10;
    }
}
