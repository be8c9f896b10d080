/*
 * Adds a table-styles entry to a menu for one selected table. The entry opens a popup with a
 * "none" button followed by four horizontal rows of nine style buttons, each showing a preview
 * image. Building the menu stores the designer and table in fields, and the click handlers read
 * them later, so a click acts on the table passed to the most recent build. Each click saves an
 * undo point under the same action name before changing the table's style.
 */
using System;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;

namespace Stimulsoft.Report.Design.ContextTools
{
    // The table's built-in style (not the report's table style Stimulsoft.Report.StiTableStyle, which this namespace
    // would find first).
    using StiTableStyle = Stimulsoft.Report.Components.Table.StiTableStyle;

	#region StiTableStyleCTService
    public class StiTableStyleCTService : StiCTService
    {
        #region Methods.Window
        public override Type GetInterfaceType()
        {
            return null;
        }
        #endregion

        #region events
        /// <summary>
        /// Undo state is saved before the style changes so the change can be reverted as one step.
        /// Unlike the other style buttons, this handler calls ApplyStyleNone on the table instead
        /// of refreshing the designer.
        /// </summary>
        private void biButtonStyleNone_Click(object sender, EventArgs e)
        {
            this.designer.UndoRedoSave("ChangeStyle", true);
            this.table.TableStyle = Report.Components.Table.StiTableStyle.None;
            this.table.ApplyStyleNone();
        }

        private void biButtonStyle_Click(object sender, EventArgs e)
        {
            this.designer.UndoRedoSave("ChangeStyle", true);
            // The style comes from the Tag set in GetTableStyleButton, so the cast holds only for
            // buttons built there.
            this.table.TableStyle = (StiTableStyle)((ButtonItem)sender).Tag;
            this.designer.Refresh();
        }
        #endregion

        #region Properties
        public override string GroupCategory
        {
            get
            {
                return "object";
            }
        }

        /// <summary>
        /// Gets a position in the toolbox.
        /// </summary>
        public override int Position
        {
            get
            {
                return 90;
            }
        }

        /// <summary>
        /// Gets a type of page for this service.
        /// </summary>
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.Page;
            }
        }
        #endregion
        
        #region Methods
        /// <summary>
        /// Set by the four-argument CreateMenuItem and read by both click handlers; both stay null
        /// until that call.
        /// </summary>
        private StiTable table;
        private StiDesignerControl designer;

        public StiTableStyleCTService()
        {
        }

        /// <summary>
        /// This overload builds nothing; the menu is built only through the overload that also
        /// takes the target menu and table.
        /// </summary>
        public override void CreateMenuItem(StiDesignerControl designer)
        {
        }

        /// <summary>
        /// Appends one item to menuItem whose sub-items are five horizontal containers: the none
        /// button, then the enum values at positions 1–9, 10–18, 19–27 and 28–36. The loops index
        /// the array directly, so they rely on the enum having at least 37 values.
        /// </summary>
        public void CreateMenuItem(StiDesignerControl designer, ButtonItem menuItem, StiTable parent)
        {
            this.designer = designer;
            this.table = parent;
            ButtonItem objItem = new ButtonItem();
            objItem.Text = StiLocalization.Get("TableRibbon", "ribbonBarTableStyles");
            // Uses the Office 2013 icon set when that look is enabled in options, otherwise the
            // default icon.
            objItem.Image = StiOptions.Windows.IsOffice2013Enabled() ?
                Design.Images.Office2013.StyleDesignerOffice2013Resource.Style :
                Design.Images.StyleDesignerResource.Style;
            {
                ItemContainer itemContainer = new ItemContainer();
                itemContainer.LayoutOrientation = eOrientation.Horizontal;
                {
                    ButtonItem buttonItemStyle = new ButtonItem();
                    buttonItemStyle.Image = Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.Designer.ContextMenu.TableStyles.StyleNone.png");
                    buttonItemStyle.ImageListSizeSelection = eButtonImageListSelection.NotSet;
                    buttonItemStyle.ImagePaddingHorizontal = 8;
                    buttonItemStyle.PopupPositionAdjusted = false;
                    // Tag holds the style like the other buttons, but this button's handler sets
                    // None directly instead of reading the Tag.
                    buttonItemStyle.Tag = StiTableStyle.None;
                    buttonItemStyle.Click += new EventHandler(this.biButtonStyleNone_Click);
                    itemContainer.SubItems.Add(buttonItemStyle);
                    objItem.SubItems.Add(itemContainer);

                    // Enum.GetValues returns values ordered by their underlying numeric value, so
                    // the row slices below follow that order, not declaration order.
                    StiTableStyle[] tableStyles = (StiTableStyle[])Enum.GetValues(typeof(StiTableStyle));

                    ItemContainer itemContainerLight = new ItemContainer();
                    itemContainerLight.LayoutOrientation = eOrientation.Horizontal;
                    // Position 0 is not read; the rows start at position 1.
                    for (int index = 1; index < 10; index++)
                    {
                        itemContainerLight.SubItems.Add(GetTableStyleButton(tableStyles[index]));
                    }
                    objItem.SubItems.Add(itemContainerLight);

                    ItemContainer itemContainerMedium = new ItemContainer();
                    itemContainerMedium.LayoutOrientation = eOrientation.Horizontal;
                    for (int index = 10; index < 19; index++)
                    {
                        itemContainerMedium.SubItems.Add(GetTableStyleButton(tableStyles[index]));
                    }
                    objItem.SubItems.Add(itemContainerMedium);

                    ItemContainer itemContainerDark = new ItemContainer();
                    itemContainerDark.LayoutOrientation = eOrientation.Horizontal;
                    for (int index = 19; index < 28; index++)
                    {
                        itemContainerDark.SubItems.Add(GetTableStyleButton(tableStyles[index]));
                    }
                    objItem.SubItems.Add(itemContainerDark);

                    ItemContainer itemContainerOffice2013 = new ItemContainer();
                    itemContainerOffice2013.LayoutOrientation = eOrientation.Horizontal;
                    for (int index = 28; index < 37; index++)
                    {
                        itemContainerOffice2013.SubItems.Add(GetTableStyleButton(tableStyles[index]));
                    }
                    objItem.SubItems.Add(itemContainerOffice2013);

                    menuItem.SubItems.Add(objItem);
                }
            }
        }

        private ButtonItem GetTableStyleButton(StiTableStyle tableStyle)
        {
            ButtonItem objItem = new ButtonItem();
            // The resource name is built from the enum member's name. For example, a style named X
            // loads "...TableStyles.X.png", so every style needs a matching embedded image.
            objItem.Image = Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.Designer.ContextMenu.TableStyles." + tableStyle + ".png");
            objItem.ImageListSizeSelection = eButtonImageListSelection.NotSet;
            objItem.ImagePaddingHorizontal = 8;
            objItem.PopupPositionAdjusted = false;
            objItem.Tag = tableStyle;
            // All style buttons share one handler, which tells them apart by their Tag.
            objItem.Click += new EventHandler(biButtonStyle_Click);
            return objItem;
        }
        #endregion
    }
    #endregion
}
