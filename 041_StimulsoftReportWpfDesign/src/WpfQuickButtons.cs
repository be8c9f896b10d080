/*
 * Two quick buttons for the WPF report designer each draw a small icon, in a normal and a selected
 * state, and react to a click. The band button saves an undo step and then opens a modal band
 * window on its data-source tab. The relation button gathers candidate relations and shows a
 * context menu. It takes the parent relations of the component's own data source, or, when there
 * are none, the child relations of its master component's data source. The clicked component is
 * kept in a field because the menu handlers run later and must know which component to change.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Design;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Helpers = Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    #region StiWpfBandQuickButton
    public class StiWpfBandQuickButton : StiWpfQuickButton
    {
        public override string Name
        {
            get
            {
                return StiLocalization.Get("Components", "StiDataBand");
            }
        }

        public override void DrawWpfImage(DrawingContext dc, double x, double y)
        {
            // The three points form a downward triangle with its base from x+2 to x+8 at y+3 and
            // its tip at (x+5, y+7), all inside the inner 8x8 square.
            Point pt1 = new Point(x + 2, y + 3);
            Point pt2 = new Point(x + 8, y + 3);
            Point pt3 = new Point(x + 5, y + 7);

            // The path starts at pt1 and runs to pt2 and pt3, and DrawTriangle also receives the
            // three points themselves.
            PathGeometry pathTriangle = new PathGeometry();
            PathFigure figureTriangle = new PathFigure();
            pathTriangle.Figures.Add(figureTriangle);
            figureTriangle.StartPoint = pt1;
            figureTriangle.Segments.Add(new LineSegment(pt2, true));
            figureTriangle.Segments.Add(new LineSegment(pt3, true));

            // The order matters: the dark 10x10 square goes first, then a white 8x8 square inset
            // by 1 that leaves a 1-unit border, then the triangle on top.
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, Brushes.DimGray, null, new Rect(x, y, 10, 10));
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, Brushes.White, null, new Rect(x + 1, y + 1, 8, 8));
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawTriangle(dc, Brushes.DimGray, null, pathTriangle, pt1, pt2, pt3);
        }

        public override void DrawWpfSelectedImage(DrawingContext dc, double x, double y)
        {
            Point pt1 = new Point(x + 2, y + 3);
            Point pt2 = new Point(x + 8, y + 3);
            Point pt3 = new Point(x + 5, y + 7);

            PathGeometry pathTriangle = new PathGeometry();
            PathFigure figureTriangle = new PathFigure();
            pathTriangle.Figures.Add(figureTriangle);
            figureTriangle.StartPoint = pt1;
            figureTriangle.Segments.Add(new LineSegment(pt2, true));
            figureTriangle.Segments.Add(new LineSegment(pt3, true));

            // The geometry matches the normal image, but the colours are inverted: the inner
            // square is blue and the triangle white.
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, Brushes.DimGray, null, new Rect(x, y, 10, 10));
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, Brushes.Blue, null, new Rect(x + 1, y + 1, 8, 8));
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawTriangle(dc, Brushes.White, null, pathTriangle, pt1, pt2, pt3);
        }

        public override void OnClick(Point pos, StiComponent component, IStiDesignerBase designer)
        {
            // The undo step is saved before the window opens, so changes made in it can be undone
            // as one step labelled with the data band name.
            designer.UndoRedoSave(StiLocalization.Get("Components", "StiDataBand"), true);

            var bandForm = new StiBandWindow(component, StiDataSelectionControl.StartTab.DataSource);
            // The null-conditional chain sets an owner only when the component, its report and a
            // designer all exist; otherwise the window opens without an owner.
            if (component?.Report?.Designer != null)
            {
                bandForm.Owner = StiWindowHelper.FindWindow(component.Report.Designer.DesignerControl as StiWpfDesignerControl);
            }
            // ShowDialog blocks until the band window is closed.
            bandForm.ShowDialog();
        }
    }
    #endregion

    #region StiWpfDataRelationQuickButton
    public class StiWpfDataRelationQuickButton : StiWpfQuickButton
    {
        #region Render
        public override string Name
        {
            get
            {
                return StiLocalization.Get("PropertyMain", "Relation");
            }
        }

        public override void DrawWpfImage(DrawingContext dc, double x, double y)
        {
            // A 9x9 frame drawn with a 1-unit pen holds two 4x4 squares, each with a white notch,
            // and a 1x1 dot at (4, 4) that joins them.
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, Brushes.White, new Pen(Brushes.DimGray, 1), new Rect(x, y, 9, 9));

            //draw1
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, Brushes.DimGray, null, new Rect(x, y + 3, 4, 4));
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, Brushes.White, null, new Rect(x + 1, y + 5, 2, 1));

            //draw2
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, Brushes.DimGray, null, new Rect(x + 5, y + 2, 4, 4));
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, Brushes.White, null, new Rect(x + 6, y + 4, 3, 1));

            //draw3
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, Brushes.DimGray, null, new Rect(x + 4, y + 4, 1, 1));
        }

        public override void DrawWpfSelectedImage(DrawingContext dc, double x, double y)
        {
            // This is the normal image with colours inverted: a blue fill and white marks in place
            // of white and dim gray.
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, Brushes.Blue, new Pen(Brushes.White, 1), new Rect(x, y, 9, 9));

            //draw1
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, Brushes.White, null, new Rect(x, y + 3, 4, 4));
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, Brushes.Blue, null, new Rect(x + 1, y + 5, 2, 1));

            //draw2
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, Brushes.White, null, new Rect(x + 5, y + 2, 4, 4));
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, Brushes.Blue, null, new Rect(x + 6, y + 4, 3, 1));

            //draw3
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, Brushes.White, null, new Rect(x + 4, y + 4, 1, 1));
        }
        #endregion

        #region Event menus
        /// <summary>
        /// OnClick sets this field and both menu handlers read it, so each click replaces the
        /// component the next menu choice will change.
        /// </summary>
        private IStiDataRelation dataRelation;

        private void OnSetNull(object sender, EventArgs e)
        {
            var designerControl = ((StiComponent)dataRelation).Report.Designer.DesignerControl as StiWpfDesignerControl;
            // The early return when no relation is assigned stops an empty undo step from being
            // saved for a no-op clear.
            if (designerControl == null || dataRelation.DataRelation == null) return;

            designerControl.UndoRedoSave(StiLocalization.Get("PropertyMain", "Relation"), true);
            // Assigning an empty name is how the relation gets cleared.
            dataRelation.DataRelationName = string.Empty;
        }

        private void OnSetDataRelation(object sender, EventArgs e)
        {
            var designerControl = ((StiComponent)dataRelation).Report.Designer.DesignerControl as StiWpfDesignerControl;
            if (designerControl == null) return;

            var item = sender as StiMenuItem;
            // The Tag holds the relation that OnClick attached to the item. Picking the relation
            // already assigned does nothing and saves no undo step.
            if (dataRelation.DataRelation == item.Tag) return;

            designerControl.UndoRedoSave(StiLocalization.Get("PropertyMain", "Relation"), true);
            // The relation is stored by its NameInSource, not by the text shown in the menu.
            dataRelation.DataRelationName = (item.Tag as Stimulsoft.Report.Dictionary.StiDataRelation).NameInSource;

            // If the component has no data source yet, it gets the child source of the relation
            // just assigned, which is read back through DataRelation.
            if (dataRelation is IStiDataSource && ((IStiDataSource)dataRelation).DataSource == null)
            {
                ((IStiDataSource)dataRelation).DataSourceName = dataRelation.DataRelation.ChildSource.Name;
            }
        }
        #endregion

        public override void OnClick(Point pos, StiComponent component, IStiDesignerBase designer)
        {
            dataRelation = component as IStiDataRelation;
            if (dataRelation != null)
            {
                var dataSource = component as IStiDataSource;
                var masterComponent = component as IStiMasterComponent;

                Stimulsoft.Report.Dictionary.StiDataRelationsCollection relations = null;

                // Parent relations of the component's own data source are tried first.
                if (dataSource != null && dataSource.DataSource != null)
                {
                    relations = dataSource.DataSource.GetParentRelations();
                }

                // A null or empty result falls back to the child relations of the master
                // component's data source.
                if (relations == null || relations.Count == 0)
                {
                    if (masterComponent.MasterComponent != null && ((IStiDataSource)masterComponent.MasterComponent).DataSource != null)
                        relations = ((IStiDataSource)masterComponent.MasterComponent).DataSource.GetChildRelations();
                }

                // The menu is skipped only when no collection was found. An empty collection still
                // shows a menu holding just the not-assigned item.
                if (relations == null) return;

                var menu = new StiContextMenu();

                var item = new StiMenuItem();
                item.Header = "[" + StiLocalization.Get("Report", "NotAssigned") + "]";
                item.Icon = StiControlsWpfImages.Dictionary.Close().ToImage();
                // A bold font marks the current choice, here when no relation is set.
                item.FontWeight = dataRelation.DataRelation == null ? FontWeights.Bold : FontWeights.Normal;
                item.Click += OnSetNull;
                menu.Items.Add(item);

                // The separator appears only when at least one relation follows it.
                if (relations.Count > 0) menu.Items.Add(new StiMenuItemSeparator());

                foreach (Stimulsoft.Report.Dictionary.StiDataRelation relation in relations)
                {
                    item = new StiMenuItem();
                    item.Tag = relation;
                    item.Header = relation.ToString();
                    item.Icon = StiControlsWpfImages.Dictionary.DataRelation().ToImage();
                    // Reference equality with the assigned relation decides which item is shown in
                    // bold.
                    item.FontWeight = relation == dataRelation.DataRelation ? FontWeights.Bold : FontWeights.Normal;
                    item.Click += OnSetDataRelation;
                    menu.Items.Add(item);
                }

                // The theme is applied before the menu opens over the designer; the item handlers
                // then run when the user clicks.
                StiWpfV3ThemeHelper.InitTheme(menu);
                menu.PlacementTarget = designer as UIElement;
                menu.IsOpen = true;
            }
        }
    }
    #endregion
}
