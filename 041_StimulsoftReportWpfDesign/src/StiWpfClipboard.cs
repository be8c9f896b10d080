/*
 * Stores text either in the system clipboard through Windows Forms Clipboard or in a static string
 * held by this class, and LocalMode decides which one at each call. If LocalMode is switched
 * between a Set and a Get, the Get reads the other store and does not return the text set earlier.
 */
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfClipboard
    {
        private static bool localMode;
        private static string buffer;


        public static bool LocalMode
        {
            get
            {
                return StiWpfClipboard.localMode;
            }
            set
            {
                StiWpfClipboard.localMode = value;
            }
        }


        public static void Set(string text)
        {
            try
            {
                if (!StiWpfClipboard.LocalMode)
                {
                    System.Windows.Forms.Clipboard.SetDataObject(text);
                }
                else
                {
                    // In local mode the text stays in this static field until the next Set. The
                    // field is shared by every caller in the process.
                    StiWpfClipboard.buffer = text;
                }
			}
            catch (System.Exception e)
            {
                e.Log(typeof(StiWpfClipboard), "Set clipboard...ERROR");
            }
        }

        public static string Get()
        {
            try
            {
                if (!StiWpfClipboard.LocalMode)
                {
                    System.Windows.Forms.IDataObject data = System.Windows.Forms.Clipboard.GetDataObject();
                    object str = data.GetData(typeof(string));
                    // Only string data is returned. Other clipboard formats, and any exception
                    // logged below, reach the final return null.
                    if (str is string)
                    {
                        return str as string;
                    }
                }
                else
                {
                    return StiWpfClipboard.buffer;
                }
            }
            catch (System.Exception e)
            {
                e.Log(typeof(StiWpfClipboard), "Get clipboard...ERROR");
            }

            return null;
        }
    }
}
