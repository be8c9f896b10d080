using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Shape;
using Stimulsoft.Report.Components.ShapeTypes;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The shape element's editor: the kind of its shape (the engine's shape types), the size of its border and the
    /// border's color; a change is written back and the shape redrawn.
    /// </summary>
    public class StiShapeElementEditorForm : StiElementEditorForm
    {
        #region Fields
        private readonly ComboBox comboBoxShapeType;
        private readonly NumericUpDown numericUpDownSize;
        private readonly Button buttonStroke;
        private bool lockRefresh;
        #endregion

        #region Properties
        private StiShapeElement ShapeElement => Element as StiShapeElement;

        public override bool AllowResize => false;
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            if (ShapeElement == null) return;

            lockRefresh = true;
            comboBoxShapeType.SelectedItem = comboBoxShapeType.Items.Cast<StiShapeTypeService>()
                .FirstOrDefault(s => s.GetType() == ShapeElement.ShapeType?.GetType());
            numericUpDownSize.Value = (decimal)Math.Min(ShapeElement.Size, (float)numericUpDownSize.Maximum);
            buttonStroke.BackColor = ShapeElement.Stroke;
            lockRefresh = false;
        }

        public override void WritePropertiesToElement()
        {
            if (ShapeElement == null) return;

            if (comboBoxShapeType.SelectedItem is StiShapeTypeService shapeType && shapeType.GetType() != ShapeElement.ShapeType?.GetType())
                ShapeElement.ShapeType = shapeType.Clone() as StiShapeTypeService;

            ShapeElement.Size = (float)numericUpDownSize.Value;
            ShapeElement.Stroke = buttonStroke.BackColor;
        }

        private void OnChanged(object sender, EventArgs e)
        {
            if (lockRefresh) return;

            WritePropertiesToElement();
            RefreshElementView();
        }
        #endregion

        public StiShapeElementEditorForm(StiElement element) : base(element)
        {
            Text = Loc.Get("Components", "StiShape");
            ClientSize = new Size(240, 72);

            comboBoxShapeType = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "ServiceName" };
            comboBoxShapeType.Items.AddRange(typeof(StiShapeTypeService).Assembly.GetTypes()
                .Where(t => typeof(StiShapeTypeService).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .OrderBy(t => t.Name)
                .Select(t => Activator.CreateInstance(t)).ToArray());
            comboBoxShapeType.SelectedIndexChanged += OnChanged;

            numericUpDownSize = new NumericUpDown { Dock = DockStyle.Top, Minimum = 1, Maximum = 100, DecimalPlaces = 1 };
            numericUpDownSize.ValueChanged += OnChanged;

            buttonStroke = new Button { Dock = DockStyle.Top, Text = Loc.Get("PropertyMain", "BorderColor") };
            buttonStroke.Click += (sender, args) =>
            {
                using (var dialog = new ColorDialog { Color = buttonStroke.BackColor })
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK) return;

                    buttonStroke.BackColor = dialog.Color;
                    OnChanged(sender, args);
                }
            };

            Controls.Add(buttonStroke);
            Controls.Add(numericUpDownSize);
            Controls.Add(comboBoxShapeType);

            ReadPropertiesFromElement();
        }
    }
}
