/*
 * Builds the pieces of a database picker panel: an abstract category panel, a button that can
 * toggle a favorite mark, and the PriviVelItem entries those panels show. Each PriviVelItem is
 * made by a static factory that fixes its source and the kind of button it becomes. The sources
 * are a PriviVel database, an adapter, a recent connection, an apps database, or one of two
 * apps-database creation actions. GetControl builds that button and wires its Click to a handler
 * that forwards to the owning PriviVelSelectForm. The category panel keeps Items and
 * currentButtons, lays the buttons out when it gets a parent, and reorders items after favorite
 * changes before calling Prepare to rebuild.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.AppsDatabase;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Menu;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Dictionary
{
    #region StiCategoryDatabaseBase
    /// <summary>
    /// Base panel for one category of the picker. Subclasses fill Items and currentButtons in
    /// Prepare and position the buttons in PerformButtonsLayout.
    /// </summary>
    [ToolboxItem(false)]
    internal abstract class StiCategoryDatabaseBase : UserControl
    {
        #region Properties
        public abstract void Prepare();

        /// <summary>
        /// Entries shown in this category, in display order. The private setter lets
        /// UpdateFavoriteRecent replace the list with a reordered one.
        /// </summary>
        public List<PriviVelItem> Items { get; private set; } = [];

        public StiDbCategoryType Category { get; }

        public PriviVelSelectForm SelectForm { get; }
        #endregion

        #region Fields
        /// <summary>
        /// The height of a row of buttons (the buttons' height at the scale 1).
        /// </summary>
        protected const int LineHeight = PriviVelSelectForm.ButtonHeight;

        /// <summary>
        /// Tooltip shared by this panel's buttons. Recent-connection buttons register their hover
        /// text on it in PriviVelItem.GetControl.
        /// </summary>
        internal ToolTip toolTip;
        /// <summary>
        /// Controls built for Items by the subclass. The Update*ButtonState methods search this
        /// list, and UpdateFavoriteRecent reads it back to reorder Items.
        /// </summary>
        protected List<Control> currentButtons = [];
        #endregion

        #region Methods

        /// <summary>
        /// Turns on double-buffered user painting with redraw on resize and docks the panel at the
        /// top. It also subscribes to ParentChanged so buttons are laid out once the panel is
        /// placed into a container.
        /// </summary>
        public StiCategoryDatabaseBase(PriviVelSelectForm selectForm, StiDbCategoryType category)
        {
            this.toolTip = new ToolTip();
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.Dock = DockStyle.Top;
            this.Category = category;
            this.SelectForm = selectForm;
            this.DoTheming();
            this.ParentChanged += new EventHandler(this.This_ParentChanged);
        }

        public override string ToString()
        {
            return this.GetName();
        }
        private void This_ParentChanged(object sender, EventArgs e)
        {
            // Layout needs a parent width (see GetAvailableWidth), so it runs only when the panel
            // has a parent and buttons already exist. Layout is suspended around it and resumed
            // without forcing another pass.
            if (this.Parent != null && this.currentButtons.Count > 0)
            {
                SuspendLayout();
                this.PerformButtonsLayout();
                ResumeLayout(false);
            }
        }

        public abstract void PerformButtonsLayout();

        /// <summary>
        /// Returns the width the buttons may use. This is the parent's client width, less the
        /// system scroll bar width when the parent is a scrollable control with a visible vertical
        /// bar: a 400 pixel parent with a 17 pixel bar gives 383. Without a parent it falls back to
        /// the select form's client width.
        /// </summary>
        protected int GetAvailableWidth()
        {
            if (this.Parent != null)
            {
                int width = this.Parent.ClientSize.Width;
                if (this.Parent is ScrollableControl scroll && scroll.VerticalScroll.Visible)
                    width -= SystemInformation.VerticalScrollBarWidth;
                return width;
            }
            return this.SelectForm.ClientSize.Width;
        }

        private void DoTheming()
        {
            this.BackColor = StiUX.GetBackground();
        }

        /// <summary>
        /// Maps the category to its display caption, which ToString also returns. Some captions
        /// come from localization resources and others are fixed strings; an unmapped category
        /// yields an empty string.
        /// </summary>
        protected string GetName()
        {
            return this.Category switch
            {
                StiDbCategoryType.All => StiLocalization.Get("PropertyEnum", "StiRestrictionsAll"),
                StiDbCategoryType.ReportConnection => StiLocalization.Get("FormDatabaseEdit", "ReportConnections"),
                StiDbCategoryType.AppCloud => "Cloud",
                StiDbCategoryType.SQL => "SQL",
                StiDbCategoryType.NoSQL => "NoSQL",
                StiDbCategoryType.Azure => "Azure",
                StiDbCategoryType.Google => "Google",
                StiDbCategoryType.OnlineServices => "Online Services",
                StiDbCategoryType.File => StiLocalization.Get("PropertyMain", "File"),
                StiDbCategoryType.Rest => "REST",
                StiDbCategoryType.Objects => StiLocalization.Get("QueryBuilder", "Objects"),
                StiDbCategoryType.Favorites => StiLocalization.Get("FormDatabaseEdit", "Favorites"),
                StiDbCategoryType.Recent => StiLocalization.Get("FormDatabaseEdit", "RecentConnections"),
                _ => "",
            };
        }
        /// <summary>
        /// Repaints the favorite button bound to the given item so it draws with the item's current
        /// IsFavorite value. It returns at once if the item is not in this category, and only the
        /// first matching button is invalidated.
        /// </summary>
        internal void UpdateFavoriteButtonState(PriviVelItem item)
        {
            if (!this.Items.Contains(item))
                return;

            for (int index = 0; index < this.currentButtons.Count; index++)
            {
                if (this.currentButtons[index] is PriviVelFavoriteButton button && button.Item == item)
                {
                    button.Invalidate();
                    return;
                }
            }
        }

        /// <summary>
        /// Repaints the recent-connection button bound to the given item. Like
        /// UpdateFavoriteButtonState, it ignores items outside this category and stops at the first
        /// match.
        /// </summary>
        internal void UpdateRecentButtonState(PriviVelItem item)
        {
            if (!this.Items.Contains(item))
                return;

            for (int index = 0; index < this.currentButtons.Count; index++)
            {
                if (this.currentButtons[index] is PriviVelRecentButton button && button.Item == item)
                {
                    button.Invalidate();
                    return;
                }
            }
        }

        /// <summary>
        /// Reorders Items after a favorite change on a recent button, then rebuilds through
        /// Prepare. An item that became a favorite moves to the front. Otherwise the order is
        /// rebuilt from currentButtons, with favorites first in their relative order and the rest
        /// after them. For example, buttons A(fav), B, C(fav) give A, C, B.
        /// </summary>
        internal void UpdateFavoriteRecent(PriviVelRecentButton button)
        {
            if (button.Item.IsFavorite)
            {
                this.Items.Remove(button.Item);
                this.Items.Insert(0, button.Item);
            }
            else
            {
                var favItems = new List<PriviVelItem>();
                int index = 0;
                // Assumes every control in currentButtons is a PriviVelRecentButton; any other
                // control type here makes the foreach cast throw InvalidCastException.
                foreach (PriviVelRecentButton recentButton in this.currentButtons)
                {
                    if (recentButton.Item.IsFavorite)
                    {
                        favItems.Insert(index, recentButton.Item);
                        index++;
                    }
                    else
                        favItems.Add(recentButton.Item);
                }
                // Items is replaced by the rebuilt list rather than edited in place.
                this.Items = favItems;
            }
            this.Prepare();
        }
        #endregion
    }
    #endregion

    #region PriviVelFavoriteButton
    /// <summary>
    /// Owner-drawn button for one PriviVelItem, with a 16x16 star area near its top-right corner. A
    /// click inside that area toggles the item's favorite flag instead of raising the normal Click.
    /// </summary>
    [ToolboxItem(false)]
    internal class PriviVelFavoriteButton : Button
    {
        #region Properties
        public PriviVelItem Item { get; }
        #endregion

        #region Fields
        /// <summary>
        /// Hover and press state choose the background color in OnPaint. isFavoriteMouseOver
        /// records whether the pointer was last over favoriteRect, and OnClick uses it to choose
        /// between toggling and a normal click.
        /// </summary>
        private bool isMouseOver;
        private bool isPressed;
        private bool isFavoriteMouseOver;
        private Image icon;
        private Rectangle favoriteRect;
        #endregion

        #region Methods
        /// <summary>
        /// Entering resets isFavoriteMouseOver; OnMouseMove sets it again once the pointer is over
        /// the star.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.isMouseOver = true;
            this.isFavoriteMouseOver = false;
            Invalidate();
        }

        /// <summary>
        /// Leaving also clears the pressed state, so a button released outside is not left drawn as
        /// pressed.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.isMouseOver = false;
            this.isPressed = false;
            this.isFavoriteMouseOver = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Left)
            {
                this.isPressed = true;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button == MouseButtons.Left)
            {
                this.isPressed = false;
                Invalidate();
            }
        }

        /// <summary>
        /// Only updates the flag and does not repaint, since OnPaint draws the star the same
        /// whether or not the pointer is over it.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (favoriteRect.Contains(e.Location))
                this.isFavoriteMouseOver = true;
            else
                this.isFavoriteMouseOver = false;
        }

        /// <summary>
        /// A click on the star flips IsFavorite, persists it in the DatabaseSelectWindow settings
        /// section, saves the settings and notifies the form. base.OnClick is skipped, so the Click
        /// handler wired in GetControl does not fire and the item is not selected.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (this.isFavoriteMouseOver)
            {
                Item.IsFavorite = !Item.IsFavorite;
                // The favorite flag is stored per database type name, so every item built on the
                // same PriviVel type shares one setting.
                StiSettings.Set("DatabaseSelectWindow", Item.Database.GetType().Name + "IsFavorite", Item.IsFavorite);
                StiSettings.Save();
                Item.form.Favorite_Click(Item, Item.IsFavorite);
            }
            else
                base.OnClick(e);
        }

        /// <summary>
        /// Draws in this order: the background by state (pressed wins over hover), the border, a
        /// 32x32 icon at offset 5, the text from x 42, then the star. All sizes are scaled by
        /// StiScaleUI.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            var g = pevent.Graphics;
            var rect = new Rectangle(0, 0, Width - 1, Height - 1);

            var backColor = StiUX.Background;

            if (this.isPressed)
                backColor = StiUX.ButtonBackgroundPressed;
            else if (this.isMouseOver)
                backColor = StiUX.ButtonBackgroundMouseOver;

            StiButtonHelper.DrawButtonBackground(g, rect, backColor, StiUX.DefaultItemCornerRadius);
            StiButtonHelper.DrawButtonBorder(g, rect, StiUX.ButtonBorder, false, this.Focused, false, System.Drawing.Drawing2D.DashStyle.Solid);

            if (this.icon != null)
                g.DrawImage(this.icon, StiScaleUI.I5, StiScaleUI.I5, StiScaleUI.I(32), StiScaleUI.I(32));

            if (Text != null)
            {
                using (SolidBrush brush = new SolidBrush(StiUX.ButtonForeground))
                {
                    using (StringFormat stringFormat = new StringFormat())
                    {
                        stringFormat.Alignment = StringAlignment.Near;
                        stringFormat.LineAlignment = StringAlignment.Center;
                        g.DrawString(Text, Font, brush, new RectangleF(StiScaleUI.I(42), StiScaleUI.I5, Width - StiScaleUI.I(45), StiScaleUI.I(32)), stringFormat);
                    }
                }
            }

            // The star shows when the item is a favorite or the button is hovered or pressed. A
            // favorite uses the selected icon.
            if (Item.IsFavorite || isMouseOver || isPressed)
            {
                var favoriteIcon = Item.IsFavorite ? PriviVelSelectForm.favoriteSelectIcon : PriviVelSelectForm.favoriteIcon;
                if (favoriteIcon != null)
                    g.DrawImage(favoriteIcon, this.favoriteRect);
            }
        }
        #endregion

        /// <summary>
        /// Size is 164x42 at scale 1 and is scaled by StiScaleUI. favoriteRect is computed once
        /// here, so it keeps its position if the button is resized later.
        /// </summary>
        public PriviVelFavoriteButton(PriviVelItem item, string text, Image icon)
        {
            this.Item = item;
            Text = text;
            this.icon = icon;
            Width = StiScaleUI.XXI(164d);
            Height = StiScaleUI.YYI(42d);
            this.favoriteRect = new Rectangle(StiScaleUI.I(144), StiScaleUI.I4, StiScaleUI.I16, StiScaleUI.I16);
        }
    }
    #endregion

    #region PriviVelItem
    /// <summary>
    /// One selectable entry in the picker, created only through the static factories because the
    /// constructor is private. Each factory sets one source (or one of the two creation flags) plus
    /// the text, image and button type, leaving the other sources null or false.
    /// </summary>
    internal sealed class PriviVelItem
    {
        #region Properties
        public bool IsCreatedConnection { get; private set; }

        public bool IsCreateAppsDbDatabaseWithAI { get; private set; }

        public bool IsBlankAppsDbDatabase { get; private set; }

        public string Text { get; private set; }

        public StiAppsDatabase AppDatabase { get; private set; }

        public PriviVel Database { get; private set; }

        public StiDataAdapterService Adapter {  get; private set; }

        public StiRecentConnections.Connection Recent { get; private set; }

        public bool IsFavorite { get; set; }
        #endregion
        #region Fields
        /// <summary>
        /// Form that receives every click forwarded from this item's button and context menu.
        /// </summary>
        internal PriviVelSelectForm form;
        private Image image;
        private StiDbButtonType buttonType;
        private string tooltip;
        #endregion

        #region Methods
        private PriviVelItem()
        {
        }

        /// <summary>
        /// Entry for creating an empty apps database. It is always a toggle button, and its click
        /// calls the form's ButtonBlankDatabase_Click.
        /// </summary>
        public static PriviVelItem GetBlankAppsDbDatabase(PriviVelSelectForm form, string text, Image image)
        {
            var item = new PriviVelItem
            {
                form = form,
                IsBlankAppsDbDatabase = true,
                Text = text,
                image = image,
                buttonType = StiDbButtonType.ToggleButton
            };
            return item;
        }

        /// <summary>
        /// Entry for creating an apps database with AI. It is always a toggle button, and its click
        /// calls the form's ButtonCreateDatabaseWithAI_Click.
        /// </summary>
        public static PriviVelItem GetAppsDbDatabaseWithAI(PriviVelSelectForm form, string text, Image image)
        {
            var item = new PriviVelItem
            {
                form = form,
                IsCreateAppsDbDatabaseWithAI = true,
                Text = text,
                image = image,
                buttonType = StiDbButtonType.ToggleButton
            };
            return item;
        }

        /// <summary>
        /// Text is taken from the apps database's Name, so appDatabase must not be null.
        /// </summary>
        public static PriviVelItem GetAppDatabase(PriviVelSelectForm form, StiAppsDatabase appDatabase, Image image)
        {
            var item = new PriviVelItem
            {
                form = form,
                AppDatabase = appDatabase,
                Text = appDatabase.Name,
                image = image,
                buttonType = StiDbButtonType.ToggleButton
            };
            return item;
        }

        /// <summary>
        /// isCreatedConnection is stored as IsCreatedConnection and defaults to false.
        /// </summary>
        public static PriviVelItem Get(PriviVelSelectForm form, PriviVel database, string text, Image image, StiDbButtonType buttonType, bool isCreatedConnection = false)
        {
            var item = new PriviVelItem
            {
                form = form,
                Database = database,
                Text = text,
                image = image,
                buttonType = buttonType,
                IsCreatedConnection = isCreatedConnection
            };
            return item;
        }

        public static PriviVelItem Get(PriviVelSelectForm form, StiDataAdapterService adapter, string text, Image image, StiDbButtonType buttonType)
        {
            var item = new PriviVelItem
            {
                form = form,
                Adapter = adapter,
                Text = text,
                image = image,
                buttonType = buttonType
            };
            return item;
        }

        /// <summary>
        /// Only this factory sets a tooltip, and GetControl applies it only for recent buttons.
        /// </summary>
        public static PriviVelItem Get(PriviVelSelectForm form, StiRecentConnections.Connection recent, string text, string tooltip, Image image, StiDbButtonType buttonType)
        {
            var item = new PriviVelItem
            {
                form = form,
                Recent = recent,
                Text = text,
                tooltip = tooltip,
                image = image,
                buttonType = buttonType
            };
            return item;
        }

        /// <summary>
        /// Builds a new control for the item's button type and tags it with this item, which
        /// Button_Click reads back. The two creation toggle buttons get fixed widths (220 and 180
        /// at scale 1) and their own handlers. Every other toggle, favorite and recent button
        /// routes to Button_Click, and any other button type throws NotSupportedException.
        /// </summary>
        public Control GetControl(StiCategoryDatabaseBase categoryControl)
        {
            switch (this.buttonType)
            {
                case StiDbButtonType.FavoriteButton:
                    PriviVelFavoriteButton button = new PriviVelFavoriteButton(this, Text, this.image)
                    {
                        Tag = this
                    };
                    button.Click += new EventHandler(this.Button_Click);
                    return button;

                case StiDbButtonType.ToggleButton:
                    PriviVelToggleButton tButton = new PriviVelToggleButton(Text, this.image)
                    {
                        Tag = this
                    };
                    if (IsCreateAppsDbDatabaseWithAI)
                    {
                        tButton.Width = StiScaleUI.I(220);
                        tButton.Click += new EventHandler(this.ButtonCreateDatabaseWithAI_Click);
                    }
                    else if (IsBlankAppsDbDatabase)
                    {
                        tButton.Width = StiScaleUI.I(180);
                        tButton.Click += new EventHandler(this.ButtonBlankDatabase_Click);
                    }
                    else
                    {
                        tButton.Click += new EventHandler(this.Button_Click);
                    }
                    return tButton;

                case StiDbButtonType.RecentButton:
                    PriviVelRecentButton rButton = new PriviVelRecentButton(this, Text, image, categoryControl)
                    {
                        Tag = this
                    };
                    rButton.Click += new EventHandler(this.Button_Click);
                    // Recent buttons get a context menu whose single item removes the entry
                    // through the form.
                    rButton.ContextMenuStrip = GetContextMenu(this);
                    // The tooltip is registered on the category panel's shared ToolTip, so
                    // categoryControl must not be null for recent buttons.
                    if (this.tooltip != null)
                        categoryControl.toolTip.SetToolTip(rButton, this.tooltip);
                    return rButton;
            }
            throw new NotSupportedException();
        }

        /// <summary>
        /// The item is handed to the menu item, and MenuItemRemove_Click expects to find it in the
        /// clicked menu item's Tag.
        /// </summary>
        private ContextMenuStrip GetContextMenu(PriviVelItem databaseItem)
        {
            var menu = new StiContextMenu
            {
                UITheme = true,
                CloseOnClick = true,
            };

            var miRemove = new StiContextMenuItem(StiLocalization.Get("Buttons", "Remove"), StiReportDesignImages.Actions.Remove(), databaseItem, MenuItemRemove_Click)
            {
                UITheme = true,
            };
            menu.Items.Add(miRemove);

            return menu;
        }

        private void MenuItemRemove_Click(object sender, EventArgs e)
        {
            var item = (PriviVelItem)((ToolStripMenuItem)sender).Tag;
            form.ButtonRemoveItem_Click(item);
        }

        /// <summary>
        /// GetControl sets the sender's Tag to this item, so this cast holds for the buttons built
        /// there.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            var item = (PriviVelItem)(((Control)sender).Tag);
            form.ButtonItem_Click(item);
        }

        private void ButtonCreateDatabaseWithAI_Click(object sender, EventArgs e)
        {
            form.ButtonCreateDatabaseWithAI_Click();
        }

        private void ButtonBlankDatabase_Click(object sender, EventArgs e)
        {
            form.ButtonBlankDatabase_Click();
        }
        #endregion
    }
    #endregion
}
