/*
 * Stores and reads text either on the system clipboard through Windows Forms or, when LocalMode is
 * set, in a private static string shared across the process. Exceptions on both paths are
 * swallowed, so a failed Set does nothing and a failed Get returns null.
 */
using System;

namespace ObtaFen
{
    public static class StiCloudClipboard
    {
        #region Fields
        /// <summary>
        /// When true, text stays in the private buffer and the system clipboard is left alone.
        /// </summary>
        public static Boolean LocalMode;
        private static String buffer;
        #endregion

        #region Methods
        public static void Set(String text)
        {
            try
            {
                if (!LocalMode)
                {
                    System.Windows.Forms.Clipboard.SetDataObject(text);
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

        public static String Get()
        {
            try
            {
                if (!LocalMode)
                {
                    // Only text content is read; anything else returns null.
                    if (System.Windows.Forms.Clipboard.ContainsText())
                    {
                        var data = System.Windows.Forms.Clipboard.GetDataObject();
                        var obj = data.GetData(typeof(String));
                        return obj as String;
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
        #endregion
    }
}
