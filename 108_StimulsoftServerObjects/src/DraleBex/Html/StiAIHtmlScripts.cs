/*
 * Builds JavaScript source text for an HTML chat page that runs inside a WebView2 host, where
 * window.chrome.webview.postMessage sends strings back to the .NET side. Each nested class derives
 * from StiAIHtmlScript and returns its script from GetCode; nothing is cached, so every call
 * builds the text again. The scripts share page-level globals. ScrollToBottom declares autoScroll
 * and scrollToBottom(), which the animation scripts call. Group3 declares skipAnimation, which the
 * skip button's ButtonClick handler sets. Group3 also embeds a CopyButtonClick script for each
 * code example it chains.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Stimulsoft.Server.Objects.DraleBex.Html;

namespace Stimulsoft.Server.Objects.DraleBex.Html
{
    public static class StiAIHtmlScripts
    {
        #region Scripts

        /// <summary>
        /// Emits a click listener that can hide the button and then posts an action string to the
        /// host; the action is always the button id.
        /// </summary>
        public sealed class ButtonClick : StiAIHtmlScript
        {
            private string buttonId;
            private string actionId;
            private bool hideButtonOnClick;

            public override string GetCode()
            {
                var sb = new StringBuilder();
                // The listener's function body stays open until the last AppendFormat closes it
                // with "});". Braces are doubled because AppendFormat reads single braces as
                // placeholders.
                sb.AppendFormat("document.getElementById('{0}').addEventListener('click', function() {{ ", buttonId);
                if (hideButtonOnClick)
                {
                    // Refers to the button by its id as a bare JavaScript identifier, so the id
                    // must be a valid identifier name that the browser exposes as a global for the
                    // element.
                    sb.AppendFormat(" {0}.style.display = 'none';", buttonId);
                }
                // Only the skip button sets the page-global skipAnimation, which Group3 declares.
                // The next typing step then writes the whole text at once, and fades switch to
                // their zero-length class.
                if (this.buttonId == StiAIHtmlElements.GlobalButton.ButtonSkipId)
                {
                    sb.AppendLine(" skipAnimation = true;");
                }
                // Ids are placed inside single-quoted JavaScript literals as they are, so they
                // must not contain a quote or a backslash.
                sb.AppendFormat(" window.chrome.webview.postMessage('{0}'); }});", actionId);

                sb.AppendLine();
                return sb.ToString();
            }

            #region
            
            /// <summary>
            /// actionId is copied from buttonId, so the host identifies the click by the button id;
            /// hideButtonOnClick defaults to false.
            /// </summary>
            public ButtonClick(string buttonId, bool hideButtonOnClick = false)
            {
                this.buttonId = buttonId;
                this.actionId = buttonId;
                this.hideButtonOnClick = hideButtonOnClick;
            }

            #endregion
        }

        /// <summary>
        /// Emits a click listener for a code-example button that briefly swaps its label (and, for
        /// Copy and Apply, its icon), then posts actionId to the host.
        /// </summary>
        public sealed class CopyButtonClick : StiAIHtmlScript
        {
            private string buttonId;
            private string actionId;
            private StiCodeExampleButtonType buttonType;

            public override string GetCode()
            {
                var sb = new StringBuilder();
                sb.AppendFormat("document.getElementById('{0}').addEventListener('click', function() {{ ", buttonId);
                sb.AppendLine();

                sb.AppendLine("var button = this;");
                sb.AppendLine("var originalText = button.textContent.trim();");
                // Each case changes the label at once and restores it after 1000 ms. A type not
                // listed here gets no visual feedback but still posts its message.
                switch (this.buttonType)
                {
                    case StiCodeExampleButtonType.SetBlockly:
                        {
                            // Writes into the button's third child node, so the button markup must
                            // keep its label text node at childNodes index 2; otherwise the wrong
                            // node changes or the script throws.
                            sb.AppendLine("button.childNodes[2].nodeValue = 'Applied!';");
                            sb.AppendLine("setTimeout(function () {");
                            sb.AppendLine("button.childNodes[2].nodeValue = 'Set Blockly';");
                            sb.AppendLine("}, 1000);");
                            break;
                        }
                    case StiCodeExampleButtonType.Copy:
                        {
                            // The button must contain an svg path, or setAttribute below runs on
                            // null. The path data is replaced for one second and then set to this
                            // type's own path.
                            sb.AppendLine("var svgIcon = button.querySelector('svg path');");

                            sb.AppendLine("button.childNodes[2].nodeValue = 'Copied!';");
                            sb.AppendLine("svgIcon.setAttribute('d', 'M9 16.17L4.83 12l-1.42 1.41L9 19 21 7l-1.41-1.41z');");
                            sb.AppendLine("setTimeout(function () { button.childNodes[2].nodeValue = 'Copy';");
                            sb.AppendLine("svgIcon.setAttribute('d', 'M7 5a3 3 0 0 1 3-3h9a3 3 0 0 1 3 3v9a3 3 0 0 1-3 3h-2v2a3 3 0 0 1-3 3H5a3 3 0 0 1-3-3v-9a3 3 0 0 1 3-3h2zm2 2h5a3 3 0 0 1 3 3v5h2a1 1 0 0 0 1-1V5a1 1 0 0 0-1-1h-9a1 1 0 0 0-1 1zM5 9a1 1 0 0 0-1 1v9a1 1 0 0 0 1 1h9a1 1 0 0 0 1-1v-9a1 1 0 0 0-1-1z');");
                            sb.AppendLine("}, 1000);");
                            break;
                        }
                    case StiCodeExampleButtonType.Apply:
                        {
                            sb.AppendLine("var svgIcon = button.querySelector('svg path');");

                            sb.AppendLine("button.childNodes[2].nodeValue = 'Applied!';");
                            sb.AppendLine("svgIcon.setAttribute('d', 'M9 16.17L4.83 12l-1.42 1.41L9 19 21 7l-1.41-1.41z');");
                            sb.AppendLine("setTimeout(function () { button.childNodes[2].nodeValue = 'Apply';");
                            sb.AppendLine("svgIcon.setAttribute('d', 'M12,2A10,10,0,1,0,22,12,10,10,0,0,0,12,2Zm5.676,8.237-6,5.5a1,1,0,0,1-1.383-.03l-3-3a1,1,0,1,1,1.414-1.414l2.323,2.323,5.294-4.853a1,1,0,1,1,1.352,1.474Z');");
                            sb.AppendLine("}, 1000);");
                            break;
                        }
                }

                // When Group3 creates this script, actionId is the code example's panel id, so the
                // host learns which code block the button belongs to.
                sb.AppendFormat("window.chrome.webview.postMessage('{0}'); }});", actionId);

                sb.AppendLine();
                return sb.ToString();
            }

            #region

            public CopyButtonClick(string buttonId, string actionId, StiCodeExampleButtonType buttonType)
            {
                this.buttonId = buttonId;
                this.actionId = actionId;
                this.buttonType = buttonType;
            }

            #endregion
        }

        /// <summary>
        /// Emits a chain of functions showLevel0 through showLevelN, one per element. Text elements
        /// are typed out, code examples are faded in, and each level starts the next when it
        /// finishes. The final level hides the skip button.
        /// </summary>
        public sealed class Group3 : StiAIHtmlScript
        {
            /// <summary>
            /// Prefix for label ids: an OnlyText element at index i uses "animationLevel" + i, and
            /// a code example uses "animationLevel" + i + "text". The emitted hand-off code
            /// hard-codes the same prefix.
            /// </summary>
            public static string LableNameId = "animationLevel";
            public static string FunctionName => "runTypeWriterAnim";

            private StiAIHtmlElements.MessageSender header;
            private List<StiAIHtmlElement> elements;

            public override string GetCode()
            {
                var sb = new StringBuilder();

                // i is the shared character cursor for whichever label is typing, speed is the
                // delay in milliseconds between characters, and skipAnimation is set by the skip
                // button.
                sb.AppendLine("var i = 0;");
                sb.AppendLine("var speed = 5;");
                sb.AppendLine("var skipAnimation = false;");

                // Every level function reads and rebinds the same globals typewriterLabel and
                // textContent. These are declared with var only when element 0 is text.
                for (int i = 0; i < this.elements.Count; i++)
                {
                    var divAnimName = "divAnimName" + i;
                    string labelTextId = null;
                    string buttonCopyTextId = null;
                    var buttonType = StiCodeExampleButtonType.Copy;
                    string panelName = null;

                    bool isTextCode = false;
                    bool isOnlyText = false;

                    // An element that is neither OnlyText nor CodeExample leaves both flags false
                    // and is handled by the typing branch below.
                    var text = this.elements[i] as StiAIHtmlElements.OnlyText;
                    if (text != null)
                    {
                        labelTextId = Group3.LableNameId + i;
                        isOnlyText = true;
                    }
                    else
                    {
                        var code = this.elements[i] as StiAIHtmlElements.CodeExample;
                        if (code != null)
                        {
                            isTextCode = true;
                            labelTextId = Group3.LableNameId + i + "text";
                            panelName = code.PanelId;
                            buttonCopyTextId = code.ButtonCopyId;
                            buttonType = code.ButtonType;
                        }
                    }

                    // Only the first element is made visible here and, if it is text, its text is
                    // moved into textContent and the label is emptied. Each later element is
                    // prepared by the level before it when that level finishes.
                    if (i == 0)
                    {
                        sb.AppendFormat("document.getElementById('{0}').className = \"{1}\";", divAnimName, StiAIHtmlStyles.GlobalDiv.StyleName);
                        sb.AppendLine();


                        if (isOnlyText)
                        {
                            sb.AppendFormat("var typewriterLabel = document.getElementById('{0}');", labelTextId);
                            sb.AppendLine();

                            sb.AppendLine("var textContent = typewriterLabel.textContent;");
                            sb.AppendLine("typewriterLabel.textContent = '';");
                        }
                    }

                    // The hand-off code builds the next name as "showLevel" plus i + 1, so this
                    // name and those literals must stay in step.
                    var functAnimName = "showLevel" + i;

                    sb.AppendFormat("function {0}() {{", functAnimName);
                    sb.AppendLine();

                    // A code example types nothing. It resets the cursor and hands off to the next
                    // element at once.
                    if (isTextCode)
                    {
                        sb.AppendLine("i = 0;");

                        // Example with elements [code, text]: showLevel0 shows divAnimName1, binds
                        // typewriterLabel to animationLevel1, empties it, scrolls, and calls
                        // showLevel1 directly.
                        if (i + 1 < this.elements.Count)
                        {
                            if (this.elements[i + 1] is StiAIHtmlElements.OnlyText)
                            {
                                sb.AppendFormat("document.getElementById('divAnimName{0}').className = \"{1}\";", i + 1, StiAIHtmlStyles.GlobalDiv.StyleName);
                                sb.AppendLine();

                                sb.AppendFormat("typewriterLabel = document.getElementById('animationLevel{0}');", i + 1);
                                sb.AppendLine();

                                sb.AppendLine("textContent = typewriterLabel.textContent;");
                                sb.AppendLine("typewriterLabel.textContent = '';");
                                sb.AppendLine("if (autoScroll) { scrollToBottom(); }");

                                sb.AppendFormat("showLevel{0}();", i + 1);
                                sb.AppendLine();
                            }
                            else
                            {
                                // When the next element is not text, it is faded in. It gets the
                                // zero-length fade class if skip was pressed, and the next level
                                // runs on its animationend, registered with once so it fires a
                                // single time. The chain continues only if the class really starts
                                // a CSS animation.
                                sb.AppendFormat("const divAnimName{0} = document.getElementById('divAnimName{0}');", i + 1, StiAIHtmlStyles.GlobalDiv.StyleName);
                                sb.AppendLine();

                                sb.AppendLine("if (skipAnimation) {");
                                sb.AppendFormat("divAnimName{0}.className = \"{1} fadeInZero\";", i + 1, StiAIHtmlStyles.GlobalDiv.StyleName);
                                sb.AppendLine("} else {");
                                sb.AppendFormat("divAnimName{0}.className = \"{1} fadeIn\";", i + 1, StiAIHtmlStyles.GlobalDiv.StyleName);
                                sb.AppendLine("}");

                                sb.AppendLine("if (autoScroll) { scrollToBottom(); }");
                                sb.AppendFormat("divAnimName{0}.addEventListener('animationend', function () {{", i + 1);
                                sb.AppendLine();

                                sb.AppendFormat("showLevel{0}(); }}, {{ once: true }});", i + 1);
                                sb.AppendLine();
                            }
                        }
                        else
                        {
                            // The last element calls showLevel{Count}, the final function emitted
                            // after the loop.
                            sb.AppendFormat("showLevel{0}();", i + 1);
                            sb.AppendLine();
                        }
                    }
                    else
                    {
                        // Each call adds one character at index i and schedules itself again after
                        // speed milliseconds. If skip was pressed, the full text is written and i
                        // is set to its length, so the check below goes straight to the hand-off.
                        // Example: "Hi" takes three calls: 'H', 'i', then the hand-off.
                        sb.AppendLine("if (skipAnimation) { ");
                        sb.Append("typewriterLabel.textContent = textContent; ");
                        sb.Append("i = textContent.length; }");
                        sb.AppendLine();

                        sb.AppendLine("if (i < textContent.length) {");
                        sb.AppendLine("typewriterLabel.textContent += textContent.charAt(i);");
                        sb.AppendLine("i++;");
                        sb.AppendLine("if (autoScroll) { scrollToBottom(); }");

                        sb.AppendFormat("setTimeout({0}, speed);", functAnimName);

                        sb.AppendLine("} else {");
                        // Resets the cursor so the next label starts typing from its first
                        // character.
                        sb.AppendLine("i = 0;");

                        if (i + 1 < this.elements.Count)
                        {
                            if (this.elements[i + 1] is StiAIHtmlElements.OnlyText)
                            {
                                sb.AppendFormat("document.getElementById('divAnimName{0}').className = \"{1}\";", i + 1, StiAIHtmlStyles.GlobalDiv.StyleName);
                                sb.AppendLine();

                                sb.AppendFormat("typewriterLabel = document.getElementById('animationLevel{0}');", i + 1);
                                sb.AppendLine();

                                sb.AppendLine("textContent = typewriterLabel.textContent;");
                                sb.AppendLine("typewriterLabel.textContent = '';");

                                sb.AppendFormat("showLevel{0}();", i + 1);
                                sb.AppendLine();
                            }
                            else
                            {
                                sb.AppendFormat("const divAnimName{0} = document.getElementById('divAnimName{0}');", i + 1);
                                sb.AppendLine();

                                sb.AppendLine("if (skipAnimation) {");
                                sb.AppendFormat("divAnimName{0}.className = \"{1} fadeInZero\";", i + 1, StiAIHtmlStyles.GlobalDiv.StyleName);
                                sb.AppendLine("} else {");
                                sb.AppendFormat("divAnimName{0}.className = \"{1} fadeIn\";", i + 1, StiAIHtmlStyles.GlobalDiv.StyleName);
                                sb.AppendLine("}");
                                sb.AppendLine();

                                sb.AppendLine("if (autoScroll) { scrollToBottom(); }");
                                sb.AppendFormat("divAnimName{0}.addEventListener('animationend', function () {{", i + 1);
                                sb.AppendLine();

                                sb.AppendFormat("showLevel{0}();", i + 1);
                                sb.AppendLine("}, { once: true });");
                            }
                        }
                        else
                        {
                            sb.AppendFormat("showLevel{0}();", i + 1);
                            sb.AppendLine();
                        }

                        sb.AppendLine("}");
                    }

                    // Closes the function for this level.
                    sb.AppendLine("}");
                    sb.AppendLine();

                    // Only code examples set buttonCopyTextId, so only they get a copy-button
                    // listener, with the panel id as the posted action.
                    if (buttonCopyTextId != null)
                    {
                        var copyTextScript = new StiAIHtmlScripts.CopyButtonClick(buttonCopyTextId, panelName, buttonType);
                        sb.AppendLine(copyTextScript.GetCode());
                    }

                }

                // The final level, reached after the last element. buttonSkip is used as a bare
                // global identifier, so an element with that id must exist on the page.
                sb.AppendFormat("function showLevel{0}() {{ ", this.elements.Count);
                sb.AppendLine();

                sb.AppendLine("buttonSkip.style.display = 'none';");

                sb.AppendLine("}");

                // Starts the chain. With an empty list the loop emits nothing, so showLevel0 is
                // this final function and the script only hides the skip button.
                sb.AppendLine("showLevel0();");

                return sb.ToString();
            }

            #region

            /// <summary>
            /// Stores the list reference itself, so GetCode reflects any change made to the list
            /// before it is called.
            /// </summary>
            public Group3(StiAIHtmlElements.MessageSender header, List<StiAIHtmlElement> elements)
            {
                this.header = header;
                this.elements = elements;
            }


            #endregion
        }

        /// <summary>
        /// Emits a one-label typewriter that starts as soon as the script runs; the label must
        /// already be in the DOM.
        /// </summary>
        public sealed class OnlyTextAnim : StiAIHtmlScript
        {
            public static string FunctionName => "runTypeWriterAnim";

            public override string GetCode()
            {
                var sb = new StringBuilder();

                // Reads the label with id TypeWriterText.IdName, keeps its text in textContent,
                // and empties it so the text can be typed back.
                sb.AppendFormat("var typewriterLabel = document.getElementById('{0}');", StiAIHtmlStyles.TypeWriterText.IdName);
                sb.AppendLine();

                sb.AppendLine("var textContent = typewriterLabel.textContent;");
                sb.AppendLine("typewriterLabel.textContent = '';");

                sb.AppendLine("var i = 0;");
                sb.AppendLine("var speed = 5;");

                sb.AppendFormat("function {0}() {{", FunctionName);
                sb.AppendLine();
                // The padding class is set on every step while typing and is dropped in the else
                // branch once all characters are shown.
                sb.AppendFormat("typewriterLabel.className = \"{0} {1}\";", StiAIHtmlStyles.TypeWriterText.StyleName, StiAIHtmlStyles.TypeWriterText.StylePaddingName);
                sb.AppendLine();

                sb.AppendLine("if (i < textContent.length) {");
                sb.AppendLine("typewriterLabel.textContent += textContent.charAt(i);");
                sb.AppendLine("i++;");
                // Called on every character; scrollToBottom itself does nothing once autoScroll is
                // false.
                sb.AppendLine("scrollToBottom();");

                sb.AppendFormat("setTimeout({0}, speed);", FunctionName);
                sb.AppendLine();

                sb.AppendLine("} else {");
                sb.AppendFormat("typewriterLabel.className = \"{0}\";", StiAIHtmlStyles.TypeWriterText.StyleName);
                sb.AppendLine();

                sb.AppendLine("}");
                sb.AppendLine("}");
                sb.AppendLine();

                sb.AppendFormat("{0}();", FunctionName);
                sb.AppendLine();
                return sb.ToString();
            }

        }

        /// <summary>
        /// Emits the auto-scroll state and scrollToBottom(), which the other scripts call, so this
        /// script must run before they do.
        /// </summary>
        public sealed class ScrollToBottom : StiAIHtmlScript
        {
            public override string GetCode()
            {
                var sb = new StringBuilder();

                sb.AppendLine("let autoScroll = true;");
                sb.AppendLine("let lastScrollTop = 0;");
                sb.AppendLine();

                // Turns following off as soon as the user scrolls up. Nothing here sets autoScroll
                // back to true, so once off it stays off for the life of the page.
                sb.AppendLine("document.getElementById('rootContent').addEventListener('scroll', function () {");
                sb.AppendLine("if (!autoScroll) return;");
                sb.AppendLine("const content = this;");
                sb.AppendLine("let scrollTop = content.scrollTop;");
                sb.AppendLine("if (scrollTop < lastScrollTop) {");
                sb.AppendLine("autoScroll = false; }");
                // Clamps negative scroll positions, such as overscroll bounce, to 0 so the next
                // comparison starts from the top.
                sb.AppendLine("lastScrollTop = scrollTop <= 0 ? 0 : scrollTop;");
                sb.AppendLine("});");
                sb.AppendLine();


                // Works before the declaration below because function declarations are hoisted.
                // height, a hoisted var, is still undefined on this call, so the check differs
                // from scrollHeight and the view scrolls.
                sb.AppendLine("scrollToBottom();");
                sb.AppendLine("var height = 0;");

                sb.AppendLine("function scrollToBottom() {");
                sb.AppendLine("if (!autoScroll) return;");

                sb.AppendLine("var content = document.getElementById('rootContent');");
                // Scrolls only when the content height has changed, so typing a character that
                // does not add a line leaves the position alone. A programmatic scroll moves
                // downward, so the listener keeps autoScroll on.
                sb.AppendLine("if (height != content.scrollHeight) {");
                sb.AppendLine("height = content.scrollHeight;");
                sb.AppendLine("content.scrollTop = content.scrollHeight;");
                sb.AppendLine("}");
                sb.AppendLine("}");

                return sb.ToString();
            }

        }

        /// <summary>
        /// Emits a typewriter for the TypeWriterText label that reveals the buttons panel and fades
        /// in every button when typing ends. It uses the same global names as
        /// TextAnimAndShowProgress, so only one of the two can run on a page without the later one
        /// replacing the earlier.
        /// </summary>
        public sealed class TextAnimAndShowButtons : StiAIHtmlScript
        {
            public static string ButtonsPanelId = "buttonsPanel";

            public static string FunctionName => "typeWriterAnim";

            public override string GetCode()
            {
                var sb = new StringBuilder();

                sb.AppendFormat("var typewriterLabel = document.getElementById('{0}');", StiAIHtmlStyles.TypeWriterText.IdName);
                sb.AppendLine();

                sb.AppendLine("var textContent = typewriterLabel.textContent;");
                sb.AppendLine("typewriterLabel.textContent = '';");

                sb.AppendLine("var i = 0;");
                sb.AppendLine("var speed = 5;");
                sb.AppendLine();

                // completedFunc is passed along through a wrapper closure on each setTimeout, so
                // it survives the recursion and is called exactly once, when the last character
                // has been written.
                sb.AppendFormat("function {0}(completedFunc) {{", FunctionName);
                sb.AppendLine();
                sb.AppendFormat("typewriterLabel.className = \"{0} {1}\";", StiAIHtmlStyles.TypeWriterText.StyleName, StiAIHtmlStyles.TypeWriterText.StylePaddingName);
                sb.AppendLine();

                sb.AppendLine("if (i < textContent.length) {");
                sb.AppendLine("typewriterLabel.textContent += textContent.charAt(i);");
                sb.AppendLine("i++;");
                sb.AppendLine("scrollToBottom();");

                sb.AppendFormat("setTimeout(function(){{{0}(completedFunc)}}, speed);", FunctionName);
                sb.AppendLine();

                sb.AppendLine("} else {");
                sb.AppendFormat("typewriterLabel.className = \"{0}\";", StiAIHtmlStyles.TypeWriterText.StyleName);
                sb.AppendLine();

                sb.AppendLine("completedFunc();");
                sb.AppendLine("}");
                sb.AppendLine("}");
                sb.AppendLine();

                sb.AppendLine("function showButtons() {");
                // querySelector returns only the first element with the panel class, so only that
                // panel is shown.
                sb.AppendFormat("document.querySelector('.{0}').style.display = 'block';", StiAIHtmlStyles.ButtonsPanel.GetStyleName(true));
                sb.AppendLine();

                sb.AppendFormat("document.querySelectorAll('.{0}').forEach(function (button) {{", StiAIHtmlStyles.Button.StyleName);
                sb.AppendLine();

                // Relies on a CSS keyframes rule named fadeIn being defined on the page.
                sb.AppendLine("button.style.animation = 'fadeIn 1s ease-out forwards';");
                sb.AppendLine("scrollToBottom();");
                sb.AppendLine("});");
                sb.AppendLine("}");
                sb.AppendLine();

                sb.AppendFormat("{0}(function() {{ showButtons(); }});", FunctionName);
                sb.AppendLine();

                return sb.ToString();
            }

        }

        /// <summary>
        /// Emits the same typewriter as TextAnimAndShowButtons, but when typing ends it gives the
        /// element with id 'progress' the progress style and scrolls.
        /// </summary>
        public sealed class TextAnimAndShowProgress : StiAIHtmlScript
        {
            public static string ProgressEllipseId = "progressEllipse";

            public static string FunctionName => "typeWriterAnim";

            public override string GetCode()
            {
                var sb = new StringBuilder();

                sb.AppendFormat("var typewriterLabel = document.getElementById('{0}');", StiAIHtmlStyles.TypeWriterText.IdName);
                sb.AppendLine();

                sb.AppendLine("var textContent = typewriterLabel.textContent;");
                sb.AppendLine("typewriterLabel.textContent = '';");

                sb.AppendLine("var i = 0;");
                sb.AppendLine("var speed = 5;");
                sb.AppendLine();

                sb.AppendFormat("function {0}(completedFunc) {{", FunctionName);
                sb.AppendLine();
                sb.AppendFormat("typewriterLabel.className = \"{0} {1}\";", StiAIHtmlStyles.TypeWriterText.StyleName, StiAIHtmlStyles.TypeWriterText.StylePaddingName);
                sb.AppendLine();

                sb.AppendLine("if (i < textContent.length) {");
                sb.AppendLine("typewriterLabel.textContent += textContent.charAt(i);");
                sb.AppendLine("i++;");
                sb.AppendLine("scrollToBottom();");

                sb.AppendFormat("setTimeout(function(){{{0}(completedFunc)}}, speed);", FunctionName);
                sb.AppendLine();

                sb.AppendLine("} else {");
                sb.AppendFormat("typewriterLabel.className = \"{0}\";", StiAIHtmlStyles.TypeWriterText.StyleName);
                sb.AppendLine();

                sb.AppendLine("completedFunc();");
                sb.AppendLine("}");
                sb.AppendLine("}");
                sb.AppendLine();

                sb.AppendLine("function showProgress() {");
                sb.AppendLine("var progress = document.getElementById('progress');");
                // GetStyleName(false) supplies the class that makes the progress element appear.
                // The element must exist, or the assignment throws.
                sb.AppendFormat("progress.className = \"{0}\";", StiAIHtmlStyles.ProgressEllipse.GetStyleName(false));
                sb.AppendLine();
                sb.AppendLine("scrollToBottom();");
                sb.AppendLine("}");
                sb.AppendLine();

                sb.AppendFormat("{0}(function() {{ showProgress(); }});", FunctionName);
                sb.AppendLine();

                return sb.ToString();

            }

        }

        #endregion
    }
}
