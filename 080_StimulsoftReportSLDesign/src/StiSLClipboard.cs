using System;
using System.Windows;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The Silverlight designer's clipboard (in no part; written from its callers): the text of the copied
    /// components on the system clipboard. While it is locked (a redraw that asks the paste buttons' state), the
    /// system clipboard is not read again: the last text read or set answers.
    /// </summary>
    public static class StiSLClipboard
    {
        #region Fields
        private static int lockCount;
        private static string buffer;
        #endregion

        #region Methods
        public static void Lock()
        {
            lockCount++;
        }

        public static void Unlock()
        {
            if (lockCount > 0) lockCount--;
        }

        public static void Set(string text)
        {
            buffer = text;
            try
            {
                Clipboard.SetText(text ?? string.Empty);
            }
            catch (Exception)
            {
                // The clipboard may be refused to the page; the text stays in the designer's own buffer.
            }
        }

        public static string Get()
        {
            if (lockCount > 0) return buffer;
            try
            {
                buffer = Clipboard.ContainsText() ? Clipboard.GetText() : null;
            }
            catch (Exception)
            {
                // Refused to the page: the designer's own buffer answers.
            }
            return buffer;
        }
        #endregion
    }
}
