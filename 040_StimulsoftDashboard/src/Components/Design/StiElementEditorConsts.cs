/*
 * Keeps the assembly-qualified names of two design-time editor types as string constants, a form
 * that attribute constructors such as EditorAttribute accept, so the types are named by string and
 * resolved by that name.
 */
using System;

namespace Stimulsoft.Dashboard.Components.Design
{
    internal class StiElementEditorConsts
    {
        #region Commons
        internal const string ElementEditor = "Stimulsoft.Dashboard.Design.Components.StiElementEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a";
        internal const string TextFormatEditor = "Stimulsoft.Report.Components.TextFormats.Design.StiTextFormatEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a";
        #endregion
    }
}
