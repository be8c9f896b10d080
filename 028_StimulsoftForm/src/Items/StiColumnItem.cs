/*
 * Models an abstract table column whose settings (label, three alignments, width, font, colors and
 * word wrap) live in components that the constructor registers. Each property forwards to the
 * component of its type through Component<T>(), so the item keeps no fields of its own.
 * SaveToSerializedObject writes the base item data first and then each setting under its property
 * name. LoadFromSerializedObject applies whichever of those names it finds and only then runs the
 * base loader. Concrete columns supply per-row cell storage through InsertCellAt, RemoveCellAt and
 * CellCount.
 */
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Serialization;
using System.Drawing;

namespace Stimulsoft.Form.Items
{
    public abstract class StiColumnItem : StiFormItem
    {
        /// <summary>
        /// Each setting is keyed by its property name through nameof, the same keys
        /// LoadFromSerializedObject switches on, so renaming a property changes the stored key and
        /// breaks reading older data.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteString(nameof(Label),              Label);
            objectToSaveInto.WriteEnum  (nameof(HorizontalAlignment),HorizontalAlignment);
            objectToSaveInto.WriteEnum  (nameof(HeaderAlignment),    HeaderAlignment);
            objectToSaveInto.WriteEnum  (nameof(CellAlignment),      CellAlignment);
            // Only the written value is rounded to two places; the in-memory Width keeps full
            // precision. decimal.Round rounds midpoints to the even digit, so 100.456 is saved as
            // 100.46 and 1.005 as 1.00.
            objectToSaveInto.WriteDecimal(nameof(Width),            decimal.Round(Width, 2));
            objectToSaveInto.WriteColor (nameof(HeaderBackColor),    HeaderBackColor);
            objectToSaveInto.WriteColor (nameof(HeaderForeColor),    HeaderForeColor);
            objectToSaveInto.WriteFont  (nameof(Font),               Font);
            objectToSaveInto.WriteColor (nameof(BackgroundColor),    BackgroundColor);
            objectToSaveInto.WriteColor (nameof(CellBackColor),      CellBackColor);
            objectToSaveInto.WriteColor (nameof(CellForeColor),      CellForeColor);
            objectToSaveInto.WriteColor (nameof(CellBorderColor),    CellBorderColor);
            objectToSaveInto.WriteBool  (nameof(UseWordWrap),        UseWordWrap);
        }

        /// <summary>
        /// Only keys that are present are applied; an absent key keeps the constructor default, and
        /// a key no case matches is ignored. Each key sets its own property, so the order of
        /// PropertyNames does not matter.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var key in objectToLoadFrom.PropertyNames)
            {
                switch (key)
                {
                    case nameof(Label):
                        Label = objectToLoadFrom.ReadAsString(key);
                        break;

                    case nameof(HorizontalAlignment):
                        HorizontalAlignment = objectToLoadFrom.ReadAsEnum<StiHorizontalAlignment>(key);
                        break;

                    case nameof(HeaderAlignment):
                        HeaderAlignment = objectToLoadFrom.ReadAsEnum<StiHorizontalAlignment>(key);
                        break;

                    case nameof(CellAlignment):
                        CellAlignment   = objectToLoadFrom.ReadAsEnum<StiHorizontalAlignment>(key);
                        break;

                    // The value is taken as stored, with no rounding or range check on load.
                    case nameof(Width):
                        Width = objectToLoadFrom.ReadAsDecimal(key);
                        break;

                    case nameof(BackgroundColor):
                        BackgroundColor = objectToLoadFrom.ReadAsColor(key);
                        break;

                    case nameof(HeaderBackColor):
                        HeaderBackColor = objectToLoadFrom.ReadAsColor(key);
                        break;

                    case nameof(HeaderForeColor):
                        HeaderForeColor = objectToLoadFrom.ReadAsColor(key);
                        break;

                    case nameof(Font):
                        Font = objectToLoadFrom.ReadAsFont(key);
                        break;

                    case nameof(CellBackColor):
                        CellBackColor = objectToLoadFrom.ReadAsColor(key);
                        break;

                    case nameof(CellForeColor):
                        CellForeColor = objectToLoadFrom.ReadAsColor(key);
                        break;

                    case nameof(CellBorderColor):
                        CellBorderColor = objectToLoadFrom.ReadAsColor(key);
                        break;

                    case nameof(UseWordWrap):
                        UseWordWrap = objectToLoadFrom.ReadAsBool(key);
                        break;
                }
            }

            // The base loader runs after the column settings are applied, the reverse of the save
            // order, where the base data is written first.
            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        /// <summary>
        /// The label is the text of the registered StiTextComponent, an empty string until set.
        /// </summary>
        public string Label
        {
            get => Component<StiTextComponent>().Text;
            set => Component<StiTextComponent>().Text = value;
        }

        public bool UseWordWrap
        {
            get => Component<StiBoolValueComponent>().Value;
            set => Component<StiBoolValueComponent>().Value = value;
        }

        /// <summary>
        /// The three alignments use three distinct component types, so setting one leaves the other
        /// two unchanged; all start as Left.
        /// </summary>
        public StiHorizontalAlignment HorizontalAlignment
        {
            get => Component<StiHorizontalAlignmentComponent>().Value;
            set => Component<StiHorizontalAlignmentComponent>().Value = value;
        }
        
        public StiHorizontalAlignment HeaderAlignment
        {
            get => Component<StiHeaderHorizontalAlignmentComponent>().Value;
            set => Component<StiHeaderHorizontalAlignmentComponent>().Value = value;
        }

        public StiHorizontalAlignment CellAlignment
        {
            get => Component<StiCellHorizontalAlignmentComponent>().Value;
            set => Component<StiCellHorizontalAlignmentComponent>().Value = value;
        }
        
        /// <summary>
        /// Virtual so a derived column can replace how the font is read or stored; by default it is
        /// the Segoe UI 10 font made in the constructor.
        /// </summary>
        public virtual Font Font
        {
            get => Component<StiFontComponent>().Font;
            set => Component<StiFontComponent>().Font = value;
        }

        public decimal Width
        {
            get => Component<StiDecimalValueComponent>().Value;
            set => Component<StiDecimalValueComponent>().Value = value;
        }
      
        /// <summary>
        /// This is separate from CellBackColor: the constructor starts BackgroundColor as
        /// Transparent and CellBackColor as White.
        /// </summary>
        public Color BackgroundColor
        {
            get => Component<StiBackgroundColorComponent>().Color;
            set => Component<StiBackgroundColorComponent>().Color = value;
        }

        public Color HeaderBackColor
        {
            get => Component<StiHeaderBackgroundColorComponent>().Color;
            set => Component<StiHeaderBackgroundColorComponent>().Color = value;
        }

        public Color HeaderForeColor
        {
            get => Component<StiHeaderForegroundColorComponent>().Color;
            set => Component<StiHeaderForegroundColorComponent>().Color = value;
        }

        public Color CellBackColor
        {
            get => Component<StiCellBackgroundColorComponent>().Color;
            set => Component<StiCellBackgroundColorComponent>().Color = value;
        }

        public Color CellForeColor
        {
            get => Component<StiCellForegroundColorComponent>().Color;
            set => Component<StiCellForegroundColorComponent>().Color = value;
        }

        public Color CellBorderColor
        {
            get => Component<StiBorderColorComponent>().Color;
            set => Component<StiBorderColorComponent>().Color = value;
        }

        /// <summary>
        /// Each component type is registered once, and every property above finds its value by that
        /// type, so a property whose component is not registered here has nothing to read. Width
        /// starts at 100, the cell border at LightGray, and word wrap is off.
        /// </summary>
        private protected StiColumnItem()
        {
            string label                 = string.Empty;
            decimal width                = 100;
            var defaultFont              = new Font("Segoe UI",10);

            Register(new StiTextComponent(label));
            Register(new StiHorizontalAlignmentComponent(StiHorizontalAlignment.Left));
            Register(new StiHeaderHorizontalAlignmentComponent(StiHorizontalAlignment.Left));
            Register(new StiCellHorizontalAlignmentComponent(StiHorizontalAlignment.Left));
            Register(new StiDecimalValueComponent(width));
            Register(new StiBackgroundColorComponent(Color.Transparent));
            Register(new StiHeaderBackgroundColorComponent(Color.Transparent));
            Register(new StiFontComponent(defaultFont));
            Register(new StiHeaderForegroundColorComponent(Color.Black));
            Register(new StiCellBackgroundColorComponent(Color.White));
            Register(new StiCellForegroundColorComponent(Color.Black));
            Register(new StiBorderColorComponent(Color.LightGray));
            Register(new StiParentComponent());
            Register(new StiBoolValueComponent(false));
        }

        /// <summary>
        /// Row-indexed cell operations that each concrete column implements; being internal, they
        /// can be called only from this assembly.
        /// </summary>
        internal abstract void InsertCellAt(int rowIndex);
        internal abstract void RemoveCellAt(int rowIndex);
        internal abstract int CellCount { get; }
    }
}
