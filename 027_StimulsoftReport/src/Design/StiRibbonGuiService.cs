/*
 * Exposes the ribbon designer's visibility switches as service parameters and collects extra items
 * for the application menu. Almost every live Show property holds no value of its own: its getter
 * and setter go straight to the static StiOptions.Designer.Ribbon settings, so a change through
 * any instance is seen by all instances and by direct readers of those options. The obsolete flags
 * read false and discard writes. The AddApplicationMenuItem overloads fill in defaults and funnel
 * into one method that creates the item list on first use and appends to it. IndexOf searches that
 * list by text, GetService returns the first registered instance, and Init runs base
 * initialization only outside web mode and under full trust.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls;
using Stimulsoft.Report;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Designer service that carries ribbon settings and custom application menu items; it derives
    /// from StiDesignerInitService and overrides Init to gate when base initialization runs.
    /// </summary>
    public class StiRibbonGuiService : StiDesignerInitService
    {
        #region IStiService
        /// <summary>
        /// Looked up through StiLocalization on every read, so the category text follows the
        /// current localization. Sealed so subclasses cannot move the service to another category.
        /// </summary>
        public sealed override string ServiceCategory => StiLocalization.Get("Services", "categoryDesigner");

        /// <summary>
        /// Reports the literal typeof(StiRibbonGuiService) and is sealed, so a subclass still
        /// reports this base type rather than its own.
        /// </summary>
        public sealed override Type ServiceType => typeof(StiRibbonGuiService);
        #endregion

        #region Properties
        /// <summary>
        /// StiServiceParam marks the property as a service parameter, and Browsable(false) hides it
        /// from property grids. DefaultValue(true) only tells designers and serializers which value
        /// counts as the default; it does not set anything. The real starting value is whatever
        /// StiOptions.Designer.Ribbon holds.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowCaption
        {
            get
            {
                // No field backs this property; every read returns the current shared option.
                return StiOptions.Designer.Ribbon.ShowCaption;
            }
            set
            {
                // The write lands only in the shared option, so it affects every
                // StiRibbonGuiService instance at once.
                StiOptions.Designer.Ribbon.ShowCaption = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowControlBox
        {
            get
            {
                // Same pass-through pattern as ShowCaption, against its own option.
                return StiOptions.Designer.Ribbon.ShowControlBox;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowControlBox = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowOfficeButton
        {
            get
            {
                // Reads the shared option each time, so a direct change to StiOptions is visible
                // here at once.
                return StiOptions.Designer.Ribbon.ShowOfficeButton;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowOfficeButton = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowLocalizationMenu
        {
            get
            {
                // Pass-through read of the localization-menu option.
                return StiOptions.Designer.Ribbon.ShowLocalizationMenu;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowLocalizationMenu = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowHelp
        {
            get
            {
                // Pass-through read of the help option.
                return StiOptions.Designer.Ribbon.ShowHelp;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowHelp = value;
            }
        }


        /// <summary>
        /// Tab-level switch. Each ShowTabHomeBar property below maps to its own separate option,
        /// and nothing in this class ties those bar switches to this one.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowTabHome
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowTabHome;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowTabHome = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowTabHomeBarClipboard
        {
            get
            {
                // Each bar property reads and writes its own independent option, so hiding one bar
                // leaves the others untouched.
                return StiOptions.Designer.Ribbon.ShowTabHomeBarClipboard;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowTabHomeBarClipboard = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowTabHomeBarFont
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowTabHomeBarFont;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowTabHomeBarFont = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowTabHomeBarAlignment
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowTabHomeBarAlignment;
            }
            set
            {
                // Like the other bars, the alignment setting is stored only in StiOptions.
                StiOptions.Designer.Ribbon.ShowTabHomeBarAlignment = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowTabHomeBarBorders
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowTabHomeBarBorders;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowTabHomeBarBorders = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowTabHomeBarTextFormat
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowTabHomeBarTextFormat;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowTabHomeBarTextFormat = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowTabHomeBarStyle
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowTabHomeBarStyle;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowTabHomeBarStyle = value;
            }
        }

        /// <summary>
        /// Page tab switch, with the same pass-through storage as the Home tab.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowTabPage
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowTabPage;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowTabPage = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowTabPageBarPageSetup
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowTabPageBarPageSetup;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowTabPageBarPageSetup = value;
            }
        }

        /// <summary>
        /// Kept only for source compatibility. The getter always returns false and the setter
        /// discards its value. So after setting this to true, reading it back still yields false,
        /// even though DefaultValue says true.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        [Obsolete("ShowTabPageBarWatermarkImage property is not used more!")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowTabPageBarWatermarkText
        {
            get
            {
                // A constant result; no option is consulted.
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Same inert pattern: it always reads false and ignores assignments.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        [Obsolete("ShowTabPageBarWatermarkImage property is not used more!")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowTabPageBarWatermarkImage
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Live switch for the Layout tab, unlike the obsolete dock-style bar below it.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowTabLayout
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowTabLayout;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowTabLayout = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowTabLayoutBarArrange
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowTabLayoutBarArrange;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowTabLayoutBarArrange = value;
            }
        }

        /// <summary>
        /// Inert compatibility flag; the setter body is empty, so nothing is stored.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        [Obsolete("ShowTabLayoutBarDockStyle property is not used more!")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowTabLayoutBarDockStyle
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// The View tab flag itself is inert and always reads false. Its bar flag,
        /// ShowTabViewBarViewOptions, below is still backed by a live option.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        [Obsolete("ShowTabView property is not used more!")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowTabView
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        /// <summary>
        /// Still forwards to StiOptions, independent of the obsolete ShowTabView above.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowTabViewBarViewOptions
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowTabViewBarViewOptions;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowTabViewBarViewOptions = value;
            }
        }

        /// <summary>
        /// The only flag here declared with DefaultValue(false). Designers and serializers
        /// therefore treat false as this property's default, while the other flags use true.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(false)]
        public bool ShowTabPreview
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowTabPreview;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowTabPreview = value;
            }
        }


        /// <summary>
        /// Start of the application-menu switches. Each live one forwards to a matching
        /// StiOptions.Designer.Ribbon member.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowMainMenuNew
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowMainMenuNew;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowMainMenuNew = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowMainMenuReportNew
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowMainMenuReportNew;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowMainMenuReportNew = value;
            }
        }

        /// <summary>
        /// Separate option from ShowMainMenuReportNew, so report and dashboard creation entries are
        /// toggled independently.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowMainMenuDashboardNew
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowMainMenuDashboardNew;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowMainMenuDashboardNew = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowMainMenuScreenNew
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowMainMenuScreenNew;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowMainMenuScreenNew = value;
            }
        }

        /// <summary>
        /// Obsolete menu flag that always reads false and swallows assignments.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        [Obsolete("ShowMainMenuReportWizardNew property is not used more!")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowMainMenuReportWizardNew
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        [Obsolete("ShowMainMenuPageNew property is not used more!")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowMainMenuPageNew
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        [Obsolete("ShowMainMenuFormNew property is not used more!")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowMainMenuFormNew
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Live pass-through for the report Open entry.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowMainMenuReportOpen
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowMainMenuReportOpen;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowMainMenuReportOpen = value;
            }
        }

        /// <summary>
        /// Unlike the other obsolete flags, this one has no StiServiceParam or other parameter
        /// attributes. It is only marked obsolete and hidden from IntelliSense, and it still always
        /// returns false.
        /// </summary>
        [Obsolete("Property 'ShowMainMenuReportOpenFromGoogleDocs' is not used more!")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowMainMenuReportOpenFromGoogleDocs
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        [Obsolete("ShowMainMenuPageOpen property is not used more!")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowMainMenuPageOpen
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Live pass-through for the Save entry, separate from the Save As option below.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowMainMenuReportSave
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowMainMenuReportSave;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowMainMenuReportSave = value;
            }
        }

        /// <summary>
        /// Alias for ShowMainMenuReportSaveAs. Both names read and write the same underlying
        /// option, so setting either one changes what the other returns.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowMainMenuSaveAs
        {
            get
            {
                // Goes through the other property rather than StiOptions directly, so any change
                // to that property's accessors applies here too.
                return ShowMainMenuReportSaveAs;
            }
            set
            {
                ShowMainMenuReportSaveAs = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowMainMenuReportSaveAs
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowMainMenuReportSaveAs;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowMainMenuReportSaveAs = value;
            }
        }

        /// <summary>
        /// Attribute-free obsolete flag like the Google Docs open flag above; it reads false and
        /// discards writes.
        /// </summary>
        [Obsolete("Property 'ShowMainMenuReportSaveAsToGoogleDocs' is not used more!")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowMainMenuReportSaveAsToGoogleDocs
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        [Obsolete("ShowMainMenuPageSaveAs property is not used more!")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowMainMenuPageSaveAs
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        [Obsolete("ShowMainMenuPageDelete property is not used more!")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowMainMenuPageDelete
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        [Obsolete("ShowMainMenuReportPreview property is not used more!")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowMainMenuReportPreview
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Live pass-through for the issue-checking entry.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowMainMenuCheckForIssues
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowMainMenuCheckForIssues;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowMainMenuCheckForIssues = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowMainMenuReportSetup
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowMainMenuReportSetup;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowMainMenuReportSetup = value;
            }
        }

        /// <summary>
        /// Forwards to the recent-files option; the list of recent files itself is not handled
        /// here.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowMainMenuRecentFiles
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowMainMenuRecentFiles;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowMainMenuRecentFiles = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowMainMenuClose
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowMainMenuClose;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowMainMenuClose = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowMainMenuOptions
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowMainMenuOptions;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowMainMenuOptions = value;
            }
        }

        /// <summary>
        /// Last live menu flag; like the others, it only stores the boolean in StiOptions.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        public bool ShowMainMenuExit
        {
            get
            {
                return StiOptions.Designer.Ribbon.ShowMainMenuExit;
            }
            set
            {
                StiOptions.Designer.Ribbon.ShowMainMenuExit = value;
            }
        }

        #endregion ;

        #region Fields
        /// <summary>
        /// Custom application menu entries in the order they were added. The list stays null until
        /// the first AddApplicationMenuItem call, so readers must allow for null; IndexOf does.
        /// Being internal, it can be read or replaced only from within the assembly.
        /// </summary>
        internal List<StiApplicationMenuItem> ApplicationMenuItems
        {
            get;
            set;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The shortest overload: no image, Index -1 and no separator, reached through the chain of
        /// overloads below.
        /// </summary>
        public void AddApplicationMenuItem(string text, EventHandler handler)
        {
            AddApplicationMenuItem(text, handler, null);
        }

        /// <summary>
        /// Adds the default Index of -1 and passes on.
        /// </summary>
        public void AddApplicationMenuItem(string text, EventHandler handler, Image image)
        {
            AddApplicationMenuItem(text, handler, image, -1);
        }
        /// <summary>
        /// Adds the default of no separator and reaches the full overload.
        /// </summary>
        public void AddApplicationMenuItem(string text, EventHandler handler, Image image, int index)
        {
            AddApplicationMenuItem(text, handler, image, index, false);
        }

        /// <summary>
        /// Adds new menu item.
        /// </summary>
        /// <param name="text">Text of menu item.</param>
        /// <param name="handler">Menu item handler.</param>
        /// <param name="image">image of menu item.</param>
        /// <param name="addSeparatorBefore">Indicates should be a separator added or not.</param>
        public void AddApplicationMenuItem(string text, EventHandler handler, Image image, int index, bool addSeparatorBefore)
        {
            // Copies every argument into a new item unchanged. The index is stored but not applied
            // here, so whatever consumes the list decides what -1 or any other value means.
            var item = new StiApplicationMenuItem
            {
                Text = text,
                Handler = handler,
                Image = image,
                Index = index,
                BeginGroup = addSeparatorBefore
            };

            // Lazy creation keeps the list null for callers that never add items. Items are never
            // removed here, so the list, once created, stays non-null.
            if (ApplicationMenuItems == null)
                ApplicationMenuItems = new List<StiApplicationMenuItem>();
            // Always appends in call order, whatever the Index value. Duplicate texts are allowed,
            // so adding "Export" twice stores two entries.
            ApplicationMenuItems.Add(item);
        }

        /// <summary>
        /// Returns the list position of the first item whose Text equals the argument under ordinal
        /// string comparison, or -1 when nothing matches or no item was ever added. For example,
        /// after adding "A", "B", "A", IndexOf("A") returns 0 and IndexOf("C") returns -1. A null
        /// argument matches an item whose Text is null.
        /// </summary>
        public int IndexOf(string text)
        {
            if (ApplicationMenuItems != null)
            {
                // Walks in insertion order, so the first match wins when texts repeat.
                foreach (var item in ApplicationMenuItems)
                {
                    // The list's own IndexOf finds this same item reference, whose position is the
                    // loop's current position, because the loop stops at the first match.
                    if (item.Text == text)
                        return ApplicationMenuItems.IndexOf(item);
                }
            }
            // Also reached when ApplicationMenuItems is still null, so a search on an empty
            // service does not throw.
            return -1;
        }

        /// <summary>
        /// Returns the first entry in StiDesignerOptions.RibbonGui, or null when that sequence is
        /// empty, so callers must check for null before using the result.
        /// </summary>
        public static StiRibbonGuiService GetService()
        {
            return StiDesignerOptions.RibbonGui.FirstOrDefault();
        }

        /// <summary>
        /// Skips base initialization entirely when the configuration is web or the engine lacks
        /// full trust. In those cases base.Init never runs and the designer gets no initialization
        /// from this service.
        /// </summary>
        public override void Init(StiDesignerControl designer)
        {
            // Either condition alone is enough to return: IsWeb true, or FullTrust false.
            if (StiOptions.Configuration.IsWeb || !StiOptions.Engine.FullTrust)
                return;
            base.Init(designer);
        }
        #endregion

        #region class StiApplicationMenuItem
        /// <summary>
        /// Plain holder for one custom menu entry. It has no behavior; all values come from
        /// AddApplicationMenuItem.
        /// </summary>
        internal class StiApplicationMenuItem
        {
            /// <summary>
            /// Menu caption, and also the key IndexOf compares against.
            /// </summary>
            public string Text
            {
                get;
                set;
            }

            /// <summary>
            /// Click handler supplied by the caller; it is stored as given, and null is not
            /// rejected.
            /// </summary>
            public EventHandler Handler
            {
                get;
                set;
            }

            /// <summary>
            /// Requested position; the shorter overloads store -1. This class never validates the
            /// value against the list's length.
            /// </summary>
            public int Index
            {
                get;
                set;
            }

            /// <summary>
            /// Optional icon; null when one of the shorter overloads was used.
            /// </summary>
            public Image Image
            {
                get;
                set;
            }

            /// <summary>
            /// Set from the addSeparatorBefore argument, asking for a separator before this entry;
            /// false unless the full overload passes true.
            /// </summary>
            public bool BeginGroup
            {
                get;
                set;
            }
        }
        #endregion
    }
}
