using System.Linq;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Base;

/// <summary>
/// The samples of an expression that the editors show as the hint of a box or under the expression editor: the lines
/// of the tip's entry in the localization (category "ExpressionTips", keyed by the tip's name; a category may be given).
/// With no language loaded the localization answers with the key, which is then the one sample.
/// </summary>
public static class StiExpressionTipHelper
{
    public static string[] Get(StiExpressionTip tip, string category = null)
    {
        var text = StiLocalization.Get(category ?? "ExpressionTips", tip.ToString());
        if (string.IsNullOrEmpty(text))
            return new string[0];

        return text.Split('\n').Select(line => line.Trim()).Where(line => line.Length > 0).ToArray();
    }
}
