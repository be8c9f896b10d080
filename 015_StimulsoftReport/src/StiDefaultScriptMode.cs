#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiDefaultScriptMode
    {
        /// <summary>
        /// Auto is zero and therefore the value of any unset field.
        /// </summary>
        Auto,

        Blocks,

        Code,

        /// <summary>
        /// The names the designer's event editor gives the modes (aliases): the report decides by the scripts
        /// it holds, blocks always, code always.
        /// </summary>
        LetTheReportDecide = Auto,

        AlwaysAlowBlocks = Blocks,

        AlwaysAlowScripts = Code,

        /// <summary>
        /// The names the V2 designer's event row gives the modes (aliases): by the scripts, blocks, C#/VB.NET code.
        /// </summary>
        CodeAutomatically = Auto,

        BlocksScript = Blocks,

        CSharpOrVBNetScript = Code
    }
}
