using System;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Helpers for the forms of the program.
    /// </summary>
    public static class StiFormExt
    {
        /// <summary>
        /// Gives the form the font its layout was made for. The .NET Framework uses it already;
        /// .NET (5 and later) starts forms with another font, so there the form takes it.
        /// </summary>
        public static void InitializeNetCoreFont(this Form form)
        {
            if (form == null || Environment.Version.Major < 5) return;

            form.Font = new Font("Microsoft Sans Serif", 8.25f);
        }
    }
}
