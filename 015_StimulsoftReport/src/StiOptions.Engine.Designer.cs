#region Using directives
using System;
#endregion

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        public static partial class Engine
        {
            /// <summary>
            /// Gets or sets whether the designer makes the program's folder the current folder before it compiles a report.
            /// </summary>
            public static bool AllowSetCurrentDirectory { get; set; }

            /// <summary>
            /// Gets or sets the character set (ECI designator) in which QR codes encode their text in byte mode (the report
            /// server sets it from its configuration).
            /// </summary>
            public static Stimulsoft.Report.BarCodes.StiQRCodeECIMode BarcodeQRCodeDefaultByteModeEncoding { get; set; } = Stimulsoft.Report.BarCodes.StiQRCodeECIMode.Win1251;

            /// <summary>
            /// Gets or sets whether the page footer bands stand at the bottom of the page in the designer.
            /// </summary>
            public static bool DockPageFooterToBottom { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the report renders with made-up data (the designer's preview of a report without data).
            /// </summary>
            public static bool EmulateData { get; set; }

            /// <summary>
            /// Gets or sets whether the engine keeps its messages to itself instead of showing them.
            /// </summary>
            public static bool HideMessages { get; set; }

            public static partial class GlobalEvents
            {
                /// <summary>
                /// Occurs when an item of the designer's dictionary is dropped on a page.
                /// </summary>
                public static event DragDropFromDictionaryEventHandler DragDropFromDictionary;

                public static void InvokeDragDropFromDictionary(object sender, StiDragDropFromDictionaryEventArgs e) => DragDropFromDictionary?.Invoke(sender, e);

                /// <summary>
                /// Occur when the Actions, New or Edit menu of the designer's dictionary opens.
                /// </summary>
                public static event EventHandler DictionaryMenuActionsOpenInDesigner;
                public static event EventHandler DictionaryMenuNewOpenInDesigner;
                public static event EventHandler DictionaryMenuEditOpenInDesigner;

                public static void InvokeDictionaryMenuActionsOpenInDesigner(object sender) => DictionaryMenuActionsOpenInDesigner?.Invoke(sender, EventArgs.Empty);

                public static void InvokeDictionaryMenuNewOpenInDesigner(object sender) => DictionaryMenuNewOpenInDesigner?.Invoke(sender, EventArgs.Empty);

                public static void InvokeDictionaryMenuEditOpenInDesigner(object sender) => DictionaryMenuEditOpenInDesigner?.Invoke(sender, EventArgs.Empty);

                /// <summary>
                /// Occurs when the designer's dictionary imports or merges an XML schema, before the schema's data set
                /// goes into the dictionary (a handler may change the data set).
                /// </summary>
                public static event EventHandler<StiImportXmlSchemaEventArg> ImportXmlSchema;

                public static void InvokeImportXmlSchema(object sender, StiImportXmlSchemaEventArg e) => ImportXmlSchema?.Invoke(sender, e);

                public class StiImportXmlSchemaEventArg : EventArgs
                {
                    public System.Data.DataSet DataSet { get; }

                    public StiImportXmlSchemaEventArg(System.Data.DataSet dataSet)
                    {
                        DataSet = dataSet;
                    }
                }

                /// <summary>
                /// Occurs when a hyperlink of a dashboard element or tooltip is clicked in a viewer.
                /// </summary>
                public static event EventHandler<Stimulsoft.Report.Events.StiHyperlinkClickEventArgs> HyperlinkClick;

                /// <summary>
                /// Raises HyperlinkClick; true where a handler opened the hyperlink itself.
                /// </summary>
                public static bool InvokeHyperlinkClick(object sender, string hyperlink)
                {
                    var e = new Stimulsoft.Report.Events.StiHyperlinkClickEventArgs(hyperlink);
                    HyperlinkClick?.Invoke(sender, e);
                    return e.Handled;
                }
            }
        }
    }
}
