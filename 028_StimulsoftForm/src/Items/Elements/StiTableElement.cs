using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Fonts;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items.Elements
{
    /// <summary>
    /// A table: a header cell, columns of cells (text boxes, number boxes, check boxes, combo
    /// boxes, radio buttons or calculated labels), labelled rows and a row of totals.
    /// </summary>
    public sealed class StiTableElement : StiFormElement, IStiDescriptionedElement, IStiLabeledElement
    {
        #region Serialization
        /// <summary>
        /// The header, the rows and the totals row are written as values of the table itself.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteString(nameof(Name), Name);
            objectToSaveInto.WriteBool(nameof(ReadOnly), ReadOnly);
            objectToSaveInto.WriteFont(nameof(Font), Font);
            objectToSaveInto.WriteColor(nameof(BackgroundColor), BackgroundColor);
            objectToSaveInto.WriteBool(nameof(UseWordWrap), UseWordWrap);
            objectToSaveInto.WriteFormObject(nameof(Label), Label);
            objectToSaveInto.WriteFormObject(nameof(Description), Description);
            objectToSaveInto.WriteFormObject(nameof(Border), Border);
            objectToSaveInto.WriteFormObject(nameof(GridLines), GridLines);
            objectToSaveInto.WriteString("HeaderText", Header.Text);
            objectToSaveInto.WriteBool("ShowRowLabels", RowsCollection.ShowLabels);
            objectToSaveInto.WriteListOfStrings("RowLabels", RowsCollection.Labels);
            objectToSaveInto.WriteDecimal(nameof(RowLabelsWidth), RowsCollection.Width);
            objectToSaveInto.WriteListOfStiFormObjects(nameof(Columns), Columns);
            objectToSaveInto.WriteBool("TotalsVisible", TotalsRow.Visible);
            objectToSaveInto.WriteString("TotalsHeader", TotalsRow.Header);
            objectToSaveInto.WriteListOfStiFormObjects("TotalsFields", TotalsRow.Fields);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Name):
                        Name = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case nameof(ReadOnly):
                        ReadOnly = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case nameof(Font):
                        Font = objectToLoadFrom.ReadAsFont(propertyName);
                        break;

                    case nameof(BackgroundColor):
                        BackgroundColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case nameof(UseWordWrap):
                        UseWordWrap = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case nameof(Label):
                        Label.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(Description):
                        Description.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(Border):
                        Border.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case nameof(GridLines):
                        GridLines.LoadFromSerializedObject(objectToLoadFrom.ReadAsSerializedObject(propertyName));
                        break;

                    case "HeaderText":
                        Header.Text = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case "ShowRowLabels":
                        RowsCollection.ShowLabels = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case "RowLabels":
                        RowsCollection.Labels.Clear();
                        foreach (var label in objectToLoadFrom.ReadAsListOfStrings(propertyName))
                            RowsCollection.Labels.Add(label);
                        break;

                    case nameof(RowLabelsWidth):
                        RowsCollection.Width = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;

                    case nameof(Columns):
                        using (GetSingleChange())
                        {
                            Columns.Clear();
                            foreach (var column in objectToLoadFrom.ReadAsListOfBaseFormObjects<StiColumnItem>(propertyName))
                                Columns.Add(column);
                        }
                        break;

                    case "TotalsVisible":
                        TotalsRow.Visible = objectToLoadFrom.ReadAsBool(propertyName);
                        break;

                    case "TotalsHeader":
                        TotalsRow.Header = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case "TotalsFields":
                        using (GetSingleChange())
                        {
                            TotalsRow.Fields.Clear();
                            foreach (var field in objectToLoadFrom.ReadAsListOfSpecificFormObjects<StiTotalsFieldItem>(propertyName))
                                TotalsRow.Fields.Add(field);
                        }
                        break;
                }
            }

            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Methods
        public override void CollectUsedFonts(StiFontsCollector fontCollector)
        {
            base.CollectUsedFonts(fontCollector);

            fontCollector.AddInputFont(Font);
        }
        #endregion

        #region Properties
        public override string Name
        {
            get => Component<StiNameComponent>().Name;
            set => Component<StiNameComponent>().Name = value;
        }

        public bool ReadOnly
        {
            get => Component<StiReadOnlyComponent>().Value;
            set => Component<StiReadOnlyComponent>().Value = value;
        }

        public Font Font
        {
            get => Component<StiFontComponent>().Font;
            set => Component<StiFontComponent>().Font = value;
        }

        public Color BackgroundColor
        {
            get => Component<StiBackgroundColorComponent>().Color;
            set => Component<StiBackgroundColorComponent>().Color = value;
        }

        /// <summary>
        /// Whether texts too wide for their cells wrap onto more lines.
        /// </summary>
        public bool UseWordWrap
        {
            get => Component<StiBoolValueComponent>().Value;
            set => Component<StiBoolValueComponent>().Value = value;
        }

        public StiLabelItem Label => Component<StiItemComponent<StiLabelItem>>().Child;

        public StiDescriptionItem Description => Component<StiItemComponent<StiDescriptionItem>>().Child;

        public StiBorderItem Border => Component<StiItemComponent<StiBorderItem>>().Child;

        public StiGridLinesItem GridLines => Component<StiItemComponent<StiGridLinesItem>>().Child;

        /// <summary>
        /// The top left cell, above the row labels.
        /// </summary>
        public StiTableHeaderItem Header => Component<StiItemComponent<StiTableHeaderItem>>().Child;

        public StiTableColumnsCollectionItem ColumnsCollection => Component<StiItemComponent<StiTableColumnsCollectionItem>>().Child;

        public IList<StiColumnItem> Columns => ColumnsCollection.Columns;

        public StiRowsCollectionItem RowsCollection => Component<StiItemComponent<StiRowsCollectionItem>>().Child;

        public decimal RowLabelsWidth => RowsCollection.Width;

        public StiTotalsRowItem TotalsRow => Component<StiItemComponent<StiTotalsRowItem>>().Child;
        #endregion

        #region Constructors
        public StiTableElement()
        {
            Register(new StiNameComponent("Table"));
            Register(new StiReadOnlyComponent(false));

            var font = new Font(new FontFamily("Segoe UI"), 10, FontStyle.Regular, GraphicsUnit.Point);
            Register(new StiFontComponent(font));
            Register(new StiBackgroundColorComponent(Color.Transparent));
            Register(new StiBoolValueComponent(false));

            Register(new StiItemComponent<StiLabelItem>(this, new StiLabelItem(string.Empty)));
            Register(new StiItemComponent<StiDescriptionItem>(this, new StiDescriptionItem(string.Empty)));

            Register(new StiItemComponent<StiBorderItem>(this, new StiBorderItem(Color.DimGray, 1, StiPenStyle.Solid, StiBorderSides.All)));
            Register(new StiItemComponent<StiGridLinesItem>(this, new StiGridLinesItem(Color.DimGray, 1, StiPenStyle.Solid, StiGridLines.All)));
            Register(new StiItemComponent<StiTableHeaderItem>(this, new StiTableHeaderItem()));
            Register(new StiItemComponent<StiTableColumnsCollectionItem>(this, new StiTableColumnsCollectionItem()));
            Register(new StiItemComponent<StiRowsCollectionItem>(this, new StiRowsCollectionItem()));
            Register(new StiItemComponent<StiTotalsRowItem>(this, new StiTotalsRowItem()));
        }
        #endregion
    }
}
