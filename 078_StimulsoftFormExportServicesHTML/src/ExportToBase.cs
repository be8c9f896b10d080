/*
 * Walks a form's pages and their nested elements, turning each element into a call to an
 * overridable per-element hook that receives the element's geometry and an accumulated pixel
 * offset. The constructor drives everything: it places pages one below another, and
 * ExportContainer dispatches each child by its runtime type, recursing into panels through
 * AddPanel. Most hooks and Save are empty here, so a subclass produces the actual output by
 * overriding them. Because the traversal runs inside the base constructor, those overrides execute
 * before any derived constructor body.
 */
using Stimulsoft.Form.Elements;
using Stimulsoft.Form.Elements.Base;
using Stimulsoft.Form.Properties;
using System;
using System.Drawing;

namespace Stimulsoft.Form.Export.Services.HTML
{
    public class ExportToBase
    {
        /// <summary>
        /// Exports the page's children using the offset the constructor has already adjusted; the
        /// geometry argument is not used here.
        /// </summary>
        protected virtual void AddPage(StiPageElement page, StiRectangleGeometry geometry, Point offset)
        {
            ExportContainer(page, offset);
        }

        protected virtual void AddCombobox(StiComboBoxElement comboBox, StiRectangleGeometry geometry, Point offset)
        { }

        protected virtual void AddPanel(StiPanelElement panel, StiRectangleGeometry geometry, Point offset)
        {
            // Nested panel content is shifted 25 right and down per level. Point is a struct
            // passed by value, so these changes touch only this call's copy and the caller's
            // offset stays the same either way.
            offset.X += 25;
            offset.Y += 25;
            ExportContainer(panel, offset);
            offset.X -= 25;
            offset.Y -= 25;
        }

        public virtual void Save(string path)
        { }

        protected virtual void AddDescription(StiLineElement description, StiRectangleGeometry geometry, Point offset)
        { }

        protected virtual void AddCheckbox(StiCheckBoxElement checkBox, StiRectangleGeometry geometry, Point offset)
        { }

        protected virtual void AddNumberbox(StiNumberBoxElement numberBox, StiRectangleGeometry geometry, Point offset)
        { }

        protected virtual void AddTextbox(StiTextBoxElement textBox, StiRectangleGeometry geometry, Point offset)
        { }

        protected virtual void AddListbox(StiListBoxElement listBox, StiRectangleGeometry geometry, Point offset)
        { }

        protected virtual void AddSignature(StiSignatureElement signature, StiRectangleGeometry geometry, Point offset)
        { }

        protected virtual void AddSingleselection(StiSingleSelectionElement singleSelection, StiRectangleGeometry geometry, Point offset)
        { }

        protected virtual void AddMultipleselection(StiMultipleSelectionElement multipleSelection, StiRectangleGeometry geometry, Point offset)
        { }

        protected virtual void AddDatepicker(StiDateTimeBoxElement datePicker, StiRectangleGeometry geometry, Point offset)
        { }

        protected virtual void AddTable(StiTableElement table, StiRectangleGeometry geometry, Point offset)
        { }

        protected virtual void AddImage(StiImageElement image, StiRectangleGeometry geometry, Point offset)
        { }

        /// <summary>
        /// Dispatches each child on its runtime type: the first matching case wins, and elements of
        /// any other type are skipped silently. Each hook receives the element's own geometry plus
        /// the offset of the enclosing container.
        /// </summary>
        private void ExportContainer(StiRectangleContainer parentContainer, Point offset)
        {
            foreach (StiElement element in parentContainer)
            {
                switch (element)
                {
                    case StiComboBoxElement comboBox:
                        AddCombobox(comboBox, comboBox.Geometry, offset);
                        break;
                    case StiPanelElement panel:
                        AddPanel(panel, panel.Geometry, offset);
                        break;
                    case StiLineElement description:
                        AddDescription(description, description.Geometry, offset);
                        break;
                    case StiCheckBoxElement checkBox:
                        AddCheckbox(checkBox, checkBox.Geometry, offset);
                        break;
                    case StiNumberBoxElement numberBox:
                        AddNumberbox(numberBox, numberBox.Geometry, offset);
                        break;
                    case StiTextBoxElement textBox:
                        AddTextbox(textBox, textBox.Geometry, offset);
                        break;
                    case StiListBoxElement listBox:
                        AddListbox(listBox, listBox.Geometry, offset);
                        break;
                    case StiSignatureElement signature:
                        AddSignature(signature, signature.Geometry, offset);
                        break;
                    case StiSingleSelectionElement singleSelection:
                        AddSingleselection(singleSelection, singleSelection.Geometry, offset);
                        break;
                    case StiMultipleSelectionElement multipleSelection:
                        AddMultipleselection(multipleSelection, multipleSelection.Geometry, offset);
                        break;
                    case StiDateTimeBoxElement datePicker:
                        AddDatepicker(datePicker, datePicker.Geometry, offset);
                        break;
                    case StiTableElement table:
                        AddTable(table, table.Geometry, offset);
                        break;
                    case StiImageElement image:
                        AddImage(image, image.Geometry, offset);
                        break;
                }
            }
        }

        /// <summary>
        /// Lays pages out vertically, starting at (50, 50). Example: a page with padding left 10,
        /// top 5 and height 300 is exported at offset (80, 75); afterwards the offset returns to
        /// (50, 50) and then moves down to (50, 400) for the next page.
        /// </summary>
        public ExportToBase(StiFormElement form)
        {
            int dR = 50;
            int shiftVertic = 20;
            Point offset = new Point(dR, dR);
            foreach (StiPageElement page in form)
            {
                // This shift applies to the current page only: its padding plus 20 on both axes,
                // undone exactly below.
                offset.X += Convert.ToInt32(page.Padding.Left);
                offset.Y += shiftVertic;
                offset.Y += Convert.ToInt32(page.Padding.Top);
                offset.X += shiftVertic;


                // The geometry sits at the origin; the page's placement is carried entirely by the
                // offset.
                StiRectangleGeometry geometry = new StiRectangleGeometry(0, 0, page.Width, page.Height);
                AddPage(page, geometry, offset);

                offset.X -= Convert.ToInt32(page.Padding.Left);
                offset.Y -= shiftVertic;
                offset.Y -= Convert.ToInt32(page.Padding.Top);
                offset.X -= shiftVertic;

                // The next page starts below this one, leaving a 50-unit gap.
                offset.Y += Convert.ToInt32(geometry.Height) + dR;
            }
        }
    }
}
