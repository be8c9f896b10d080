/*
 * Edits an icon-set condition for the report designer. Choosing a set from the buttonIconSet
 * gallery calls ApplyIconSet. ApplyIconSet stores the set in that button's Tag, fills default
 * thresholds and gives up to five row panels their icons, hiding any row whose icon is None. Each
 * visibility change resizes the row container and its parent, restores the row stacking order and
 * calls CheckValues, which rewrites the row captions from the operator and value of the row above.
 * Icon buttons rebuild their popups each time they open. The chosen StiIcon or StiIconSet lives in
 * each button's Tag, which the popups and Reverse read back.
 */
#region Using
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Images;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Image = System.Drawing.Image;
#endregion

namespace Stimulsoft.Report.Components.Design
{
    [ToolboxItem(false)]
    public partial class StiIconSetConditionZoneControl : Stimulsoft.Report.Design.Controls.StiZoneControl
    {
        #region Fields
        /// <summary>
        /// The icon button whose popup opened most recently. The click lambdas built in AddPopup
        /// read this field when clicked rather than capturing their own button, so they write into
        /// whichever button last opened a popup.
        /// </summary>
        private ButtonX lastButton;
        #endregion

        #region Methods
        /// <summary>
        /// Refilling the five type combos clears their items and selection. ApplyIconSet sets
        /// SelectedIndex only after this has run.
        /// </summary>
        private void Localize()
        {
            this.Text = StiLocalization.Get("FormConditions", "title");
            labelColumn.Text = StiLocalization.Get("PropertyMain", "Column");
            labelAlignment.Text = StiLocalization.Get("PropertyMain", "Alignment");
            labelIconSet.Text = StiLocalization.Get("PropertyMain", "IconSet");
            buttonReverse.Text = StiLocalization.Get("Buttons", "Reverse");
            labelIcon.Text = StiLocalization.Get("PropertyMain", "Icon");
            labelOperation.Text = StiLocalization.Get("PropertyMain", "Operation");
            labelType.Text = StiLocalization.Get("PropertyMain", "Type");
            labelValue.Text = StiLocalization.Get("PropertyMain", "Value");

            LocalizeType(comboBoxType1);
            LocalizeType(comboBoxType2);
            LocalizeType(comboBoxType3);
            LocalizeType(comboBoxType4);
            LocalizeType(comboBoxType5);
        }

        /// <summary>
        /// Item order is fixed: index 0 is the percentage entry and index 1 the value entry.
        /// ApplyIconSet's SelectedIndex = 0 relies on this order to pick percentage.
        /// BeginUpdate/EndUpdate hold off redrawing during the refill.
        /// </summary>
        private void LocalizeType(StiComboBox comboBox)
        {
            comboBox.BeginUpdate();
            comboBox.Items.Clear();
            comboBox.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
            comboBox.Items.Add(StiLocalization.Get("PropertyMain", "Value"));
            comboBox.EndUpdate();
        }

        /// <summary>
        /// Each operator is flipped for the caption of the next row: index 0 ("&gt;=") gives
        /// "&lt;", and any other index, including -1 for no selection, gives "&lt;=". The row below
        /// therefore reads as the values the row above did not catch. Example with three rows,
        /// "&gt;=", 67 and 33: row 2 formats WhenAnd with "&lt;" and "67", and row 3 formats When
        /// with "&lt;" and "33".
        /// </summary>
        private void CheckValues()
        {
            var operation1 = comboBoxOperation1.SelectedIndex == 0 ? "<" : "<=";
            var operation2 = comboBoxOperation2.SelectedIndex == 0 ? "<" : "<=";
            var operation3 = comboBoxOperation3.SelectedIndex == 0 ? "<" : "<=";
            var operation4 = comboBoxOperation4.SelectedIndex == 0 ? "<" : "<=";

            // A row shows its own operator, type and value inputs only when a row follows it. The
            // last visible row has none, since it takes whatever remains. Row 5 inputs are
            // therefore always hidden.
            comboBoxOperation3.Visible = panelItem4.Visible;
            comboBoxType3.Visible = panelItem4.Visible;
            textBoxValue3.Visible = panelItem4.Visible;

            comboBoxOperation4.Visible = panelItem5.Visible;
            comboBoxType4.Visible = panelItem5.Visible;
            textBoxValue4.Visible = panelItem5.Visible;

            comboBoxOperation5.Visible = false;
            comboBoxType5.Visible = false;
            textBoxValue5.Visible = false;

            // The last visible row gets the "When" format and the middle rows get "WhenAnd". Which
            // branch runs depends only on whether panels 5 and 4 are visible.
            if (panelItem5.Visible)
            {
                labelItem1.Text = StiLocalization.Get("Report", "WhenValueIs");
                labelItem2.Text = string.Format(StiLocalization.Get("Report", "WhenAnd"), operation1, textBoxValue1.Text);
                labelItem3.Text = string.Format(StiLocalization.Get("Report", "WhenAnd"), operation2, textBoxValue2.Text);
                labelItem4.Text = string.Format(StiLocalization.Get("Report", "WhenAnd"), operation3, textBoxValue3.Text);
                labelItem5.Text = string.Format(StiLocalization.Get("Report", "When"), operation4, textBoxValue4.Text);
            }
            else if (panelItem4.Visible)
            {
                labelItem1.Text = StiLocalization.Get("Report", "WhenValueIs");
                labelItem2.Text = string.Format(StiLocalization.Get("Report", "WhenAnd"), operation1, textBoxValue1.Text);
                labelItem3.Text = string.Format(StiLocalization.Get("Report", "WhenAnd"), operation2, textBoxValue2.Text);
                labelItem4.Text = string.Format(StiLocalization.Get("Report", "When"), operation3, textBoxValue3.Text);
            }
            else
            {
                labelItem1.Text = StiLocalization.Get("Report", "WhenValueIs");
                labelItem2.Text = string.Format(StiLocalization.Get("Report", "WhenAnd"), operation1, textBoxValue1.Text);
                labelItem3.Text = string.Format(StiLocalization.Get("Report", "When"), operation2, textBoxValue2.Text);
            }
        }

        /// <summary>
        /// Looks up the preview image through GetIconSet, which yields null for None and
        /// CustomConditions, and then applies the set.
        /// </summary>
        public void ApplyIconSet(StiIconSet iconSet)
        {
            ApplyIconSet(iconSet, GetIconSet(iconSet));
        }

        /// <summary>
        /// Tag must hold the StiIconSet because ButtonIconSet_PopupOpen unboxes it to mark the
        /// current entry.
        /// </summary>
        public void ApplyIconSet(StiIconSet iconSet, Image image)
        {
            buttonIconSet.Tag = iconSet;
            buttonIconSet.Image = image;

            var icons = StiIconSetHelper.GetIconSet(iconSet);
            // Default thresholds split 100 evenly by icon count: 3 icons give 67 and 33, 4 give
            // 75, 50 and 25, and 5 give 80, 60, 40 and 20. Any other length leaves the text boxes
            // unchanged. Each assignment raises TextChanged, which reruns CheckValues.
            if (icons.Length == 3)
            {
                textBoxValue1.Text = "67";
                textBoxValue2.Text = "33";
            }
            else if (icons.Length == 4)
            {
                textBoxValue1.Text = "75";
                textBoxValue2.Text = "50";
                textBoxValue3.Text = "25";
            }
            else if (icons.Length == 5)
            {
                textBoxValue1.Text = "80";
                textBoxValue2.Text = "60";
                textBoxValue3.Text = "40";
                textBoxValue4.Text = "20";
            }

            // Index 0 is the percentage entry that LocalizeType added first.
            comboBoxType1.SelectedIndex = 0;
            comboBoxType2.SelectedIndex = 0;
            comboBoxType3.SelectedIndex = 0;
            comboBoxType4.SelectedIndex = 0;
            comboBoxType5.SelectedIndex = 0;

            // Positions past the end of the set get StiIcon.None, which hides that row. Any
            // resulting visibility change runs PanelItem1_VisibleChanged.
            SetIconControl(buttonIcon1, panelItem1, icons.Length > 0 ? icons[0] : StiIcon.None);
            SetIconControl(buttonIcon2, panelItem2, icons.Length > 1 ? icons[1] : StiIcon.None);
            SetIconControl(buttonIcon3, panelItem3, icons.Length > 2 ? icons[2] : StiIcon.None);
            SetIconControl(buttonIcon4, panelItem4, icons.Length > 3 ? icons[3] : StiIcon.None);
            SetIconControl(buttonIcon5, panelItem5, icons.Length > 4 ? icons[4] : StiIcon.None);
        }
        #endregion

        #region Methods.ControlsHandlers
        /// <summary>
        /// Rebuilds the popup every time it opens: a "no icon" item followed by a gallery of every
        /// non-None icon in the CustomConditions set, with the current icon checked.
        /// senderButton.Tag must already hold a StiIcon, which SetIconControl stores, or the
        /// unboxing cast fails.
        /// </summary>
        private void AddPopup(ButtonX senderButton)
        {
            this.lastButton = senderButton;
            var iconCurrent = (StiIcon)senderButton.Tag;

            var itemNone = new Stimulsoft.Report.Design.Controls.StiButtonItemX
            {
                ItemAlignment = eItemAlignment.Far,
                Text = StiLocalization.Get("PropertyMain", "NoIcon"),
                ButtonStyle = eButtonStyle.ImageAndText,
                ImageListSizeSelection = eButtonImageListSelection.NotSet,
                ImagePaddingHorizontal = StiScaleUI.I8,
                Checked = iconCurrent == StiIcon.None
            };
            // Only the button's Image and Tag change. The row panel stays visible, so the number
            // of rows is unaffected.
            itemNone.Click += (sender, e) =>
            {
                this.lastButton.Image = null;
                this.lastButton.Tag = StiIcon.None;
            };

            var gallery = new GalleryContainer
            {
                PopupUsesStandardScrollbars = false,
                BeginGroup = true,
                MinimumSize = new Size(StiScaleUI.XXI(250), StiScaleUI.YYI(250))
            };

            // Clearing first stops repeated opens from piling up duplicate items, including the
            // placeholder added in the constructor.
            senderButton.SubItems.Clear();
            senderButton.SubItems.Add(itemNone);
            senderButton.SubItems.Add(gallery);

            var iconSet = StiIconSetHelper.GetIconSet(StiIconSet.CustomConditions);
            foreach (StiIcon icon in iconSet)
            {
                if (icon == StiIcon.None)
                    continue;

                var item = new ButtonItem();
                // Copies the icon and image of the clicked gallery item into lastButton.
                item.Click += (sender, e) =>
                {
                    var sItem = sender as ButtonItem;
                    this.lastButton.Tag = sItem.Tag;
                    this.lastButton.Image = sItem.Image;
                };
                item.Checked = icon == iconCurrent;
                item.Tag = icon;
                item.ImageFixedSize = new Size(StiScaleUI.XXI(16), StiScaleUI.YYI(16));
                item.Image = StiIconSetHelper.GetIcon(icon);

                gallery.SubItems.Add(item);
            }
        }

        /// <summary>
        /// None and CustomConditions have no preview and return null. Every other set is looked up
        /// by its enum name among the designer's icon-set images.
        /// </summary>
        public Image GetIconSet(StiIconSet iconSet)
        {
            if (iconSet == StiIconSet.None || iconSet == StiIconSet.CustomConditions)
                return null;

            return StiReportDesignImages.IconSets.GetByName(iconSet.ToString());
        }

        /// <summary>
        /// The Tag written here is the icon that AddPopup and ButtonReverse_Click read back. The
        /// image is fixed at a scaled 16 by 16. The row is shown only for a real icon, so None
        /// hides it.
        /// </summary>
        private void SetIconControl(ButtonX buttonIcon, Panel panel, StiIcon icon)
        {
            buttonIcon.Tag = icon;
            buttonIcon.ImageFixedSize = new Size(StiScaleUI.XXI(16), StiScaleUI.YYI(16));
            buttonIcon.Image = StiImageResizer.GetImage(StiIconSetHelper.GetIcon(icon), true, null);
            panel.Visible = icon != StiIcon.None;
        }

        private void ButtonIcon1_PopupOpen(object sender, EventArgs e)
        {
            AddPopup(buttonIcon1);
        }

        private void ButtonIcon2_PopupOpen(object sender, EventArgs e)
        {
            AddPopup(buttonIcon2);
        }

        private void ButtonIcon3_PopupOpen(object sender, EventArgs e)
        {
            AddPopup(buttonIcon3);
        }

        private void ButtonIcon4_PopupOpen(object sender, EventArgs e)
        {
            AddPopup(buttonIcon4);
        }

        private void ButtonIcon5_PopupOpen(object sender, EventArgs e)
        {
            AddPopup(buttonIcon5);
        }

        /// <summary>
        /// Tag must already hold a StiIconSet, normally set by ApplyIconSet, or the cast fails. The
        /// gallery lists a fixed selection of 25 sets as image-only items, with the current one
        /// checked.
        /// </summary>
        private void ButtonIconSet_PopupOpen(object sender, EventArgs e)
        {
            var iconSetCurent = (StiIconSet)buttonIconSet.Tag;

            var gallery = new GalleryContainer
            {
                PopupUsesStandardScrollbars = false,
                MinimumSize = new Size(StiScaleUI.XXI(260), StiScaleUI.YYI(330))
            };

            buttonIconSet.SubItems.Clear();
            buttonIconSet.SubItems.Add(gallery);

            var iconSets = new StiIconSet[] {
                StiIconSet.StatusIcons, StiIconSet.StatusIconsWhite, StiIconSet.Stars, StiIconSet.StarsWhite, 
                StiIconSet.Arrows, StiIconSet.ArrowsWhite, StiIconSet.ComplimentaryColorsRedBlue, StiIconSet.HeatMap,
                StiIconSet.SignalsWhite1, StiIconSet.SignalsWhite2, StiIconSet.SignalsWhite3, StiIconSet.SignalsWhite4,
                StiIconSet.SignalsWhite5, StiIconSet.Rank, StiIconSet.RankWhite, StiIconSet.Ranking, StiIconSet.Points, 
                StiIconSet.Triangles, StiIconSet.TrianglesWhite, StiIconSet.Ring, StiIconSet.RingWhite,
                StiIconSet.Quarters, StiIconSet.Battery, StiIconSet.BatteryWhite, StiIconSet.ThreeColorsTerrainMap };

            foreach (var iconSet in iconSets)
            {
                var item = new ButtonItem
                {
                    Checked = iconSet == iconSetCurent,
                    Tag = iconSet,
                    Image = GetIconSet(iconSet),
                    ImagePosition = eImagePosition.Left,
                    FixedSize = new Size(StiScaleUI.XXI(128), StiScaleUI.YYI(24)),
                    ImagePaddingHorizontal = StiScaleUI.I4,
                    ImagePaddingVertical = StiScaleUI.I4,
                    ButtonStyle = eButtonStyle.ImageAndText,
                    Text = string.Empty
                };
                // Passing the item's image on spares another lookup. ApplyIconSet then resets the
                // thresholds, types and rows for the new set.
                item.Click += (sender2, e2) =>
                {
                    var localItem = sender2 as ButtonItem;
                    ApplyIconSet((StiIconSet)localItem.Tag, localItem.Image);
                };
                gallery.SubItems.Add(item);
            }
        }

        /// <summary>
        /// Shared by all five row panels. A row that hides shrinks both panelItems and its parent
        /// by the row height, and a row that shows grows them by the same amount. Example: hiding
        /// rows 4 and 5, each 36 high, takes panelItems from 182 to 110. The captions are then
        /// recomputed for the new last row.
        /// </summary>
        private void PanelItem1_VisibleChanged(object sender, EventArgs e)
        {
            var panel = sender as Panel;
            if (!panel.Visible)
            {
                this.panelItems.Height -= panel.Height;
                this.panelItems.Parent.Height -= panel.Height;
            }
            if (panel.Visible)
            {
                this.panelItems.Height += panel.Height;
                this.panelItems.Parent.Height += panel.Height;
            }
            CheckValues();

            //Fix panels ordering
            if (this.panelItems.Controls.IndexOf(this.panelItem1) != 4 ||
                this.panelItems.Controls.IndexOf(this.panelItem2) != 3 ||
                this.panelItems.Controls.IndexOf(this.panelItem3) != 2 ||
                this.panelItems.Controls.IndexOf(this.panelItem4) != 1 ||
                this.panelItems.Controls.IndexOf(this.panelItem5) != 0)
            {
                this.panelItem1.BringToFront();
                this.panelItem2.BringToFront();
                this.panelItem3.BringToFront();
                this.panelItem4.BringToFront();
                this.panelItem5.BringToFront();
            }
        }

        /// <summary>
        /// Swaps icon images and tags between mirrored visible rows. Values, operators and panel
        /// visibility stay put. Five rows swap 1↔5 and 2↔4, leaving row 3. Four rows swap 1↔4 and
        /// 2↔3. Three rows, with 4 and 5 hidden, swap 1↔3. Row 5 visible with row 4 hidden matches
        /// no branch, so nothing changes.
        /// </summary>
        private void ButtonReverse_Click(object sender, EventArgs e)
        {
            if (this.panelItem5.Visible && this.panelItem4.Visible)
            {
                var tmpImage1 = this.buttonIcon1.Image;
                var tmpImage2 = this.buttonIcon2.Image;
                var tmpImage3 = this.buttonIcon4.Image;
                var tmpImage4 = this.buttonIcon5.Image;
                var tmpTag1 = this.buttonIcon1.Tag;
                var tmpTag2 = this.buttonIcon2.Tag;
                var tmpTag3 = this.buttonIcon4.Tag;
                var tmpTag4 = this.buttonIcon5.Tag;

                this.buttonIcon1.Image = tmpImage4;
                this.buttonIcon2.Image = tmpImage3;
                this.buttonIcon4.Image = tmpImage2;
                this.buttonIcon5.Image = tmpImage1;

                this.buttonIcon1.Tag = tmpTag4;
                this.buttonIcon2.Tag = tmpTag3;
                this.buttonIcon4.Tag = tmpTag2;
                this.buttonIcon5.Tag = tmpTag1;
            }
            else if (!this.panelItem5.Visible && this.panelItem4.Visible)
            {
                var tmpImage1 = this.buttonIcon1.Image;
                var tmpImage2 = this.buttonIcon2.Image;
                var tmpImage3 = this.buttonIcon3.Image;
                var tmpImage4 = this.buttonIcon4.Image;
                var tmpTag1 = this.buttonIcon1.Tag;
                var tmpTag2 = this.buttonIcon2.Tag;
                var tmpTag3 = this.buttonIcon3.Tag;
                var tmpTag4 = this.buttonIcon4.Tag;

                this.buttonIcon1.Image = tmpImage4;
                this.buttonIcon2.Image = tmpImage3;
                this.buttonIcon3.Image = tmpImage2;
                this.buttonIcon4.Image = tmpImage1;

                this.buttonIcon1.Tag = tmpTag4;
                this.buttonIcon2.Tag = tmpTag3;
                this.buttonIcon3.Tag = tmpTag2;
                this.buttonIcon4.Tag = tmpTag1;
            }
            else if (!this.panelItem5.Visible && !this.panelItem4.Visible)
            {
                var tmpImage1 = this.buttonIcon1.Image;
                var tmpImage2 = this.buttonIcon3.Image;
                var tmpTag1 = this.buttonIcon1.Tag;
                var tmpTag2 = this.buttonIcon3.Tag;

                this.buttonIcon1.Image = tmpImage2;
                this.buttonIcon3.Image = tmpImage1;

                this.buttonIcon1.Tag = tmpTag2;
                this.buttonIcon3.Tag = tmpTag1;
            }
        }

        /// <summary>
        /// Used by every caption label. A click moves focus onto the zone control itself.
        /// </summary>
        private void LabelColumn_Click(object sender, EventArgs e)
        {
            Focus();
        }

        /// <summary>
        /// Shared by all five value boxes. Captions quote the row above's value, so they refresh on
        /// every keystroke.
        /// </summary>
        private void TextBoxValue1_TextChanged(object sender, EventArgs e)
        {
            CheckValues();
        }

        /// <summary>
        /// Shared by all five operation combos, because each caption shows the flipped operator of
        /// the row above.
        /// </summary>
        private void ComboBoxOperation1_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckValues();
        }
        #endregion

        public StiIconSetConditionZoneControl()
        {
            InitializeComponent();

            if (DesignMode)
                return;

            // Runs before any ApplyIconSet, since it empties the type combos that ApplyIconSet
            // then selects.
            Localize();

            // Each popup button starts with one placeholder sub-item. The PopupOpen handlers clear
            // it and build the real list when the popup opens.
            buttonIcon1.SubItems.Add(new ButtonItem());
            buttonIcon2.SubItems.Add(new ButtonItem());
            buttonIcon3.SubItems.Add(new ButtonItem());
            buttonIcon4.SubItems.Add(new ButtonItem());
            buttonIcon5.SubItems.Add(new ButtonItem());
            buttonIconSet.SubItems.Add(new ButtonItem());
        }
    }
}
