/*
 * Edits the Border property of every selected object through an expander in a WPF property grid
 * that is built only when needed. The control waits for Loaded to create the collapsed expander.
 * On first expansion, CheckValue fills the shared working border, defaultValue, from the
 * selection, and CreateEditor builds controls bound to it. Field editors call OnUpdate, and the
 * side toggle buttons call SetNewValue after changing defaultValue.Side. Both write a Clone of
 * defaultValue into every selected object by reflection, refresh the report and raise the
 * value-changed event. A mixed selection starts from a new StiBorder, so the first edit writes
 * that default, plus the change, to all of the objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Stimulsoft.Base.Drawing;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.PropertyGrid
{
    #region StiBorderProperty
    [DesignTimeVisible(false)]
    public sealed class StiBorderProperty : StiProperty
    {
        #region Methods
        /// <summary>
        /// Ignores its argument: the value written is always a Clone of the working border
        /// defaultValue, which the side buttons change just before calling this with null. Each
        /// object receives the result of its own Clone call rather than the shared working
        /// instance. Objects whose type lacks the property are skipped. oldValue ends up holding
        /// the previous border of the last object that had the property, and that is what
        /// InvokeValueChanged reports.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            object oldValue = null;
            foreach (object obj in this.Objs)
            {
                var pi = obj.GetType().GetProperty(this.PropertyName);
                if (pi != null)
                {
                    oldValue = pi.GetValue(obj);
                    pi.SetValue(obj, this.defaultValue.Clone(), null);
                }
            }
            this.UpdateReport(this.UpdatePage, this.UpdateOnlyComponents, this.UpdatePropertyGrid, false, false);
            this.InvokeValueChanged(oldValue, this.defaultValue);
        }

        /// <summary>
        /// Callback given to every field editor in CreateEditor together with defaultValue and a
        /// property name. It copies the whole working border onto the selection exactly as
        /// SetNewValue does, reporting the last object's old value in the same way.
        /// </summary>
        private void OnUpdate()
        {
            object oldValue = null;
            foreach (object obj in this.Objs)
            {
                var pi = obj.GetType().GetProperty(this.PropertyName);
                if (pi != null)
                {
                    oldValue = pi.GetValue(obj);
                    pi.SetValue(obj, this.defaultValue.Clone(), null);
                }
            }
            this.UpdateReport(this.UpdatePage, this.UpdateOnlyComponents, this.UpdatePropertyGrid, false, false);
            this.InvokeValueChanged(oldValue, this.defaultValue);
        }

        #region Editor
        /// <summary>
        /// Picks the value the editor starts from. If all selected borders are equal, it uses a
        /// copy of the first one. If any differs, it uses a new default StiBorder, so mixed
        /// selections show defaults.
        /// </summary>
        private void CheckValue()
        {
            List<StiBorder> objList = new List<StiBorder>();
            // Reads the property from each selected object by reflection; values that are not a
            // StiBorder, null included, are left out of the comparison.
            foreach (object obj in this.Objs)
            {
                var pi = obj.GetType().GetProperty(this.PropertyName);
                var shiftObj = pi.GetValue(obj, null) as StiBorder;
                if (shiftObj != null) objList.Add(shiftObj);
            }

            // Example: with three labels whose borders are equal, defaultValue stays a Clone of
            // the first. If the second differs, the loop stops at index 1 and defaultValue becomes
            // a new StiBorder.
            this.defaultValue = (StiBorder)objList[0].Clone();
            if (objList.Count > 1)
            {
                for (int index = 1; index < objList.Count; index++)
                {
                    var shiftObj = objList[index];
                    if (!this.defaultValue.Equals(shiftObj))
                    {
                        this.defaultValue = new StiBorder();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a horizontal row of six 26-pixel toggle buttons (All, None, Top, Left, Bottom,
        /// Right) that sits in column 1 of the Side grid row. Each call creates new button
        /// instances and replaces the fields. Every button routes its Click to OnsBorderSideClick,
        /// which tells them apart by sender.
        /// </summary>
        private StackPanel SetSide()
        {
            StackPanel stackPanelSides = new StackPanel();
            stackPanelSides.Orientation = Orientation.Horizontal;
            stackPanelSides.SetValue(Grid.ColumnProperty, 1);

            #region Buttons
            this.btBorderAll = new StiToggleButton4();
            this.btBorderAll.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.BorderAll());
            this.btBorderAll.Width = 26;
            this.btBorderNone = new StiToggleButton4();
            this.btBorderNone.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.BorderNone());
            this.btBorderNone.Width = 26;
            this.btBorderNone.Margin = new Thickness(4, 0, 0, 0);
            this.btBorderTop = new StiToggleButton4();
            this.btBorderTop.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.BorderTop());
            this.btBorderTop.Width = 26;
            this.btBorderTop.Margin = new Thickness(4, 0, 0, 0);
            this.btBorderLeft = new StiToggleButton4();
            this.btBorderLeft.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.BorderLeft());
            this.btBorderLeft.Width = 26;
            this.btBorderLeft.Margin = new Thickness(4, 0, 0, 0);
            this.btBorderBottom = new StiToggleButton4();
            this.btBorderBottom.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.BorderBottom());
            this.btBorderBottom.Width = 26;
            this.btBorderBottom.Margin = new Thickness(4, 0, 0, 0);
            this.btBorderRight = new StiToggleButton4();
            this.btBorderRight.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Editor.BorderRight());
            this.btBorderRight.Width = 26;
            this.btBorderRight.Margin = new Thickness(4, 0, 0, 0);

            this.btBorderAll.Click += new RoutedEventHandler(this.OnsBorderSideClick);
            this.btBorderNone.Click += new RoutedEventHandler(this.OnsBorderSideClick);
            this.btBorderTop.Click += new RoutedEventHandler(this.OnsBorderSideClick);
            this.btBorderLeft.Click += new RoutedEventHandler(this.OnsBorderSideClick);
            this.btBorderBottom.Click += new RoutedEventHandler(this.OnsBorderSideClick);
            this.btBorderRight.Click += new RoutedEventHandler(this.OnsBorderSideClick);

            stackPanelSides.Children.Add(this.btBorderAll);
            stackPanelSides.Children.Add(this.btBorderNone);
            stackPanelSides.Children.Add(this.btBorderTop);
            stackPanelSides.Children.Add(this.btBorderLeft);
            stackPanelSides.Children.Add(this.btBorderBottom);
            stackPanelSides.Children.Add(this.btBorderRight);
            #endregion

            return stackPanelSides;
        }

        /// <summary>
        /// Checks a button when Side equals one of the six enum values exactly, and checks each
        /// side button whose flag is set in Side, so a combination such as Top|Left shows too.
        /// </summary>
        private void ApplyValue()
        {
            switch (this.defaultValue.Side)
            {
                case StiBorderSides.All:
                    this.btBorderAll.IsChecked = true;
                    break;

                case StiBorderSides.Bottom:
                    this.btBorderBottom.IsChecked = true;
                    break;

                case StiBorderSides.Left:
                    this.btBorderLeft.IsChecked = true;
                    break;

                case StiBorderSides.None:
                    this.btBorderNone.IsChecked = true;
                    break;

                case StiBorderSides.Right:
                    this.btBorderRight.IsChecked = true;
                    break;

                case StiBorderSides.Top:
                    this.btBorderTop.IsChecked = true;
                    break;
            }

            // These lines run after the switch and set each side button from its own flag. For
            // Side = Top|Left, the switch matches no case, Top and Left come out checked, and
            // Bottom and Right come out unchecked.
            this.btBorderTop.IsChecked = (this.defaultValue.Side & StiBorderSides.Top) == StiBorderSides.Top;
            this.btBorderLeft.IsChecked = (this.defaultValue.Side & StiBorderSides.Left) == StiBorderSides.Left;
            this.btBorderBottom.IsChecked = (this.defaultValue.Side & StiBorderSides.Bottom) == StiBorderSides.Bottom;
            this.btBorderRight.IsChecked = (this.defaultValue.Side & StiBorderSides.Right) == StiBorderSides.Right;
            // All is recomputed from the four side buttons last, so it ends up checked only when
            // all four are on.
            this.ChecButtonkBorderAllState();
        }

        private void CreateEditor(StackPanel expanderContent)
        {
            // Each field editor is given defaultValue, a property name and OnUpdate, so a change
            // made there is copied to the whole selection through OnUpdate.
            base.AddColorButton(ref expanderContent, this.defaultValue, "Color",
                this.defaultValue.Color.ToWpfColor(), OnUpdate);

            base.AddCheckBox(ref expanderContent, this.defaultValue, "DropShadow",
                this.defaultValue.DropShadow, OnUpdate);

            base.AddBrushControl(ref expanderContent, this.defaultValue, "ShadowBrush",
                this.defaultValue.ShadowBrush, OnUpdate);

            base.AddTextBoxDouble(ref expanderContent, this.defaultValue, "ShadowSize",
                this.defaultValue.ShadowSize, OnUpdate);

            // The Side row is a custom grid holding the toggle buttons from SetSide rather than a
            // bound editor; those buttons write through OnsBorderSideClick.
            Grid gridSide = base.AddGridEx("Side", this.defaultValue, 32);
            gridSide.Children.Add(SetSide());
            expanderContent.Children.Add(gridSide);

            base.AddTextBoxDouble(ref expanderContent, this.defaultValue, "Size",
                this.defaultValue.Size, OnUpdate);

            base.AddComboBoxEnum(ref expanderContent, this.defaultValue, "Style",
                this.defaultValue.Style.GetType(),
                this.defaultValue.Style, OnUpdate);

            base.AddCheckBox(ref expanderContent, this.defaultValue, "Topmost",
                this.defaultValue.Topmost, OnUpdate);

            // Runs last because it sets IsChecked on the buttons that SetSide created above.
            ApplyValue();
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Only the header is built here; the selection is read and the editor body created in
        /// OnExpandedChanged on first expansion.
        /// </summary>
        private void Initialize()
        {
            this.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;

            PropertyGridV2Expander expander = new PropertyGridV2Expander();
            expander.Margin = new Thickness(-4, 2, -4, 2);
            expander.Header = PropertyGridV2Helper.GetLocalizeProperty(this.PropertyName);
            expander.ExpandedChanged += new RoutedEventHandler(OnExpandedChanged);

            this.Content = expander;
        }

        private void ChecButtonkBorderAllState()
        {
            // Example: with Top, Left and Bottom checked and Right off, the result is false; with
            // Right also checked, it is true. A null IsChecked counts as off because of the ==
            // true comparisons.
            this.btBorderAll.IsChecked = this.btBorderTop.IsChecked == true &&
                this.btBorderLeft.IsChecked == true && 
                this.btBorderBottom.IsChecked == true && 
                this.btBorderRight.IsChecked == true;
        }
        #endregion

        #region Events
        private void OnsBorderSideClick(object sender, RoutedEventArgs e)
        {
            // The handler reads IsChecked as the state after the click, so a false value means
            // this button has just been turned off.
            var toggle4 = (StiToggleButton4)sender;

            #region If Button Is Unchecked
            // Unchecking a button rebuilds Side from the remaining buttons. When all four sides
            // end up off, it becomes None.
            if (toggle4.IsChecked == false)
            {
                // Example: with only Top on, unchecking Top leaves all four sides off, so None is
                // checked and Side becomes None. Unchecking None while all sides are already off
                // sets None back to checked, and no write happens because Side is already None.
                // Clicking All while all four sides are on goes to the else branch, rebuilds Side
                // from those four, and the state check below sets All back to checked.
                if (this.btBorderTop.IsChecked == false && this.btBorderLeft.IsChecked == false &&
                    this.btBorderBottom.IsChecked == false && this.btBorderRight.IsChecked == false)
                {
                    this.btBorderAll.IsChecked = false;
                    this.btBorderNone.IsChecked = true;

                    if (this.defaultValue.Side != StiBorderSides.None)
                    {
                        this.defaultValue.Side = StiBorderSides.None;
                        this.SetNewValue(null);
                    }
                }
                else
                {
                    StiBorderSides sideValue = StiBorderSides.None;
                    if (this.btBorderTop.IsChecked == true) sideValue |= StiBorderSides.Top;
                    if (this.btBorderLeft.IsChecked == true) sideValue |= StiBorderSides.Left;
                    if (this.btBorderBottom.IsChecked == true) sideValue |= StiBorderSides.Bottom;
                    if (this.btBorderRight.IsChecked == true) sideValue |= StiBorderSides.Right;

                    // The write is skipped when the rebuilt flags equal the current Side, so a
                    // click that changes nothing leaves the objects untouched.
                    if (this.defaultValue.Side != sideValue)
                    {
                        this.defaultValue.Side = sideValue;
                        this.SetNewValue(null);
                    }
                }

                this.ChecButtonkBorderAllState();
                // This return skips the SetNewValue at the end of the method, so only the write
                // above happens on uncheck.
                return;
            }
            #endregion

            #region Button All
            // Reaching here means the clicked button is now checked. Each branch below sets
            // defaultValue.Side and the button states, and the single SetNewValue at the end
            // writes the result.
            if (sender == this.btBorderAll)
            {
                this.btBorderNone.IsChecked = false;
                this.btBorderTop.IsChecked = true;
                this.btBorderLeft.IsChecked = true;
                this.btBorderBottom.IsChecked = true;
                this.btBorderRight.IsChecked = true;

                this.defaultValue.Side = StiBorderSides.All;
            }
            #endregion

            #region  Button None
            else if (sender == this.btBorderNone)
            {
                this.defaultValue.Side = StiBorderSides.None;

                this.btBorderAll.IsChecked = false;
                this.btBorderTop.IsChecked = false;
                this.btBorderLeft.IsChecked = false;
                this.btBorderBottom.IsChecked = false;
                this.btBorderRight.IsChecked = false;
            }
            #endregion

            #region Button Top
            else if (sender == this.btBorderTop)
            {
                // Starts from Top and XORs in each other side whose button is on. Example: with
                // Left and Right on, Side becomes the XOR of Top, Left and Right, and
                // ChecButtonkBorderAllState leaves All off because Bottom is off.
                StiBorderSides sideValue = StiBorderSides.Top;

                if (this.btBorderLeft.IsChecked == true)
                    sideValue = sideValue ^ StiBorderSides.Left;

                if (this.btBorderRight.IsChecked == true)
                    sideValue = sideValue ^ StiBorderSides.Right;

                if (this.btBorderBottom.IsChecked == true)
                    sideValue = sideValue ^ StiBorderSides.Bottom;

                this.defaultValue.Side = sideValue;

                this.ChecButtonkBorderAllState();
                // None is cleared because at least one side is now on.
                this.btBorderNone.IsChecked = false;
            }
            #endregion

            #region Button Left
            else if (sender == this.btBorderLeft)
            {
                // Same pattern as the Top branch, starting from Left.
                StiBorderSides sideValue = StiBorderSides.Left;

                if (this.btBorderTop.IsChecked == true)
                    sideValue = sideValue ^ StiBorderSides.Top;

                if (this.btBorderRight.IsChecked == true)
                    sideValue = sideValue ^ StiBorderSides.Right;

                if (this.btBorderBottom.IsChecked == true)
                    sideValue = sideValue ^ StiBorderSides.Bottom;

                this.defaultValue.Side = sideValue;

                this.ChecButtonkBorderAllState();
                this.btBorderNone.IsChecked = false;
            }
            #endregion

            #region Button Bottom
            else if (sender == this.btBorderBottom)
            {
                // Same pattern, starting from Bottom.
                StiBorderSides sideValue = StiBorderSides.Bottom;

                if (this.btBorderLeft.IsChecked == true)
                    sideValue = sideValue ^ StiBorderSides.Left;

                if (this.btBorderTop.IsChecked == true)
                    sideValue = sideValue ^ StiBorderSides.Top;

                if (this.btBorderRight.IsChecked == true)
                    sideValue = sideValue ^ StiBorderSides.Right;

                this.defaultValue.Side = sideValue;

                this.ChecButtonkBorderAllState();
                this.btBorderNone.IsChecked = false;
            }
            #endregion

            #region Button Right
            else if (sender == this.btBorderRight)
            {
                // Same pattern, starting from Right.
                StiBorderSides sideValue = StiBorderSides.Right;

                if (this.btBorderLeft.IsChecked == true)
                    sideValue = sideValue ^ StiBorderSides.Left;

                if (this.btBorderTop.IsChecked == true)
                    sideValue = sideValue ^ StiBorderSides.Top;

                if (this.btBorderBottom.IsChecked == true)
                    sideValue = sideValue ^ StiBorderSides.Bottom;

                this.defaultValue.Side = sideValue;

                this.ChecButtonkBorderAllState();
                this.btBorderNone.IsChecked = false;
            }
            #endregion

            // Every checked-button path reaches this line, including All and None, so each of
            // those clicks writes the border even when Side has not changed.
            this.SetNewValue(null);
        }

        private void OnExpandedChanged(object sender, RoutedEventArgs e)
        {
            // IsBuild blocks a second build of the editor. CheckValue must run before CreateEditor
            // because every editor control reads and binds to defaultValue.
            var expander = (PropertyGridV2Expander)sender;
            expander.ExpandedChanged -= OnExpandedChanged;

            if (!expander.IsExpanded || expander.IsBuild) return;
            expander.IsBuild = true;

            this.CheckValue();

            StackPanel expanderContent = new StackPanel();
            this.CreateEditor(expanderContent);
            expander.Content = expanderContent;
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= This_Loaded;
            this.Initialize();
        }
        #endregion

        #region Fields
        /// <summary>
        /// Working border shared by all editor controls and the side buttons. It is null until
        /// CheckValue runs on first expansion, which replaces the instance rather than updating it.
        /// </summary>
        private StiBorder defaultValue = null;
        private StiToggleButton4 btBorderAll;
        private StiToggleButton4 btBorderNone;
        private StiToggleButton4 btBorderTop;
        private StiToggleButton4 btBorderLeft;
        private StiToggleButton4 btBorderBottom;
        private StiToggleButton4 btBorderRight;
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Fixes the edited property to "Border". Going by the order StiBrushProperty uses, the
        /// flags passed are updatePage false, updateOnlyComponents true and updatePropertyGrid
        /// false.
        /// </summary>
        public StiBorderProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs) :
            base(propertyGrid, objs, "Border", false, true, false)
        {
            // Setup waits for Loaded; This_Loaded detaches itself, so the expander is created only
            // once even if the control loads again.
            this.Loaded += This_Loaded;
        }
        #endregion
    }
    #endregion
}
