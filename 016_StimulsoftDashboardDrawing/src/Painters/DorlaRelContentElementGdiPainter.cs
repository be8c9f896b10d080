/*
 * Draws a design-time placeholder for a web content element with GDI+: a gray bold caption naming
 * the source that is set, a light-gray rule under it, and the raw URL or embed code text below.
 * PaintContent clears the element's error entry first. Any exception is recorded against the
 * element key and an error is painted instead. The Graphics state it saved is always restored.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.WebContent;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using System;
using System.Drawing;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    public class DorlaRelContentElementGdiPainter : StiElementGdiPainter
    {
        #region StiElementGdiPainter override

        public override void PaintContent(System.Drawing.Graphics g, RectangleD rect, IStiElement element)
        {
            // Clears any error left from an earlier paint, so only a failure in this pass is
            // reported for the element key.
            Stimulsoft.Report.Dashboard.Helpers.StiErrorStack.SetOk(element.GetKey());

            // Saved here and restored in finally, so the caller gets its Graphics state back even
            // when drawing throws.
            var state = g.Save();

            try
            {
                // The element is expected to be a DorlaRelContentElement; for any other element
                // the cast gives null, the property read below throws, and the catch paints the
                // error state.
                var webContentElement = element as DorlaRelContentElement;

                float dpiScale = (float)StiElementScale.Factor(element);
                // Layout sizes use the element scale times the global StiScale factor, while font
                // sizes use only the element scale; e.g. element scale 1 and StiScale 1.5 give a
                // 30-unit caption strip inset 15 on each side, with a 10-point font.
                float dpiScaleBase = (float)(dpiScale * StiScale.Factor);

                int captionHeight = 20;
   
                RectangleF infoRect = rect.ToRectangleF();
                infoRect.Inflate(-10 * dpiScaleBase, 0);
                infoRect.Height = captionHeight * dpiScaleBase;

                string infoText = "";

                // A URL wins when both are set, and the same order picks the body text below, so
                // the caption and body agree.
                if (!string.IsNullOrEmpty(webContentElement.URL))
                {
                    infoText = Stimulsoft.Base.Localization.Loc.GetMain("URL");
                }
                else if (!string.IsNullOrEmpty(webContentElement.EmbedCode))
                {
                    infoText = Stimulsoft.Base.Localization.Loc.Get("Cloud", "TabItemEmbedCode");
                }

                // With neither a URL nor embed code set, nothing is drawn.
                if (!string.IsNullOrEmpty(infoText))
                {
                    using (var font = new System.Drawing.Font("Arial", 10 * dpiScale, FontStyle.Bold))
                    using (var format = new System.Drawing.StringFormat())
                    {
                        format.Alignment = StringAlignment.Near;
                        format.LineAlignment = StringAlignment.Center;
                        format.Trimming = StringTrimming.EllipsisCharacter;

                        g.DrawString(infoText, font, System.Drawing.Brushes.Gray, infoRect, format);
                    }

                    g.DrawLine(System.Drawing.Pens.LightGray, infoRect.X, infoRect.Bottom, infoRect.Right, infoRect.Bottom);

                    // The body is inset by 10 scaled units on every side, then moved down and
                    // shortened by the caption height, so its text starts 10 scaled units below
                    // the rule.
                    rect.Inflate(-10 * dpiScaleBase, -10 * dpiScaleBase);
                    rect.Y += captionHeight * dpiScaleBase;
                    rect.Height -= captionHeight * dpiScaleBase;

                    string text = "";

                    if (!string.IsNullOrEmpty(webContentElement.URL))
                    {
                        text = webContentElement.URL;
                    }
                    else if (!string.IsNullOrEmpty(webContentElement.EmbedCode))
                    {
                        text = webContentElement.EmbedCode;
                    }

                    using (var font = new System.Drawing.Font("Arial", 10 * dpiScale))
                    using (var format = new System.Drawing.StringFormat())
                    {
                        format.Alignment = StringAlignment.Near;
                        format.LineAlignment = StringAlignment.Near;
                        format.Trimming = StringTrimming.EllipsisCharacter;

                        var textRect = rect.ToRectangleF();

                        // Text is top-aligned and ends in an ellipsis when it overflows the body
                        // rectangle.
                        g.DrawString(text, font, System.Drawing.Brushes.Gray, textRect, format);
                    }
                }
            }
            catch (Exception e)
            {
                Stimulsoft.Report.Dashboard.Helpers.StiErrorStack.SetError(element.GetKey(), e.Message);

                PaintError(g, rect.ToRectangleF(), element);
            }
            finally
            {
                g.Restore(state);
            }
        }

        /// <summary>
        /// Returns the fixed ident used for this element's not-defined placeholder.
        /// </summary>
        protected override string GetElementIdent(object element)
        {
            return "WebContent";
        }

        #endregion

        #region IStiGdiElementPainter override

        public override void PaintNotDefined(System.Drawing.Graphics g, global::System.Drawing.RectangleF rect, IStiElement element, double? zoom = null)
        {
            // Shows the not-defined status with an empty message and the WebContent ident.
            PaintNotDefinedStatus(g, rect, element, string.Empty, GetElementIdent(element), zoom);
        }

        public override void PaintNotEnabled(System.Drawing.Graphics g, global::System.Drawing.RectangleF rect, IStiElement element, double? zoom = null)
        {
        }

        #endregion
    }
}
