/*
 * A removable list entry that edits one boolean value of a list parameter through a two-item combo
 * box, where index 0 means true and any other index means false. The constructor loads the markup,
 * sets the remove image and picks the starting index from a bool dialog info item. Clicking remove
 * hands this entry to the owning list control held in the shared ButtonListInfo.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Images;
using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.List
{
    public class ButtonListInfo
    {
        public StiVariable Variable;
        public StiDialogInfo info;
        public StiListType Type;
        public StiListButtonXControl Control;
    }
    public class StiListBoolItemControl : UserControl, IStiListItemControl
    {
        #region IStiListItemControl
        private ButtonListInfo buttonInfo;
        internal ComboBox comboBox;
        internal Button buttonRemove;
        /// <summary>
        /// Example: SelectedIndex 1, or -1 with nothing selected, gives false.
        /// </summary>
        public object Value => comboBox.SelectedIndex == 0;
        public override string ToString() { return ((IStiListItemControl)this).Value.ToString(); }

        public void SetFocus()
        {
            comboBox.Focus();
        }
        #endregion

        #region Handlers
        private void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            buttonInfo.Control.RemoveItem(this);
        }
        #endregion

        #region Methods
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var ns = this.FindNameScope();
            if (ns != null) {
                this.comboBox = ns.Find<ComboBox>("comboBox");
                this.buttonRemove = ns.Find<Button>("buttonRemove");
            }
        }
        #endregion

        public StiListBoolItemControl() : this(new ButtonListInfo(), new StiBoolDialogInfoItem(), true)
        {

        }

        #region Methods.Ctor
        public StiListBoolItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem, bool isEnabled)
        {
            this.buttonInfo = btInfo;
            // Must run before the image and combo box are touched, because those fields are only
            // set by the name-scope lookup.
            this.InitializeComponent();

            buttonRemove.Content = Stimulsoft.Report.Viewer.Avalonia.Images.StiScaleImagesHelper.ToImage(StiReportViewerImages.Actions.Remove());

            this.comboBox.IsEnabled = isEnabled;
            var boolInfoItem = infoItem as StiBoolDialogInfoItem;
            if (boolInfoItem != null)
            {
                // True maps to index 0 and false to index 1, the reverse of how Value reads it
                // back.
                this.comboBox.SelectedIndex = boolInfoItem.Key ? 0 : 1;
            }
            else
            {
                // Any item that is not a bool dialog info item starts as false.
                this.comboBox.SelectedIndex = 1;
            }
        }
        #endregion

        /// <summary>
        /// With loadXaml false this only repeats the name-scope lookup on markup that is already
        /// loaded.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
                AvaloniaXamlLoader.Load(this);

            var self = this;
            var ns = this.FindNameScope();
            // populate refs
            self.comboBox = ns?.Find<global::Avalonia.Controls.ComboBox>("comboBox");
            self.buttonRemove = ns?.Find<global::Avalonia.Controls.Button>("buttonRemove");
        }
    }
}
