/*
 * Part of the dictionary panel service: it lays out and tears down a progress bar with a caption
 * over the docking container, and exposes a set of boolean settings for the dictionary panel.
 * CalculateProgressLocation runs on each SizeChanged of the container, via
 * DockingContainer_SizeChanged, to keep the bar centred with the caption below it. DisposeProgress
 * hides the progress, disposes its controls and timer, and unhooks that handler. The bool
 * properties hold no state on the instance: each getter and setter reads or writes the like-named
 * member reached statically through StiOptions.Designer.Panels.Dictionary, so every reader of
 * those options sees the value at once.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using System;
using System.ComponentModel;

namespace Stimulsoft.Report.Design.Panels
{
    public partial class StiDictionaryPanelService : StiPanelService
    {
        #region Methods
        /// <summary>
        /// Centres the progress bar in the container's client area and puts the caption under it
        /// across the full width. It is called on each SizeChanged of the container, so it must
        /// cope with being called before the controls exist or after they are released.
        /// </summary>
        private void CalculateProgressLocation()
        {
            // Any exception thrown while moving or resizing the controls is swallowed here, so a
            // resize never fails on account of the progress layout.
            try
            {
                // DisposeProgress sets progressOperation to null, so any resize after teardown
                // leaves through this check. The same goes for a resize before the progress
                // controls are created.
                if (DockingContainer == null || progressOperation == null || labelOperation == null)
                    return;

                // When the caption text is null, empty or only whitespace, it takes no room. The
                // bar is then centred alone instead of the bar and caption being centred as one
                // block.
                int labelHeight = string.IsNullOrWhiteSpace(labelOperation.Text) ? 0 : labelOperation.Height;

                // Horizontal centring. With a client width of 400 and a bar width of 200, Left is
                // (400 - 200) / 2 = 100. If the bar is wider than the container, the integer
                // result is negative and the bar overhangs both sides equally.
                progressOperation.Left = (DockingContainer.ClientSize.Width - progressOperation.Width) / 2;
                // Vertical centring of the bar plus caption as one block. With a client height of
                // 300, a bar height of 20 and a caption height of 16, Top is (300 - 36) / 2 = 132.
                // The bar's Bottom is then 152, and the caption starts just below it.
                progressOperation.Top = (DockingContainer.ClientSize.Height - (progressOperation.Height + labelHeight)) / 2;

                // The caption has a fixed left margin of StiScaleUI.I10 and sits StiScaleUI.I4
                // below the bar. Both are scaled UI values, so the gaps follow the display
                // scaling.
                labelOperation.Left = StiScaleUI.I10;
                // This reads progressOperation.Bottom after Top has been set above. If the two
                // assignments are swapped, the caption is placed from the bar's previous position.
                labelOperation.Top = progressOperation.Bottom + StiScaleUI.I4;

                // The width leaves the same I10 margin on both sides, matching the Left set above.
                // With a client width of 400 the caption is 400 minus twice I10 wide. A container
                // narrower than the two margins gives a negative width, and the try block absorbs
                // any exception this raises.
                labelOperation.Width = DockingContainer.ClientSize.Width - (StiScaleUI.I10 * 2);
            }
            catch { }
        }

        /// <summary>
        /// Releases everything the progress display uses. The null test on progressOperation makes
        /// a second call a no-op, because the first call sets that field to null. Note that the
        /// panel and timer are also skipped whenever progressOperation is already null.
        /// </summary>
        private void DisposeProgress()
        {
            // progressOperation alone decides whether teardown runs. The other fields are cleared
            // only on a pass that gets past this check.
            if (progressOperation == null) 
                return;

            // HideProgress runs first, while the panel and bar still exist. Whatever it does to
            // them happens before they are disposed and cleared below.
            HideProgress(null);

            // Each control is disposed and its field set to null. The null field is what the
            // guards in CalculateProgressLocation and in this method test, so clearing it stops
            // later layout calls and repeated teardown.
            panelOperation?.Dispose();
            panelOperation = null;

            // After this the field is null, so a SizeChanged event that still arrives returns
            // early in CalculateProgressLocation.
            progressOperation?.Dispose();
            progressOperation = null;

            // This detaches the resize handler so the container no longer calls back into this
            // service for a progress display that is gone. The check skips the step when there is
            // no container. Removing a handler that was never added has no effect.
            if (DockingContainer != null)
                DockingContainer.SizeChanged -= DockingContainer_SizeChanged;

            // The timer is stopped before it is disposed and cleared, so no further tick starts
            // after teardown. The null-conditional calls make this safe when no timer was created.
            showProgressTimer?.Stop();
            showProgressTimer?.Dispose();
            showProgressTimer = null;
        }

        /// <summary>
        /// Handler for the container's SizeChanged event. It only re-runs the layout, so the
        /// progress bar stays centred while the designer window is resized.
        /// </summary>
        private void DockingContainer_SizeChanged(object sender, EventArgs e)
        {
            CalculateProgressLocation();
        }
        #endregion

        #region Properties
        /// <summary>
        /// From here on, each property wraps one option in StiOptions.Designer.Panels.Dictionary.
        /// Browsable(false) hides it from property grids. DefaultValue(true) only tells designers
        /// and serializers which value counts as default; it does not set the value. The clipboard
        /// group covers nine node kinds: business object, variable, user function, data source,
        /// data column, data relation, data parameter, data connection and resource.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowClipboardForBusinessObject
        {
            // The getter reads the option on every call and keeps no copy, so a change made
            // directly in StiOptions shows up here at once.
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowClipboardForBusinessObject;
            }

            // The setter writes straight to the static option. Changing it on one service instance
            // changes it for all code that reads the same option.
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowClipboardForBusinessObject = value;
            }
        }

        /// <summary>
        /// Same pass-through pattern for the clipboard setting on variables. Nothing in this
        /// property checks or converts the value.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowClipboardForVariable
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowClipboardForVariable;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowClipboardForVariable = value;
            }
        }

        /// <summary>
        /// Clipboard setting for user functions. The user-function kind appears in the clipboard,
        /// edit and delete groups, but not in the duplicate or properties groups.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowClipboardForUserFunction
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowClipboardForUserFunction;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowClipboardForUserFunction = value;
            }
        }

        /// <summary>
        /// Clipboard setting for data sources, forwarded unchanged in both directions.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowClipboardForDataSource
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowClipboardForDataSource;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowClipboardForDataSource = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowClipboardForDataColumn
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowClipboardForDataColumn;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowClipboardForDataColumn = value;
            }
        }

        /// <summary>
        /// Clipboard setting for data relations. Like its neighbours, it keeps no field on the
        /// service.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowClipboardForDataRelation
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowClipboardForDataRelation;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowClipboardForDataRelation = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowClipboardForDataParameter
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowClipboardForDataParameter;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowClipboardForDataParameter = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowClipboardForDataConnection
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowClipboardForDataConnection;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowClipboardForDataConnection = value;
            }
        }

        /// <summary>
        /// Clipboard setting for resources. This is the last of the nine clipboard options.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowClipboardForResource
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowClipboardForResource;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowClipboardForResource = value;
            }
        }

        /// <summary>
        /// The duplicate group covers seven kinds: variable, data source, data column, data
        /// relation, data parameter, data connection and resource. Business object and user
        /// function have no duplicate option among these properties.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDuplicateForVariable
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDuplicateForVariable;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDuplicateForVariable = value;
            }
        }

        /// <summary>
        /// Duplicate setting for data sources, a direct read and write of the matching static
        /// option.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDuplicateForDataSource
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataSource;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataSource = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDuplicateForDataColumn
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataColumn;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataColumn = value;
            }
        }

        /// <summary>
        /// Duplicate setting for data relations, forwarded the same way.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDuplicateForDataRelation
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataRelation;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataRelation = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDuplicateForDataParameter
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataParameter;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataParameter = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDuplicateForDataConnection
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataConnection;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDuplicateForDataConnection = value;
            }
        }

        /// <summary>
        /// Duplicate setting for resources. This is the last of the seven duplicate options.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDuplicateForResource
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDuplicateForResource;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDuplicateForResource = value;
            }
        }

        /// <summary>
        /// The properties group covers eight kinds: variable, data source, business object, data
        /// column, data relation, data parameter, data connection and data transformation. Resource
        /// and user function have no properties option among these properties.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPropertiesForVariable
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForVariable;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForVariable = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPropertiesForDataSource
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataSource;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataSource = value;
            }
        }

        /// <summary>
        /// Properties setting for business objects. Business objects appear in the clipboard,
        /// properties, edit and delete groups, but not in the duplicate group.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPropertiesForBusinessObject
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForBusinessObject;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForBusinessObject = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPropertiesForDataColumn
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataColumn;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataColumn = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPropertiesForDataRelation
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataRelation;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataRelation = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPropertiesForDataParameter
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataParameter;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataParameter = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPropertiesForDataConnection
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataConnection;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataConnection = value;
            }
        }

        /// <summary>
        /// Properties setting for data transformations. Data transformation appears only in the
        /// properties, edit and delete groups.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPropertiesForDataTransformation
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataTransformation;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataTransformation = value;
            }
        }

        /// <summary>
        /// The edit group is the widest with ten kinds: variable, resource, user function, data
        /// source, business object, data column, data relation, data parameter, data connection and
        /// data transformation.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditForVariable
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForVariable;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForVariable = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditForResource
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForResource;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForResource = value;
            }
        }

        /// <summary>
        /// Edit setting for user functions, read from and written to the static option with no
        /// check.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditForUserFunction
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForUserFunction;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForUserFunction = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditForDataSource
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForDataSource;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForDataSource = value;
            }
        }

        /// <summary>
        /// Edit setting for business objects, forwarded unchanged.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditForBusinessObject
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForBusinessObject;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForBusinessObject = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditForDataColumn
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForDataColumn;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForDataColumn = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditForDataRelation
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForDataRelation;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForDataRelation = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditForDataParameter
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForDataParameter;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForDataParameter = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditForDataConnection
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForDataConnection;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForDataConnection = value;
            }
        }

        /// <summary>
        /// Edit setting for data transformations. This is the last of the ten edit options.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditForDataTransformation
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditForDataTransformation;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditForDataTransformation = value;
            }
        }

        /// <summary>
        /// The delete group also covers ten kinds, the same set as the edit group, though declared
        /// in a different order.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteForVariable
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteForVariable;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteForVariable = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteForResource
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteForResource;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteForResource = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteForDataSource
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataSource;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataSource = value;
            }
        }

        /// <summary>
        /// Delete setting for business objects. Like every property here, its declared default is
        /// true.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteForBusinessObject
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteForBusinessObject;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteForBusinessObject = value;
            }
        }
        
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteForDataColumn
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataColumn;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataColumn = value;
            }
        }

        /// <summary>
        /// Delete setting for user functions, declared between the data column and data relation
        /// options.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteForUserFunction
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteForUserFunction;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteForUserFunction = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteForDataRelation
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataRelation;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataRelation = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteForDataParameter
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataParameter;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataParameter = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteForDataConnection
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataConnection;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataConnection = value;
            }
        }

        /// <summary>
        /// Delete setting for data transformations. This is the last of the ten delete options.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteForDataTransformation
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataTransformation;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteForDataTransformation = value;
            }
        }

        /// <summary>
        /// This setting is not tied to a node kind. It forwards to the ShowUseAliases option with
        /// the same attributes as the per-kind settings above.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowUseAliases
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowUseAliases;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowUseAliases = value;
            }
        }

        /// <summary>
        /// Another panel-wide setting, forwarding to the ShowCreateFieldOnDoubleClick option. Its
        /// getter and setter work the same way as all the others in this region.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowCreateFieldOnDoubleClick
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowCreateFieldOnDoubleClick;
            }

            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowCreateFieldOnDoubleClick = value;
            }
        }
        #endregion
    }
}
