/*
 * Stands in for a window as a ContentControl that an IStiParentPopup host displays and removes.
 * Show takes the instance's ParentPopup or, failing that, the shared StaticParentPopup, records
 * that host, and asks it to show the window. Close later asks the same host to remove the window
 * and then raises Closed, and setting DialogResult also closes. The constructor applies a style
 * from a themed resource dictionary, whose template must supply the CloseButton and
 * imgResizeWindow parts that OnApplyTemplate wires up.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Xbap
{
    public class StiWindow : ContentControl
    {
        private Image imgResizeWindow;
        private Button CloseButton;
        private bool hasCloseButton = true;
        private bool showHeader = true;
        /// <summary>
        /// parentPopup is the host the caller sets. shownPopup is whichever host Show actually
        /// used, so Close can still reach a host chosen through StaticParentPopup.
        /// </summary>
        private IStiParentPopup parentPopup;
        private IStiParentPopup shownPopup;


        public IStiParentPopup ParentPopup
        {
            get { return parentPopup; }
            set { parentPopup = value; }
        }

        /// <summary>
        /// Shared fallback host for every StiWindow whose ParentPopup is null when Show runs.
        /// </summary>
        public static IStiParentPopup StaticParentPopup = null;

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public bool HasCloseButton
        {
            get { return hasCloseButton; }
            set
            {
                hasCloseButton = value;
            }
        }

        /// <summary>
        /// Read only in OnApplyTemplate, so changing it after the template is applied does not
        /// update the resize image.
        /// </summary>
        private bool allowWindowResize = false;
        public bool AllowWindowResize
        {
            get { return allowWindowResize; }
            set
            {
                allowWindowResize = value;
            }
        }


        /// <summary>
        /// Gets or sets how the window takes the size of its content, as a WPF window does; the
        /// popup that hosts the window measures its content in any case.
        /// </summary>
        public SizeToContent SizeToContent { get; set; } = SizeToContent.WidthAndHeight;

        private double left = 0;
        public double Left
        {
            get { return left; }
            set
            {
                left = value;
            }
        }


        private double top = 0;
        public double Top
        {
            get { return top; }
            set
            {
                top = value;
            }
        }
        #region DialogResult

        /// <summary>
        /// Setting DialogResult, to true or false alike, also calls Close. On a window with no host
        /// the value is stored but nothing closes.
        /// </summary>
        private bool dialogResult = false;
        public bool DialogResult
        {
            get
            {
                return dialogResult;
            }
            set
            {
                dialogResult = value;
                Close();
            }
        }
        #endregion


        public bool ShowHeader
        {
            get
            {
                return showHeader;
            }
            set
            {
                showHeader = value;
            }

        }
        /// <summary>
        /// Both template parts are required. If the template lacks CloseButton or imgResizeWindow,
        /// the as-cast yields null and the following lines throw NullReferenceException.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            CloseButton = GetTemplateChild("CloseButton") as Button;
            imgResizeWindow = GetTemplateChild("imgResizeWindow") as Image;

            imgResizeWindow.Visibility = allowWindowResize ? Visibility.Visible : Visibility.Collapsed;

            CloseButton.Click += new RoutedEventHandler(CloseButton_Click);
        }

        void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Acts only when ParentPopup is set or the window was shown through a host. A window shown
        /// through StaticParentPopup alone is closed through that host.
        /// </summary>
        public void Close()
        {
            var popup = parentPopup ?? shownPopup;
            if (popup != null)
            {
                popup.CloseWindow(this);
                InvokeClosed();
            }
        }

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(StiWindow), null);


        public StiWindow()
        {
            ResourceDictionary dict = new ResourceDictionary();
            // Each instance loads its own copy of the theme dictionary named by this pack URI and
            // applies its XbapWindowStyle, which supplies the template that OnApplyTemplate relies
            // on.
            dict.Source = new System.Uri("/Stimulsoft.Report.Xbap;component/Themes/Office2010White/StiWindow.xaml", UriKind.RelativeOrAbsolute);
            this.Resources.MergedDictionaries.Add(dict);

            Style windowStyle = dict["XbapWindowStyle"] as Style;
            this.Style = windowStyle;
            this.Loaded += new RoutedEventHandler(StiWindow_Loaded);


        }

        void StiWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler detaches itself, so focus is taken only on the first Loaded and not each
            // time the window rejoins the tree.
            this.Loaded -= new RoutedEventHandler(StiWindow_Loaded);
            this.Focus();
            
        }

        /// <summary>
        /// Throws a plain Exception when neither ParentPopup nor StaticParentPopup is set.
        /// shownPopup is recorded before ShowNewWindow, so a Close issued during or after showing
        /// reaches the same host.
        /// </summary>
        public void Show()
        {
            var popup = parentPopup;
            if (popup == null)
            {
                if (StaticParentPopup == null)
                {
                    throw new System.Exception();
                }

                else popup = StaticParentPopup;
            }

            shownPopup = popup;
            popup.ShowNewWindow(this);
        }


        /// <summary>
        /// The backing delegate for Closed. Each accessor pass builds a combined or reduced
        /// delegate from a snapshot and swaps it in only if the field still holds that snapshot.
        /// Otherwise it retries, so concurrent subscriptions are not lost.
        /// </summary>
        private event System.EventHandler closed;
        public event System.EventHandler Closed
        {
            add
            {
                System.EventHandler handler = closed;
                System.EventHandler handler2;
                do
                {
                    handler2 = handler;
                    System.EventHandler value2 = (System.EventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref closed, value2, handler2);
                }
                while (handler != handler2);
            }
            remove
            {
                System.EventHandler handler = closed;
                System.EventHandler handler2;
                do
                {
                    handler2 = handler;
                    System.EventHandler value2 = (System.EventHandler)System.Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref closed, value2, handler2);
                }
                while (handler != handler2);
            }
        }

        /// <summary>
        /// Called only from Close, after the host has removed the window, and it passes the window
        /// as sender.
        /// </summary>
        private void InvokeClosed()
        {
            if (closed != null)
            {
                closed(this, System.EventArgs.Empty);
            }
        }
    }
}
