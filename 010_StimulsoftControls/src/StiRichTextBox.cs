using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// A rich text box in the colours of the current theme.
    /// </summary>
    [ToolboxItem(false)]
    public class StiRichTextBox : RichTextBox, IStiVisualThemeControl
    {
        #region IStiVisualThemeControl
        public void RefreshThemeColors()
        {
            BackColor = StiUX.InputBackground;
            ForeColor = StiUX.Foreground;
        }
        #endregion

        #region Methods
        private const int WM_SETREDRAW = 0x000B;
        private int updateCount;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        private static bool CanSetRedraw => Environment.OSVersion.Platform == PlatformID.Win32NT;

        /// <summary>
        /// Stops the box from repainting while its text is changed, until the matching EndUpdate;
        /// calls nest.
        /// </summary>
        public void BeginUpdate()
        {
            if (updateCount++ == 0 && IsHandleCreated && CanSetRedraw)
                SendMessage(Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
        }

        public void EndUpdate()
        {
            if (updateCount == 0 || --updateCount > 0) return;

            if (IsHandleCreated && CanSetRedraw)
                SendMessage(Handle, WM_SETREDRAW, (IntPtr)1, IntPtr.Zero);
            Invalidate();
        }
        #endregion

        #region Properties
        private const int EM_GETPARAFORMAT = 0x043D;
        private const int EM_SETPARAFORMAT = 0x0447;
        private const int PFM_ALIGNMENT = 0x0008;
        private const short PFA_JUSTIFY = 4;

        [StructLayout(LayoutKind.Sequential)]
        private struct PARAFORMAT2
        {
            public int cbSize;
            public int dwMask;
            public short wNumbering;
            public short wReserved;
            public int dxStartIndent;
            public int dxRightIndent;
            public int dxOffset;
            public short wAlignment;
            public short cTabCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public int[] rgxTabs;
            public int dySpaceBefore;
            public int dySpaceAfter;
            public int dyLineSpacing;
            public short sStyle;
            public byte bLineSpacingRule;
            public byte bOutlineLevel;
            public short wShadingWeight;
            public short wShadingStyle;
            public short wNumberingStart;
            public short wNumberingStyle;
            public short wNumberingTab;
            public short wBorderSpace;
            public short wBorderWidth;
            public short wBorders;
        }

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendParaFormat(IntPtr hWnd, int msg, IntPtr wParam, ref PARAFORMAT2 lParam);

        /// <summary>
        /// Gets or sets the alignment of the selected paragraphs, justified besides left, right and centre (justified
        /// through the Windows rich edit control; where it is not there, justified text is aligned left).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new StiRtfSelectionAlign SelectionAlignment
        {
            get
            {
                if (IsHandleCreated && CanSetRedraw)
                {
                    var format = NewParaFormat();
                    SendParaFormat(Handle, EM_GETPARAFORMAT, IntPtr.Zero, ref format);
                    if (format.wAlignment == PFA_JUSTIFY)
                        return StiRtfSelectionAlign.Justify;
                }

                switch (base.SelectionAlignment)
                {
                    case HorizontalAlignment.Right:
                        return StiRtfSelectionAlign.Right;

                    case HorizontalAlignment.Center:
                        return StiRtfSelectionAlign.Center;

                    default:
                        return StiRtfSelectionAlign.Left;
                }
            }
            set
            {
                if (value == StiRtfSelectionAlign.Justify && IsHandleCreated && CanSetRedraw)
                {
                    var format = NewParaFormat();
                    format.dwMask = PFM_ALIGNMENT;
                    format.wAlignment = PFA_JUSTIFY;
                    SendParaFormat(Handle, EM_SETPARAFORMAT, IntPtr.Zero, ref format);
                    return;
                }

                base.SelectionAlignment = value == StiRtfSelectionAlign.Right ? HorizontalAlignment.Right :
                    value == StiRtfSelectionAlign.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
            }
        }

        private static PARAFORMAT2 NewParaFormat()
        {
            var format = new PARAFORMAT2 { rgxTabs = new int[32] };
            format.cbSize = Marshal.SizeOf(format);
            return format;
        }
        #endregion

        public StiRichTextBox()
        {
            RefreshThemeColors();
        }
    }
}
