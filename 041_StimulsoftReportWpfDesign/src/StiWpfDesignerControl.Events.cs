/*
 * Routes keyboard, window-lifetime, auto-save and tab-switch events of the WPF report designer
 * control into designer actions. OnPreviewKeyDown handles arrow-key resize, move and selection
 * transfer. OnKeyDown maps clipboard, font, alignment, menu and tool shortcuts onto the StiActions
 * groups, checking each action's enabled state before invoking it. OnVisualParentChanged hooks the
 * hosting Window's Closing and Closed events, so that closing runs CheckClosing and then
 * DisposeDesigner. Switching tabs in tabControlDesigner syncs Report.CurrentPage and the script
 * text, and starts or disposes the preview viewer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Wpf.Designer;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiWpfDesignerControl : System.Windows.Controls.UserControl, IStiWpfDesignerControl
    {
        #region Properties
        /// <summary>
        /// Exposes the designer's main tab control, whose tab indices SelectionChanged compares
        /// against PageCodeIndex, PagePreviewIndex and PageHtmlPreviewIndex.
        /// </summary>
        public MainTabControl TabControlDesigner => this.tabControlDesigner;
        #endregion

        #region Events
        /// <summary>
        /// Runs in the tunnelling phase, before OnKeyDown, so arrow-key editing of the selection
        /// happens before focused children can consume the keys.
        /// </summary>
        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            // Every branch below reads the current page of Report, so nothing is done without a
            // loaded report and the key goes on to the rest of the visual tree.
            if (this.Report == null) return;

            bool ctrl = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
            bool shift = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
            bool alt = (Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt;
            // The default step for one key press is the page grid size, in the report's own units.
            double deltaX = Report.GetCurrentPage().GridSize;
            // Holding Alt swaps the grid step for a fine, unit-specific step. For example, with a
            // grid size of 0.5 in centimetres, Alt+Shift+Right widens a 3.0 component to 3.1
            // instead of 3.5. For any other unit the grid size stays the step.
            if (alt)
            {
                 if (Report.Unit is StiCentimetersUnit) deltaX = 0.1;
                 else if (Report.Unit is StiMillimetersUnit) deltaX = 1;
                 else if (Report.Unit is StiHundredthsOfInchUnit) deltaX = 1;
                 else if (Report.Unit is StiInchesUnit) deltaX = 0.01;
            }
            // A panel service whose HotKey matches brings the panel tab control back to its first
            // tab and ends handling, ahead of any resize or move.
            IEnumerable<StiWpfPanelService> panelServices = StiWpfPanelService.GetPanelServices(this);
            foreach (StiWpfPanelService panelService in panelServices)
            {
                if (panelService.HotKey == e.Key)
                {
                    tabControlPanels.SelectedIndex = 0;
                    e.Handled = true;
                    return;
                }
            }
            // Shift+arrow resizes rather than moves. These cases do not set Handled and fall
            // through to the base call at the end.
            if (shift)
            {
                switch (e.Key)
                {
                    case Key.Left:
                    {
                        // The undo snapshot is taken before any size changes, so one undo step
                        // restores every selected component at once.
                        UndoRedoSave(StiLocalization.Get("PropertyMain", "Resize"), true);

                        var components = Report.GetCurrentPage().GetSelectedComponents();
                        foreach (StiComponent component in components)
                        {
                            // Shrinking is skipped for inherited components, for components whose
                            // restrictions forbid resizing, and whenever the result would not stay
                            // positive. With step 0.5, a width of 0.4 is left as is, while 3.0
                            // becomes 2.5.
                            if (!component.Inherited && Stimulsoft.Report.Components.StiRestrictionsHelper.IsAllowResize(component) && (component.Width - deltaX > 0))
                                component.Width -= deltaX;
                        }
                        (PageView.GetCurrentPageView().Page as StiContainer).Correct();

                        // Tells listeners that the selected objects changed so they can pick up
                        // the new sizes, then repaints.
                        InvokeSelectedObjectsChanged();
                        this.Refresh();
                        break;
                    }
                    case Key.Right:
                    {
                        UndoRedoSave(StiLocalization.Get("PropertyMain", "Resize"), true);

                        var components = Report.GetCurrentPage().GetSelectedComponents();
                        foreach (StiComponent component in components)
                        {
                            // Growing has no upper bound check, only the inherited and restriction
                            // tests.
                            if (!component.Inherited && Stimulsoft.Report.Components.StiRestrictionsHelper.IsAllowResize(component))
                                component.Width += deltaX;
                        }
                        (PageView.GetCurrentPageView().Page as StiContainer).Correct();

                        InvokeSelectedObjectsChanged();
                        this.Refresh();
                        break;
                    }
                    case Key.Up:
                    {
                        UndoRedoSave(StiLocalization.Get("PropertyMain", "Resize"), true);

                        var components = Report.GetCurrentPage().GetSelectedComponents();
                        foreach (StiComponent component in components)
                        {
                            // Height uses the same step as width; a value that would drop to zero
                            // or below is left unchanged.
                            if (!component.Inherited && Stimulsoft.Report.Components.StiRestrictionsHelper.IsAllowResize(component) && (component.Height - deltaX > 0))
                                component.Height -= deltaX;
                        }
                        (PageView.GetCurrentPageView().Page as StiContainer).Correct();

                        InvokeSelectedObjectsChanged();
                        this.Refresh();
                        break;
                    }
                    case Key.Down:
                    {
                        UndoRedoSave(StiLocalization.Get("PropertyMain", "Resize"), true);

                        var components = Report.GetCurrentPage().GetSelectedComponents();
                        foreach (StiComponent component in components)
                        {
                            if (!component.Inherited && Stimulsoft.Report.Components.StiRestrictionsHelper.IsAllowResize(component))
                                component.Height += deltaX;
                        }
                        (PageView.GetCurrentPageView().Page as StiContainer).Correct();

                        InvokeSelectedObjectsChanged();
                        this.Refresh();
                        break;
                    }
                }
            }
            else if (ctrl || alt)
            {
                // The arrow is read from the live keyboard state rather than from e.Key, because
                // with Alt held WPF reports the key as System. If Ctrl or Alt is down without an
                // arrow, nothing here runs and the key goes to the base handler.
                if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Left))
                {
                    // One undo entry is recorded per key press, before the positions change.
                    UndoRedoSave(StiLocalization.Get("PropertyMain", "Move"), true);

                    var components = Report.GetCurrentPage().GetSelectedComponents();
                    foreach (StiComponent component in components)
                    {
                        // Components that are inherited, or whose restrictions forbid moving, keep
                        // their position.
                        if (!component.Inherited && Stimulsoft.Report.Components.StiRestrictionsHelper.IsAllowMove(component))
                            component.Left -= deltaX;
                    }
                    (PageView.GetCurrentPageView().Page as StiContainer).Correct();
                    this.Refresh();
                    // Marking the event handled stops the arrow key from also moving focus or
                    // scrolling.
                    e.Handled = true;
                    return;
                }
                else if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Right))
                {
                    UndoRedoSave(StiLocalization.Get("PropertyMain", "Move"), true);

                    var components = Report.GetCurrentPage().GetSelectedComponents();
                    foreach (StiComponent component in components)
                    {
                        if (!component.Inherited && Stimulsoft.Report.Components.StiRestrictionsHelper.IsAllowMove(component))
                            component.Left += deltaX;
                    }
                    (PageView.GetCurrentPageView().Page as StiContainer).Correct();
                    this.Refresh();
                    e.Handled = true;
                    return;
                }
                else if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Up))
                {
                    UndoRedoSave(StiLocalization.Get("PropertyMain", "Move"), true);

                    var components = Report.GetCurrentPage().GetSelectedComponents();
                    foreach (StiComponent component in components)
                    {
                        if (!component.Inherited && Stimulsoft.Report.Components.StiRestrictionsHelper.IsAllowMove(component))
                            component.Top -= deltaX;
                    }
                    (PageView.GetCurrentPageView().Page as StiContainer).Correct();
                    this.Refresh();
                    e.Handled = true;
                    return;
                }
                else if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Down))
                {
                    UndoRedoSave(StiLocalization.Get("PropertyMain", "Move"), true);

                    var components = Report.GetCurrentPage().GetSelectedComponents();
                    foreach (StiComponent component in components)
                    {
                        if (!component.Inherited && Stimulsoft.Report.Components.StiRestrictionsHelper.IsAllowMove(component))
                            component.Top += deltaX;
                    }
                    (PageView.GetCurrentPageView().Page as StiContainer).Correct();
                    this.Refresh();
                    e.Handled = true;
                    return;
                }
            }
            else if (e.Key == Key.Right && SelectedComponentsOnPage.Count > 0)
            {
                StiSelectionTransfer.MoveRight(this);
            }
            else if (e.Key == Key.Left && SelectedComponentsOnPage.Count > 0)
            {
                StiSelectionTransfer.MoveLeft(this);
            }
            else if (e.Key == Key.Up && SelectedComponentsOnPage.Count > 0)
            {
                StiSelectionTransfer.MoveUp(this);
            }
            else if (e.Key == Key.Down && SelectedComponentsOnPage.Count > 0)
            {
                StiSelectionTransfer.MoveDown(this);
            }
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Handles shortcut keys in the bubbling phase. The first matching branch wins, and most
        /// branches return whether or not their action was enabled.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            // Modifiers are tested with a non-zero mask here, so extra modifiers held at the same
            // time do not block a match.
            bool alt = ((Keyboard.Modifiers & ModifierKeys.Alt) > 0);
            bool control = ((Keyboard.Modifiers & ModifierKeys.Control) > 0);
            bool shift = ((Keyboard.Modifiers & ModifierKeys.Shift) > 0);

            // Ctrl and Alt together are treated as neither. On Windows AltGr is reported as
            // Ctrl+Alt, so characters typed with it do not fire Ctrl shortcuts such as Ctrl+Z.
            if (control && alt)
            {
                control = false;
                alt = false;
            }

            // Shift shortcuts return for their keys even when the action is disabled. Shift+Delete
            // therefore only ever cuts and never reaches the plain Delete branch below.
            if (shift && (this.Report != null))
            {
                switch (e.Key)
                {
                    case Key.Insert:
                        if (StiActions.Clipboard.States.CanPaste(this))
                        {
                            StiActions.Clipboard.InvokePaste(this);
                            e.Handled = true;
                        }
                        // Shift+Insert is the classic paste chord and shares the same CanPaste
                        // check as Ctrl+V.
                        return;

                    case Key.Delete:
                        if (StiActions.Clipboard.States.CanCut(this))
                        {
                            StiActions.Clipboard.InvokeCut(this);
                            e.Handled = true;
                        }
                        return;

                    case Key.F5:
                        if (StiActions.Clipboard.States.CanPaste(this) && StiActions.MainMenu.States.GetReportPreviewEnabled(this))
                        {
                            StiActions.MainMenu.InvokeReportPreview(this);
                            e.Handled = true;
                        }
                        return;
                }
            }

            if (control && (this.Report != null))
            {
                // Each Ctrl case checks the matching enabled state first, so a disabled action
                // leaves the key unhandled but still returns.
                switch (e.Key)
                {
                    case Key.C:
                    case Key.Insert:
                        if (StiActions.Clipboard.States.CanCopy(this))
                        {
                            StiActions.Clipboard.InvokeCopy(this);
                            e.Handled = true;
                        }
                        return;
                    case Key.A:
                        if (StiActions.Clipboard.States.CanSelectAll(this))
                        {
                            StiActions.Clipboard.InvokeSelectAll(this);
                            e.Handled = true;
                        }
                        return;
                    case Key.V:
                        if (StiActions.Clipboard.States.CanPaste(this))
                        {
                            StiActions.Clipboard.InvokePaste(this);
                            e.Handled = true;
                        }
                        return;
                    case Key.X:
                        if (StiActions.Clipboard.States.CanCut(this))
                        {
                            StiActions.Clipboard.InvokeCut(this);
                            e.Handled = true;
                        }
                        return;

                    case Key.Z:
                        if (StiActions.Clipboard.States.CanUndo(this))
                        {
                            StiActions.Clipboard.InvokeUndo(this);
                            e.Handled = true;
                        }
                        return;
                    case Key.Y:
                        if (StiActions.Clipboard.States.CanRedo(this))
                        {
                            StiActions.Clipboard.InvokeRedo(this);
                            e.Handled = true;
                        }
                        return;

                    case Key.B:
                        if (StiActions.Font.States.GetFontBoldEnabled(this))
                        {
                            // Bold, italic and underline toggle: the new value is the negation of
                            // the current checked state, so pressing Ctrl+B twice restores the
                            // original.
                            StiActions.Font.InvokeBold(this, !StiActions.Font.States.GetFontBoldChecked(this));
                            e.Handled = true;
                        }
                        return;

                    case Key.I:
                        if (StiActions.Font.States.GetFontItalicEnabled(this))
                        {
                            StiActions.Font.InvokeItalic(this, !StiActions.Font.States.GetFontItalicChecked(this));
                            e.Handled = true;
                        }
                        return;

                    case Key.U:
                        if (StiActions.Font.States.GetFontUnderlineEnabled(this))
                        {
                            StiActions.Font.InvokeUnderline(this, !StiActions.Font.States.GetFontUnderlineChecked(this));
                            e.Handled = true;
                        }
                        return;

                    case Key.L:
                        if (StiActions.ContentAlignment.States.GetAlignLeftEnabled(this))
                        {
                            StiActions.ContentAlignment.InvokeAlignLeft(this);
                            e.Handled = true;
                        }
                        return;
                    case Key.E:
                        if (StiActions.ContentAlignment.States.GetAlignCenterEnabled(this))
                        {
                            StiActions.ContentAlignment.InvokeAlignCenter(this);
                            e.Handled = true;
                        }
                        return;
                    case Key.R:
                        if (StiActions.ContentAlignment.States.GetAlignRightEnabled(this))
                        {
                            StiActions.ContentAlignment.InvokeAlignRight(this);
                            e.Handled = true;
                        }
                        return;
                    case Key.J:
                        if (StiActions.ContentAlignment.States.GetAlignWidthEnabled(this))
                        {
                            StiActions.ContentAlignment.InvokeAlignWidth(this);
                            e.Handled = true;
                        }
                        return;

                    case Key.Subtract:
                        // Ctrl+minus on the numeric keypad lowers the font size by half a point,
                        // based on the font the current page container reports. For example, 10
                        // becomes 9.5. If GetFont does not return a System.Drawing.Font nothing
                        // changes, but the key is still marked handled.
                        var fontSizeMinus = (this.Report.GetCurrentPage()as StiContainer).GetFont();
                        if (fontSizeMinus is System.Drawing.Font font)
                        {
                            StiActions.Font.InvokeFontSize(this, font.Size - 0.5f);
                            this.Refresh();
                        }
                        e.Handled = true;
                        return;

                    case Key.Add:
                        // Ctrl+plus on the numeric keypad raises the font size by half a point,
                        // for example 10 to 10.5.
                        var fontSizePlus = (this.Report.GetCurrentPage() as StiContainer).GetFont();
                        if (fontSizePlus is System.Drawing.Font font2)
                        {
                            StiActions.Font.InvokeFontSize(this, font2.Size + 0.5f);
                            this.Refresh();
                        }
                        e.Handled = true;
                        return;
                }
            }

            // Escape closes one layer at a time: first an open placement popup, then an open
            // highlight popup, and only then a non-select tool. In the last case it also turns off
            // the copy-style button. It always returns before the tool-shortcut loop and the base
            // call.
            if (e.Key == Key.Escape)
            {
                if (this.placementComponentService.IsOpen) 
                {
                    this.placementComponentService.ClosePopupWindow();
                    e.Handled = true;
                    return;
                }
                else if (this.highlightComponentService.IsOpen)
                {
                    this.highlightComponentService.ClosePopup();
                    e.Handled = true;
                    return;
                }
                else if (!this.SelectTool.Active)
                {
                    this.SelectTool.Activate();
                    this.biCopyStyle.IsChecked = false;
                }
                return;
            }

            else if (e.Key == Key.Delete)
            {
                if (StiActions.Clipboard.States.CanDelete(this))
                {
                    StiActions.Clipboard.InvokeDelete(this);
                    e.Handled = true;
                }
                return;
            }

            else if (control && !shift && (e.Key == Key.N))
            {
                if (StiActions.MainMenu.States.GetNewEnabled(this))
                {
                    StiActions.MainMenu.InvokeReportNew(this);
                    e.Handled = true;
                }
            }

            else if (control && shift && (e.Key == Key.N))
            {
                if (StiActions.MainMenu.States.GetPageNewEnabled(this))
                {
                    StiActions.MainMenu.InvokePageNew(this);
                    e.Handled = true;
                }
            }
            else if (control && shift && (e.Key == Key.F))
            {
                if (StiActions.MainMenu.States.GetFormNewEnabled(this))
                {
                    StiActions.MainMenu.InvokeFormNew(this);
                    e.Handled = true;
                }
            }

            else if (control && !shift && (e.Key == Key.O))
            {
                // Opening a report needs both the ribbon option that shows the Open menu item and
                // the action's enabled state.
                if (StiOptions.Designer.Ribbon.ShowMainMenuReportOpen && StiActions.MainMenu.States.GetReportOpenEnabled(this))
                {
                    StiActions.MainMenu.InvokeReportOpen(this);
                    e.Handled = true;
                }
            }

            else if (control && shift && (e.Key == Key.O))
            {
                if (StiActions.MainMenu.States.GetPageOpenEnabled(this))
                {
                    StiActions.MainMenu.InvokePageOpen(this);
                    e.Handled = true;
                }
            }

            else if (control && (e.Key == Key.S))
            {
                if (StiOptions.Designer.Ribbon.ShowMainMenuReportSave && StiActions.MainMenu.States.GetReportSaveEnabled(this))
                {
                    // When an account is active, saving goes ahead only if each of the three
                    // account-checker calls returns true. Any false result returns at once, and
                    // the key stays unhandled.
                    if (StiAccountSettings.CurrentAccount != null)
                    {
                        // The activation check is given the native handle of the hosting window.
                        var hWnd = new WindowInteropHelper(StiWindowHelper.FindWindow(this)).Handle;
                        var userActivated = StiAccountSettings.CurrentAccount.AccountChecker.CheckUserActivated(hWnd);
                        if (!userActivated) return;

                        var trialExpired = StiAccountSettings.CurrentAccount.AccountChecker.CheckTrialExpired();
                        if (!trialExpired) return;

                        var productExpired = StiAccountSettings.CurrentAccount.AccountChecker.CheckProductExpired();
                        if (!productExpired) return;
                    }

                    StiActions.MainMenu.InvokeReportSave(this);
                    e.Handled = true;
                }
            }

            else if (e.Key == Key.F12)
            {
                if (StiOptions.Designer.Ribbon.ShowMainMenuReportSaveAs && StiActions.MainMenu.States.GetReportSaveAsEnabled(this))
                {
                    if (StiAccountSettings.CurrentAccount != null)
                    {
                        var hWnd = new WindowInteropHelper(StiWindowHelper.FindWindow(this)).Handle;
                        var userActivated = StiAccountSettings.CurrentAccount.AccountChecker.CheckUserActivated(hWnd);
                        if (!userActivated) return;

                        var trialExpired = StiAccountSettings.CurrentAccount.AccountChecker.CheckTrialExpired();
                        if (!trialExpired) return;

                        var productExpired = StiAccountSettings.CurrentAccount.AccountChecker.CheckProductExpired();
                        if (!productExpired) return;
                    }

                    // Save As passes StiSaveEventSource.KeyDown so the save action knows it was
                    // started from the keyboard.
                    StiActions.MainMenu.InvokeReportSaveAs(this, StiSaveEventSource.KeyDown);
                    e.Handled = true;
                }
            }

            else if (e.Key == Key.F5)
            {
                InvokeShowPreview();
                e.Handled = true;
                return;
            }

            // Any key not consumed above can activate a tool service whose Shortcut matches it.
            // The first match wins.
            StiServiceContainer services = this.Services.GetServices(typeof(StiWpfToolService));
            foreach (StiWpfToolService service in services)
            {
                if (service.Shortcut == e.Key)
                {
                    service.Activate();
                    e.Handled = true;
                    return;
                }
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Wired to the hosting window's Closing event, so the window's cancel flag is decided by
        /// CheckClosing.
        /// </summary>
        private void OnFormClosing(object sender, CancelEventArgs e)
        {
            this.CheckClosing(e);
        }

        /// <summary>
        /// Raises the global designer-closed event before DisposeDesigner, so subscribers still see
        /// a live designer.
        /// </summary>
        private void OnFormClosed(object sender, EventArgs e)
        {
            StiOptions.Engine.GlobalEvents.InvokeClosedDesigner(((IStiDesignerBase)this), EventArgs.Empty);
            DisposeDesigner();
        }

        /// <summary>
        /// Keeps the window subscriptions in step with wherever the control is hosted. It detaches
        /// from the previous window before attaching to the new one, so a moved control does not
        /// react to two windows closing.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);
            
            // Removing the handler before adding it keeps Unloaded from being subscribed more than
            // once across repeated parent changes.
            this.Unloaded -= ThisUnloaded;
            this.Unloaded += ThisUnloaded;

            // This uses the field this.oldParent, stored at the end of the previous call, not the
            // method's argument of the same name.
            if (this.oldParent != null)
            {
                Window weakWindow = StiWindowHelper.FindWindow(this.oldParent as DependencyObject);
                if (weakWindow != null)
                {
                    weakWindow.Closed -= this.OnFormClosed;
                    weakWindow.Closing -= this.OnFormClosing;
                }
            }

            if (this.Parent != null)
            {
                Window weakWindow = StiWindowHelper.FindWindow(this.Parent);

                if (weakWindow != null)
                {
                    // The window is remembered so ThisUnloaded can unhook exactly the window that
                    // was hooked, even after Parent has changed.
                    this.lastParentWindow = weakWindow;

                    weakWindow.Closed += this.OnFormClosed;
                    weakWindow.Closing += this.OnFormClosing;
                }

                // The field is only updated when there is a new parent, so after the control is
                // detached it still points at the last one.
                this.oldParent = this.Parent;
            }
        }

        /// <summary>
        /// Drops the Closing and Closed subscriptions when the control unloads, so a window closing
        /// later does not run CheckClosing or DisposeDesigner on a control that is no longer shown.
        /// </summary>
        private void ThisUnloaded(object sender, RoutedEventArgs e)
        {
            if (this.lastParentWindow != null)
            {
                this.lastParentWindow.Closed -= this.OnFormClosed;
                this.lastParentWindow.Closing -= this.OnFormClosing;
                this.lastParentWindow = null;
            }
        }

        /// <summary>
        /// Fires on the auto-save timer. It stops the timer while saving, so a slow save or a
        /// dialog shown during it cannot trigger another tick, then restarts it.
        /// </summary>
        private void TimerAutoSave_Tick(object sender, EventArgs e)
        {
            if (timerAutoSave == null) 
                return;
            
            timerAutoSave.Enabled = false;
            // InvokeProcessAutoSave returning true means the auto-save was taken care of;
            // otherwise the ordinary report save runs.
            if (!this.InvokeProcessAutoSave())
            {
                StiActions.MainMenu.InvokeReportSave(this);
            }
            timerAutoSave.Enabled = true;
        }

        /// <summary>
        /// Decides whether the designer may close by setting e.Cancel. Auto-save is switched off
        /// for the whole check and switched back on by the finally block only if closing was
        /// cancelled, including an early cancel by the global closing event.
        /// </summary>
        public void CheckClosing(CancelEventArgs e)
        {
            this.DisableTimerAutoSave();
            try
            {
                StiOptions.Engine.GlobalEvents.InvokeClosingDesigner(((IStiDesignerBase)this), e);
                if (e.Cancel) return;

                // If the code tab is showing, the editor's script is saved first so its pending
                // edits are included in the save check.
                if (this.CodeEditor != null && this.tabControlDesigner.SelectedIndex == this.PageCodeIndex)
                    this.CodeEditor.SaveScript();
                
                if (this.Report != null && !this.Report.IsPageDesigner)
                {
                    // For a normal report, TestReportSave decides whether to cancel. The designer
                    // parameters are saved in either case.
                    e.Cancel = this.TestReportSave();
                    SaveDesignerParam();
                }
                else
                {
                    // For page designer mode, or when no report is loaded, messageBoxResult
                    // records the user's answer for code elsewhere. An unmodified report counts as
                    // Yes, and only Cancel stops the close.
                    this.messageBoxResult = MessageBoxResult.None;
                    if (this.Report != null && this.Report.IsModified)
                    {
                        this.messageBoxResult = StiMessageBox.Show(StiWindowHelper.FindWindow(this),
                            StiLocalization.Get("Questions", "qnSaveChangesToPreviewPage"),
                            StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNoCancel);
                        if (this.messageBoxResult == MessageBoxResult.Cancel)
                            e.Cancel = true;
                    }
                    else
                        this.messageBoxResult = MessageBoxResult.Yes;
                    SaveDesignerParam();
                }
            }
            finally
            {
                // If the close goes ahead the timer stays off; otherwise the auto-save mode is
                // restored.
                if (!e.Cancel)
                    this.DisableTimerAutoSave();
                else
                    this.SetAutoSaveMode();
            }

        }

        /// <summary>
        /// Tab order is assumed to be report pages at indices below PageCodeIndex, then the code
        /// tab, then preview tabs. The handler syncs the report with the newly selected tab and
        /// records it in lastSelectedTabIndex even when refresh is locked.
        /// </summary>
        private void TabControlDesigner_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Leaving the code tab copies the editor text back into Report.Script, so edits
            // survive the switch.
            if (this.PreviousSelectedIndex == this.PageCodeIndex && this.CodeEditor != null && this.CodeEditor.editor != null)
                this.Report.Script = this.CodeEditor.Text;

            if (!this.LockTabControlRefresh && this.Report != null)
            {
                // Any tab other than the two preview tabs stops report rendering.
                if (this.tabControlDesigner.SelectedIndex != this.PagePreviewIndex && this.tabControlDesigner.SelectedIndex != this.PageHtmlPreviewIndex)
                    this.Report.IsStopped = true;

                // Page tabs map directly to page indices; the code tab and later tabs reset
                // CurrentPage to 0. For example, with PageCodeIndex 3, choosing tab 2 sets
                // CurrentPage to 2 and choosing tab 4 sets it to 0.
                if (this.tabControlDesigner.SelectedIndex >= this.PageCodeIndex)
                    this.Report.CurrentPage = 0;
                else
                    this.Report.CurrentPage = this.tabControlDesigner.SelectedIndex;

                if (this.tabControlDesigner.SelectedIndex == this.PageCodeIndex)
                    this.CodeEditor.OpenEditor();

                // On a page tab, the selection is reset to the page itself, and the property grid
                // and toolbox are rebuilt for it.
                if (this.tabControlDesigner.SelectedIndex < this.PageCodeIndex)
                {
                    this.Report.ResetSelection();
                    this.Report.GetCurrentPage().Select();

                    this.AddSelectedToPropertyGrid(true);
                    InvokeBuidingToolbox();
                }

                if (this.tabControlDesigner.SelectedIndex < this.PageCodeIndex)
                {
                    // The viewer's settings are saved before the compiled report is dropped, so
                    // returning to the preview can reuse them.
                    if (this.IsViewerPresent)
                        UpdateDesignerPreviewControl1(sender, e);

                    this.Report.CompiledReport = null;
                    this.Report.IsStopped = true;

                    ((UIElement)this.tabControlDesigner.SelectedItem).Focus();
                }
                else if (this.tabControlDesigner.SelectedIndex == this.PagePreviewIndex &&
                    !this.InvokePreviewProcessing())
                {
                    // The preview viewer is only built when InvokePreviewProcessing returns false.
                    // Its Close button is wired to jump back to the first tab.
                    var item = (this.tabControlDesigner.SelectedItem.Body as StiWpfDesignerPreviewControl);
                    item.InitializeViewerControl();
                    item.ViewerControl.Close += (object s, RoutedEventArgs a) =>
                    {
                        this.tabControlDesigner.SelectedIndex = 0;
                    };

                    // The preview is refreshed only when arriving from a different tab, not when
                    // the same preview tab is selected again.
                    if (this.IsViewerPresent && this.lastSelectedTabIndex != this.tabControlDesigner.SelectedIndex)
                       UpdateDesignerPreviewControl2(sender, e);
                }

                if (this.tabControlDesigner.SelectedIndex != this.PagePreviewIndex)
                {
                    // Applies to the body of the newly selected tab; the as-cast yields null for
                    // page tabs, so only preview-control bodies are disposed.
                    StiWpfDesignerPreviewControl item = this.tabControlDesigner.SelectedItem.Body as StiWpfDesignerPreviewControl;
                    item?.DisposeViewer();
                }

                // Coming from the preview tab, the designer preview control is told to clear its
                // old report with false.
                if (this.lastSelectedTabIndex == PagePreviewIndex && this.IsViewerPresent)
                    this.DesignerPreviewControl.ClearOldReportOnAutoRefresh(false);

                // The code tab is skipped because it shows the script editor instead of the page
                // surface.
                if (this.tabControlDesigner.SelectedIndex != this.PageCodeIndex)
                    this.Refresh();
            }

            this.lastSelectedTabIndex = this.tabControlDesigner.SelectedIndex;
        }

        /// <summary>
        /// Saves the current viewer configuration when both the preview control and its viewer
        /// exist; otherwise it does nothing.
        /// </summary>
        private void UpdateDesignerPreviewControl1(object sender, EventArgs e)
        {
            if (this.DesignerPreviewControl != null && this.DesignerPreviewControl.ViewerControl != null)
                this.DesignerPreviewControl.ViewerControl.SaveConfig();

        }

        /// <summary>
        /// DoRefresh runs on a BackgroundWorker thread-pool thread instead of the UI thread that
        /// raised the tab change.
        /// </summary>
        private void UpdateDesignerPreviewControl2(object sender, EventArgs e)
        {
            using (BackgroundWorker worker = new BackgroundWorker())
            {
                worker.DoWork += (a, b) => {
                    this.DesignerPreviewControl.DoRefresh();
                };
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// When the hosting ribbon window is not maximized, the quick access toolbar margin is set
        /// to zero. Nothing is changed when it is maximized or the host is not a RibbonWindow.
        /// </summary>
        public void OnWindowStateChanged()
        {
            RibbonWindow window = StiWindowHelper.FindWindow(this) as RibbonWindow;
            if (window != null && window.WindowState != WindowState.Maximized)
                this.gridQuickAccessToolBar2010.Margin = new Thickness(0);
        }
        #endregion

        #region Events of Main Menu 2010
        /// <summary>
        /// Escape pressed on the application menu background closes the menu by unchecking its
        /// toggle button.
        /// </summary>
        private void RibbonMainMenu2010Background_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                this.ribbonApplicationButton2010.IsChecked = false;
        }

        private void BiCheckIssues_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Runs the report checker on the designer's current report.
            Stimulsoft.Report.WpfDesign.Check.StiReportChecker.RunReportChecker(this.report);
        }

        /// <summary>
        /// Clicking the menu background closes the application menu the same way Escape does.
        /// </summary>
        private void RibbonMainMenu2010Background_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.ribbonApplicationButton2010.IsChecked = false;
        }
        #endregion

        #region IStiWpfDesignerControl interface

        /// <summary>
        /// Holds the current designer selection; SelectedObject is a single-item view over it.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object[] SelectedObjects { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedObject
        {
            // Returns the first selected object, or null when the array is null or empty.
            get
            {
                if (this.SelectedObjects == null) return null;
                if (this.SelectedObjects.Length == 0) return null;
                return this.SelectedObjects[0];
            }
            set
            {
                // Setting null stores an empty array rather than null, so after this setter
                // SelectedObjects is never null. Setting x stores a one-element array holding x.
                if (value != null)
                    this.SelectedObjects = new object[] { value };
                else
                    this.SelectedObjects = new object[] { };
            }
        }
        /// <summary>
        /// The active tool service, kept apart from SelectTool, which the Escape handler checks and
        /// activates.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiWpfToolService CurrentTool { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiWpfSelectToolService SelectTool { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string HtmlReportFile { get; set; }
        #endregion
    }
}
