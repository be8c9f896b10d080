using Stimulsoft.Report;

namespace Stimulsoft.Designer.Forms.Settings
{
    /// <summary>
    /// The window's place, size and state, read from and written to the settings of the base layer
    /// (section "FormDesigner"); a size of -1 is the window's own size.
    /// </summary>
    internal sealed class StiFormDesignerSettings
    {
        private const string Section = "FormDesigner";

        private static double Get(string key, double defaultValue)
        {
            return double.TryParse(StiSettings.GetStr(Section, key, defaultValue.ToString(System.Globalization.CultureInfo.InvariantCulture)),
                System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var value) ? value : defaultValue;
        }

        private static void Set(string key, double value)
        {
            StiSettings.Set(Section, key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            StiSettings.Save();
        }

        internal double WindowLeft { get => Get(nameof(WindowLeft), 0); set => Set(nameof(WindowLeft), value); }

        internal double WindowTop { get => Get(nameof(WindowTop), 0); set => Set(nameof(WindowTop), value); }

        internal double WindowWidth { get => Get(nameof(WindowWidth), -1); set => Set(nameof(WindowWidth), value); }

        internal double WindowHeight { get => Get(nameof(WindowHeight), -1); set => Set(nameof(WindowHeight), value); }

        internal bool IsMaximized
        {
            get => StiSettings.GetBool(Section, nameof(IsMaximized), false);
            set { StiSettings.Set(Section, nameof(IsMaximized), value); StiSettings.Save(); }
        }
    }
}
