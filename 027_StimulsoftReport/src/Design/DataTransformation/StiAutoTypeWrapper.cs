/*
 * Wraps the object type in a StiTypeWrapper and overrides ToString to return the localized Auto
 * text, so it reads as Auto wherever it is shown as text.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.DataTransformation
{
    internal class StiAutoTypeWrapper : StiTypeWrapper
    {
        public override string ToString()
        {
            return Loc.Get("PropertyMain", "Auto");
        }

        public StiAutoTypeWrapper()
            : base(typeof(object))
        {
        }
    }
}
