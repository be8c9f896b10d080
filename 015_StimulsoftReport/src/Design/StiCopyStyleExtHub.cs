using Newtonsoft.Json.Linq;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Keeps the style that the designer copied last (the button element and its visual states, as
    /// JSON), until it is pasted onto another object.
    /// </summary>
    public static class StiCopyStyleExtHub
    {
        public static JObject VisualStateDefault { get; set; }

        public static JObject VisualStateHover { get; set; }

        public static JObject VisualStatePressed { get; set; }

        public static JObject VisualStateChecked { get; set; }
    }
}
