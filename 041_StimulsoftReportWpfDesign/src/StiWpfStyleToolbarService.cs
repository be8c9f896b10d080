/*
 * Builds a designer toolbar with two optional controls: a button that opens the style designer,
 * and a grid that previews the first selected component's style next to a drop-down list for
 * choosing a style. Init creates the toolbar only outside web configuration and under full trust,
 * and adds each control according to the ShowStyleDesigner and ShowStyles options. It then docks
 * the toolbar, localizes the tooltips and subscribes Refresh to the designer's RefreshDesigner
 * event. Each Refresh rebuilds the grid from the report's styles, and each entry in the drop-down
 * list calls the select-style action and closes the list. Dispose removes the subscription and
 * drops the control references.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign.Styles;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using DropDownButton = Stimulsoft.Controls.Wpf.ControlsV3.DropDownButton;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfStyleToolbarService : StiWpfToolbarService
    {
        #region Fields

        /// <summary>
        /// Created by Init only when ShowStyleDesigner is true and null otherwise, so every later
        /// use checks it for null first.
        /// </summary>
        private StiButton3 tbStyleDesigner;
        /// <summary>
        /// Created by Init only when ShowStyles is true; Refresh clears and refills its children on
        /// each designer refresh.
        /// </summary>
        private Grid gridStyle;
        /// <summary>
        /// Replaced by a new instance on every Refresh, and the list item handlers close whichever
        /// instance this field holds when they run.
        /// </summary>
        private DropDownButton dropDownButton;

        #endregion

        #region Properties

        public override string ServiceName
        {
            get
            {
                return StiLocalization.Get("Toolbars", "ToolbarStyle");
            }
        }

        public override int Position
        {
            get
            {
                return 3;
            }
        }

        public override int DefaultDockLine
        {
            get
            {
                // Overrides the base default of 1, so CreateToolbar sets this toolbar's Band to 0.
                return 0;
            }
        }

        /// <summary>
        /// Builds the drop-down list in two parts: first a centered "No" entry that passes null to
        /// the select-style action, then one style control for each report style in collection
        /// order. Every entry unchecks dropDownButton after invoking the action, which closes the
        /// list.
        /// </summary>
        private StiListBox GetStylesContent()
        {
            StiListBox listBox = new StiListBox() { BorderThickness = new Thickness(0) };

            var itemText = new TextBlock
            {
                Text = StiLocalization.Get("Report", "No"),
                TextAlignment = TextAlignment.Center,
                Height = 16
            };
            itemText.MouseDown += (o, e) =>
            {
                StiActions.Style.InvokeSelectStyle(Designer, null);
                dropDownButton.IsChecked = false;
            };
            listBox.Items.Add(itemText);

            foreach (StiBaseStyle style in Designer.Report.Styles)
            {
                var control = StiStyleControl.GetControl(style, true);

                control.MouseDown += (sender, e) =>
                {
                    var c = sender as StiStyleControl;
                    var st = c.Tag as StiStyle;

                    StiActions.Style.InvokeSelectStyle(Designer, st);
                    dropDownButton.IsChecked = false;
                };

                listBox.Items.Add(control);
            }

            return listBox;
        }

        /// <summary>
        /// Handler for RefreshDesigner that does nothing when the designer has no toolbars. When
        /// the toolbar is visible and a report is open, it empties the grid and adds a preview of
        /// the style named by the first selected component's ComponentStyle. It then adds a fresh
        /// drop-down button that lists all the styles.
        /// </summary>
        private void Refresh(object sender, EventArgs e)
        {
            if (!this.Designer.IsToolBarsPresent) return;
            // When ShowStyles is off gridStyle stays null, so this branch is skipped.
            if (this.ToolBar.Visibility == Visibility.Visible && (this.Report != null) && (this.gridStyle != null))
            {
                ((Panel)this.gridStyle).Children.Clear();

                // This stays null when nothing is selected, and the loop below then matches only a
                // style whose Name is null.
                string componentStyle = null;
                if ((this.Designer.SelectedComponentsOnPage != null) && (this.Designer.SelectedComponentsOnPage.Count > 0))
                {
                    componentStyle = this.Designer.SelectedComponentsOnPage[0].ComponentStyle;
                }

                foreach (StiBaseStyle baseStyle in (StiStylesCollection)this.Report.Styles)
                {
                    // Only the first style with a matching name gets a preview, because break
                    // stops the loop there, so duplicate names show a single control.
                    if (baseStyle.Name == componentStyle)
                    {
                        StiStyleControl control = StiStyleControl.GetControl(baseStyle, 1);
                        // The margins and size limits keep the preview within 80 by 18 units so it
                        // fits inside the toolbar row.
                        control.Margin = new Thickness(2, 4, 16, 4);
                        control.MaxHeight = 18;
                        control.MaxWidth = 80;
                        ((Panel)this.gridStyle).Children.Add(control);

                        break;
                    }
                }

                // A new drop-down button is built on each refresh so its list reflects the current
                // styles; the previous button was removed by Children.Clear above.
                dropDownButton = new DropDownButton();
                dropDownButton.BorderThickness = new Thickness(0);
                dropDownButton.Margin = new Thickness(-1, -1, -5, -1);
                dropDownButton.Height = 26;
                dropDownButton.DropDownContent = GetStylesContent();
                ((Panel)this.gridStyle).Children.Add(dropDownButton);
            }

            // These enable-state updates run whenever toolbars are present, even when the toolbar
            // is hidden, so both controls are disabled while no report is open.
            if (this.tbStyleDesigner != null) this.tbStyleDesigner.IsEnabled = this.Report != null;
            if (this.gridStyle != null) this.gridStyle.IsEnabled = this.Report != null;
        }

		[StiServiceParamAttribute]
		[Browsable(false)]
		[DefaultValue(true)]
        [StiCategoryAttribute("Parameters")]
        public bool ShowStyleDesigner 
        {
            get 
            {
                return StiOptions.Designer.Toolbars.StyleToolbar.ShowStyleDesigner;
            }
            set 
            {
                StiOptions.Designer.Toolbars.StyleToolbar.ShowStyleDesigner = value;
            }
        }

		[StiServiceParamAttribute]
		[Browsable(false)]
		[DefaultValue(true)]
        [StiCategoryAttribute("Parameters")]
        public bool ShowStyles 
        {
            get 
            {
                return StiOptions.Designer.Toolbars.StyleToolbar.ShowStyles;
            }
            set 
            {
                StiOptions.Designer.Toolbars.StyleToolbar.ShowStyles = value;
            }
        }

        #endregion

        #region Handlers
        private void tbStyleDesigner_Click(object sender, EventArgs e)
        {
            StiActions.Style.InvokeStyleDesigner(this.Designer);
        }
        #endregion

        /// <summary>
        /// Public entry point that runs the same action as clicking the style designer button, and
        /// works even when that button was never created.
        /// </summary>
        public void InvokeStyleDesigner()
        {
            tbStyleDesigner_Click(null, EventArgs.Empty);
        }

        public static StiWpfStyleToolbarService GetService()
        {
            return GetService(null);
        }
        /// <summary>
        /// With a null designer, this searches the global StiWpfDesignerOptions.Toolbars list for
        /// an exact type match, which excludes subclasses. Otherwise it takes the first
        /// StiWpfStyleToolbarService among the designer's registered toolbar services, and OfType
        /// there also accepts subclasses.
        /// </summary>
        public static StiWpfStyleToolbarService GetService(StiWpfDesignerControl designer)
        {
            if (designer == null)
            {
                return StiWpfDesignerOptions.Toolbars.FirstOrDefault(c => c.GetType() == typeof(StiWpfStyleToolbarService)) as StiWpfStyleToolbarService;
            }
            else
            {
                return designer.Services.GetServices(typeof(StiWpfToolbarService)).OfType<StiWpfStyleToolbarService>().FirstOrDefault();
            }
        }

        #region Methods.Localize
        public override void Localize()
        {
            // loadedCultureName records the culture that was last applied, so repeated calls with
            // an unchanged culture return at once.
            if (this.loadedCultureName == StiLocalization.CultureName) return;
            this.loadedCultureName = StiLocalization.CultureName;

            base.Localize();

            LocalizeSuperToolTip();
        }

        /// <summary>
        /// Sets designer tooltips on whichever of the two controls exist; only the style designer
        /// button gets a help target.
        /// </summary>
        private void LocalizeSuperToolTip()
        {
            var designer = Designer;
            if (this.tbStyleDesigner != null)
                designer.ToolTipService.SetDesignerToolTip(this.tbStyleDesigner, ToolBar, StiLocalization.Get("Toolbars", "StyleDesigner"), null, "StyleDesigner", null, StiHelpProvider.Report.StyleDesigner);

            if (this.gridStyle != null)
                designer.ToolTipService.SetDesignerToolTip(this.gridStyle, ToolBar, StiLocalization.Get("Toolbars", "ToolbarStyle"), null, "ToolbarStyle", null, null);
        }
        #endregion

        public override void Init(StiWpfDesignerControl designer)
        {
            // In web configuration or without full trust, Init returns before anything else runs,
            // so no toolbar is created and Refresh is never subscribed.
            if (StiOptions.Configuration.IsWeb || !StiOptions.Engine.FullTrust) return;

            base.Init(designer);
            // CreateToolbar must run before any Add call, because every Add helper puts its item
            // into ToolBar.
            if (!this.Designer.IsToolBarsPresent) return;
            CreateToolbar();

            if (this.ShowStyleDesigner)
            {
                Add(ref tbStyleDesigner, StiControlsWpfImages.Toolbox.Component(), null, tbStyleDesigner_Click);
                tbStyleDesigner.Name = "tbStyleDesigner";
            }

            // The separator is added even when neither control is shown.
            AddToolButtonSeparator();
            if (this.ShowStyles)
            {
                this.gridStyle = new Grid();
                this.gridStyle.MinWidth = 100;
                ToolBar.Items.Add(this.gridStyle);
            }

            // Docking appends any registered tool buttons and sets visibility, Localize needs the
            // controls that already exist, and the Refresh subscription comes last so the first
            // refresh sees the finished toolbar.
            AddToolbarToDockSite();
            this.Localize();

            designer.RefreshDesigner += new EventHandler(this.Refresh);
        }

        public override void Dispose()
        {
            // Removal uses a new delegate for the same method and target, which equals the one
            // added in Init and so detaches it.
            if (this.Designer != null) this.Designer.RefreshDesigner -= new EventHandler(this.Refresh);
            base.Dispose();
            // The RefreshDesigner subscription is removed and references are dropped.
            this.tbStyleDesigner = null;
            this.gridStyle = null;
        }
    }
}
