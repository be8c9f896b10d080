/*
 * Generates the CSS text for an HTML page, one style sheet fragment per nested class. Each nested
 * class derives from StiAIHtmlStyle and overrides GetCode, which builds its rules in a
 * StringBuilder. Fixed sizes and fonts are written inline, and colors are read from the
 * StiHtmlContentGenerator passed in, so one generator gives every fragment the same palette. Class
 * names are exposed as static members or constants so markup can refer to the same selectors that
 * GetCode writes. Each rule goes on one line, ended by AppendLine, so the fragments can be joined
 * in any order.
 */
using System.Linq;
using System.Text;
namespace Stimulsoft.Server.Objects.DraleBex.Html
{
    public static class StiAIHtmlStyles
    {
        public sealed class Button : StiAIHtmlStyle
        {
            /// <summary>
            /// The name is used as the class selector in every rule below, including the :hover,
            /// :active and :focus variants.
            /// </summary>
            public static string StyleName => "buttonStyle";

            public override string GetCode(StiHtmlContentGenerator generator)
            {
                var sb = new StringBuilder();

                // In a format string the doubled brace gives a literal "{", so this line writes
                // ".buttonStyle {" and the declarations follow on the same line.
                sb.AppendFormat(".{0} {{", StyleName);
                sb.Append(" margin-right: 6px;");
                sb.Append(" margin-bottom: 6px;");
                sb.Append(" padding: 0px 12px;");
                sb.Append(" height: 32px;");
                sb.Append(" font-family: \"Segoe UI\";");
                sb.Append(" font-size: 13px;");
                // The generator's color strings are inserted as they are, so each one must already
                // be a valid CSS color value.
                sb.AppendFormat(" background-color: {0};", generator.ButtonColor);
                sb.AppendFormat(" color: {0};", generator.ButtonTextColor);
                sb.Append(" border: none;");
                sb.Append(" border-radius: 4px;");
                sb.Append(" cursor: pointer;");
                sb.Append("}");
                sb.AppendLine();

                sb.AppendFormat(".{0}:hover {{", StyleName);
                sb.AppendFormat(" background-color: {0};", generator.ButtonColorMouseOver);
                sb.Append("}");
                sb.AppendLine();

                // This rule comes after :hover and has the same specificity. While the button is
                // pressed under the pointer, ButtonColorPressed therefore wins over
                // ButtonColorMouseOver.
                sb.AppendFormat(".{0}:active {{", StyleName);
                sb.AppendFormat(" background-color: {0};", generator.ButtonColorPressed);
                sb.Append("}");
                sb.AppendLine();

                // Removes the browser's focus ring, so focus does not change how the button looks.
                sb.AppendFormat(".{0}:focus {{", StyleName);
                sb.Append(" outline: none;");
                sb.Append("}");
                sb.AppendLine();

                return sb.ToString();
            }
        }

        public sealed class ButtonsPanel : StiAIHtmlStyle
        {
            /// <summary>
            /// Maps the flag to one of two class names. GetCode writes a rule for both, so either
            /// result matches a rule.
            /// </summary>
            public static string GetStyleName(bool isHidden)
            {
                return isHidden ? "buttonPanelHiddenStyle" : "buttonPanelStyle";
            }

            public override string GetCode(StiHtmlContentGenerator generator)
            {
                var sb = new StringBuilder();

                // The hidden variant differs from the visible one only by display: none; margins
                // and alignment are kept the same.
                sb.AppendFormat(".{0} {{", GetStyleName(true));
                sb.Append(" display: none;");
                sb.Append(" margin-top: 20px;");
                sb.Append(" text-align: left;");
                sb.Append("}");
                sb.AppendLine();

                sb.AppendFormat(".{0} {{", GetStyleName(false));
                sb.Append(" margin-top: 20px;");
                sb.Append(" text-align: left;");
                sb.Append("}");
                sb.AppendLine();

                return sb.ToString();
            }
        }

        public sealed class CodeExample : StiAIHtmlStyle
        {
            /// <summary>
            /// These constants are the class names the CodeExample rules use; the ".code" and "pre"
            /// selectors below are written as literals instead.
            /// </summary>
            public const string CodeHeaderStyle = "codeHeaderStyle";
            public const string CodeHeaderTitleStyle = "codeHeaderTitleStyle";
            public const string CodeBodyStyle = "codeBodyStyle";
            public const string CodeTypeStyle = "codeTypeStyle";
            public const string CodeHeaderButtonStyle = "codeHeaderButtonStyle";
            public const string CodeHeaderIconStyle = "codeHeaderIconStyle";

            public bool IsHidden { get; }
            public bool AllowAnimation { get; }

            public override string GetCode(StiHtmlContentGenerator generator)
            {
                var sb = new StringBuilder();

                // The header is a flex row with space-between, so the title sits at the left and
                // the header button at the right, both vertically centered. Its top corners are
                // rounded to meet the body's rounded bottom corners.
                sb.AppendFormat(".{0} {{", CodeHeaderStyle);
                sb.Append(" display: flex;");
                sb.AppendFormat(" background-color: {0};", generator.PanelHeaderColor);
                sb.Append(" border-radius: 5px 5px 0 0;");
                sb.Append(" padding: 10px;");
                sb.Append(" justify-content: space-between;");
                sb.Append(" align-items: center;");
                sb.Append("}");
                sb.AppendLine();

                sb.AppendFormat(".{0} {{", CodeHeaderTitleStyle);
                sb.Append(" margin: 0;");
                sb.AppendFormat(" color: {0};", generator.PanelTextColor);
                sb.Append(" font-weight: normal;");
                sb.Append(" font-size: 14px;");
                sb.Append("}");
                sb.AppendLine();

                sb.AppendFormat(".{0} {{", CodeBodyStyle);
                sb.AppendFormat(" background-color: {0};", generator.PanelBodyColor);
                sb.Append(" border-radius: 0 0 5px 5px;");
                sb.Append(" overflow-x: auto;");
                sb.Append("}");
                sb.AppendLine();

                // Unlike the other rules, this one uses an element selector, so it styles every
                // pre element on the page. AppendLine puts a line break after the opening brace.
                sb.AppendLine("pre {");
                sb.Append(" border-radius: 0 0 5px 5px;");
                sb.AppendFormat(" background-color: {0};", generator.PanelBodyColor);
                // With pre-wrap and break-word, long code lines wrap instead of overflowing, and
                // overflow-x: hidden hides anything that still sticks out.
                sb.Append(" white-space: pre-wrap;");
                sb.Append(" word-wrap: break-word;");
                sb.Append(" overflow-x: hidden;");
                sb.Append("}");
                sb.AppendLine();

                sb.AppendLine(".code {");
                sb.AppendFormat(" background-color: {0};", generator.PanelBodyColor);
                sb.Append(" display: block;");
                sb.Append("}");
                sb.AppendLine();

                sb.AppendFormat(".{0} {{", CodeTypeStyle);
                sb.Append(" font-family: 'Courier New', Courier, monospace;");
                sb.Append(" font-size: 14px;");
                sb.AppendFormat(" color: {0};", generator.PanelTextColor);
                sb.Append("}");
                sb.AppendLine();

                // Transparent background, no border and zero padding make the header button look
                // like plain text. As a flex container it can place an icon beside its label.
                sb.AppendFormat(".{0} {{", CodeHeaderButtonStyle);
                sb.Append(" background-color: transparent;");
                sb.Append(" border: none;");
                sb.AppendFormat(" color: {0};", generator.PanelTextColor);
                sb.Append(" padding: 0;");
                sb.Append(" text-align: center;");
                sb.Append(" text-decoration: none;");
                sb.Append(" font-family: \"Segoe UI\";");
                sb.Append(" font-size: 14px;");
                sb.Append(" cursor: pointer;");
                sb.Append(" display: flex;");
                sb.Append(" align-items: center;");
                sb.Append("}");
                sb.AppendLine();

                // A 16px square icon with a 4px gap before the button text.
                sb.AppendFormat(".{0} {{", CodeHeaderIconStyle);
                sb.Append(" margin-right: 4px;");
                sb.Append(" width: 16px;");
                sb.Append(" height: 16px;");
                sb.Append("}");
                sb.AppendLine();

                // Both classes use the same keyframes. With fadeIn the opacity goes from 0 to 1
                // over 1s; with fadeInZero the duration is 0s, so the element appears at full
                // opacity at once. "forwards" keeps opacity at 1 after the animation ends.
                sb.AppendLine("@keyframes fadeIn { from { opacity: 0; } to { opacity: 1; } }");
                sb.AppendLine(".fadeIn { animation: fadeIn 1s forwards; }");
                sb.AppendLine(".fadeInZero { animation: fadeIn 0s forwards; }");

                return sb.ToString();
            }

            public CodeExample(bool isHidden, bool allowAnimation)
            {
                IsHidden = isHidden;
                AllowAnimation = allowAnimation;
            }
        }

        public sealed class GlobalBoldDiv : StiAIHtmlStyle
        {
            public static string StyleName => "globalBoldDivStyle";

            public override string GetCode(StiHtmlContentGenerator generator)
            {
                var sb = new StringBuilder();

                sb.AppendFormat(".{0} {{", StyleName);
                // A flex row with centered items; nowrap together with overflow: hidden keeps the
                // content on one line and clips whatever does not fit.
                sb.Append(" align-items: center;");
                sb.Append(" display: flex;");
                sb.Append(" overflow: hidden;");
                sb.Append(" white-space: nowrap;");
                sb.Append(" margin-top: 24px;");
                sb.Append("}");
                sb.AppendLine();

                return sb.ToString();
            }
        }

        public sealed class GlobalBoldText : StiAIHtmlStyle
        {
            public static string StyleName = "globalBoldText";

            public override string GetCode(StiHtmlContentGenerator generator)
            {
                var sb = new StringBuilder();

                sb.AppendFormat(".{0} {{", StyleName);
                // The 32px line height is the same as the 32px height set for Button and
                // GlobalButton.
                sb.Append(" margin-left: 8px;");
                sb.Append(" line-height: 32px;");
                sb.Append(" font-weight: bold;");
                sb.Append(" font-family: \"Segoe UI\";");
                sb.Append(" font-size: 14px;");
                sb.AppendFormat(" color: {0};", generator.ForeColor);
                sb.Append("}");
                sb.AppendLine();

                return sb.ToString();
            }
        }

        public sealed class GlobalButton : StiAIHtmlStyle
        {
            public static string StyleName => "globalButtonStyle";

            public override string GetCode(StiHtmlContentGenerator generator)
            {
                var sb = new StringBuilder();

                sb.AppendFormat(".{0} {{", StyleName);
                // position: fixed ties the button to the viewport, 4px above the bottom edge.
                // left: 50% followed by translateX(-50%) centers it horizontally whatever its
                // width, and z-index: 1000 draws it above the other content.
                sb.Append(" position: fixed;");
                sb.Append(" bottom: 4px;");
                sb.Append(" left: 50%;");
                sb.Append(" height: 32px;");
                sb.Append(" transform: translateX(-50%);");
                sb.AppendFormat(" background-color: {0};", generator.ButtonColor);
                sb.AppendFormat(" color: {0};", generator.ButtonTextColor);
                sb.Append(" border: none;");
                sb.Append(" padding: 0px 12px;");
                sb.Append(" font-family: \"Segoe UI\";");
                sb.Append(" font-size: 13px;");
                sb.Append(" border-radius: 4px;");
                sb.Append(" cursor: pointer;");
                sb.Append(" display: flex;");
                sb.Append(" align-items: center;");
                sb.Append(" justify-content: center;");
                sb.Append(" z-index: 1000;");
                sb.Append("}");
                sb.AppendLine();

                return sb.ToString();
            }
        }

        public sealed class GlobalDiv : StiAIHtmlStyle
        {
            public static string StyleName => "globalDivStyle";
            public static string StyleHiddenName => "globalHiddenDivStyle";

            /// <summary>
            /// Returns StyleHiddenName when true and StyleName otherwise. Both classes get rules
            /// below.
            /// </summary>
            public static string GetStyleName(bool isHidden)
            {
                return isHidden ? StyleHiddenName : StyleName;
            }

            public override string GetCode(StiHtmlContentGenerator generator)
            {
                var sb = new StringBuilder();

                sb.AppendFormat(".{0} {{", StyleName);
                sb.Append(" overflow: hidden;");
                sb.Append(" white-space: nowrap;");
                sb.Append(" margin-top: 10px;");
                sb.Append("}");
                sb.AppendLine();

                // Same declarations as the visible rule plus display: none, so switching the class
                // only shows or hides the block.
                sb.AppendFormat(".{0} {{", StyleHiddenName);
                sb.Append(" display: none;");
                sb.Append(" overflow: hidden;");
                sb.Append(" white-space: nowrap;");
                sb.Append(" margin-top: 10px;");
                sb.Append("}");
                sb.AppendLine();

                return sb.ToString();
            }
        }

        public sealed class GlobalText : StiAIHtmlStyle
        {
            public static string StyleName = "globalTextStyle";

            public override string GetCode(StiHtmlContentGenerator generator)
            {
                var sb = new StringBuilder();

                sb.AppendFormat(".{0} {{", StyleName);
                // Of the two white-space declarations in this rule, the later pre-line is the one
                // that applies: it collapses runs of spaces but keeps line breaks, and lines still
                // wrap.
                sb.Append(" white-space: normal;");
                sb.Append(" line-height: 1.7;");
                sb.Append(" font-family: \"Segoe UI\";");
                sb.Append(" font-size: 14px;");
                sb.Append(" white-space: pre-line;");
                sb.AppendFormat(" color: {0};", generator.ForeColor);
                sb.Append("}");
                sb.AppendLine();

                return sb.ToString();
            }
        }

        public sealed class ProgressEllipse : StiAIHtmlStyle
        {
            /// <summary>
            /// Returns the hidden or the active dot's class name; GetCode writes a rule for each.
            /// </summary>
            public static string GetStyleName(bool isHidden)
            {
                return isHidden ? "ellipseProgressHiddenStyle" : "ellipseProgressActiveStyle";
            }

            public override string GetCode(StiHtmlContentGenerator generator)
            {
                var sb = new StringBuilder();

                // The hidden dot is removed from the layout with display: none and is absolutely
                // positioned, so it would not shift the content around it.
                sb.AppendFormat(".{0} {{", GetStyleName(true));
                sb.Append(" width: 16px;");
                sb.Append(" height: 16px;");
                sb.AppendFormat(" background-color: {0};", generator.ForeColor);
                sb.Append(" border-radius: 50%;");
                sb.Append(" display: none;");
                sb.Append(" position: absolute;");
                sb.Append("}");
                sb.AppendLine();

                sb.AppendFormat(".{0} {{", GetStyleName(false));
                sb.Append(" width: 16px;");
                sb.Append(" height: 16px;");
                sb.AppendFormat(" background-color: {0};", generator.ForeColor);
                sb.Append(" border-radius: 50%;");
                // Alternate direction with infinite iterations makes the dot fade from opacity 1
                // to 0.3 in 0.7s and back in the next 0.7s, so one full pulse takes 1.4s.
                sb.Append(" animation: ellipseProgressAnim 0.7s infinite alternate;");
                sb.Append("}");
                sb.AppendLine();

                // The keyframe name here must match the name in the animation declaration of the
                // active rule above.
                sb.Append("@keyframes ellipseProgressAnim {");
                sb.Append(" 0% { opacity: 1; }");
                sb.Append(" 100% { opacity: 0.3; }");
                sb.Append("}");
                sb.AppendLine();

                return sb.ToString();
            }
        }

        public sealed class RootBody : StiAIHtmlStyle
        {
            public override string GetCode(StiHtmlContentGenerator generator)
            {
                var sb = new StringBuilder();

                // html and body get zero margins and padding, 100% height and hidden overflow, so
                // the page itself never scrolls.
                sb.Append("body, html {");
                sb.Append(" margin: 0;");
                sb.Append(" padding: 0;");
                sb.Append(" height: 100%;");
                sb.Append(" overflow: hidden;");
                sb.Append("}");
                sb.AppendLine();

                // Making body a flex container lets the #rootContent rule from ScrollContent take
                // the remaining space with flex: 1.
                sb.Append("body {");
                sb.Append(" display: flex;");
                sb.AppendFormat(" background-color: {0};", generator.BackColor);
                sb.Append("}");
                sb.AppendLine();

                return sb.ToString();
            }
        }

        public sealed class ScrollContent : StiAIHtmlStyle
        {
            public override string GetCode(StiHtmlContentGenerator generator)
            {
                var sb = new StringBuilder();

                // An id selector, so it applies to the one element with id rootContent. flex: 1
                // makes it fill the body, and overflow-y: auto makes it scroll vertically while
                // the page does not.
                sb.Append("#rootContent {");
                sb.Append(" flex: 1;");
                sb.Append(" overflow-y: auto;");
                sb.Append(" margin: 0;");
                // The 4px right padding keeps content off the vertical scrollbar.
                sb.Append(" padding-right: 4px;");
                sb.Append(" border: none;");
                sb.Append("}");
                sb.AppendLine();

                return sb.ToString();
            }
        }

        public sealed class TypeWriterText : StiAIHtmlStyle
        {
            public static string StyleName => "typewriterLabelStyle";
            public static string StylePaddingName => "typewriterLabelPaddingStyle";
            public static string IdName => "typewriterLabel";

            public override string GetCode(StiHtmlContentGenerator generator)
            {
                var sb = new StringBuilder();

                sb.AppendFormat(".{0} {{", StyleName);
                sb.Append(" white-space: normal;");
                sb.Append(" line-height: 1.7;");
                sb.Append(" font-family: \"Segoe UI\";");
                sb.Append(" font-size: 14px;");
                sb.Append(" white-space: pre-line;");
                sb.AppendFormat(" color: {0};", generator.ForeColor);
                // The animation named typing runs once over 2s in 40 discrete steps of 50ms each,
                // with no smooth interpolation between steps.
                sb.Append(" animation: typing 2s steps(40, end);");
                sb.Append("}");
                sb.AppendLine();

                sb.AppendFormat(".{0} {{", StylePaddingName);
                sb.Append(" white-space: pre-line;");
                // The right border, half an em wide and in the foreground color, draws a vertical
                // bar after the text; the 12px right padding leaves a gap between the text and the
                // bar.
                sb.AppendFormat(" border-right: .50em solid {0};", generator.ForeColor);
                sb.Append(" padding-right: 12px;");
                sb.Append("}");
                sb.AppendLine();

                return sb.ToString();
            }
        }
    }
}
