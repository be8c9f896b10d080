/*
 * Text component whose Text can be read publicly but set only within the assembly, with each set
 * going through the base change-reporting setter.
 */
using Newtonsoft.Json.Converters;
using System.Drawing.Design;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiReadOnlyTextComponent : StiTextComponentBase
    {
        #region Properties
        public string Text { get => TextInternal; internal set => TextInternal = value; }
        #endregion

        public StiReadOnlyTextComponent(string defaultText) : base(defaultText) { }
    }
}
