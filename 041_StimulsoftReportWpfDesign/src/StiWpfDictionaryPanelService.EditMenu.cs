/*
 * Builds the dictionary panel's right-click menu and switches the panel between its
 * empty-dictionary placeholder and the dictionary tree. CreateEditMenu creates each menu item and
 * sets its starting visibility from a matching Show flag. It then wires the item's Click handler
 * and appends it to ciEditMenu, so the order of the Add calls is the order users see. Separators
 * are added only when the flags of the group above them are set. The finished menu is attached to
 * DictionaryControl with EditMenu_PopupOpen hooked to its Opened event. UpdateDictionaryEmptyState
 * reads IsEmptyDictionary, Report, ShowConnectionNewMenuItem and isShowMore to decide whether the
 * placeholder or the tree shows.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.WpfDesign.Images;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiWpfDictionaryPanelService : StiWpfPanelService
    {
        /// <summary>
        /// Items are kept in fields rather than locals, so they stay reachable after this method
        /// returns. The Visibility given to each item here is only its starting value.
        /// DictionaryControl must already exist, because the end of this method attaches the menu
        /// to it.
        /// </summary>
        private void CreateEditMenu()
        {
            //Context Menu
            this.ciEditMenu = new StiContextMenu
            {
                Visibility = this.ShowContextMenu ? Visibility.Visible : Visibility.Collapsed
            };

            this.ciDatabaseNew = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditDataSourceNew"),
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewDataSource()),
                Visibility = this.ShowConnectionNewMenuItem
                             ? Visibility.Visible
                             : Visibility.Collapsed
            };
            this.ciDatabaseNew.Click += this.ciConnectionNew_Click;
            this.ciEditMenu.Items.Add(this.ciDatabaseNew);

            // Uses the same localized header as ciDatabaseNew, but sets no icon and no Visibility.
            // It therefore keeps the control's default visibility, whatever the Show flags say.
            this.ciDatabaseNewFromResource = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditDataSourceNew")
            };
            this.ciDatabaseNewFromResource.Click += this.ciConnectionNewFromResource_Click;
            this.ciEditMenu.Items.Add(this.ciDatabaseNewFromResource);

            // Only ShowConnectionNewMenuItem decides this separator, even though
            // ciDatabaseNewFromResource is added above it in every case.
            if (this.ShowConnectionNewMenuItem)
            {
                this.ciEditMenu.Items.Add(new StiMenuItemSeparator());
            }


            this.ciBusinessObjectNew = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditBusinessObjectNew"),
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewBusinessObject()),
                Visibility = this.ShowBusinessObjectNewMenuItem ? Visibility.Visible : Visibility.Collapsed
            };
            this.ciBusinessObjectNew.Click += this.ciBusinessObjectNew_Click;
            this.ciEditMenu.Items.Add(this.ciBusinessObjectNew);


            // Replace strips every '&' from the localized text so the character does not appear in
            // the header. The same is done for most headers below.
            this.ciColumnNew = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditColumnNew").Replace("&", ""),
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewDataColumn()),
                Visibility = this.ShowColumnNewMenuItem ? Visibility.Visible : Visibility.Collapsed
            };
            this.ciColumnNew.Click += this.ciColumnNew_Click;
            this.ciEditMenu.Items.Add(this.ciColumnNew);

            this.ciCalcColumnNew = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditCalcColumnNew").Replace("&", ""),
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewCalculatedColumn()),
                Visibility = this.ShowCalcColumnNewMenuItem ? Visibility.Visible : Visibility.Collapsed
            };
            this.ciCalcColumnNew.Click += this.ciCalcColumnNew_Click;
            this.ciEditMenu.Items.Add(this.ciCalcColumnNew);

            this.ciDataParameterNew = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditDataParameterNew").Replace("&", ""),
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewDataParameter()),
                Visibility = this.ShowDataParameterNewMenuItem ? Visibility.Visible : Visibility.Collapsed
            };
            this.ciDataParameterNew.Click += this.ciDataParameterNew_Click;
            this.ciEditMenu.Items.Add(this.ciDataParameterNew);

            this.ciRelationNew = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditRelationNew").Replace("&", ""),
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewDataRelation()),
                Visibility = this.ShowRelationNewMenuItem ? Visibility.Visible : Visibility.Collapsed
            };
            this.ciRelationNew.Click += this.ciRelationNew_Click;
            this.ciEditMenu.Items.Add(this.ciRelationNew);

            // The separator after the data group appears if any one of these five flags is true.
            // ShowBusinessObjectNewMenuItem is not among them, so with only that flag set no
            // separator follows the business-object item.
            if (this.ShowDataSourceNewMenuItem || this.ShowColumnNewMenuItem || this.ShowCalcColumnNewMenuItem ||
                this.ShowDataParameterNewMenuItem || this.ShowRelationNewMenuItem)
            {
                this.ciEditMenu.Items.Add(new StiMenuItemSeparator());
            }

            this.ciCategoryNew = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditCategoryNew").Replace("&", ""),
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewCategory()),
                Visibility = this.ShowCategoryNewMenuItem ? Visibility.Visible : Visibility.Collapsed

            };
            this.ciCategoryNew.Click += this.ciCategoryNew_Click;
            this.ciEditMenu.Items.Add(this.ciCategoryNew);


            this.ciVariableNew = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditVariableNew").Replace("&", ""),
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewVariable()),
                Visibility = this.ShowVariableNewMenuItem ? Visibility.Visible : Visibility.Collapsed
            };
            this.ciVariableNew.Click += this.ciVariableNew_Click;
            this.ciEditMenu.Items.Add(this.ciVariableNew);


            this.ciResourceNew = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditResourceNew").Replace("&", ""),
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewResource()),
                Visibility = this.ShowResourceNewMenuItem ? Visibility.Visible : Visibility.Collapsed
            };
            this.ciResourceNew.Click += this.ciResourceNew_Click;
            this.ciEditMenu.Items.Add(this.ciResourceNew);

            // Only the category and variable flags are checked here. With only
            // ShowResourceNewMenuItem true, the resource item gets no separator after it.
            if (this.ShowCategoryNewMenuItem || this.ShowVariableNewMenuItem)
            {
                this.ciEditMenu.Items.Add(new StiMenuItemSeparator());
            }

            this.ciViewData = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditViewData").Replace("&", ""),
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.ViewData()),
                Visibility = this.ShowViewDataMenuItem ? Visibility.Visible : Visibility.Collapsed
            };
            this.ciViewData.Click += this.ciViewData_Click;
            this.ciEditMenu.Items.Add(this.ciViewData);

            // Unlike the plain separators, this one is stored in a field. When
            // ShowViewDataMenuItem is false this method creates no separator and leaves
            // separatorViewData unassigned, so any code using that field must allow for it being
            // unset.
            if (this.ShowViewDataMenuItem)
            {
                this.separatorViewData = new StiMenuItemSeparator();
                this.ciEditMenu.Items.Add(this.separatorViewData);
            }

            this.ciMakeThisRelationActive = new StiMenuItem
            {
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.MakeRelationActive()),
                Visibility = this.ShowMakeThisRelationActive ? Visibility.Visible : Visibility.Collapsed,
                Header = StiLocalization.Get("MainMenu", "menuMakeThisRelationActive").Replace("&", "")
            };
            this.ciMakeThisRelationActive.Click += this.ciMakeThisRelationActive_Click;
            this.ciEditMenu.Items.Add(this.ciMakeThisRelationActive);

            // Same pattern as separatorViewData: separatorMakeThisRelationActive is only assigned
            // when ShowMakeThisRelationActive is true.
            if (this.ShowMakeThisRelationActive)
            {
                this.separatorMakeThisRelationActive = new StiMenuItemSeparator();
                this.ciEditMenu.Items.Add(this.separatorMakeThisRelationActive);
            }

            this.ciEdit = new StiMenuItem
            {
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Edit()),
                Visibility = this.ShowEditButton ? Visibility.Visible : Visibility.Collapsed,
                Header = StiLocalization.Get("MainMenu", "menuEditEdit").Replace("&", "")
            };
            this.ciEdit.Click += this.ciEdit_Click;
            this.ciEditMenu.Items.Add(this.ciEdit);

            // The Save header comes from the "Buttons" localization group instead of "MainMenu",
            // and no '&' is stripped from it.
            this.ciSaveResource = new StiMenuItem
            {
                Header = StiLocalization.Get("Buttons", "Save"),
                Visibility = this.ShowSaveResource ? Visibility.Visible : Visibility.Collapsed,
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.SaveFile())
            };
            this.ciSaveResource.Click += this.buttonSaveResourceClick;
            this.ciEditMenu.Items.Add(this.ciSaveResource);

            this.ciProperties = new StiMenuItem
            {
                Header = StiLocalization.Get("Panels", "Properties").Replace("&", ""),
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.Properties()),
                Visibility = this.ShowPropertiesMenuItem ? Visibility.Visible : Visibility.Collapsed
            };
            this.ciProperties.Click += this.ciProperties_Click;
            this.ciEditMenu.Items.Add(this.ciProperties);

            this.ciDelete = new StiMenuItem
            {
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Remove()),
                Header = StiLocalization.Get("MainMenu", "menuEditDelete").Replace("&", ""),
                Visibility = this.ShowDeleteButton ? Visibility.Visible : Visibility.Collapsed,
            };

            this.ciDelete.Click += this.ciDelete_Click;
            this.ciEditMenu.Items.Add(this.ciDelete);

            // This separator sits above Expand All and Collapse All. It depends on the Edit,
            // Properties and Delete flags only; ShowSaveResource does not affect it.
            if (this.ShowEditButton || this.ShowPropertiesMenuItem || this.ShowDeleteButton)
            {
                this.ciEditMenu.Items.Add(new StiMenuItemSeparator());
            }

            this.ciExpandAll = new StiMenuItem()
            {
                Header = StiLocalization.Get("Report", "ExpandAll").Replace("&", ""),
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.ExpandAll()),
                Visibility = this.ShowExpandAllMenuItem ? Visibility.Visible : Visibility.Collapsed
            };
            this.ciExpandAll.Click += this.ciExpandAll_Click;
            this.ciEditMenu.Items.Add(this.ciExpandAll);

            this.ciCollapseAll = new StiMenuItem()
            {
                Header = StiLocalization.Get("Report", "CollapseAll").Replace("&", ""),
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.CollapseAll()),
                Visibility = this.ShowCollapseAllMenuItem ? Visibility.Visible : Visibility.Collapsed
            };
            this.ciCollapseAll.Click += this.ciCollapseAll_Click;
            this.ciEditMenu.Items.Add(this.ciCollapseAll);

            // Subscribing to Opened lets EditMenu_PopupOpen run each time the menu pops up, after
            // the starting visibilities set above.
            this.ciEditMenu.Opened += this.EditMenu_PopupOpen;
            // PlacementTarget positions the popup relative to DictionaryControl. Assigning
            // ContextMenu makes WPF open the menu on a right-click over that control.
            this.ciEditMenu.PlacementTarget = this.DictionaryControl;
            this.DictionaryControl.ContextMenu = this.ciEditMenu;
        }

        /// <summary>
        /// The placeholder shows only when all four conditions hold: IsEmptyDictionary is true,
        /// Report is not null, ShowConnectionNewMenuItem is true and isShowMore is true. For
        /// example, an empty dictionary with isShowMore false falls into the inner else branch: the
        /// placeholder and button are collapsed and the tree is shown at full opacity.
        /// </summary>
        internal void UpdateDictionaryEmptyState()
        {
            // A null Report skips straight to the outer else branch, so the placeholder is never
            // shown without a report, even if the dictionary counts as empty.
            if (this.IsEmptyDictionary && this.Report != null)
            {
                if (this.ShowConnectionNewMenuItem && this.isShowMore)
                {
                    this.noDataControl.Visibility = Visibility.Visible;
                    this.buttonShowMore.Visibility = Visibility.Visible;
                    // Opacity 0 hides the tree visually while it stays in the layout, unlike
                    // Collapsed. The noDataControl and Show More button are made visible in its
                    // place.
                    this.DictionaryControl.Opacity = 0.0;
                }
                else
                {
                    // This branch restores the normal view when the dictionary is empty but the
                    // connection item or isShowMore is off. The placeholder is collapsed and the
                    // tree is fully opaque again.
                    this.noDataControl.Visibility = Visibility.Collapsed;
                    this.buttonShowMore.Visibility = Visibility.Collapsed;
                    this.DictionaryControl.Opacity = 1.0;
                }
            }
            else
            {
                // Same reset as the inner else branch, used when the dictionary has content or
                // there is no report. Every path through this method sets all three properties, so
                // calling it repeatedly leaves no stale state from an earlier call.
                this.noDataControl.Visibility = Visibility.Collapsed;
                this.buttonShowMore.Visibility = Visibility.Collapsed;
                this.DictionaryControl.Opacity = 1.0;
            }
        }
    }
}
