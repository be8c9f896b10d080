/*
 * Text component that exposes the base change-reporting text as an internal read-write Text
 * property, starting at the given default.
 */
using Newtonsoft.Json.Converters;
using System.Drawing.Design;

namespace Stimulsoft.Form.Components
{
    internal sealed class StiSuffixComponent : StiTextComponentBase
    {
        #region Properties
        internal string Text { get => TextInternal; set => TextInternal = value; }
        #endregion

        public StiSuffixComponent(string defaultText) : base(defaultText) { }
    }
}
