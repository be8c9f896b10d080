/*
 * Opens designer editors for a component's expression text, event script, data band, cross-tab or
 * rich text, and stores the edited result. Text and event editing run through
 * StiModalDialogLauncher with a close callback: the edit target travels in the window's Tag, and
 * the callback writes TextValue back only when ResDialogResult is true. The band and rich-text
 * windows are shown modally, owned by the designer's root window.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Xml;
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using ObtaFen.Editors;

using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dialogs;

namespace ObtaFen.Helpers
{
    internal static class StiReportCheckerHelper
    {
        /// <summary>
        /// A missing property, or a value that is not a StiExpression, makes this a silent no-op.
        /// </summary>
        public static void InvokeTextProperty(StiDesignerControl designerControl, object component, string propName)
        {
            var pInfo = component.GetType().GetProperty(propName);
            if (pInfo == null) return;

            var expression = pInfo.GetValue(component) as StiExpression;
            if (expression == null) return;

            // The StiExpression itself is passed as the window's Tag, and the close callback edits
            // it in place.
            StiModalDialogLauncher.RunTextEditorWindow(designerControl, designerControl.Report, expression.Value, StiCodeEditorMode.EditorText, null, CloudTextEditorWindowClosed, expression, Visibility.Collapsed);
        }

        private static void CloudTextEditorWindowClosed(object sender, EventArgs e)
        {
            var window = (StiTextEditorWindow)sender;
            if (window.ResDialogResult)
            {
                var expression = (StiExpression)window.Tag;
                expression.Value = window.TextValue;
            }
        }

        public static void InvokeDataBandEditor(StiDesignerControl designerControl, StiComponent comp, StiDataSelectionControl.StartTab tab)
        {
            var wnd = new StiBandWindow(designerControl, comp, tab);
            wnd.Owner = designerControl.Parameters.GetRootWindow();
            wnd.ShowDialog();
        }

        public static void InvokeCrossTabEditor(StiDesignerControl designerControl, StiCrossTab crossTab)
        {
            StiModalDialogLauncher.RunCrossTabDesignerWindow(designerControl, crossTab, null, null);
        }

        public static void InvokeRichTextEditor(StiDesignerControl designerControl, StiRichText richText)
        {
            // Text holds packed RTF stored as an XML-encoded name; it is decoded and unpacked for
            // the editor, and the reverse steps run before saving.
            var textRtf = StiRichText.UnpackRtf(XmlConvert.DecodeName(richText.Text.Value));
            var wnd = new StiRichTextEditorWindow(richText.Report, textRtf, true);
            wnd.Owner = designerControl.Parameters.GetRootWindow();
            // A null dialog result counts as cancel and leaves the text unchanged.
            if (wnd.ShowDialog().GetValueOrDefault())
            {
                richText.Text.Value = XmlConvert.EncodeName(StiRichText.PackRtf(wnd.TextValue));
            }
        }

        public static void InvokeEvent(StiDesignerControl designerControl, object comp, string eventName)
        {
            if (comp == null)
                return;
            var compType = comp.GetType();
            var pInfo = compType.GetProperty(eventName);
            if (pInfo == null) return;

            var stiEventValue = pInfo.GetValue(comp, null) as StiEvent;
            if (stiEventValue == null) return;

            // The component and the event name travel together in the Tag, so the callback can
            // look the property up again.
            var tag = new object[] { comp, eventName };
            StiModalDialogLauncher.RunTextEditorWindow(designerControl, designerControl.Report, stiEventValue.Script, StiCodeEditorMode.EditorCode, null, InvokeEventWindowClosed, tag, Visibility.Collapsed);
        }

        private static void InvokeEventWindowClosed(object sender, EventArgs e)
        {
            var window = (StiTextEditorWindow)sender;
            if (window.ResDialogResult)
            {
                var tag = (object[])window.Tag;
                var comp = tag[0];
                var eventName = (string)tag[1];

                var compType = tag[0].GetType();
                var pInfo = compType.GetProperty(eventName);
                // The event is read again, its Script is replaced, and the object is assigned back
                // through the property's setter.
                var stiEventValue = (StiEvent)pInfo.GetValue(comp, null);

                stiEventValue.Script = window.TextValue;
                pInfo.SetValue(comp, stiEventValue, null);
            }
        }
    }
}
