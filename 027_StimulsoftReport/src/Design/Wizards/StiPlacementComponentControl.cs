/*
 * Shows a small bar with left and right placement buttons and a Close button, and reports what the
 * user points at or picks. Hovering a placement button raises PreChangeDockState with the move
 * that button stands for, and leaving it raises PreChangeDockState with None. Clicking a placement
 * button stores the move in DockStyle and then raises DockStateChanged, so handlers can read the
 * new value from the sender. The constructor builds the child controls first, then sets the
 * localized texts, then rescales the button images.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Wizards
{
    [ToolboxItem(false)]
    public partial class StiPlacementComponentControl : UserControl
    {
        #region Properties
        /// <summary>
        /// Hidden from designer serialization, so the value is never written into
        /// InitializeComponent. Only Button_Click sets it inside this class.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public StiPlacementComponentDockStyle DockStyle { get; internal set; }
        #endregion

        #region Methods
        public void Localize()
        {
            // The tooltip text is wrapped by SplitString so that long localized strings do not
            // form one very wide line.
            this.btLeft.Tooltip = SplitString(StiLocalization.Get("PlacementComponent", "MoveLeftFreeSpace"));
            this.btRight.Tooltip = SplitString(StiLocalization.Get("PlacementComponent", "MoveRightFreeSpace"));
            this.btClose.Text = StiLocalization.Get("Buttons", "Close");
        }

        /// <summary>
        /// Wraps text on spaces and counts only word characters, not the spaces. A newline goes
        /// after the word that brings the running count to 40 or more, and the count then restarts.
        /// For words of 20, 15 and 10 characters the totals are 20, 35 and 45, so the newline comes
        /// after the third word. Every word is followed by a space or a newline, including the last
        /// word.
        /// </summary>
        private string SplitString(string text)
        {
            var sb = new System.Text.StringBuilder();
            var stringsArray = text.Split(' ');

            int strLen = 0;
            foreach (string str in stringsArray)
            {
                strLen += str.Length;
                sb.Append(str);
                if (strLen >= 40)
                {
                    strLen = 0;
                    sb.Append('\n');
                }
                else
                {
                    sb.Append(' ');
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Replaces the images that InitializeComponent loaded with resampled copies, so it must
        /// run after InitializeComponent.
        /// </summary>
        private void DoScaling()
        {
            this.btLeft.Image = StiImageResizer.GetImageWithSampling(this.btLeft.Image);
            this.btRight.Image = StiImageResizer.GetImageWithSampling(this.btRight.Image);
        }

        /// <summary>
        /// Only btLeft and btRight are wired to this handler. Any other sender leaves DockStyle
        /// unchanged, but DockStateChanged is still raised.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            if (sender == this.btLeft)
                this.DockStyle = StiPlacementComponentDockStyle.MoveLeftFreeSpace;

            else if (sender == this.btRight)
                this.DockStyle = StiPlacementComponentDockStyle.MoveRightFreeSpace;

            InvokeDockStateChanged();
        }

        private void Button_MouseEnter(object sender, EventArgs e)
        {
            if (sender == this.btLeft)
            {
                InvokePreChangeDockState(StiPlacementComponentDockStyle.MoveLeftFreeSpace);
                return;
            }
            else if (sender == this.btRight)
                this.InvokePreChangeDockState(StiPlacementComponentDockStyle.MoveRightFreeSpace);
        }

        /// <summary>
        /// Reports None so that a listener can drop any preview that the matching MouseEnter
        /// started.
        /// </summary>
        private void Button_MouseLeave(object sender, EventArgs e)
        {
            this.InvokePreChangeDockState(StiPlacementComponentDockStyle.None);
        }
        #endregion

        #region Events
        public event EventHandler DockStateChanged;
        private void InvokeDockStateChanged()
        {
            // If there are no subscribers, nothing is raised.
            if (this.DockStateChanged != null)
                this.DockStateChanged(this, EventArgs.Empty);
        }

        public event StiPreChangePlacementComponentStateEventHandler PreChangeDockState;
        private void InvokePreChangeDockState(StiPlacementComponentDockStyle dockStyle)
        {
            if (this.PreChangeDockState != null)
                this.PreChangeDockState(this, new StiPreChangePlacementComponentStateEventArgs(dockStyle));
        }
        #endregion

        #region Constructors
        public StiPlacementComponentControl()
        {
            // Localize and DoScaling use the buttons that this call creates.
            this.InitializeComponent();

            this.Localize();
            this.DoScaling();
        }
        #endregion

    }
}
