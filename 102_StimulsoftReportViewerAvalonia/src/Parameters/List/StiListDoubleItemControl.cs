/*
 * Shows one numeric entry of a list parameter as a text box with a remove button. The same row
 * serves float, double and decimal lists: the list type in the button info decides which type
 * Value parses the text into. ToString goes through Value, so the shown string is the parsed
 * number. The remove button hands this row to the list control in the button info.
 */
using Avalonia;
using Avalonia.Layout;
using System;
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
    public class StiListDoubleItemControl : UserControl, IStiListItemControl
    {
        ButtonListInfo buttonInfo;
        internal TextBox textBox;
        internal Button buttonRemove;
        
        public object Value
        {
            get
            {
                // Float and double lists are matched explicitly; any other list type falls through
                // to decimal.
                if (this.buttonInfo.Type == StiListType.FloatList)
                {
                    float result;
                    // A failed parse leaves result at 0, so text such as "abc" yields 0f instead
                    // of an error.
                    float.TryParse(textBox.Text, out result);
                    return result;
                }

                if (this.buttonInfo.Type == StiListType.DoubleList)
                {
                    double result;
                    double.TryParse(textBox.Text, out result);
                    return result;
                }

                decimal resultD;
                decimal.TryParse(textBox.Text, out resultD);
                return resultD;
            }
        }

        public void SetFocus()
        {
            textBox.Focus();
        }

        public override string ToString()
        {
            // Re-parses the text, so "007" shows as "7" and unparsable text shows as "0".
            return this.Value.ToString();
        }

        void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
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
        
        public StiListDoubleItemControl()
            : this(new ButtonListInfo() , new StiDoubleDialogInfoItem(), true)
        {
        }

        public StiListDoubleItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem , bool isEnabled)
        {
            this.buttonInfo = btInfo;
            this.InitializeComponent();

            buttonRemove.Content = StiReportViewerImages.Actions.Remove().ToImage();

            this.textBox.IsReadOnly = !isEnabled;
            // Keys are written with the current culture, which the parsers in Value also use, so
            // the text reads back as a number; any other item starts at "0".
            if (infoItem is StiDoubleDialogInfoItem)
                this.textBox.Text = ((StiDoubleDialogInfoItem)infoItem).Key.ToString();
            else if (infoItem is StiDecimalDialogInfoItem)
                this.textBox.Text = ((StiDecimalDialogInfoItem)infoItem).Key.ToString();
            else this.textBox.Text = "0";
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
