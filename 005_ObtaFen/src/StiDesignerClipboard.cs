/*
 * Holds designer clipboard text either in the system clipboard through Windows Forms or, when
 * LocalMode is true, in a private static string shared by the whole process. Failures on either
 * path are swallowed.
 */
namespace ObtaFen
{
    public static class StiDesignerClipboard
    {
        public static bool LocalMode = false;
        private static string buffer;

        public static void Set(string text)
        {
            try
            {
                if (!LocalMode)
                {
                    System.Windows.Forms.Clipboard.SetText(text);
                }
                else
                {
                    buffer = text;
                }
            }
            catch
            {
            }
        }

        public static string Get()
        {
            try
            {
                if (!LocalMode)
                {
                    // Returns null when the clipboard holds no text or when reading fails.
                    if (System.Windows.Forms.Clipboard.ContainsText())
                    {
                        var dataObj = System.Windows.Forms.Clipboard.GetDataObject();
                        var obj = dataObj.GetData(typeof(string));
                        return obj as string;
                    }
                }
                else
                {
                    return buffer;
                }
            }
            catch
            {
            }
            return null;
        }
    }
}
