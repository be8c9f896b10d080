/*
 * Shows one char entry of an editable list parameter as a text box with a remove button. The
 * constructor loads the text from a char dialog item. Value and ToString read back only the first
 * character, so the owning list gets one char per row. The remove button asks the list control
 * held in the button info to drop this row.
 */
using Avalonia;
using Avalonia.Layout;
using Avalonia.Controls;
using Avalonia.Platform;
using Avalonia.Interactivity;
using Avalonia.Data;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using System.Collections.Generic;
using Avalonia.Input;
using Avalonia.Threading;
using Stimulsoft.Base.Drawing;
using Avalonia.Media.Imaging;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Images;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.List
{
    public class StiListCharItemControl : UserControl, IStiListItemControl
    {
        ButtonListInfo buttonInfo;
        internal TextBox textBox;
        internal Button buttonRemove;
        
        public object Value
        {
            get
            {
                // An empty box yields null, which the typed list takes as the empty char.
                if (string.IsNullOrEmpty(textBox.Text))
                    return null;

                // Only the first character counts: typing "abc" gives 'a', and the rest of the
                // text is ignored.
                return textBox.Text[0];
            }
        }

        public void SetFocus()
        {
            textBox.Focus();
        }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(textBox.Text))
                return string.Empty;

            return textBox.Text[0].ToString();
        }

        void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            // The owning list control, reached through the shared button info, removes this row;
            // the row does not remove itself.
            this.buttonInfo.Control.RemoveItem(this);
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                this.textBox = nameScope.Find<TextBox>("textBox");
                this.buttonRemove = nameScope.Find<Button>("buttonRemove");
            }
        }
        
        public StiListCharItemControl()
            : this(new ButtonListInfo() , new StiCharDialogInfoItem(), true)
        {
        }

        public StiListCharItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem , bool isEnabled)
        {
            this.buttonInfo = btInfo;
            this.InitializeComponent();

            // Must come after InitializeComponent, which is what looks up buttonRemove and textBox
            // by name.
            buttonRemove.Content = StiReportViewerImages.Actions.Remove().ToImage();

            // Made read-only rather than disabled, so the char stays shown but cannot be edited.
            this.textBox.IsReadOnly = !isEnabled;
            // Any info item that is not a char item leaves the box empty, which Value reports as
            // null.
            if (infoItem is StiCharDialogInfoItem)
                this.textBox.Text = ((StiCharDialogInfoItem)infoItem).Key.ToString();
            else this.textBox.Text = "";
        }

        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
                AvaloniaXamlLoader.Load(this);

            this.textBox = this.FindNameScope()?.Find<TextBox>("textBox");
            this.buttonRemove = this.FindNameScope()?.Find<Button>("buttonRemove");
        }
    }
}
