using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.OnlineMap;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The online map element's editor: a list for each meter of the map (the points' coordinates or location, the value,
    /// color and argument of a location, the GIS data with its color, line size and description), each holding one meter;
    /// a column dropped from the dictionary sets the list's meter, and the selected meter's expression is edited above
    /// them, with StiOnlineMapExpressionMenu beside it and on the lists' context menu.
    /// </summary>
    public class StiOnlineMapElementEditorForm : StiElementEditorForm
    {
        #region Fields
        private readonly Dictionary<StiMeterListBox, Func<IStiAppDataCell, StiMeter>> creators = new Dictionary<StiMeterListBox, Func<IStiAppDataCell, StiMeter>>();
        #endregion

        #region Properties
        internal StiMeterListBox LatitudeListBox { get; }

        internal StiMeterListBox LongitudeListBox { get; }

        internal StiMeterListBox LocationListBox { get; }

        internal StiMeterListBox LocationValueListBox { get; }

        internal StiMeterListBox LocationColorMeterListBox { get; }

        internal StiMeterListBox LocationArgumentMeterListBox { get; }

        internal StiMeterListBox GisListBox { get; }

        internal StiMeterListBox GisColorListBox { get; }

        internal StiMeterListBox GisLineSizeListBox { get; }

        internal StiMeterListBox GisDescriptionListBox { get; }

        private StiOnlineMapElement MapElement => Element as StiOnlineMapElement;
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            foreach (var list in creators.Keys)
                list.Items.Clear();

            if (MapElement == null) return;

            LatitudeListBox.AddItem(MapElement.Latitude, StiMeterItemImage.Dimension);
            LongitudeListBox.AddItem(MapElement.Longitude, StiMeterItemImage.Dimension);
            LocationListBox.AddItem(MapElement.Location, StiMeterItemImage.Dimension);
            LocationValueListBox.AddItem(MapElement.LocationValue, StiMeterItemImage.Measure);
            LocationColorMeterListBox.AddItem(MapElement.LocationColorMeter, StiMeterItemImage.Dimension);
            LocationArgumentMeterListBox.AddItem(MapElement.LocationArgument, StiMeterItemImage.Dimension);
            GisListBox.AddItem(MapElement.Gis, StiMeterItemImage.Dimension);
            GisColorListBox.AddItem(MapElement.GisColor, StiMeterItemImage.Dimension);
            GisLineSizeListBox.AddItem(MapElement.LineSize, StiMeterItemImage.Dimension);
            GisDescriptionListBox.AddItem(MapElement.Description, StiMeterItemImage.Dimension);
        }

        public override void WritePropertiesToElement()
        {
            if (MapElement == null) return;

            MapElement.Latitude = LatitudeListBox.FirstItem()?.Meter as StiLatitudeMapMeter;
            MapElement.Longitude = LongitudeListBox.FirstItem()?.Meter as StiLongitudeMapMeter;
            MapElement.Location = LocationListBox.FirstItem()?.Meter as StiLocationMapMeter;
            MapElement.LocationValue = LocationValueListBox.FirstItem()?.Meter as StiLocationValueMapMeter;
            MapElement.LocationColorMeter = LocationColorMeterListBox.FirstItem()?.Meter as StiLocationColorMapMeter;
            MapElement.LocationArgument = LocationArgumentMeterListBox.FirstItem()?.Meter as StiLocationArgumentMapMeter;
            MapElement.Gis = GisListBox.FirstItem()?.Meter as StiGisMapMeter;
            MapElement.GisColor = GisColorListBox.FirstItem()?.Meter as StiGisMapColorMeter;
            MapElement.LineSize = GisLineSizeListBox.FirstItem()?.Meter as StiGisMapLineSizeMeter;
            MapElement.Description = GisDescriptionListBox.FirstItem()?.Meter as StiGisMapDescriptionMeter;
        }

        /// <summary>
        /// A column or variable dragged from the dictionary onto a list becomes the list's meter.
        /// </summary>
        private void DropDataColumn(StiMeterListBox list)
        {
            var cell = StiDragDropColumnHelper.GetDraggedDataColumnOrVariable(Designer);
            if (cell == null || MapElement == null) return;

            list.Items.Clear();
            list.AddItem(creators[list](cell), null);
            WritePropertiesToElement();

            Designer.PageView.ResetDragging();
            list.SelectedMeterItem = list.LastItem();
            RefreshElementView();
        }

        private StiMeterListBox AddList(Func<IStiAppDataCell, StiMeter> creator)
        {
            var list = new StiMeterListBox { Dock = DockStyle.Top, Editor = this, Designer = Designer, AllowMultipleElements = false };
            list.ElementsChanged += (sender, args) =>
            {
                WritePropertiesToElement();
                RefreshElementView();
            };
            list.ElementsDragDrop += (sender, args) => DropDataColumn(list);
            creators[list] = creator;
            Controls.Add(list);
            return list;
        }
        #endregion

        public StiOnlineMapElementEditorForm(StiElement element) : base(element)
        {
            Text = Loc.Get("Components", "StiOnlineMapElement");
            ClientSize = new Size(240, 480);

            GisDescriptionListBox = AddList(StiMeterHelper.OnlineMap.GetGisDescription);
            GisLineSizeListBox = AddList(StiMeterHelper.OnlineMap.GetGisLineSize);
            GisColorListBox = AddList(StiMeterHelper.OnlineMap.GetGisColor);
            GisListBox = AddList(StiMeterHelper.OnlineMap.GetGis);
            LocationArgumentMeterListBox = AddList(StiMeterHelper.OnlineMap.GetLocationArgument);
            LocationColorMeterListBox = AddList(StiMeterHelper.OnlineMap.GetLocationColorMeter);
            LocationValueListBox = AddList(StiMeterHelper.OnlineMap.GetLocationValue);
            LocationListBox = AddList(StiMeterHelper.OnlineMap.GetLocation);
            LongitudeListBox = AddList(StiMeterHelper.OnlineMap.GetLongitude);
            LatitudeListBox = AddList(StiMeterHelper.OnlineMap.GetLatitude);

            AddExpressionBox(list => new Menu.StiOnlineMapExpressionMenu(MenuExpression, TextBoxField, this, list), creators.Keys.Reverse().ToArray());
            // The box takes the focus first, so the editor opens scrolled to it rather than to the bottom list.
            ActiveControl = TextBoxField;

            ReadPropertiesFromElement();
        }
    }
}
