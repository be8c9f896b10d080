/*
 * Drives the style designer's tree view: it owner-draws each node, refreshes designer state on
 * selection, and rebuilds the tree when the sort order, the shown style types or the search text
 * change. Drawing first moves the node bounds right past an expand glyph and a child indent. It
 * then paints either a folder-and-title group row, for a string Tag, or a style preview, for a
 * StiBaseStyle Tag. Styles whose names are in hashUsedStylesInReport get a dot marker. The fields
 * sortType, showStyles and lockUpdateState are shared with Build and UpdateState. The search box
 * swaps the form's AcceptButton so that Enter typed into it doesn't trigger OK.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Styles;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Styles;
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
	public partial class StiStyleDesigner : Stimulsoft.Report.Design.Inplace.StiInplaceToolForm
	{
        #region Methods
        private void TreeViewStyles_DrawNode(object sender, System.Windows.Forms.DrawTreeNodeEventArgs e)
        {
            // Turning off default drawing stops the tree from painting its own text and glyphs
            // over the custom rendering below.
            e.DrawDefault = false;
            TreeNode node = e.Node;
            Graphics g = e.Graphics;
            var bounds = e.Bounds;

            // A zero-width or zero-height node has nothing visible, so it is skipped before any
            // layout maths.
            if (bounds.Width == 0 || bounds.Height == 0) return;

            //draw expand image
            if (node.Nodes.Count > 0)
            {
                // Expanded nodes get the NodeCollapsed image and collapsed nodes get the
                // NodeExpanded image.
                Image image = e.Node.IsExpanded ?
                    StiReportDesignImages.SystemParts.NodeCollapsed(StiImageSize.Large, true) :
                    StiReportDesignImages.SystemParts.NodeExpanded(StiImageSize.Large, true);

                // The glyph is centred vertically: a 40-pixel row with a 16-pixel image gives a
                // top offset of 12.
                var rectImage = new Rectangle(bounds.X + StiScaleUI.I2, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                g.DrawImage(image, rectImage);

                // X and Width change by the same amount, so Right stays fixed and everything drawn
                // later starts after the glyph.
                bounds.X += StiScaleUI.I(26);
                bounds.Width -= StiScaleUI.I(26);
            }

            // Any node with a parent gets one extra 20-pixel indent, whatever its depth.
            if (node.Parent != null)
            {
                bounds.X += StiScaleUI.I20;
                bounds.Width -= StiScaleUI.I20;
            }

            //it is 'GroupTitle'
            if (e.Node.Tag is string)
            {
                // This 32x32 slot for the folder icon sits 5 scaled pixels below the row top.
                var rect2 = new Rectangle(bounds.X, bounds.Y + StiScaleUI.I5, StiScaleUI.I(32), StiScaleUI.I(32));

                Image image = e.Node.IsExpanded ?
                    StiReportDesignImages.Actions.FolderOpened(StiImageSize.Medium, true) :
                    StiReportDesignImages.Actions.Folder(StiImageSize.Medium, true);

                g.DrawImage(image, rect2);

                string groupTitle = (string)e.Node.Tag;
                Color color = ((e.State & TreeNodeStates.Selected) > 0) ? StiUX.ItemForegroundSelected : StiUX.ItemForeground;
                using (StringFormat format = new StringFormat())
                using (var brush = new SolidBrush(color))
                {
                    format.LineAlignment = StringAlignment.Center;
                    // The title starts 38 pixels right of bounds.X, past the 32-pixel icon plus a
                    // gap, and is centred vertically by LineAlignment.
                    g.DrawString(groupTitle, treeViewStyles.Font, brush, new RectangleF(bounds.X + StiScaleUI.I(38), bounds.Y, bounds.Width, bounds.Height), format);
                }
            }
            else
            {
                // Any Tag that is not a string is cast to StiBaseStyle, so a Tag of another type
                // throws InvalidCastException here.
                var style = (StiBaseStyle)e.Node.Tag;
                StiBaseStyle.DrawStyle(g, bounds, style, ((e.State & TreeNodeStates.Selected) > 0) ? DrawItemState.Selected : DrawItemState.Default, false, true);

                // When the used-style set is null, no style gets the marker.
                if ((hashUsedStylesInReport != null) && (hashUsedStylesInReport.Contains(style.Name)))
                {
                    // The smoothing mode is saved and restored in finally so the anti-aliasing
                    // doesn't leak into later drawing on the shared Graphics.
                    SmoothingMode sv = g.SmoothingMode;
                    try
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;

                        // A 12-pixel circle sits 24 pixels left of the right edge and is centred
                        // vertically.
                        var rect = new Rectangle(bounds.Right - StiScaleUI.I(24), bounds.Y + (bounds.Height - StiScaleUI.I12) / 2, StiScaleUI.I12, StiScaleUI.I12);
                        g.FillEllipse(Brushes.White, rect);

                        // Shrinking by 2 on each side turns the 12-pixel white circle into a white
                        // ring around an 8-pixel blue dot.
                        rect.X += StiScaleUI.I2;
                        rect.Y += StiScaleUI.I2;
                        rect.Width -= StiScaleUI.I4;
                        rect.Height -= StiScaleUI.I4;

                        using (var brush = new SolidBrush(Color.FromArgb(255, 34, 118, 213)))
                            g.FillEllipse(brush, rect);
                    }
                    finally
                    {
                        g.SmoothingMode = sv;
                    }
                }
            }
        }

        private void TreeViewStyles_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Selection changes don't refresh state while lockUpdateState is set or a drag is in
            // progress.
            if (lockUpdateState) return;

            if (dragDropAction.IsDragDropActive) return;

            this.UpdateState();
        }

        private void TreeViewStyles_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            if (lockUpdateState) return;

            if (dragDropAction.IsDragDropActive) return;

            // With exactly one root node, clicking it may not change the selection, so AfterSelect
            // wouldn't fire; this refreshes state directly.
            if (this.treeViewStyles.Nodes.Count == 1)
            {
                this.UpdateState();
            }
        }

        private void MenuItemSortAsc_Click(object sender, EventArgs e)
        {
            // The three sort items act as a radio group: each handler checks its own item, clears
            // the other two, then rebuilds.
            sortType = StiDictionarySortOrder.Asc;
            miSortAsc.Checked = true;
            miSortDesc.Checked = false;
            miSortNone.Checked = false;
            Build();
        }

        private void MenuItemSortDesc_Click(object sender, EventArgs e)
        {
            sortType = StiDictionarySortOrder.Desc;
            miSortAsc.Checked = false;
            miSortDesc.Checked = true;
            miSortNone.Checked = false;
            Build();
        }

        private void MenuItemSortNone_Click(object sender, EventArgs e)
        {
            sortType = StiDictionarySortOrder.None;
            miSortAsc.Checked = false;
            miSortDesc.Checked = false;
            miSortNone.Checked = true;
            Build();
        }

        private void MenuitemShowStyle_CheckedChanged(object sender, EventArgs e)
        {
            var buttonItem = (ButtonItem)sender;

            // The Tag holds either a single Type or a Type array. A Tag of any other kind leaves
            // showStyles unchanged.
            var styleType = buttonItem.Tag as Type;
            if (styleType != null)
            {
                if (buttonItem.Checked)
                {
                    // The Contains checks keep showStyles free of duplicates and skip removing
                    // types that are absent.
                    if (!showStyles.Contains(styleType)) showStyles.Add(styleType);
                }
                else
                {
                    if (showStyles.Contains(styleType)) showStyles.Remove(styleType);
                }
                
                // The tree is rebuilt only if the report holds styles of the toggled type, since
                // otherwise the view wouldn't change.
                if (ContainsStyles(styleType)) Build();
            }
            else
            {
                var styleTypes = buttonItem.Tag as Type[];
                if (styleTypes != null)
                {
                    if (buttonItem.Checked)
                    {
                        foreach (var itemType in styleTypes)
                        {
                            if (!showStyles.Contains(itemType)) showStyles.Add(itemType);
                        }
                    }
                    else
                    {
                        foreach (var itemType in styleTypes)
                        {
                            if (showStyles.Contains(itemType)) showStyles.Remove(itemType);
                        }
                    }

                    // Matches are collected first, so the tree is rebuilt at most once however
                    // many types match.
                    bool needBuild = false;
                    foreach (var itemType in styleTypes)
                    {
                        if (ContainsStyles(itemType)) needBuild = true;
                    }
                    if (needBuild) Build();
                }
            }
        }

        private void TextBoxFindComponent_LostFocus(object sender, System.EventArgs e)
        {
            // Once the search box loses focus, Enter again triggers the OK button.
            this.AcceptButton = this.btOk;
        }

        private void TextBoxFindComponent_GotFocus(object sender, System.EventArgs e)
        {
            this.AcceptButton = null;
        }
		
	    private void TextBoxFindComponent_TextChanged(object sender, System.EventArgs e)
        {
            // Build runs only when ProcessFind returns true.
            if (ProcessFind()) Build();
        }		
#endregion

        #region Miscellaneous
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The designer-created components container is disposed only on an explicit
                // Dispose, not from a finalizer.
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void TextBoxFindComponent_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter is swallowed so it does nothing in the search box. Escape clears the search
            // and rebuilds only if ProcessCleanFind reports a change.
            if (e.KeyCode == Keys.Enter)
                e.Handled = true;
            else if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                if (ProcessCleanFind()) Build();
            }
        }
        #endregion
    }
 }
