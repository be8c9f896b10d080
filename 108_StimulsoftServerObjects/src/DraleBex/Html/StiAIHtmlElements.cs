/*
 * Builds HTML fragments for a chat-style panel. Each nested class derives from StiAIHtmlElement
 * and overrides GetCode, which reads display settings from a StiHtmlContentGenerator (colors,
 * avatar, initials, full name, dark-theme flag) and returns markup assembled in a StringBuilder. A
 * sender header is rendered one of three ways: a fixed inline SVG with a fixed assistant name, a
 * round base64 PNG avatar, or a round badge with the user's initials. Group3 puts such a header
 * above an ordered list of text and code blocks. Group1, Group2 and OnlyText wrap text in
 * typewriter or plain spans, CodeExample renders a titled code block with an action link, and
 * GlobalButton renders Stop, Skip or New Chat buttons. Element ids and classes come from
 * StiAIHtmlStyles, StiAIHtmlScripts and GlobalButton's static properties, so the markup and any
 * code that looks up those ids use the same names.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace Stimulsoft.Server.Objects.DraleBex.Html
{
    /// <summary>
    /// Holds only the nested element types and has no state of its own; callers create instances
    /// and call GetCode to get their markup.
    /// </summary>
    public static class StiAIHtmlElements
    {
        /// <summary>
        /// Message with text and code examples.
        /// </summary>
        public sealed class Group3 : StiAIHtmlElement
        {
            /// <summary>
            /// Chooses between the fixed assistant name and the encoded FullName in the header
            /// label, while the icon branch reads Header.IsAIAssistent, which the constructor sets
            /// from the same argument.
            /// </summary>
            public bool IsAIAssistent { get; }

            /// <summary>
            /// Built by the constructor from the same flag; GetCode reads only its IsAIAssistent,
            /// so the header markup is written inline below rather than taken from
            /// MessageSender.GetCode.
            /// </summary>
            public MessageSender Header { get; }
                        
            /// <summary>
            /// Kept as the list passed in, without a copy. Only OnlyText and CodeExample items
            /// produce output; other StiAIHtmlElement subtypes add nothing but still advance the
            /// index. A null list makes the foreach throw NullReferenceException.
            /// </summary>
            public List<StiAIHtmlElement> Elements { get; }

            /// <summary>
            /// Writes the sender header first, then each element in list order, so the blocks
            /// appear in the same order as Elements.
            /// </summary>
            public override string GetCode(StiHtmlContentGenerator generator)
            {
                var sb = new System.Text.StringBuilder();

                // Outer header row; the icon or avatar and the name span below both go inside this
                // div, which is closed after the name.
                sb.Append($"<div class=\"{StiAIHtmlStyles.GlobalBoldDiv.StyleName}\">");
                sb.AppendLine();

                // Three-way choice. The assistant always gets the inline SVG; otherwise a non-null
                // Avatar gives the image circle and a null Avatar gives the initials badge.
                if (Header.IsAIAssistent)
                {                    
                    sb.AppendLine("<svg width=\"24\" height=\"24\" viewBox=\"0 0 32 32\" fill=\"fill\" xmlns=\"http://www.w3.org/2000/svg\">");
                    sb.AppendLine("<path d=\"M17.9233 10H32L20.5 29H6L17.9233 10Z\" fill=\"#6483B8\"/>");
                    sb.AppendLine("<path d=\"M12.5 3H27L14.5 22H0L12.5 3Z\" fill=\"#78AEE0\"/>");
                    sb.AppendLine("<path d=\"M18 10H22.5L15 22H10L18 10Z\" fill=\"#5F9BD7\"/>");
                    sb.AppendLine("</svg>");
                }
                else if (generator.Avatar != null)
                {
                    sb.Append($"<div style=\"width: 32px; height: 32px; background-color: {generator.ButtonColor}; border-radius: 50%; display: flex; align-items: center; justify-content: center; overflow: hidden;\">");
                    sb.AppendLine();
                    // Avatar goes into the data URI unchanged, so it must already be base64 text
                    // of a PNG image.
                    sb.Append($"<img style=\"width: 100%; height: 100%; object-fit: cover;\" src=\"data:image/png;base64,{generator.Avatar}\">");
                    sb.AppendLine();
                    sb.AppendLine("</div>");
                }
                else
                {
                    // 32px round badge. ButtonColor and ButtonTextColor go into the style
                    // attribute unchanged; only the initials on the next lines are HTML-encoded.
                    sb.Append($"<div style=\"width: 32px; height: 32px; background-color: {generator.ButtonColor}; border-radius: 50%; display: flex; align-items: center; justify-content: center; color: {generator.ButtonTextColor}; font-weight: bold; font-size: 14px;\">");
                    sb.AppendLine();
                    sb.AppendLine(WebUtility.HtmlEncode(generator.UserInitials));
                    sb.AppendLine("</div>");
                }

                // Label text: the fixed assistant name for the assistant, or the HTML-encoded
                // FullName otherwise, so characters such as < or & in a user's name show as text.
                sb.Append($"<span class=\"{StiAIHtmlStyles.GlobalBoldText.StyleName}\">{(IsAIAssistent ? "DraleBex" : WebUtility.HtmlEncode(generator.FullName))}</span>");
                sb.AppendLine();
                sb.AppendLine("</div>");


                // Zero-based position of each element, used as the suffix of its ids. For example,
                // the third element gets the div id divAnimName2 and the label id LableNameId
                // followed by 2.
                int d = 0;
                foreach (var value in Elements)
                {
                    // The suffix restarts at 0 for each Group3, so two such messages on one page
                    // both produce divAnimName0, divAnimName1 and so on.
                    var animName = $"divAnimName{d}";
                    if (value is OnlyText onlyText)
                    {
                        // Each block opens with GlobalDiv.StyleHiddenName rather than the
                        // StyleName used by standalone OnlyText and CodeExample, so blocks here
                        // start with the hidden style.
                        sb.Append($"<div id=\"{animName}\" class=\"{StiAIHtmlStyles.GlobalDiv.StyleHiddenName}\">");
                        sb.AppendLine();
                        // Text is inserted without encoding, so any markup in it renders as HTML.
                        // AllowAnimation is not read here: the span always uses GlobalText and the
                        // indexed label id.
                        sb.Append($"<span id=\"{StiAIHtmlScripts.Group3.LableNameId}{d}\" class=\"{StiAIHtmlStyles.GlobalText.StyleName}\">{onlyText.Text}</span>");
                        sb.AppendLine();
                        sb.AppendLine("</div>");
                        sb.AppendLine();
                    }
                    else if (value is CodeExample codeExample)
                    {                        
                        // The action link's id comes from the id the caller gave the CodeExample,
                        // so it is the caller's job to make it unique.
                        string id = codeExample.ButtonCopyId;
                        sb.Append($"<div id=\"{animName}\" class=\"{StiAIHtmlStyles.GlobalDiv.StyleHiddenName}\">");
                        sb.AppendLine();
                        sb.Append("<div class=\"codeHeaderStyle\">");
                        sb.AppendLine();
                        sb.Append($"<h2 class=\"codeHeaderTitleStyle\">{WebUtility.HtmlEncode(codeExample.Header)}</h2>");
                        sb.AppendLine();
                        sb.Append($"<a id=\"{id}\" class=\"codeHeaderButtonStyle\">");
                        sb.AppendLine();
                        // The same three button variants as CodeExample.GetCode. There is no
                        // default case, so any other ButtonType leaves the link with no icon and
                        // no label.
                        switch (codeExample.ButtonType)
                        {
                            case StiCodeExampleButtonType.SetBlockly:
                                sb.Append("<svg class=\"codeHeaderIconStyle\" viewBox=\"0 0 24 26\" xmlns=\"http://www.w3.org/2000/svg\">");
                                sb.AppendLine();
                                sb.AppendLine("<path fill=\"#4285F4\" d=\"M2.1,0C0.9,0,0,1,0,2.1 v18.3c0,1.2,0.9,2.1,2.1,2.1h0.8c0.4,1.5,1.7,2.6,3.3,2.6c1.5,0,2.9-1.1,3.3-2.6h0.8h2.7c0.7,0,1.4-0.6,1.4-1.4V1.4L12.9,0H2.1z\"/>");
                                sb.AppendLine("<path fill=\"#C8D1DB\" d=\"M12.2,0 c0,3.1,0,6.2,0,9.3L9.4,7.6C9,7.4,8.5,7.7,8.5,8.2v7.1c0,0.5,0.5,0.8,0.9,0.5l2.8-1.6v6.6v0.4v1.4h1.4h0.2h6.1c1.1,0,1.9-0.9,1.9-2 V2c0-1.1-0.9-2-1.9-2L12.2,0z\"/>");
                                sb.AppendLine("</svg>");
                                sb.AppendLine("Try to insert");
                                break;

                            case StiCodeExampleButtonType.Copy:
                                // The Copy and Apply icons take their fill from PanelTextColor,
                                // while the SetBlockly icon uses its fixed path colors.
                                sb.Append($"<svg class=\"codeHeaderIconStyle\" viewBox=\"0 0 24 24\" fill=\"{generator.PanelTextColor}\" xmlns=\"http://www.w3.org/2000/svg\">");
                                sb.AppendLine();
                                sb.AppendLine("<path d=\"M7 5a3 3 0 0 1 3-3h9a3 3 0 0 1 3 3v9a3 3 0 0 1-3 3h-2v2a3 3 0 0 1-3 3H5a3 3 0 0 1-3-3v-9a3 3 0 0 1 3-3h2zm2 2h5a3 3 0 0 1 3 3v5h2a1 1 0 0 0 1-1V5a1 1 0 0 0-1-1h-9a1 1 0 0 0-1 1zM5 9a1 1 0 0 0-1 1v9a1 1 0 0 0 1 1h9a1 1 0 0 0 1-1v-9a1 1 0 0 0-1-1z\"/>");
                                sb.AppendLine("</svg>");
                                sb.AppendLine("Copy");
                                break;

                            case StiCodeExampleButtonType.Apply:
                                sb.Append($"<svg class=\"codeHeaderIconStyle\" viewBox=\"0 0 24 24\" fill=\"{generator.PanelTextColor}\" xmlns=\"http://www.w3.org/2000/svg\">");
                                sb.AppendLine();
                                sb.AppendLine(@"<path d=""M12,2A10,10,0,1,0,22,12,10,10,0,0,0,12,2Zm5.676,8.237-6,5.5a1,1,0,0,1-1.383-.03l-3-3a1,1,0,1,1,1.414-1.414l2.323,2.323,5.294-4.853a1,1,0,1,1,1.352,1.474Z""/>");
                                sb.AppendLine("</svg>");
                                sb.AppendLine("Apply");
                                break;
                        }
                        sb.AppendLine("</a></div>");

                        sb.Append("<div class=\"codeBodyStyle\">");
                        sb.AppendLine();

                        // The code text is HTML-encoded so that <, > and & appear literally inside
                        // pre/code. The class is the language name alone, without the
                        // codeTypeStyle that CodeExample.GetCode adds.
                        sb.Append($"<pre style=\"font-size: 13px;\"><code class=\"{codeExample.GetLanguagePrismId()}\">{WebUtility.HtmlEncode(codeExample.Text)}");
                        sb.AppendLine("</code></pre></div></div>");

                    }
                    // Incremented for every element, including skipped types, so an index can be
                    // missing from the output, e.g. divAnimName1 is absent when the second element
                    // is neither OnlyText nor CodeExample.
                    d++;
                }

                return sb.ToString();
            }

            /// <summary>
            /// Builds Header from the same flag, so the header and the name label agree, and keeps
            /// elements as passed.
            /// </summary>
            public Group3(bool isAIAssistent, List<StiAIHtmlElement> elements)
            {
                this.IsAIAssistent = isAIAssistent;
                this.Header = new MessageSender(isAIAssistent);
                this.Elements = elements;
            }
        }

        /// <summary>
        /// Only text.
        /// </summary>
        public sealed class Group1 : StiAIHtmlElement
        {
            /// <summary>
            /// Placed into the span without encoding, so it is treated as markup.
            /// </summary>
            public string Text { get; }            

            /// <summary>
            /// One wrapper div with a typewriter span and no sender header, for output that has
            /// only text.
            /// </summary>
            public override string GetCode(StiHtmlContentGenerator generator)
            {
                var sb = new System.Text.StringBuilder();
                sb.Append($"<div class=\"{StiAIHtmlStyles.GlobalDiv.StyleName}\">");
                sb.AppendLine();
                // The span id is the fixed TypeWriterText.IdName, so every Group1, Group2 or
                // animated OnlyText on a page shares that id.
                sb.Append($"<span id=\"{StiAIHtmlStyles.TypeWriterText.IdName}\" class=\"{StiAIHtmlStyles.TypeWriterText.StyleName}\">{this.Text}</span></div>");
                sb.AppendLine();
                return sb.ToString();
            }
            
            /// <summary>
            /// Stores the text as given; nothing is checked or encoded until GetCode.
            /// </summary>
            public Group1(string text)
            {
                this.Text = text;                
            }
        }

        /// <summary>
        /// Message with sender header and text.
        /// </summary>
        public sealed class Group2 : StiAIHtmlElement
        {
            /// <summary>
            /// Picks the SVG and fixed name, or the user's avatar or initials and FullName, in the
            /// header.
            /// </summary>
            public bool IsAIAssistent { get; }

            /// <summary>
            /// Inserted into the typewriter span without encoding.
            /// </summary>
            public string Text { get; }

            /// <summary>
            /// Show Progress ellipse.
            /// </summary>
            public bool ShowProgress { get; }


            /// <summary>
            /// Output order is the sender header, then the text in a typewriter span, then an
            /// optional progress block, then a blank line.
            /// </summary>
            public override string GetCode(StiHtmlContentGenerator generator)
            {
                var sb = new System.Text.StringBuilder();

                sb.Append($"<div class=\"{StiAIHtmlStyles.GlobalBoldDiv.StyleName}\">");
                sb.AppendLine();

                // Same three-way choice as MessageSender.GetCode, written inline here: assistant
                // SVG, then avatar when not null, then initials.
                if (IsAIAssistent)
                {                    
                    sb.AppendLine("<svg width=\"24\" height=\"24\" viewBox=\"0 0 32 32\" fill=\"fill\" xmlns=\"http://www.w3.org/2000/svg\">");
                    sb.AppendLine("<path d=\"M17.9233 10H32L20.5 29H6L17.9233 10Z\" fill=\"#6483B8\"/>");
                    sb.AppendLine("<path d=\"M12.5 3H27L14.5 22H0L12.5 3Z\" fill=\"#78AEE0\"/>");
                    sb.AppendLine("<path d=\"M18 10H22.5L15 22H10L18 10Z\" fill=\"#5F9BD7\"/>");
                    sb.AppendLine("</svg>");
                }
                else if (generator.Avatar != null)
                {
                    sb.Append($"<div style=\"width: 32px; height: 32px; background-color: {generator.ButtonColor}; border-radius: 50%; display: flex; align-items: center; justify-content: center; overflow: hidden;\">");
                    sb.AppendLine();
                    sb.Append($"<img style=\"width: 100%; height: 100%; object-fit: cover;\" src=\"data:image/png;base64,{generator.Avatar}\">");
                    sb.AppendLine();
                    sb.AppendLine("</div>");
                }
                else
                {
                    sb.Append($"<div style=\"width: 32px; height: 32px; background-color: {generator.ButtonColor}; border-radius: 50%; display: flex; align-items: center; justify-content: center; color: {generator.ButtonTextColor}; font-weight: bold; font-size: 14px;\">");
                    sb.AppendLine();
                    sb.AppendLine(WebUtility.HtmlEncode(generator.UserInitials));
                    sb.AppendLine("</div>");
                }

                sb.Append($"<span class=\"{StiAIHtmlStyles.GlobalBoldText.StyleName}\">{(IsAIAssistent ? "DraleBex" : WebUtility.HtmlEncode(generator.FullName))}</span>");
                sb.AppendLine();
                sb.AppendLine("</div>");

                sb.Append($"<div class=\"{StiAIHtmlStyles.GlobalDiv.StyleName}\">");
                sb.AppendLine();
                // Uses the shared TypeWriterText.IdName, the same id Group1 and animated OnlyText
                // use.
                sb.Append($"<span id=\"{StiAIHtmlStyles.TypeWriterText.IdName}\" class=\"{StiAIHtmlStyles.TypeWriterText.StyleName}\">{this.Text}</span>");
                sb.AppendLine();
                sb.AppendLine("</div>");

                // When ShowProgress is set, a separate div with the fixed id progress follows the
                // text, using ProgressEllipse.GetStyleName(false) as its class.
                if (ShowProgress)
                {
                    sb.Append($"<div class=\"{StiAIHtmlStyles.GlobalDiv.StyleName}\">");
                    sb.AppendLine();
                    sb.Append($"<div id=\"progress\" class=\"{StiAIHtmlStyles.ProgressEllipse.GetStyleName(false)}\"></div>");
                    sb.AppendLine();
                    sb.AppendLine("</div>");
                }
                
                // Trailing blank line between this message and whatever markup is appended after
                // it.
                sb.AppendLine();
                
                return sb.ToString();
            }

            /// <summary>
            /// Sets all three values at once; they cannot change afterwards because the properties
            /// have no setters.
            /// </summary>
            public Group2(bool isAIAssistent, string text, bool showProgress)
            {
                this.IsAIAssistent = isAIAssistent;                  
                this.Text = text;
                this.ShowProgress = showProgress;               
            }
        }

        /// <summary>
        /// Sender of Message: 'Me' or 'DraleBex'.
        /// </summary>
        public sealed class MessageSender : StiAIHtmlElement
        {
            /// <summary>
            /// True gives the inline SVG and fixed name; false gives the user's avatar or initials
            /// and FullName.
            /// </summary>
            public bool IsAIAssistent { get; }

            /// <summary>
            /// Standalone sender header: the same markup Group2 and Group3 write inline, without
            /// any message body.
            /// </summary>
            public override string GetCode(StiHtmlContentGenerator generator)
            {
                var sb = new System.Text.StringBuilder();

                sb.Append($"<div class=\"{StiAIHtmlStyles.GlobalBoldDiv.StyleName}\">");
                sb.AppendLine();
                                
                // The assistant branch ignores Avatar completely; Avatar is checked only for the
                // user.
                if (IsAIAssistent)
                {
                    sb.AppendLine("<svg width=\"24\" height=\"24\" viewBox=\"0 0 32 32\" fill=\"fill\" xmlns=\"http://www.w3.org/2000/svg\">");
                    sb.AppendLine("<path d=\"M17.9233 10H32L20.5 29H6L17.9233 10Z\" fill=\"#6483B8\"/>");
                    sb.AppendLine("<path d=\"M12.5 3H27L14.5 22H0L12.5 3Z\" fill=\"#78AEE0\"/>");
                    sb.AppendLine("<path d=\"M18 10H22.5L15 22H10L18 10Z\" fill=\"#5F9BD7\"/>");
                    sb.AppendLine("</svg>");
                }
                else if (generator.Avatar != null)
                {
                    sb.Append($"<div style=\"width: 32px; height: 32px; background-color: {generator.ButtonColor}; border-radius: 50%; display: flex; align-items: center; justify-content: center; overflow: hidden;\">");
                    sb.AppendLine();
                    sb.Append($"<img style=\"width: 100%; height: 100%; object-fit: cover;\" src=\"data:image/png;base64,{generator.Avatar}\">");
                    sb.AppendLine();
                    sb.AppendLine("</div>");
                }
                else
                {
                    // A single AppendLine here gives the same text as the Append plus AppendLine
                    // pairs in Group2 and Group3.
                    sb.AppendLine($"<div style=\"width: 32px; height: 32px; background-color: {generator.ButtonColor}; border-radius: 50%; display: flex; align-items: center; justify-content: center; color: {generator.ButtonTextColor}; font-weight: bold; font-size: 14px;\">");
                    sb.AppendLine(WebUtility.HtmlEncode(generator.UserInitials));
                    sb.AppendLine("</div>");
                }

                // Only FullName is encoded; the assistant name is a fixed literal.
                sb.Append($"<span class=\"{StiAIHtmlStyles.GlobalBoldText.StyleName}\">{(IsAIAssistent ? "DraleBex" : WebUtility.HtmlEncode(generator.FullName))}</span>");
                sb.AppendLine();
                sb.AppendLine("</div>");

                return sb.ToString();
            }

            /// <summary>
            /// The flag alone decides what GetCode renders; all other values come from the
            /// generator passed to GetCode.
            /// </summary>
            public MessageSender(bool isAIAssistent)
            {
                this.IsAIAssistent = isAIAssistent;                
            }
        }

        public sealed class OnlyText : StiAIHtmlElement
        {
            public string Text { get; }
            
            /// <summary>
            /// Has a setter, so it can change after construction; GetCode reads it each time it
            /// runs.
            /// </summary>
            public bool AllowAnimation { get; set; }

            /// <summary>
            /// Both branches wrap Text unencoded in a GlobalDiv div; they differ only in the span's
            /// id and class.
            /// </summary>
            public override string GetCode(StiHtmlContentGenerator generator)
            {
                var sb = new System.Text.StringBuilder();
                // When animation is allowed, the span gets the shared typewriter id and style;
                // otherwise it gets the plain GlobalText style and no id.
                if (AllowAnimation)
                {
                    sb.Append($"<div class=\"{StiAIHtmlStyles.GlobalDiv.StyleName}\">");
                    sb.AppendLine();
                    sb.Append($"<span id=\"{StiAIHtmlStyles.TypeWriterText.IdName}\" class=\"{StiAIHtmlStyles.TypeWriterText.StyleName}\">{this.Text}</span>");
                    sb.AppendLine();
                    sb.AppendLine("</div>");                                        
                }
                else
                {
                    sb.Append($"<div class=\"{StiAIHtmlStyles.GlobalDiv.StyleName}\">");
                    sb.AppendLine();
                    sb.Append($"<span class=\"{StiAIHtmlStyles.GlobalText.StyleName}\">{this.Text}</span>");
                    sb.AppendLine();
                    sb.AppendLine("</div>");
                }                
                return sb.ToString();
            }
                        
            public OnlyText(string text, bool allowAnimation)
            {
                this.Text = text;
                this.AllowAnimation = allowAnimation;
            }
        }

        public sealed class GlobalButton : StiAIHtmlElement
        {
            /// <summary>
            /// Chooses the icon in GetCode; the id and label are fixed in the constructor from this
            /// same value.
            /// </summary>
            public StiGlobalButtonType ButtonType { get; }

            public string ButtonId { get; }

            public string ButtonText { get; }

            /// <summary>
            /// Public so other code can refer to the Stop button's id by name rather than repeating
            /// the string; the constructor assigns it for Stop.
            /// </summary>
            public static string ButtonStopId => "buttonStop";

            /// <summary>
            /// Assigned for Skip. NewChat's id is a literal in the constructor and has no matching
            /// property.
            /// </summary>
            public static string ButtonSkipId => "buttonSkip";

            /// <summary>
            /// Starts with a blank line, then a button with the id set in the constructor, a 16px
            /// icon and the label.
            /// </summary>
            public override string GetCode(StiHtmlContentGenerator generator)
            {
                var sb = new System.Text.StringBuilder();
                sb.AppendLine();
                sb.Append($"<button class=\"{StiAIHtmlStyles.GlobalButton.StyleName}\" id=\"{ButtonId}\">");
                sb.AppendLine();

                // Stop gets one path; every other type, NewChat included, takes the else branch
                // and gets the same icon as Skip.
                if (this.ButtonType == StiGlobalButtonType.Stop)
                {
                    sb.Append($"<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"16\" height=\"16\" viewBox=\"0 0 16 16\" style=\"margin-right: 8px;\" fill=\"{generator.PanelTextColor}\">");
                    sb.AppendLine();
                    // The path's own fill, one of two fixed colors chosen by IsDarkTheme,
                    // overrides the PanelTextColor fill set on the svg.
                    sb.Append($"<path d=\"M15 15L15 0.999998L1 0.999999L1 15L15 15Z\" fill=\"{(generator.IsDarkTheme ? "#3B9ADC" : "#1E8BCD")}\"/>");
                    sb.AppendLine("</svg>");
                }
                else
                {
                    sb.Append($"<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"16\" height=\"16\" viewBox=\"0 0 16 16\" style=\"margin-right: 8px;\" fill=\"{generator.PanelTextColor}\">");
                    sb.AppendLine();
                    sb.Append($"<path fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M0.999999 1L7 7L7 1L13 7L13 0.999999L15 0.999999L15 15L13 15L13 9L7 15L7 9L1 15L0.999999 1Z\" fill=\"{(generator.IsDarkTheme ? "#3B9ADC" : "#1E8BCD")}\"/>");
                    sb.AppendLine("</svg>");
                }
                                
                // The label is one of the three literals set in the constructor and is appended
                // without encoding.
                sb.AppendLine(ButtonText);                
                sb.AppendLine("</button>");
                return sb.ToString();
            }

            /// <summary>
            /// Maps each supported type to a fixed id and label. Any other value throws
            /// NotSupportedException, so a constructed button always has both set.
            /// </summary>
            public GlobalButton(StiGlobalButtonType buttonType)
            {
                this.ButtonType = buttonType;
                                
                switch (buttonType)
                {
                    case StiGlobalButtonType.Stop:
                        this.ButtonId = ButtonStopId;
                        this.ButtonText = "Stop";
                        break;

                    case StiGlobalButtonType.Skip:
                        this.ButtonId = ButtonSkipId;
                        this.ButtonText = "Skip";
                        break;

                    case StiGlobalButtonType.NewChat:
                        this.ButtonId = "buttonNewChat";
                        this.ButtonText = "New Chat";
                        break;

                    default:
                        throw new NotSupportedException();
                }

            }

        }

        /// <summary>
        /// A standalone code block. Its markup matches the code blocks inside Group3, except for
        /// the outer class and the extra codeTypeStyle.
        /// </summary>
        public sealed class CodeExample : StiAIHtmlElement
        {           
            /// <summary>
            /// Used as the id of the action link in the block header.
            /// </summary>
            public string ButtonCopyId { get; }

            public bool IsHidden { get; set; }

            public string PanelId { get; }

            public string Header { get; }

            public string Text { get; }
            
            /// <summary>
            /// Not set by the constructor, so it keeps the enum's default value until assigned. It
            /// chooses the link's icon and label.
            /// </summary>
            public StiCodeExampleButtonType ButtonType { get; set; }

            /// <summary>
            /// Not set by the constructor; GetLanguagePrismId turns it into the code element's
            /// language class.
            /// </summary>
            public StHtmlScriptType Script { get; set; }

            /// <summary>
            /// One visible GlobalDiv wrapper holding a header bar (encoded title and action link)
            /// and a body with the encoded code.
            /// </summary>
            public override string GetCode(StiHtmlContentGenerator generator)
            {
                var sb = new System.Text.StringBuilder();

                sb.Append($"<div class=\"{StiAIHtmlStyles.GlobalDiv.StyleName}\">");
                sb.AppendLine();
                
                sb.Append("<div class=\"codeHeaderStyle\">");
                sb.AppendLine();
                sb.Append($"<h2 class=\"codeHeaderTitleStyle\">{WebUtility.HtmlEncode(this.Header)}</h2>");
                sb.AppendLine();
                sb.Append($"<a id=\"{this.ButtonCopyId}\" class=\"codeHeaderButtonStyle\">");
                sb.AppendLine();
                // No default case: a ButtonType outside the three listed leaves the link empty.
                switch (this.ButtonType)
                {
                    case StiCodeExampleButtonType.Copy:
                        sb.Append($"<svg class=\"codeHeaderIconStyle\" viewBox=\"0 0 24 24\" fill=\"{generator.PanelTextColor}\" xmlns=\"http://www.w3.org/2000/svg\">");
                        sb.AppendLine();
                        sb.AppendLine("<path d=\"M7 5a3 3 0 0 1 3-3h9a3 3 0 0 1 3 3v9a3 3 0 0 1-3 3h-2v2a3 3 0 0 1-3 3H5a3 3 0 0 1-3-3v-9a3 3 0 0 1 3-3h2zm2 2h5a3 3 0 0 1 3 3v5h2a1 1 0 0 0 1-1V5a1 1 0 0 0-1-1h-9a1 1 0 0 0-1 1zM5 9a1 1 0 0 0-1 1v9a1 1 0 0 0 1 1h9a1 1 0 0 0 1-1v-9a1 1 0 0 0-1-1z\" />");
                        sb.AppendLine("</svg>");
                        sb.AppendLine("Copy");
                        break;
                       
                    case StiCodeExampleButtonType.SetBlockly:
                        sb.Append("<svg class=\"codeHeaderIconStyle\" viewBox=\"0 0 24 26\" xmlns=\"http://www.w3.org/2000/svg\">");                        
                        sb.AppendLine();
                        sb.AppendLine("<path fill=\"#4285F4\" d=\"M2.1,0C0.9,0,0,1,0,2.1 v18.3c0,1.2,0.9,2.1,2.1,2.1h0.8c0.4,1.5,1.7,2.6,3.3,2.6c1.5,0,2.9-1.1,3.3-2.6h0.8h2.7c0.7,0,1.4-0.6,1.4-1.4V1.4L12.9,0H2.1z\"/>");
                        sb.AppendLine("<path fill=\"#C8D1DB\" d=\"M12.2,0 c0,3.1,0,6.2,0,9.3L9.4,7.6C9,7.4,8.5,7.7,8.5,8.2v7.1c0,0.5,0.5,0.8,0.9,0.5l2.8-1.6v6.6v0.4v1.4h1.4h0.2h6.1c1.1,0,1.9-0.9,1.9-2 V2c0-1.1-0.9-2-1.9-2L12.2,0z\"/>");
                        sb.AppendLine("</svg>");
                        sb.AppendLine("Try to insert");
                        break;
                       
                    case StiCodeExampleButtonType.Apply:
                        sb.Append($"<svg class=\"codeHeaderIconStyle\" viewBox=\"0 0 24 24\" fill=\"{generator.PanelTextColor}\" xmlns=\"http://www.w3.org/2000/svg\">");
                        sb.AppendLine();
                        sb.AppendLine(@"<path d=""M12,2A10,10,0,1,0,22,12,10,10,0,0,0,12,2Zm5.676,8.237-6,5.5a1,1,0,0,1-1.383-.03l-3-3a1,1,0,1,1,1.414-1.414l2.323,2.323,5.294-4.853a1,1,0,1,1,1.352,1.474Z""/>");
                        sb.AppendLine("</svg>");
                        sb.AppendLine("Apply");
                        break;
                }                
                sb.AppendLine("</a></div>");

                sb.Append("<div class=\"codeBodyStyle\">");
                sb.AppendLine();

                // Adds codeTypeStyle after the language class, and encodes Text so that the code
                // is shown as text and not read as markup.
                sb.Append($"<pre style=\"font-size: 13px;\"><code class=\"{GetLanguagePrismId()} codeTypeStyle\">{WebUtility.HtmlEncode(this.Text)}");
                sb.AppendLine("</code></pre></div></div>");
                return sb.ToString();
            }

            /// <summary>
            /// Returns a language-xxx class name for the code element. Any Script value not listed
            /// falls through to language-csharp, the same result as CSharp.
            /// </summary>
            internal string GetLanguagePrismId()
            {
                switch (this.Script)
                {
                    case StHtmlScriptType.SQL:
                        return "language-sql";

                    case StHtmlScriptType.CSharp:
                        return "language-csharp";

                    case StHtmlScriptType.VBNet:
                        return "language-vbnet";

                    case StHtmlScriptType.JS:
                        return "language-javascript";

                    case StHtmlScriptType.XML:
                        return "language-xml";
                }

                return "language-csharp";
            }

            public CodeExample(string header, string text, string buttonCopyId, bool isHidden)
            {
                // Removing the four hyphens from the 36-character GUID string leaves 32 hex
                // digits, which gives a new value for each instance.
                this.PanelId = Guid.NewGuid().ToString().Replace("-", "");
                this.Header = header;
                this.Text = text;                
                // Stored unchanged; GetCode writes it as the action link's id.
                this.ButtonCopyId = buttonCopyId;
                this.IsHidden = isHidden;               
            }
        }
    }

}
