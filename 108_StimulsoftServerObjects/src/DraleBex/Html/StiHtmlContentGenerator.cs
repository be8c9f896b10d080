/*
 * Builds a complete HTML chat page from an ordered list of elements. Callers add elements and an
 * optional global button, may call Reset to turn the first animated group into static pieces, and
 * then call GenerateHtml. GenerateHtml runs Prepare to rebuild styles and scripts from the current
 * elements, then writes the head, the element markup inside rootContent, the button, the inline
 * scripts and the Prism includes. Theme colors and user identity are fixed by the constructor, and
 * elements and styles read them through the generator passed to GetCode. The syntax-include
 * registrations are never cleared, so they carry over from one generation to the next.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Server;

namespace Stimulsoft.Server.Objects.DraleBex.Html
{
    public sealed class StiHtmlContentGenerator
    {
        #region Fields
        /// <summary>
        /// Render order equals list order. Prepare throws for any element type it does not handle.
        /// </summary>
        private List<StiAIHtmlElement> elements = new List<StiAIHtmlElement>();

        /// <summary>
        /// Rebuilt on every Prepare. One instance is kept per runtime type, except RootBody, which
        /// is added straight into the freshly cleared list.
        /// </summary>
        private List<StiAIHtmlStyle> styles = new List<StiAIHtmlStyle>();
        
        /// <summary>
        /// Rebuilt on every Prepare with no deduplication. Each qualifying element adds its own
        /// script, so two animated OnlyText elements add two OnlyTextAnim scripts.
        /// </summary>
        private List<StiAIHtmlScript> scripts = new List<StiAIHtmlScript>();

        /// <summary>
        /// Not reset by Clear or Prepare, so code kinds registered in one generation stay
        /// registered afterward.
        /// </summary>
        private StiCodeSyntaxIncludeScript codeSyntaxIncludeScript = new StiCodeSyntaxIncludeScript();
        #endregion

        #region Properties
        /// <summary>
        /// These initializers are only defaults. The constructor overwrites all nine colors in both
        /// theme branches, and being get-only, they cannot change after construction.
        /// </summary>
        public string BackColor { get; } = "#333333";

        public string ForeColor { get; } = "#ffffff";


        public string ButtonColor { get; } = "#4e4e4e";

        public string ButtonColorMouseOver { get; } = "#4e4e4e";

        public string ButtonColorPressed { get; } = "#4e4e4e";

        public string ButtonTextColor { get; } = "#4e4e4e";


        public string PanelHeaderColor { get; } = "#4e4e4e";

        public string PanelBodyColor { get; } = "#171717";

        public string PanelTextColor { get; } = "#ffffff";


        /// <summary>
        /// Never empty after construction; it falls back to "US".
        /// </summary>
        public string UserInitials { get; }

        /// <summary>
        /// Never empty after construction; it falls back to "You".
        /// </summary>
        public string FullName { get; }

        /// <summary>
        /// Base64 of the user's picture bytes. It stays null when there is no user or no picture.
        /// </summary>
        public string Avatar { get; }


        public bool IsDarkTheme { get; }


        /// <summary>
        /// Rendered outside rootContent, after all elements. It is cleared by RemoveLastElement,
        /// Clear and Reset.
        /// </summary>
        public StiAIHtmlElements.GlobalButton GlobalButtonElement { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Drops the last element only when it is a Group2 and leaves any other last element in
        /// place. The global button is cleared in every case.
        /// </summary>
        internal void RemoveLastElement()
        {
            if (this.elements.Count > 0)
            {
                if (this.elements[this.elements.Count - 1] is StiAIHtmlElements.Group2)
                    this.elements.RemoveAt(this.elements.Count - 1);
            }

            this.GlobalButtonElement = null;
        }

        public void AddElement(StiAIHtmlElement element)
        {
            this.elements.Add(element);
        }

        /// <summary>
        /// Deduplication is by exact runtime type, so constructor arguments are ignored. For
        /// example, if a Group3 comes before a standalone CodeExample, only the CodeExample(true,
        /// true) style is kept and the later (false, false) one is discarded.
        /// </summary>
        private void AddStyle(StiAIHtmlStyle style)
        {
            var styleExists = this.styles.FirstOrDefault(x => x.GetType() == style.GetType());
            if (styleExists == null)
                this.styles.Add(style);
        }

        /// <summary>
        /// Looks at top-level elements and one level into Group3 children; Group1 and Group2 are
        /// not searched. Returns the first match in list order, or null when no element has that
        /// panel id.
        /// </summary>
        public StiAIHtmlElements.CodeExample FindCodeExampleElement(string panelId)
        {
            foreach (var element in this.elements)
            {
                if (element is StiAIHtmlElements.CodeExample element1 && element1.PanelId == panelId)
                    return element1;

                if (element is StiAIHtmlElements.Group3 element2)
                {
                    foreach (var item in element2.Elements)
                    {
                        if (item is StiAIHtmlElements.CodeExample item1 && item1.PanelId == panelId)
                            return item1;
                    }
                }
            }
            
            return null;
        }

        /// <summary>
        /// The syntax-include list survives Clear, so Prism includes are still emitted afterward if
        /// code examples were registered earlier.
        /// </summary>
        public void Clear()
        {
            this.elements.Clear();
            this.styles.Clear();
            this.scripts.Clear();

            this.GlobalButtonElement = null;
        }

        /// <summary>
        /// Replaces any existing button, so a page holds at most one global button.
        /// </summary>
        public void AddGlobalButtonElement(StiGlobalButtonType buttonType)
        {
            this.GlobalButtonElement = new StiAIHtmlElements.GlobalButton(buttonType);
        }

        /// <summary>
        /// Scans in order. OnlyText elements before the first group lose their animation. The first
        /// Group1, Group2 or Group3 found is removed and its static parts are appended at the end
        /// of the list, then the method returns, so later elements are left untouched. For example,
        /// [OnlyText, Group2, CodeExample] becomes [OnlyText without animation, CodeExample,
        /// MessageSender, OnlyText].
        /// </summary>
        public void Reset()
        {
            this.GlobalButtonElement = null;

            for (int index = 0; index < this.elements.Count; index++)
            {

                if (this.elements[index] is StiAIHtmlElements.OnlyText onlyText)
                {
                    onlyText.AllowAnimation = false;
                }
                else if (this.elements[index] is StiAIHtmlElements.Group1 group1)
                {
                    // The list is changed during the index loop; this works only because the
                    // method returns immediately after.
                    this.elements.Remove(group1);
                    this.elements.Add(new StiAIHtmlElements.OnlyText(group1.Text, false));

                    return;
                }
                else if (this.elements[index] is StiAIHtmlElements.Group2 group2)
                {
                    this.elements.Remove(group2);
                    // A Group2 becomes a sender label followed by its text without animation.
                    this.elements.Add(new StiAIHtmlElements.MessageSender(group2.IsAIAssistent));
                    this.elements.Add(new StiAIHtmlElements.OnlyText(group2.Text, false));

                    return;
                }
                else if (this.elements[index] is StiAIHtmlElements.Group3 group3)
                {
                    this.elements.Remove(group3);

                    // A Group3 is replaced by its header and then its children, with code examples
                    // made visible and text animation switched off.
                    this.elements.Add(group3.Header);

                    foreach (var elem in group3.Elements)
                    {
                        if (elem is StiAIHtmlElements.CodeExample codeExample)
                            codeExample.IsHidden = false;
                        else if (elem is StiAIHtmlElements.OnlyText onlyText1)
                            onlyText1.AllowAnimation = false;
                    }
                    
                    this.elements.AddRange(group3.Elements);

                    return;
                }
            }
        }

        /// <summary>
        /// Runs at the start of every GenerateHtml so that styles and scripts match the current
        /// elements. The base styles and the scroll script always come first, then each element
        /// adds its own pieces, and the global button's pieces come last.
        /// </summary>
        private void Prepare()
        {
            this.styles.Clear();
            this.scripts.Clear();

            this.styles.Add(new StiAIHtmlStyles.RootBody());
            AddStyle(new StiAIHtmlStyles.GlobalDiv());
            AddStyle(new StiAIHtmlStyles.ScrollContent());
            this.scripts.Add(new StiAIHtmlScripts.ScrollToBottom());


            foreach (var element in this.elements)
            {
                if (element is StiAIHtmlElements.OnlyText onlyText)
                {
                    if (onlyText.AllowAnimation)
                    {
                        AddStyle(new StiAIHtmlStyles.TypeWriterText());
                        this.scripts.Add(new StiAIHtmlScripts.OnlyTextAnim());
                    }
                    else
                    {
                        AddStyle(new StiAIHtmlStyles.GlobalText());
                    }
                }
                else if (element is StiAIHtmlElements.MessageSender)
                {
                    AddStyle(new StiAIHtmlStyles.GlobalBoldText());
                    AddStyle(new StiAIHtmlStyles.GlobalBoldDiv());
                }
                else if (element is StiAIHtmlElements.Group1)
                {
                    AddStyle(new StiAIHtmlStyles.TypeWriterText());
                    this.scripts.Add(new StiAIHtmlScripts.TextAnimAndShowButtons());
                }
                else if (element is StiAIHtmlElements.Group2 group2)
                {
                    AddStyle(new StiAIHtmlStyles.GlobalBoldDiv());
                    AddStyle(new StiAIHtmlStyles.GlobalBoldText());
                    AddStyle(new StiAIHtmlStyles.TypeWriterText());
                    AddStyle(new StiAIHtmlStyles.ButtonsPanel());

                    if (group2.ShowProgress)
                    {
                        AddStyle(new StiAIHtmlStyles.ProgressEllipse());
                        this.scripts.Add(new StiAIHtmlScripts.TextAnimAndShowProgress());
                    }
                    else
                    {
                        this.scripts.Add(new StiAIHtmlScripts.OnlyTextAnim());
                    }
                }
                else if (element is StiAIHtmlElements.Group3 group3)
                {
                    AddStyle(new StiAIHtmlStyles.GlobalBoldDiv());
                    AddStyle(new StiAIHtmlStyles.GlobalBoldText());
                    AddStyle(new StiAIHtmlStyles.CodeExample(true, true));

                    // Only CodeExample children register syntax kinds; the Group3 script still
                    // receives the header and all the children.
                    var codeExampleElements = group3.Elements.Where(x => x is StiAIHtmlElements.CodeExample);
                    foreach (StiAIHtmlElements.CodeExample codeExample in codeExampleElements)
                    {
                        this.codeSyntaxIncludeScript.AddScript(codeExample.Script);
                    }

                    this.scripts.Add(new StiAIHtmlScripts.Group3(group3.Header, group3.Elements));
                }
                else if (element is StiAIHtmlElements.CodeExample codeExample)
                {
                    this.codeSyntaxIncludeScript.AddScript(codeExample.Script);
                    AddStyle(new StiAIHtmlStyles.CodeExample(false, false));
                    // A standalone code example gets a copy-button click script wired through its
                    // button id, panel id and button type.
                    this.scripts.Add(new StiAIHtmlScripts.CopyButtonClick(codeExample.ButtonCopyId, codeExample.PanelId, codeExample.ButtonType));
                }
                else
                {
                    // Any element type not listed above stops generation here.
                    throw new System.Exception("Type is not supported!");
                }
            }

            if (this.GlobalButtonElement != null)
            {
                AddStyle(new StiAIHtmlStyles.GlobalButton());
                this.scripts.Add(new StiAIHtmlScripts.ButtonClick(this.GlobalButtonElement.ButtonId, true));
            }
        }

        /// <summary>
        /// Prepare must run first, because the head output depends on the registered syntax kinds
        /// and on the rebuilt style list.
        /// </summary>
        public string GenerateHtml()
        {
            Prepare();

            var sb = new StringBuilder();

            sb.AppendLine("<!DOCTYPE html>");
            sb.Append("<html lang=\"en\">");
            sb.Append("<head>");
            sb.Append("<meta charset=\"UTF-8\">");
            sb.Append("<meta name=\"viewport\" content=\"width=device-width, initial-scale=1.0\">");
            sb.Append("<title>DraleBex</title>");
            sb.AppendLine();
            // When no syntax kind is registered this writes only an empty line.
            sb.AppendLine(this.codeSyntaxIncludeScript.GetHeadCode());
            sb.AppendLine("<style>");

            foreach (var style in this.styles)
            {
                sb.AppendLine(style.GetCode(this));
            }

            sb.AppendLine("</style>");
            sb.AppendLine("</head>");
            sb.AppendLine("<body>");

            sb.AppendLine("<div id=\"rootContent\">");
            foreach (var element in this.elements)
            {
                sb.AppendLine(element.GetCode(this));
            }
            sb.AppendLine("</div>");

            if (this.GlobalButtonElement != null)
                sb.AppendLine(this.GlobalButtonElement.GetCode(this));

            sb.AppendLine("<script>");

            foreach (var script in this.scripts)
            {
                sb.AppendLine(script.GetCode());
            }

            sb.AppendLine("</script>");

            // The Prism scripts are placed after the inline scripts, at the end of the body.
            sb.AppendLine(this.codeSyntaxIncludeScript.GetBodyCode());

            sb.AppendLine("</body>");
            sb.AppendLine("</html>");

            return sb.ToString();
        }
        #endregion

        #region Methods.Constructor
        /// <summary>
        /// The theme flag selects one of two fixed color sets. The user is optional.
        /// </summary>
        public StiHtmlContentGenerator(bool isDarkTheme, IStiAccountUser user)
        {
            IsDarkTheme = isDarkTheme;

            if (IsDarkTheme)
            {
                BackColor = "#333333";
                ForeColor = "#ffffff";

                ButtonColor = "#4e4e4e";
                ButtonColorMouseOver = "#555555";
                ButtonColorPressed = "#484848";
                ButtonTextColor = "#ffffff";

                PanelHeaderColor = "#4e4e4e";
                PanelBodyColor = "#2d2d2d";
                PanelTextColor = "#ffffff";
            }
            else
            {
                BackColor = "#ffffff";
                ForeColor = "#2b2b2b";

                ButtonColor = "#dddddd";
                ButtonColorMouseOver = "#d5d5d5";
                ButtonColorPressed = "#e2e2e2";
                ButtonTextColor = "#2B2B2B";

                PanelHeaderColor = "#E0E0E0";
                PanelBodyColor = "#F5F5F5";
                PanelTextColor = "#2B2B2B";
            }

            if (user != null)
            {
                string firstNameLetter = "";
                string lastNameLetter = "";

                this.FullName = "";

                // Builds "First Last", or a single name when one part is missing, and the initials
                // are uppercased invariantly. For example, FirstName "ab" and LastName "cd" give
                // FullName "ab cd" and initials "AC".
                if (!string.IsNullOrEmpty(user.FirstName))
                {
                    firstNameLetter = user.FirstName.Substring(0, 1);
                    this.FullName += user.FirstName;
                }

                if (!string.IsNullOrEmpty(user.LastName))
                {
                    lastNameLetter = user.LastName.Substring(0, 1);
                    if (!string.IsNullOrEmpty(this.FullName))
                        FullName += " ";
                    this.FullName += user.LastName;
                }

                this.UserInitials = (firstNameLetter + lastNameLetter).ToUpperInvariant();

                if (user.Picture != null)
                {
                    Avatar = System.Convert.ToBase64String(user.Picture);
                }
            }

            // These fallbacks also apply when user is null.
            if (string.IsNullOrEmpty(this.UserInitials))
            {
                this.UserInitials = "US";
            }

            if (string.IsNullOrEmpty(this.FullName))
            {
                this.FullName = "You";
            }
        }
        #endregion
    }
}
