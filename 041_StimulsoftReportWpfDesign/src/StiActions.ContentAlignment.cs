/*
 * Works out the checked and enabled states of the text-alignment, word-wrap, rotate and border
 * buttons, and applies border, shadow, colour, style and fill changes to the selection. Most state
 * getters come as overloads: the shortest reads values from the current page of the designer's
 * report and passes them to a longer overload, so a caller that already holds those values can
 * call the longer one directly. The border setters edit each selected component that implements
 * IStiBorder, adding the page itself when it is selected, and then refresh the designer. Each
 * Invoke method saves an undo step first, applies the change, then updates style and selection
 * state, and shows any exception through the WPF exception provider.
 */
using System;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Forms;
using System.Windows.Forms;


namespace Stimulsoft.Report.WpfDesign
{
	public sealed partial class StiActions
	{
        #region class ContentAlignment
        public sealed partial class ContentAlignment
        {
            #region class States
            public sealed partial class States
            {
                /// <summary>
                /// Checks the first non-null argument against Center: text alignment first, then
                /// plain horizontal alignment, then cross-tab alignment; the values after it are
                /// not looked at. For example, text = null, horizontal = StiHorAlignment.Center and
                /// cross = Right gives true. Each non-null value is unboxed to its own enum type,
                /// so passing a value of another type throws InvalidCastException. If all three are
                /// null, or there is no report, the result is false.
                /// </summary>
                public static bool GetAlignCenterChecked(StiWpfDesignerControl designer,
                    object textHorizontalAlignmentObj, object horizontalAlignmentObj, object crossHorizontalAlignmentObj)
                {
                    if (designer.Report == null) return false;

                    if (textHorizontalAlignmentObj != null)
                    {
                        StiTextHorAlignment textHorizontalAlignment = (StiTextHorAlignment)textHorizontalAlignmentObj;
                        return textHorizontalAlignment == StiTextHorAlignment.Center;
                    }
                    else if (horizontalAlignmentObj != null)
                    {
                        StiHorAlignment horizontalAlignment = (StiHorAlignment)horizontalAlignmentObj;
                        return horizontalAlignment == StiHorAlignment.Center;
                    }
                    else if (crossHorizontalAlignmentObj != null)
                    {
                        StiCrossHorAlignment crossHorizontalAlignment = (StiCrossHorAlignment)crossHorizontalAlignmentObj;
                        return crossHorizontalAlignment == StiCrossHorAlignment.Center;
                    }
                    else return false;
                }

                /// <summary>
                /// Reads the text and horizontal alignment from the current page, then forwards
                /// them. The three-argument overload adds the cross-tab value before the final
                /// comparison.
                /// </summary>
                public static bool GetAlignRightChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    object textHorizontalAlignmentObj = designer.Report != null ? designer.Report.GetCurrentPage().GetTextHorAlignment() : null;
                    object horizontalAlignmentObj = designer.Report != null ? designer.Report.GetCurrentPage().GetHorAlignment() : null;
                    return GetAlignRightChecked(designer, textHorizontalAlignmentObj, horizontalAlignmentObj);
                }

                /// <summary>
                /// Only the cross-tab alignment is fetched here, so a caller that already holds the
                /// text and horizontal values can skip re-reading them.
                /// </summary>
                public static bool GetAlignRightChecked(StiWpfDesignerControl designer,
                    object textHorizontalAlignmentObj, object horizontalAlignmentObj)
                {
                    if (designer.Report == null) return false;

                    object crossHorizontalAlignmentObj = designer.Report.GetCurrentPage().GetCrossHorAlignment();
                    return GetAlignRightChecked(designer, textHorizontalAlignmentObj, horizontalAlignmentObj, crossHorizontalAlignmentObj);
                }

                /// <summary>
                /// Uses the same precedence as the Center check, comparing against Right instead.
                /// For example, text = StiTextHorAlignment.Left together with horizontal = Right
                /// gives false, because the text value is non-null and wins.
                /// </summary>
                public static bool GetAlignRightChecked(StiWpfDesignerControl designer,
                    object textHorizontalAlignmentObj, object horizontalAlignmentObj, object crossHorizontalAlignmentObj)
                {
                    if (designer.Report == null) return false;

                    if (textHorizontalAlignmentObj != null)
                    {
                        StiTextHorAlignment textHorizontalAlignment = (StiTextHorAlignment)textHorizontalAlignmentObj;
                        return textHorizontalAlignment == StiTextHorAlignment.Right;
                    }
                    else if (horizontalAlignmentObj != null)
                    {
                        StiHorAlignment horizontalAlignment = (StiHorAlignment)horizontalAlignmentObj;
                        return horizontalAlignment == StiHorAlignment.Right;
                    }
                    else if (crossHorizontalAlignmentObj != null)
                    {
                        StiCrossHorAlignment crossHorizontalAlignment = (StiCrossHorAlignment)crossHorizontalAlignmentObj;
                        return crossHorizontalAlignment == StiCrossHorAlignment.Right;
                    }
                    else return false;
                }

                /// <summary>
                /// Width has only two sources, text alignment and cross-tab alignment, so the plain
                /// horizontal alignment is never read on this path.
                /// </summary>
                public static bool GetAlignWidthChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    object textHorizontalAlignmentObj = designer.Report != null ? designer.Report.GetCurrentPage().GetTextHorAlignment() : null;
                    return GetAlignWidthChecked(designer, textHorizontalAlignmentObj);
                }

                public static bool GetAlignWidthChecked(StiWpfDesignerControl designer,
                    object textHorizontalAlignmentObj)
                {
                    if (designer.Report == null) return false;

                    object crossHorizontalAlignmentObj = designer.Report.GetCurrentPage().GetCrossHorAlignment();
                    return GetAlignWidthChecked(designer, textHorizontalAlignmentObj, crossHorizontalAlignmentObj);
                }

                /// <summary>
                /// The text alignment wins over the cross-tab alignment. For example, text = Center
                /// with cross = Width gives false. It is true only when the winning value equals
                /// Width.
                /// </summary>
                public static bool GetAlignWidthChecked(StiWpfDesignerControl designer,
                    object textHorizontalAlignmentObj, object crossHorizontalAlignmentObj)
                {
                    if (designer.Report == null) return false;

                    if (textHorizontalAlignmentObj != null)
                    {
                        StiTextHorAlignment textHorizontalAlignment = (StiTextHorAlignment)textHorizontalAlignmentObj;
                        return textHorizontalAlignment == StiTextHorAlignment.Width;
                    }
                    else if (crossHorizontalAlignmentObj != null)
                    {
                        StiCrossHorAlignment crossHorizontalAlignment = (StiCrossHorAlignment)crossHorizontalAlignmentObj;
                        return crossHorizontalAlignment == StiCrossHorAlignment.Width;
                    }
                    else return false;
                }

                /// <summary>
                /// Unlike the alignment getters, this one does not cast. The `is bool` test turns a
                /// null or non-bool value into false instead of throwing.
                /// </summary>
                public static bool GetWordWrapChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    object obj = designer.Report != null ? designer.Report.GetCurrentPage().GetWordWrap() : null;
                    return obj is bool && ((bool)obj);
                }

                /// <summary>
                /// Top, Middle and Bottom all reduce to the same test: the button is enabled
                /// whenever the current page reports any vertical alignment, whatever its value.
                /// </summary>
                public static bool GetAlignTopEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    object verticalAlignmentObj = designer.Report != null ? designer.Report.GetCurrentPage().GetVertAlignment() : null;
                    return GetAlignTopEnabled(designer, verticalAlignmentObj);
                }

                /// <summary>
                /// Only the presence of a value matters, so a caller can pass any non-null object
                /// to enable the button.
                /// </summary>
                public static bool GetAlignTopEnabled(StiWpfDesignerControl designer, object verticalAlignmentObj)
                {
                    if (designer.Report == null) return false;
                    return verticalAlignmentObj != null;
                }

                /// <summary>
                /// Same rule as the Top button: enabled whenever a vertical alignment value exists.
                /// </summary>
                public static bool GetAlignMiddleEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    object verticalAlignmentObj = designer.Report != null ? designer.Report.GetCurrentPage().GetVertAlignment() : null;
                    return GetAlignMiddleEnabled(designer, verticalAlignmentObj);
                }

                public static bool GetAlignMiddleEnabled(StiWpfDesignerControl designer, object verticalAlignmentObj)
                {
                    if (designer.Report == null) return false;
                    return verticalAlignmentObj != null;
                }

                /// <summary>
                /// Same rule as the Top button: enabled whenever a vertical alignment value exists.
                /// </summary>
                public static bool GetAlignBottomEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    object verticalAlignmentObj = designer.Report != null ? designer.Report.GetCurrentPage().GetVertAlignment() : null;
                    return GetAlignBottomEnabled(designer, verticalAlignmentObj);
                }

                public static bool GetAlignBottomEnabled(StiWpfDesignerControl designer, object verticalAlignmentObj)
                {
                    if (designer.Report == null) return false;
                    return verticalAlignmentObj != null;
                }

                /// <summary>
                /// Gathers the text and horizontal alignment, then passes them down the same chain
                /// as the Checked getters, ending in a plain non-null test.
                /// </summary>
                public static bool GetAlignLeftEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    object textHorizontalAlignmentObj = designer.Report != null ? designer.Report.GetCurrentPage().GetTextHorAlignment() : null;
                    object horizontalAlignmentObj = designer.Report != null ? designer.Report.GetCurrentPage().GetHorAlignment() : null;
                    return GetAlignLeftEnabled(designer, textHorizontalAlignmentObj, horizontalAlignmentObj);
                }

                public static bool GetAlignLeftEnabled(StiWpfDesignerControl designer,
                    object textHorizontalAlignmentObj, object horizontalAlignmentObj)
                {
                    if (designer.Report == null) return false;

                    object crossHorizontalAlignmentObj = designer.Report.GetCurrentPage().GetCrossHorAlignment();
                    return GetAlignLeftEnabled(designer, textHorizontalAlignmentObj, horizontalAlignmentObj, crossHorizontalAlignmentObj);
                }

                /// <summary>
                /// Enabled when any one of the three sources is present. The Center and Right
                /// getters below use this same rule, so Left, Center and Right are always enabled
                /// or disabled together for the same inputs.
                /// </summary>
                public static bool GetAlignLeftEnabled(StiWpfDesignerControl designer,
                    object textHorizontalAlignmentObj, object horizontalAlignmentObj, object crossHorizontalAlignmentObj)
                {
                    if (designer.Report == null) return false;
                    return textHorizontalAlignmentObj != null || horizontalAlignmentObj != null || crossHorizontalAlignmentObj != null;
                }

                /// <summary>
                /// Same gathering as the Left button, so the Center button's enabled state follows
                /// the same three sources.
                /// </summary>
                public static bool GetAlignCenterEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    object textHorizontalAlignmentObj = designer.Report != null ? designer.Report.GetCurrentPage().GetTextHorAlignment() : null;
                    object horizontalAlignmentObj = designer.Report != null ? designer.Report.GetCurrentPage().GetHorAlignment() : null;
                    return GetAlignCenterEnabled(designer, textHorizontalAlignmentObj, horizontalAlignmentObj);
                }

                public static bool GetAlignCenterEnabled(StiWpfDesignerControl designer,
                    object textHorizontalAlignmentObj, object horizontalAlignmentObj)
                {
                    if (designer.Report == null) return false;

                    object crossHorizontalAlignmentObj = designer.Report.GetCurrentPage().GetCrossHorAlignment();
                    return GetAlignCenterEnabled(designer, textHorizontalAlignmentObj, horizontalAlignmentObj, crossHorizontalAlignmentObj);
                }

                /// <summary>
                /// Same test as the Left button: any non-null source enables the button.
                /// </summary>
                public static bool GetAlignCenterEnabled(StiWpfDesignerControl designer,
                    object textHorizontalAlignmentObj, object horizontalAlignmentObj, object crossHorizontalAlignmentObj)
                {
                    if (designer.Report == null) return false;
                    return textHorizontalAlignmentObj != null || horizontalAlignmentObj != null || crossHorizontalAlignmentObj != null;
                }

                /// <summary>
                /// Same gathering as the Left button, so the Right button's enabled state follows
                /// the same three sources.
                /// </summary>
                public static bool GetAlignRightEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    object textHorizontalAlignmentObj = designer.Report != null ? designer.Report.GetCurrentPage().GetTextHorAlignment() : null;
                    object horizontalAlignmentObj = designer.Report != null ? designer.Report.GetCurrentPage().GetHorAlignment() : null;
                    return GetAlignRightEnabled(designer, textHorizontalAlignmentObj, horizontalAlignmentObj);
                }

                public static bool GetAlignRightEnabled(StiWpfDesignerControl designer,
                    object textHorizontalAlignmentObj, object horizontalAlignmentObj)
                {
                    if (designer.Report == null) return false;

                    object crossHorizontalAlignmentObj = designer.Report.GetCurrentPage().GetCrossHorAlignment();
                    return GetAlignRightEnabled(designer, textHorizontalAlignmentObj, horizontalAlignmentObj, crossHorizontalAlignmentObj);
                }

                /// <summary>
                /// Same test as the Left button: any non-null source enables the button.
                /// </summary>
                public static bool GetAlignRightEnabled(StiWpfDesignerControl designer,
                    object textHorizontalAlignmentObj, object horizontalAlignmentObj, object crossHorizontalAlignmentObj)
                {
                    if (designer.Report == null) return false;
                    return textHorizontalAlignmentObj != null || horizontalAlignmentObj != null || crossHorizontalAlignmentObj != null;
                }

                /// <summary>
                /// Width reads no plain horizontal alignment. If the page reports only a horizontal
                /// value (text = null, cross = null), Left, Center and Right are enabled but Width
                /// is not.
                /// </summary>
                public static bool GetAlignWidthEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    object textHorizontalAlignmentObj = designer.Report != null ? designer.Report.GetCurrentPage().GetTextHorAlignment() : null;
                    return GetAlignWidthEnabled(designer, textHorizontalAlignmentObj);
                }

                public static bool GetAlignWidthEnabled(StiWpfDesignerControl designer,
                    object textHorizontalAlignmentObj)
                {
                    if (designer.Report == null) return false;

                    object crossHorizontalAlignmentObj = designer.Report.GetCurrentPage().GetCrossHorAlignment();
                    return GetAlignWidthEnabled(designer, textHorizontalAlignmentObj, crossHorizontalAlignmentObj);
                }

                /// <summary>
                /// Enabled when either the text alignment or the cross-tab alignment is present.
                /// </summary>
                public static bool GetAlignWidthEnabled(StiWpfDesignerControl designer,
                    object textHorizontalAlignmentObj, object crossHorizontalAlignmentObj)
                {
                    if (designer.Report == null) return false;
                    return textHorizontalAlignmentObj != null || crossHorizontalAlignmentObj != null;
                }

                /// <summary>
                /// Enabled whenever a word-wrap value is reported, whether it is true or false.
                /// GetWordWrapChecked decides the pressed state separately.
                /// </summary>
                public static bool GetWordWrapEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    object obj = designer.Report != null ? designer.Report.GetCurrentPage().GetWordWrap() : null;
                    return obj != null;
                }

                /// <summary>
                /// Scans the selected components on the page and returns true at the first one that
                /// implements IStiTextOptions or IStiEnumAngle and passes
                /// StiRestrictionsHelper.IsAllowChange. An empty selection, or one whose matching
                /// components are all restricted, gives false.
                /// </summary>
                public static bool GetRotateTextEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    bool textOptions = false;
                    foreach (StiComponent comp in designer.SelectedComponentsOnPage)
                    {
                        if (comp is IStiTextOptions || comp is IStiEnumAngle)
                        {
                            if (StiRestrictionsHelper.IsAllowChange(comp))
                            {
                                textOptions = true;
                                break;
                            }
                        }
                    }

                    return textOptions;
                }
            }
            #endregion
        }
        #endregion
        #region class Borders
		public sealed partial class Borders
		{
			#region Methods
            /// <summary>
            /// Applies one side change to each selected component, and to the current page when
            /// IsSelected is set on it, then refreshes the designer once after the loop. No undo
            /// step is recorded here; the Invoke wrappers do that before calling this.
            /// </summary>
            public static void SetBorder(StiWpfDesignerControl designer, StiBorderSides side, bool value)
			{
                StiComponentsCollection components = designer.SelectedComponentsOnPage;
                if (designer.Report.GetCurrentPage().IsSelected)
                    components.Add(designer.Report.GetCurrentPage());
                
                foreach (StiComponent comp in components)
				{
					SetBorderOne(designer, comp, side, value);
				}
				designer.Refresh();
			}

			/// <summary>
			/// Components that do not implement IStiBorder are skipped without error. For All and
			/// None, `value` is ignored and the side set is replaced outright. For a single side,
			/// `value` decides whether that flag is added or cleared, and the other sides stay as
			/// they were.
			/// </summary>
			public static void SetBorderOne(StiWpfDesignerControl designer, StiComponent comp, StiBorderSides side, bool value)
			{
                IStiBorder obj = comp as IStiBorder;
				if (obj != null)
				{
					if (side == StiBorderSides.All)
					{
						obj.Border.Side = StiBorderSides.All;
						return;
					}
					if (side == StiBorderSides.None)
					{
						obj.Border.Side = StiBorderSides.None;
						return;
					}
					// Example: Side = Top|Left with side = Left and value = false clears only
					// Left, leaving Top. The same call with value = true leaves Top|Left
					// unchanged, because OR with a flag that is already set changes nothing.
					if (value)
					{
						obj.Border.Side |= side;
					}
					else
					{
						obj.Border.Side &= ~side;
					}
				}
			}

			/// <summary>
			/// Sets DropShadow on every selected component that has a border, plus the page when it
			/// is selected, then refreshes the designer.
			/// </summary>
			public static void SetBorderShadow(StiWpfDesignerControl designer, bool dropShadow)
			{
                StiComponentsCollection components = designer.SelectedComponentsOnPage;
                if (designer.Report.GetCurrentPage().IsSelected)
                    components.Add(designer.Report.GetCurrentPage());

                foreach (StiComponent comp in components)
                {
                    IStiBorder obj = comp as IStiBorder;
					if (obj != null)
					{
						obj.Border.DropShadow = dropShadow;
					}
				}
				designer.Refresh();
			}

            /// <summary>
            /// Same selection rule as SetBorder; every bordered component gets the same colour.
            /// </summary>
            public static void SetBorderColor(StiWpfDesignerControl designer, Color color)
            {
                StiComponentsCollection components = designer.SelectedComponentsOnPage;
                if (designer.Report.GetCurrentPage().IsSelected)
                    components.Add(designer.Report.GetCurrentPage());

                foreach (StiComponent comp in components)
                {
                    IStiBorder obj = comp as IStiBorder;
                    if (obj != null)
                    {
                        obj.Border.Color = color;
                    }
                }
                designer.Refresh();
            }

            /// <summary>
            /// Same selection rule as SetBorder; every bordered component gets the same pen style.
            /// </summary>
            public static void SetBorderStyle(StiWpfDesignerControl designer, StiPenStyle style)
            {
                StiComponentsCollection components = designer.SelectedComponentsOnPage;
                if (designer.Report.GetCurrentPage().IsSelected)
                    components.Add(designer.Report.GetCurrentPage());

                foreach (StiComponent comp in components)
                {
                    IStiBorder obj = comp as IStiBorder;
                    if (obj != null)
                    {
                        obj.Border.Style = style;
                    }
                }
                designer.Refresh();
            }
			#endregion
			#region InvokeBorder
			/// <summary>
			/// The common Invoke pattern starts here. The undo step is saved under a localized
			/// caption before any border is changed. After the change, style is re-read from the
			/// components and the selection-changed notification is raised. An exception at any
			/// step is shown through StiWpfExceptionProvider and not rethrown, so the steps after
			/// the failing one are skipped.
			/// </summary>
			public static void InvokeBorderAll(StiWpfDesignerControl designer)
			{
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiBorderSidesAll"), true);
                    // SetBorderOne ignores `value` for All, so the true passed here has no effect
                    // on the result.
                    SetBorder(designer, StiBorderSides.All, true);
                    designer.GetStyleFromComponents();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
			}

            public static void InvokeBorderNone(StiWpfDesignerControl designer)
			{
				try
				{
					designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiBorderSidesNone"), true);
					// SetBorderOne also ignores `value` for None; the side set becomes None
					// whatever is passed.
					SetBorder(designer, StiBorderSides.None, false);
					designer.GetStyleFromComponents();
                    designer.InvokeSelectedObjectsChanged();
				}
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
			}

            /// <summary>
            /// Here the caller's flag matters: true adds Top to each bordered component, false
            /// removes it, and the other sides are untouched. Left, Bottom and Right below work the
            /// same way.
            /// </summary>
            public static void InvokeBorderTop(StiWpfDesignerControl designer, bool value)
			{
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiBorderSidesTop"), true);
                    SetBorder(designer, StiBorderSides.Top, value);
                    designer.GetStyleFromComponents();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
			}

            /// <summary>
            /// true adds Left to each bordered component, false removes it.
            /// </summary>
            public static void InvokeBorderLeft(StiWpfDesignerControl designer, bool value)
			{
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiBorderSidesLeft"), true);
                    SetBorder(designer, StiBorderSides.Left, value);
                    designer.GetStyleFromComponents();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
			}

            /// <summary>
            /// true adds Bottom to each bordered component, false removes it.
            /// </summary>
            public static void InvokeBorderBottom(StiWpfDesignerControl designer, bool value)
			{
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiBorderSidesBottom"), true);
                    SetBorder(designer, StiBorderSides.Bottom, value);
                    designer.GetStyleFromComponents();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
			}

            /// <summary>
            /// true adds Right to each bordered component, false removes it.
            /// </summary>
            public static void InvokeBorderRight(StiWpfDesignerControl designer, bool value)
			{
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiBorderSidesRight"), true);
                    SetBorder(designer, StiBorderSides.Right, value);
                    designer.GetStyleFromComponents();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
			}

            public static void InvokeBorderShadow(StiWpfDesignerControl designer, bool value)
			{
                try
                {

                    // Unlike the other Invoke methods in this class, the undo call here uses the
                    // one-argument form of UndoRedoSave, passing only the caption.
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Shadow"));
                    SetBorderShadow(designer, value);
                    designer.GetStyleFromComponents();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// The fill goes through the current page's SetBrush with a new solid brush. It does
            /// not go through a Set helper in this class, so Refresh is called explicitly here.
            /// </summary>
            public static void InvokeFillBrush(StiWpfDesignerControl designer, Color fillColor)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Background"), true);
                    designer.Report.GetCurrentPage().SetBrush(new StiSolidBrush(fillColor));
                    designer.GetStyleFromComponents();
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            public static void InvokeBorderColor(StiWpfDesignerControl designer, Color borderColor)
            {
                try
                {
                    // Saves the undo step first, then gives every bordered component in the
                    // selection the new colour.
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "BorderColor"), true);
                    SetBorderColor(designer, borderColor);
                    designer.GetStyleFromComponents();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            public static void InvokeBorderStyle(StiWpfDesignerControl designer, StiPenStyle style)
            {
                try
                {
                    // Saves the undo step first, then gives every bordered component in the
                    // selection the new pen style.
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "BorderStyle"), true);
                    SetBorderStyle(designer, style);
                    designer.GetStyleFromComponents();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
            }

            public static void InvokeBordersDialog(StiWpfDesignerControl designer)
            {
                try
                {
                    // The undo step is saved before the search for a bordered component. It is
                    // therefore recorded even when none is found and the method returns early.
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Borders"), true);
                    // The dialog path takes its components from GetSelected, not
                    // SelectedComponentsOnPage, and does not add the page. Its target set can
                    // therefore differ from the one used by the toolbar border actions.
                    StiComponentsCollection comps = designer.GetSelected();
                    StiComponent comp = null;
                    
                    foreach (StiComponent c in comps)
                    {
                        if (c is IStiBorder)
                        {
                            comp = c;
                            break;
                        }
                    }
                    // If no selected component implements IStiBorder, no dialog is shown and
                    // nothing changes.
                    if (comp == null)
                        return;

                    // The dialog starts from the border of the first bordered component in the
                    // selection. Its owner window is looked up from the designer control.
                    var borderDialog = new StiBorderEditorWindow(designer, (comp as IStiBorder).Border)
                    {
                        Owner  = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(designer)
                    };

                    // ShowDialog returns a nullable bool; only true applies the result, while
                    // false or null leaves every border as it was.
                    if (borderDialog.ShowDialog() == true)
                    {
                        foreach (StiComponent c in comps)
                        {
                            IStiBorder primitive = c as IStiBorder;
                            if (primitive != null)
                            {
                                // Every bordered component in the selection, not only the one that
                                // seeded the dialog, receives the result of its own Clone call
                                // rather than the dialog's Border instance.
                                primitive.Border = borderDialog.Border.Clone() as StiBorder;
                            }
                        }
                        // The refresh and selection notification run only after a confirmed
                        // dialog. Unlike the toolbar actions, GetStyleFromComponents is not called
                        // on this path.
                        designer.Refresh();
                        designer.InvokeSelectedObjectsChanged();
                    }
                }
                catch (Exception e)
                {
                    Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e);
                }
			}
			#endregion 
            #region class States
            public sealed partial class States
            {
                /// <summary>
                /// Each border state getter reads the current page's GetBorder and gives false when
                /// there is no report or no border object.
                /// </summary>
                public static bool GetBordersAllChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    object borderObject = designer.Report != null ? designer.Report.GetCurrentPage().GetBorder() : null;
                    return GetBordersAllChecked(designer, borderObject);
                }
                public static bool GetBordersAllChecked(StiWpfDesignerControl designer, object borderObject)
                {
                    if (designer.Report == null) return false;
                    if (borderObject == null) return false;

                    // The border object is cast to StiBorder, so a value of another type throws
                    // InvalidCastException.
                    StiBorder border = (StiBorder)borderObject;
                    // This is an equality test, so the button counts as checked only when Side is
                    // exactly All, not merely when several sides are set.
                    return border.Side == StiBorderSides.All;
                }

                public static bool GetBordersNoneChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    object borderObject = designer.Report != null ? designer.Report.GetCurrentPage().GetBorder() : null;
                    return GetBordersNoneChecked(designer, borderObject);
                }

                public static bool GetBordersNoneChecked(StiWpfDesignerControl designer, object borderObject)
                {
                    if (designer.Report == null) return false;
                    if (borderObject == null) return false;

                    StiBorder border = (StiBorder)borderObject;
                    // This is an equality test against None, so any side that is set makes the
                    // button unchecked.
                    return border.Side == StiBorderSides.None;
                }

                public static bool GetBordersLeftChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    object borderObject = designer.Report != null ? designer.Report.GetCurrentPage().GetBorder() : null;
                    return GetBordersLeftChecked(designer, borderObject);
                }

                public static bool GetBordersLeftChecked(StiWpfDesignerControl designer, object borderObject)
                {
                    if (designer.Report == null) return false;
                    if (borderObject == null) return false;

                    StiBorder border = (StiBorder)borderObject;
                    // This is a flag test. For example, with Side = Top|Left, the Left and Top
                    // buttons are checked while Right and Bottom are not.
                    return (border.Side & StiBorderSides.Left) > 0;
                }

                public static bool GetBordersRightChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    object borderObject = designer.Report != null ? designer.Report.GetCurrentPage().GetBorder() : null;
                    return GetBordersRightChecked(designer, borderObject);
                }

                public static bool GetBordersRightChecked(StiWpfDesignerControl designer, object borderObject)
                {
                    if (designer.Report == null) return false;
                    if (borderObject == null) return false;

                    StiBorder border = (StiBorder)borderObject;
                    // True whenever the Right flag is present in Side, whatever the other flags
                    // are.
                    return (border.Side & StiBorderSides.Right) > 0;
                }

                public static bool GetBordersTopChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    object borderObject = designer.Report != null ? designer.Report.GetCurrentPage().GetBorder() : null;
                    return GetBordersTopChecked(designer, borderObject);
                }

                public static bool GetBordersTopChecked(StiWpfDesignerControl designer, object borderObject)
                {
                    if (designer.Report == null) return false;
                    if (borderObject == null) return false;

                    StiBorder border = (StiBorder)borderObject;
                    // True whenever the Top flag is present in Side, whatever the other flags are.
                    return (border.Side & StiBorderSides.Top) > 0;
                }

                public static bool GetBordersBottomChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    object borderObject = designer.Report != null ? designer.Report.GetCurrentPage().GetBorder() : null;
                    return GetBordersBottomChecked(designer, borderObject);
                }

                public static bool GetBordersBottomChecked(StiWpfDesignerControl designer, object borderObject)
                {
                    if (designer.Report == null) return false;
                    if (borderObject == null) return false;

                    StiBorder border = (StiBorder)borderObject;
                    // True whenever the Bottom flag is present in Side, whatever the other flags
                    // are.
                    return (border.Side & StiBorderSides.Bottom) > 0;
                }

                public static bool GetBordersShadowChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    object borderObject = designer.Report != null ? designer.Report.GetCurrentPage().GetBorder() : null;
                    return GetBordersShadowChecked(designer, borderObject);
                }

                public static bool GetBordersShadowChecked(StiWpfDesignerControl designer, object borderObject)
                {
                    if (designer.Report == null) return false;
                    if (borderObject == null) return false;

                    StiBorder border = (StiBorder)borderObject;
                    // Returns the DropShadow flag as stored; a missing border gives false above.
                    return border.DropShadow;
                }

                /// <summary>
                /// There is no early return here. When there is no report, the conditional passes
                /// null down, and the next overload turns that into StiPenStyle.None.
                /// </summary>
                public static StiPenStyle GetBordersStyle(StiWpfDesignerControl designer)
                {
                    object borderObject = designer.Report != null ? designer.Report.GetCurrentPage().GetBorder() : null;
                    return GetBordersStyle(designer, borderObject);
                }

                public static StiPenStyle GetBordersStyle(StiWpfDesignerControl designer, object borderObject)
                {
                    // Without a border object the result is StiPenStyle.None instead of an
                    // exception, so callers always get a usable style value.
                    if (borderObject == null) return StiPenStyle.None;

                    StiBorder border = (StiBorder)borderObject;
                    return border.Style;
                }
            }
            #endregion 
        }
        #endregion        
    }
}
