using System;
using System.ComponentModel;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The commands of the designer that work on the components selected on the page: align, size, order, dock,
    /// lock and link them, and read or set their border, brush and text format.
    /// </summary>
    public partial class StiPage
    {
        /// <summary>
        /// Converts a value in hundredths of an inch into the given unit.
        /// </summary>
        public double ConvertFromHInches(StiUnit unit, double value) => unit.ConvertFromHInches(value);

        #region Properties
        /// <summary>
        /// Gets or sets the unit the page uses while it stands without a report (a page read back alone);
        /// a saved page keeps it, so its positions are converted when it is added to a report.
        /// </summary>
        [Browsable(false)]
        [StiSerializable(StiSerializationVisibility.Class)]
        public StiUnit ReportUnit { get; set; }

        /// <summary>
        /// Gets a value which indicates that the page is a dialog form.
        /// </summary>
        [Browsable(false)]
        public bool IsForm => this is IStiForm;

        /// <summary>
        /// Gets a value which indicates that the page is a screen of an application.
        /// </summary>
        [Browsable(false)]
        public bool IsScreen => this is App.IStiScreen;

        /// <summary>
        /// Gets a value which indicates that the page is a dashboard or a screen of an application.
        /// </summary>
        [Browsable(false)]
        public bool IsDashboardOrScreen => IsDashboard || IsScreen;

        /// <summary>
        /// Gets whether the page (a dashboard or screen) has a surface for mobile devices.
        /// </summary>
        [Browsable(false)]
        public bool IsMobileSurfacePresent => this is Surface.IStiSurface surface && surface.IsMobileSurfacePresent;

        /// <summary>
        /// Gets whether the designer shows the mobile surface of the page.
        /// </summary>
        [Browsable(false)]
        public bool IsMobileSurfaceSelected => this is Surface.IStiSurface surface && surface.IsMobileSurfaceSelected;

        /// <summary>
        /// Gets whether the designer shows the desktop surface of the page (a page without surfaces has only that one).
        /// </summary>
        [Browsable(false)]
        public bool IsDesktopSurfaceSelected => !(this is Surface.IStiSurface surface) || surface.IsDesktopSurfaceSelected;
        #endregion

        #region Methods.Selected
        private StiComponent[] GetSelectedArray()
        {
            return GetSelectedComponents().ToList().ToArray();
        }

        /// <summary>
        /// Returns the value that all selected components hold, or null when they hold different values or none is selected.
        /// </summary>
        private object GetCommon<T>(Func<T, object> getValue) where T : class
        {
            object result = null;
            var first = true;
            foreach (var comp in GetSelectedArray().OfType<T>())
            {
                var value = getValue(comp);
                if (first)
                {
                    result = value;
                    first = false;
                }
                else if (!Equals(result, value))
                    return null;
            }
            return result;
        }
        #endregion

        #region Methods.Align
        /// <summary>
        /// Aligns the selected components to the edge or the center of the one selected first.
        /// </summary>
        public void AlignTo(StiAligning aligning)
        {
            var comps = GetSelectedComponents();
            if (comps.Count < 2) return;
            comps.SortBySelectionTick();

            var master = comps[0].ComponentToPage(comps[0].ClientRectangle);
            foreach (StiComponent comp in comps)
            {
                if (comp.Locked) continue;
                var rect = comp.ComponentToPage(comp.ClientRectangle);
                switch (aligning)
                {
                    case StiAligning.Left:
                        rect.X = master.Left;
                        break;

                    case StiAligning.Center:
                        rect.X = master.Left + (master.Width - rect.Width) / 2;
                        break;

                    case StiAligning.Right:
                        rect.X = master.Right - rect.Width;
                        break;

                    case StiAligning.Top:
                        rect.Y = master.Top;
                        break;

                    case StiAligning.Middle:
                        rect.Y = master.Top + (master.Height - rect.Height) / 2;
                        break;

                    case StiAligning.Bottom:
                        rect.Y = master.Bottom - rect.Height;
                        break;
                }
                comp.ClientRectangle = comp.PageToComponent(rect);
            }
        }

        /// <summary>
        /// Moves the selected components onto the grid of the designer.
        /// </summary>
        public void AlignToGrid()
        {
            var grid = GridSize;
            if (grid <= 0) return;
            foreach (var comp in GetSelectedArray())
            {
                if (comp.Locked) continue;
                var rect = comp.ClientRectangle;
                rect.X = Math.Round(rect.X / grid) * grid;
                rect.Y = Math.Round(rect.Y / grid) * grid;
                rect.Width = Math.Round(rect.Width / grid) * grid;
                rect.Height = Math.Round(rect.Height / grid) * grid;
                comp.ClientRectangle = rect;
            }
        }

        /// <summary>
        /// Centers the selected components horizontally in their containers.
        /// </summary>
        public void SetCenterHorizontally()
        {
            foreach (var comp in GetSelectedArray().Where(c => !c.Locked && c.Parent != null))
                comp.Left = (comp.Parent.Width - comp.Width) / 2;
        }

        /// <summary>
        /// Centers the selected components vertically in their containers.
        /// </summary>
        public void SetCenterVertically()
        {
            foreach (var comp in GetSelectedArray().Where(c => !c.Locked && c.Parent != null))
                comp.Top = (comp.Parent.Height - comp.Height) / 2;
        }
        #endregion

        #region Methods.Size
        /// <summary>
        /// Gives the selected components the size.
        /// </summary>
        public void MakeSameSize(SizeD size)
        {
            foreach (var comp in GetSelectedArray().Where(c => !c.Locked))
            {
                comp.Width = size.Width;
                comp.Height = size.Height;
            }
        }

        /// <summary>
        /// Gives the selected components the width.
        /// </summary>
        public void MakeSameWidth(double width)
        {
            foreach (var comp in GetSelectedArray().Where(c => !c.Locked))
                comp.Width = width;
        }

        /// <summary>
        /// Gives the selected components the height.
        /// </summary>
        public void MakeSameHeight(double height)
        {
            foreach (var comp in GetSelectedArray().Where(c => !c.Locked))
                comp.Height = height;
        }

        /// <summary>
        /// Spreads the selected components so that the gaps between them, from left to right, are equal.
        /// </summary>
        public void MakeHorizontalSpacingEqual()
        {
            var comps = GetSelectedArray().OrderBy(c => c.Left).ToList();
            if (comps.Count < 3) return;

            var space = comps.Last().Right - comps[0].Left - comps.Sum(c => c.Width);
            var gap = space / (comps.Count - 1);
            var pos = comps[0].Right + gap;
            foreach (var comp in comps.Skip(1).Take(comps.Count - 2))
            {
                comp.Left = pos;
                pos += comp.Width + gap;
            }
        }

        /// <summary>
        /// Spreads the selected components so that the gaps between them, from top to bottom, are equal.
        /// </summary>
        public void MakeVerticalSpacingEqual()
        {
            var comps = GetSelectedArray().OrderBy(c => c.Top).ToList();
            if (comps.Count < 3) return;

            var space = comps.Last().Bottom - comps[0].Top - comps.Sum(c => c.Height);
            var gap = space / (comps.Count - 1);
            var pos = comps[0].Bottom + gap;
            foreach (var comp in comps.Skip(1).Take(comps.Count - 2))
            {
                comp.Top = pos;
                pos += comp.Height + gap;
            }
        }

        /// <summary>
        /// Works out how many page heights the designer shows for the components of the page (with the option
        /// AutoLargeHeight): enough to hold the lowest component. With <paramref name="allowDecrease"/> the height
        /// may also shrink.
        /// </summary>
        public void CheckLargeHeight(bool allowDecrease)
        {
            if (!StiOptions.Designer.AutoLargeHeight || IsDashboard || IsForm) return;

            var height = ClientRectangle.Height;
            if (height <= 0) return;

            var bottom = Components.ToList().Select(c => c.Bottom).DefaultIfEmpty(0).Max();
            var factor = Math.Max(1, (int)Math.Ceiling(bottom / height));
            if (allowDecrease || factor > LargeHeightAutoFactor)
                LargeHeightAutoFactor = factor;
        }
        #endregion

        #region Methods.Order
        /// <summary>
        /// Brings the selected components in front of the others of their containers.
        /// </summary>
        public void BringToFront()
        {
            foreach (var comp in GetSelectedArray().Where(c => c.Parent != null))
            {
                comp.Parent.Components.Remove(comp);
                comp.Parent.Components.Add(comp);
            }
        }

        /// <summary>
        /// Sends the selected components behind the others of their containers.
        /// </summary>
        public void SendToBack()
        {
            foreach (var comp in GetSelectedArray().AsEnumerable().Reverse().Where(c => c.Parent != null))
            {
                comp.Parent.Components.Remove(comp);
                comp.Parent.Components.Insert(0, comp);
            }
        }

        /// <summary>
        /// Moves each selected component one step to the front in its container.
        /// </summary>
        public void MoveForward()
        {
            foreach (var comp in GetSelectedArray().AsEnumerable().Reverse().Where(c => c.Parent != null))
            {
                var comps = comp.Parent.Components;
                var index = comps.IndexOf(comp);
                if (index < comps.Count - 1)
                {
                    comps.Remove(comp);
                    comps.Insert(index + 1, comp);
                }
            }
        }

        /// <summary>
        /// Moves each selected component one step to the back in its container.
        /// </summary>
        public void MoveBackward()
        {
            foreach (var comp in GetSelectedArray().Where(c => c.Parent != null))
            {
                var comps = comp.Parent.Components;
                var index = comps.IndexOf(comp);
                if (index > 0)
                {
                    comps.Remove(comp);
                    comps.Insert(index - 1, comp);
                }
            }
        }

        /// <summary>
        /// Sorts the components of the page and of its containers by their priority (the bands in their order).
        /// </summary>
        public void SortByPriority()
        {
            Components.SortByPriority();
            foreach (var cont in GetComponents().ToList().OfType<StiContainer>())
                cont.Components.SortByPriority();
        }

        /// <summary>
        /// Places the docked components of the page and of its containers as their dock styles ask.
        /// </summary>
        public void DockToContainer()
        {
            Correct(true);
        }
        #endregion

        #region Methods.Dock
        #endregion

        #region Methods.Lock
        /// <summary>
        /// Returns whether the selected components are locked, or null when they differ.
        /// </summary>
        public object GetLock()
        {
            return GetCommon<StiComponent>(c => c.Locked);
        }

        /// <summary>
        /// Locks or unlocks the selected components.
        /// </summary>
        public void SetLock(bool value)
        {
            foreach (var comp in GetSelectedArray())
                comp.Locked = value;
        }

        /// <summary>
        /// Returns whether the selected components are linked, or null when they differ.
        /// </summary>
        public object GetLink()
        {
            return GetCommon<StiComponent>(c => c.Linked);
        }

        /// <summary>
        /// Links or unlinks the selected components.
        /// </summary>
        public void SetLink(bool value)
        {
            foreach (var comp in GetSelectedArray())
                comp.Linked = value;
        }
        #endregion

        #region Methods.TextFormat
        /// <summary>
        /// Gives the selected components with a value format a copy of the format.
        /// </summary>
        public void SetNumberFormat(StiFormatService format)
        {
            foreach (var comp in GetSelectedArray().Where(c => !c.Locked))
            {
                if (comp.GetFirstFormatObject() is IStiNumberFormat numberFormat)
                    numberFormat.ValueFormat = (StiFormatService)format.Clone();
            }
        }
        #endregion

        #region Methods.Normalize
        /// <summary>
        /// Puts the components of the page in order after a component is placed: by priority, then docked.
        /// </summary>
        public void Normalize()
        {
            SortByPriority();
            DockToContainer();
        }
        #endregion

        #region Methods.Selection
        /// <summary>
        /// Returns the component of the page (at any depth) with the given name, or null when the page holds none.
        /// </summary>
        public StiComponent GetComponentByName(string componentName)
        {
            foreach (StiComponent comp in GetComponents())
            {
                if (comp.Name == componentName) return comp;
            }
            return null;
        }

        /// <summary>
        /// Moves and sizes the selected components by the offset that the designer's drag gave (the page's
        /// OffsetRectangle once the drag ends: X and Y move, Width and Height size them), as the drag showed
        /// them (StiComponent.DoOffsetRect); the children of a selected container move with it, locked components stay.
        /// </summary>
        public void ChangePosition(RectangleD offset)
        {
            ChangePosition(this, offset);
        }

        private static void ChangePosition(StiContainer container, RectangleD offset)
        {
            foreach (StiComponent comp in container.Components)
            {
                if (comp.IsSelected)
                {
                    if (!comp.Locked)
                        comp.ClientRectangle = DoOffsetRect(comp, comp.ClientRectangle, offset);
                }
                else if (comp is StiContainer cont)
                    ChangePosition(cont, offset);
            }
        }

        /// <summary>
        /// Selects the components (at any depth) whose rectangles meet the selection frame (relative to the
        /// page, in the report unit).
        /// </summary>
        public void SelectInRectangle(RectangleD rect)
        {
            SelectInRectangle(this, rect, false);
        }

        /// <summary>
        /// Selects the components whose rectangles meet the selection frame, as SelectInRectangle, but a band
        /// only when the frame holds it wholly: a frame drawn over a part of a band selects its components.
        /// </summary>
        public void SelectInRectangleCheckBands(RectangleD rect)
        {
            SelectInRectangle(this, rect, true);
        }

        private static void SelectInRectangle(StiContainer container, RectangleD rect, bool checkBands)
        {
            foreach (StiComponent comp in container.Components)
            {
                var compRect = comp.ComponentToPage(comp.ClientRectangle);
                if (!compRect.IntersectsWith(rect)) continue;

                if (!checkBands || !(comp is StiBand) || rect.Contains(compRect))
                    comp.Select();

                if (comp is StiContainer cont)
                    SelectInRectangle(cont, rect, checkBands);
            }
        }

        /// <summary>
        /// Removes the selected components (but not locked or restricted ones) from their containers.
        /// </summary>
        public void RemoveAllSelected()
        {
            var removed = new System.Collections.Generic.List<StiComponent>();
            RemoveAllSelected(ref removed);
        }

        /// <summary>
        /// Removes the selected components as RemoveAllSelected does and adds them to the list.
        /// </summary>
        public void RemoveAllSelected(ref System.Collections.Generic.List<StiComponent> removed)
        {
            foreach (var comp in GetSelectedArray().Where(c => !c.Locked && c.Parent != null && !(c is StiPage)))
            {
                comp.Parent.Components.Remove(comp);
                removed.Add(comp);
            }
        }

        /// <summary>
        /// Clears the text of the selected components that show a text.
        /// </summary>
        public override void ClearContents()
        {
            foreach (var comp in GetSelectedArray().Where(c => !c.Locked))
            {
                if (comp is StiSimpleText text)
                    text.Text = new StiExpression(string.Empty);
            }
        }
        #endregion
    }
}
