/*
 * Implements the command handlers of the style designer form: it localizes the captions, tracks
 * the search text, reorders, adds, duplicates, copies, pastes and removes styles, and saves or
 * loads style sheet files. Two stores hold the state. HashStyles maps a collection name to its
 * ordered list of styles, with the empty string as the key for styles outside any collection.
 * HashAllStyles holds every style. The move handlers change treeViewStyles and the matching
 * HashStyles list in step so that tree positions and list positions stay equal. Opening a file
 * rebuilds both stores and then calls Build to redraw the tree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Newtonsoft.Json;

namespace Stimulsoft.Report.Design
{
    partial class StiStyleDesigner
    {
        #region Methods
        /// <summary>
        /// Puts the localized caption on each menu item, button and tooltip. The same keys serve
        /// the "show" menu items, the bi items and the "add" items, so those three groups read
        /// alike. Calling it again after the language changes refreshes every caption set here.
        /// </summary>
        public override void Localize()
        {
            this.Text = Loc.Get("FormStyleDesigner", "title");
            this.btOk.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel");
            this.textBoxFindComponent.Hint = Stimulsoft.Base.Localization.StiLocalization.Get("Editor", "Search");
            this.miHeaderSort.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Sort");
            this.miSortAsc.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormBand", "Ascending");
            this.miSortDesc.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormBand", "Descending");
            this.miSortNone.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormBand", "NoSort");
            this.miHeaderFilter.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Filter");
            this.miShowComponentStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiComponent");
            this.miShowCrossTabStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiCrossTab");
            this.miShowTableStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiTable");
            this.miShowCardsStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiCards");
            this.miShowChartStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiChart");
            this.miShowIndicatorStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiIndicator");
            this.miShowProgressStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiProgress");
            this.miShowGaugeStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiGauge");
            this.miShowMapStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiMap");
            this.miShowDialogStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyCategory", "ControlCategory");
            this.miShowWatermarkStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Watermark");
            // StiHint.CreateHint wraps the localized text for captions and tooltips that show as
            // hints; plain captions take the text as it is.
            this.buttonItemCreateStyleCollection.Text = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormStyleDesigner", "CreateStyleCollection"));
            this.tbActions.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "Actions");
            this.tbStyleSave.Text = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuFileSaveAs");
            this.tbStyleOpen.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Open") + "...";
            this.tbStylesCreate.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormStyleDesigner", "CreateStyleCollection") + "...";
            this.toolTip1.SetToolTip(tbStyleGet, Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormStyleDesigner", "GetStyle")));
            this.toolTip1.SetToolTip(this.tbStyleRemove, Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Remove")));
            this.toolTip1.SetToolTip(this.tbStyleAdd, Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormStyleDesigner", "Add")));
            this.tbStyleAdd.Text = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormStyleDesigner", "Add"));
            this.buttonItemDuplicate.Text = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormStyleDesigner", "Duplicate"));
            this.buttonItemCopy.Text = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditCopy"));
            this.buttonItemCut.Text = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditCut"));
            this.buttonItemPaste.Text = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditPaste"));
            this.biComponentStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiComponent");
            this.biCrossTabStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiCrossTab");
            this.biCardsStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiCards");
            this.biChartStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiChart");
            this.biGaugeStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiGauge");
            this.biIndicatorStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiIndicator");
            this.biProgressStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiProgress");
            this.biMapStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiMap");
            this.biTableStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiTable");
            this.biDialogStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyCategory", "ControlCategory");
            this.biWatermarkStyle.Text = Stimulsoft.Base.Localization.Loc.GetMain("Watermark");
            this.buttonItemAddStyle.Text = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormStyleDesigner", "Add"));
            this.buttonItemDelete.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Remove");
            this.buttonItemAddComponentStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiComponent");
            this.buttonItemAddCrossTableStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiCrossTab");
            this.buttonItemAddChartStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiChart");
            this.buttonItemAddCardsStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiCards");
            this.buttonItemAddIndicatorStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiIndicator");
            this.buttonItemAddProgressStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiProgress");
            this.buttonItemAddGaugeStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiGauge");
            this.buttonItemAddMapStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiMap");
            this.buttonItemAddTableStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiTable");
            this.buttonItemAddDialogStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyCategory", "ControlCategory");
            this.buttonItemAddWatermarkStyle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Watermark");

            // Sends the localized "Styles" label to the properties panel of the hosting designer,
            // so that panel names what is being edited.
            Panels.StiPropertiesPanelService.SetDisplayValue(this.Designer, Loc.GetMain("Styles"));
        }

        /// <summary>
        /// Matches the exact runtime type only, so a style of a derived type does not count as a
        /// match for its base type.
        /// </summary>
        private bool ContainsStyles(Type type)
        {
            return HashAllStyles.FirstOrDefault(x => x.GetType() == type) != null;
        }
        #endregion

        /// <summary>
        /// Returns true only when the effective filter changed, so the caller can skip a rebuild
        /// when nothing changed. An empty box is stored as null. For example, clearing the box
        /// after searching "Head" sets findText to null and returns true, while clearing it a
        /// second time returns false.
        /// </summary>
        private bool ProcessFind()
        {
            if (textBoxFindComponent.Text.Length == 0)
            {
                if (this.findText != null)
                {
                    this.findText = null;
                    return true;
                }
            }
            else
            {
                // Retyping the same text, such as "Head" while findText is already "Head", returns
                // false.
                if (this.findText != textBoxFindComponent.Text)
                {
                    this.findText = textBoxFindComponent.Text;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Always empties the box, but reports a change only when a filter was active before.
        /// </summary>
        private bool ProcessCleanFind()
        {
            textBoxFindComponent.Text = string.Empty;
            if (this.findText != null)
            {
                this.findText = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves the selected style one place up inside its own group. Collection nodes and a null
        /// selection are ignored, because their Tag is not a style.
        /// </summary>
        private void ProcessMoveUp()
        {
            if (!AllowMoveStyles) 
                return;

            var tn = treeViewStyles.SelectedNode;
            if ((tn == null) || !(tn.Tag is StiBaseStyle)) return;

            var component = (StiBaseStyle) tn.Tag;

            // A root-level node is a style without a collection. Its list is
            // HashStyles[string.Empty].
            if (tn.Parent == null)
            {
                // The index arithmetic treats the first cos root nodes as collection nodes, one
                // for each key except the empty one, ahead of the ungrouped styles. For example,
                // with two collections the map holds 3 keys, so cos is 2. A style at tree index 4
                // is list index 2. It moves to tree index 3 and list index 1.
                var cos = HashStyles.Count - 1;
                var index = treeViewStyles.Nodes.IndexOf(tn) - cos;
                // The first ungrouped style cannot move further up.
                if (index == 0) return;

                #region Update Tree
                // The node is removed before it is inserted, so the insert index is counted on the
                // shortened collection.
                treeViewStyles.Nodes.Remove(tn);
                treeViewStyles.Nodes.Insert(index - 1 + cos, tn);
                #endregion

                #region Update Hash
                var components = HashStyles[string.Empty];
                components.RemoveAt(index);
                components.Insert(index - 1, component);
                #endregion

                // Removing the node clears the selection, so it is selected again to keep the user
                // on the moved style.
                treeViewStyles.SelectedNode = tn;
            }
            else
            {
                var parent = tn.Parent;
                // A collection node carries its collection name as Tag, and that name keys the
                // matching list in HashStyles.
                var parentName = (string)parent.Tag;
                var index = parent.Nodes.IndexOf(tn);
                if (index == 0) return;

                #region Update Tree
                parent.Nodes.Remove(tn);
                parent.Nodes.Insert(index - 1, tn);
                #endregion

                #region Update Hash
                var components = HashStyles[parentName];
                components.RemoveAt(index);
                components.Insert(index - 1, component);
                #endregion

                treeViewStyles.SelectedNode = tn;
            }
        }

        /// <summary>
        /// Mirrors ProcessMoveUp for the downward direction, with the same cos offset for
        /// root-level styles.
        /// </summary>
        private void ProcessMoveDown()
        {
            if (!AllowMoveStyles)
                return;

            var tn = treeViewStyles.SelectedNode;
            if ((tn == null) || !(tn.Tag is StiBaseStyle)) return;

            var component = (StiBaseStyle) tn.Tag;

            if (tn.Parent == null)
            {
                var cos = HashStyles.Count - 1;
                var index = treeViewStyles.Nodes.IndexOf(tn) - cos;
                var components = HashStyles[string.Empty];
                // The bound is taken from the list count, not from the tree count, because the
                // root tree also holds the collection nodes. The last style of its group stays in
                // place.
                if (index == (components.Count - 1)) return;

                #region Update Tree
                treeViewStyles.Nodes.Remove(tn);
                // With cos 2 and list index 1, the node goes from tree index 3 to tree index 4,
                // and the style goes from list index 1 to list index 2.
                treeViewStyles.Nodes.Insert(index + 1 + cos, tn);
                #endregion

                #region Update Hash
                components.RemoveAt(index);
                components.Insert(index + 1, component);
                #endregion

                treeViewStyles.SelectedNode = tn;
            }
            else
            {
                var parent = tn.Parent;
                var parentName = (string)parent.Tag;
                var index = parent.Nodes.IndexOf(tn);
                var components = HashStyles[parentName];
                if (index == (components.Count - 1)) return;

                #region Update Tree
                parent.Nodes.Remove(tn);
                parent.Nodes.Insert(index + 1, tn);
                #endregion

                #region Update Hash
                components.RemoveAt(index);
                components.Insert(index + 1, component);
                #endregion

                treeViewStyles.SelectedNode = tn;
            }
        }

        /// <summary>
        /// Adds a clone of the selected style named with a "Copy" suffix. Only style nodes can be
        /// duplicated.
        /// </summary>
        private void ProcessStyleDuplicate()
        {
            var tn = treeViewStyles.SelectedNode;
            if ((tn == null) || !(tn.Tag is StiBaseStyle)) return;

            var component = ((StiBaseStyle)tn.Tag).Clone() as StiBaseStyle;

            // With a null type argument, the clone is added as the plain ProcessNewComponentStyle
            // and ProcessNewWatermarkStyle calls add their styles.
            AddStyle(component, null, component.Name + "Copy");

            // The form is marked as changed, and UpdateNoStyleState refreshes whatever depends on
            // the style list no longer being empty.
            this.changed = true;
            UpdateNoStyleState();
        }

        /// <summary>
        /// Opens the add menu just below the button. The screen position of the button's top-left
        /// corner is shifted down by the button's height.
        /// </summary>
        internal void ProcessbuttonItemAddStyle()
        {
            var pos = tbStyleAdd.PointToScreen(Point.Empty);
            tbStyleAdd.Popup(pos.X, pos.Y + tbStyleAdd.Height);
        }

        private void ProcessNewCrossTabStyle()
        {
            AddStyle(new StiCrossTabStyle(), typeof(StiCrossTabStyle), null);
        }

        private void ProcessNewTableStyle()
        {
            AddStyle(new StiTableStyle(), typeof(StiTableStyle), null);
        }

        private void ProcessNewCardsStyle()
        {
            AddStyle(new StiCardsStyle(), typeof(StiCardsStyle), null);
        }

        private void ProcessNewChartStyle()
        {
            AddStyle(new StiChartStyle(), typeof(StiChartStyle), null);
        }

        private void ProcessNewIndicatorStyle()
        {
            AddStyle(new StiIndicatorStyle(), typeof(StiIndicatorStyle), null);
        }

        private void ProcessNewProgressStyle()
        {
            AddStyle(new StiProgressStyle(), typeof(StiProgressStyle), null);
        }

        private void ProcessNewGaugeStyle()
        {
            AddStyle(new StiGaugeStyle(), typeof(StiGaugeStyle), null);
        }

        private void ProcessNewMapStyle()
        {
            AddStyle(new StiMapStyle(), typeof(StiMapStyle), null);
        }

        /// <summary>
        /// The component and watermark styles pass a null type argument, while every other style
        /// kind passes its own type.
        /// </summary>
        private void ProcessNewComponentStyle()
        {
            AddStyle(new StiStyle(), null, null);
        }

        private void ProcessNewDialogStyle()
        {
            AddStyle(new StiDialogStyle(), typeof(StiDialogStyle), null);
        }

        private void ProcessNewWatermarkStyle()
        {
            AddStyle(new StiWatermarkStyle(), null, null);
        }

        /// <summary>
        /// A type that does not derive from StiBaseStyle yields null through the "as" cast, and
        /// then nothing is added.
        /// </summary>
        private void ProcessNewCustomStyle(Type type)
        {
            var style = StiActivator.CreateObject(type) as StiBaseStyle;

            if (style != null)
                AddStyle(style, null, null);
        }

        /// <summary>
        /// A selected node whose Tag is not a style is taken as a collection node, so the whole
        /// collection is removed.
        /// </summary>
        private void ProcessRemove()
        {
            var tn = treeViewStyles.SelectedNode;
            if (tn == null) return;

            if (tn.Tag is StiBaseStyle)
            {
                RemoveStyle();
            }
            else
            {
                RemoveStyleCollection();
            }
        }

        /// <summary>
        /// Copies first so the clipboard keeps the style after it is removed. When no style is
        /// selected, the copy returns early and RemoveStyle is still called.
        /// </summary>
        private void ProcessStyleCut()
        {
            ProcessStyleCopy();
            RemoveStyle();
        }

        /// <summary>
        /// Serializes the selected style to JSON text in report mode and stores it under the
        /// "StiBaseStyle" clipboard key, the same key that ProcessStylePaste reads.
        /// </summary>
        private void ProcessStyleCopy()
        {
            var tn = treeViewStyles.SelectedNode;
            if ((tn == null) || !(tn.Tag is StiBaseStyle)) return;

            this.changed = true;

            var style = (StiBaseStyle)tn.Tag;
            var clipObject = style.SaveToJsonObject(StiJsonSaveMode.Report).ToString();

            StiClipboard.SetData("StiBaseStyle", clipObject);
        }

        /// <summary>
        /// Rebuilds a style from the JSON text on the clipboard and adds it with a "Copy" suffix.
        /// An empty or missing entry does nothing.
        /// </summary>
        private void ProcessStylePaste()
        {
            try
            {
                var data = StiClipboard.GetData("StiBaseStyle");
                if (string.IsNullOrEmpty(data)) return;

                // The cast expects a JSON object. JSON of another shape, or text that is not JSON
                // at all, throws, and the handler below reports it instead of crashing the form.
                var jStyle = (JObject)JsonConvert.DeserializeObject(data);
                var style = StiStylesCollection.LoadStyleFromJObject(jStyle);

                // The flag is set only after the style has loaded, so a failed paste leaves the
                // changed state as it was.
                this.changed = true;
                AddStyle(style, null, style.Name + "Copy");

                UpdateNoStyleState();
            }
            catch (System.Exception e)
            {
                StiExceptionProvider.Show(e);
            }
        }

        /// <summary>
        /// Writes every style in HashAllStyles to a style sheet file, in the order held there.
        /// Collection membership travels inside each style's CollectionName.
        /// </summary>
        private void ProcessStyleSave()
        {
            try
            {
                using (var saveDialog = new SaveFileDialog())
                {
                    // When no language supplies the filter, the literal key and pattern form a
                    // valid filter, and DefaultExt adds ".sts" to a name typed without an
                    // extension.
                    saveDialog.Filter = StiLocalization.Get("FileFilters", "StylesFiles", false) ?? "StylesFiles|*.sts";
                    saveDialog.RestoreDirectory = true;
                    saveDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "Save"));
                    saveDialog.FileName = StiLocalization.Get("PropertyMain", "Styles");
                    saveDialog.DefaultExt = "sts";
                    
                    #region Save Sheet
                    // Cancelling the dialog or leaving the name empty writes nothing.
                    if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK &&
                         !string.IsNullOrEmpty(saveDialog.FileName))
                    {
                        var styles = new StiStylesCollection();
                        foreach (var style in HashAllStyles)
                        {
                            styles.Add(style);
                        }

                        var stylesSheet = new StiStylesSheet(styles);
                        // Any failure while saving is caught below and shown to the user, and the
                        // form stays open.
                        stylesSheet.Save(saveDialog.FileName);
                    }
                    #endregion
                }
            }
            catch (System.Exception exception)
            {
                StiExceptionProvider.Show(exception);
            }
        }

        /// <summary>
        /// Replaces all current styles with those in the chosen file, then redraws the tree.
        /// </summary>
        private void ProcessStyleOpen()
        {
            try
            {
                using (var openDialog = new OpenFileDialog())
                {
                    // Where no language holds the filter, the key and the pattern are a valid filter.
                    openDialog.Filter = StiLocalization.Get("FileFilters", "StylesFiles", false) ?? "StylesFiles|*.sts";
                    openDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "Open"));
                    openDialog.RestoreDirectory = true;

                    if (openDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK &&
                         !string.IsNullOrEmpty(openDialog.FileName))
                    {
                        // The flag is set before loading. If loading throws, changed stays true
                        // even though the stores are left untouched.
                        this.changed = true;
                        var stylesSheet = new StiStylesSheet(new StiStylesCollection());

                        // The file content decides the loader: valid JSON goes to the JSON reader,
                        // and any other content goes to the other loader. The file extension plays
                        // no part.
                        if (StiJsonChecker.IsValidJsonFile(openDialog.FileName))
                            stylesSheet.LoadFromJsonFile(openDialog.FileName);
                        else
                            stylesSheet.Load(openDialog.FileName);

                        #region Update Hash
                        // Both stores and the collection set are cleared only after a successful
                        // load, so a failed load keeps the previous styles.
                        HashAllStyles.Clear();

                        HashStyles.Clear();
                        hashExpandedCollections.Clear();
                        // The empty key is added first, so the ungrouped list always exists. The
                        // move handlers read HashStyles[string.Empty] without checking for it.
                        HashStyles.Add(string.Empty, new List<StiBaseStyle>());
                        foreach (StiBaseStyle style in stylesSheet.Styles)
                        {
                            HashAllStyles.Add(style);
                            if (string.IsNullOrEmpty(style.CollectionName))
                            {
                                HashStyles[string.Empty].Add(style);
                            }
                            else
                            {
                                // Each collection list is created the first time its name appears,
                                // so the key order follows the file. Styles keep their file order
                                // inside each list.
                                if (!HashStyles.ContainsKey(style.CollectionName))
                                {
                                    HashStyles.Add(style.CollectionName, new List<StiBaseStyle>());
                                }
                                HashStyles[style.CollectionName].Add(style);
                            }
                        }
                        #endregion
                        // Build redraws the tree from the rebuilt stores. It must run after them,
                        // or the tree would show the old styles.
                        Build();
                    }
                }
            }
            catch (System.Exception exception)
            {
                StiExceptionProvider.Show(exception);
            }
        }
    }
}
