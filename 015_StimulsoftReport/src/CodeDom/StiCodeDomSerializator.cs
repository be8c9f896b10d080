using System.Text;

namespace Stimulsoft.Report.CodeDom
{
    /// <summary>
    /// Writes a report as code (CodeDom) for the compilation mode.
    /// </summary>
    public partial class StiCodeDomSerializator
    {
        #region Methods.Static
        /// <summary>
        /// Turns a name into a valid identifier: every character that is not a letter, a digit or '_' becomes '_',
        /// and a name starting with a digit gets a leading '_'.
        /// </summary>
        public static string ReplaceSymbols(string name)
        {
            if (string.IsNullOrEmpty(name)) return name;

            var sb = new StringBuilder(name.Length + 1);
            if (char.IsDigit(name[0]))
                sb.Append('_');

            foreach (var ch in name)
            {
                sb.Append(char.IsLetterOrDigit(ch) || ch == '_' ? ch : '_');
            }
            return sb.ToString();
        }
        #endregion
    }
}
