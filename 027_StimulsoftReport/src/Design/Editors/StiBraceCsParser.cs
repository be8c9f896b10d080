/*
 * Colours text so that everything outside braces is drawn in one extra style, while text inside
 * braces goes through the C# lexer. The parser starts in the value state, where LexWhiteSpace
 * consumes characters up to the next '{'. '{' switches to the normal state and '}' switches back.
 * InitLexer adds the extra style last, and GetLexerStyle maps the valueWhiteSpace token to that
 * last index. Reset restores the value state.
 */
namespace Stimulsoft.Report.Design.Editors;

using System.ComponentModel;
using System.Drawing;

[ToolboxItem(false)]
public class StiBraceCsParser : CsParser
{
	public const int valueWhiteSpace = -1;
	public const int stateValue = -1;
	public const int stateNormal = 0;

	public StiBraceCsParser()
	{
		DefaultState = stateValue;
	}

	private int MoveToNormal()
	{
		currentPos++;
		State = stateNormal;
		return 6;
	}

	private int LexWhiteSpace()
	{
		var l_nTotalLen = source.Length;
        // One character is always consumed first. The loop then stops on '{' without consuming it,
        // leaving it for the next lexing step.
        currentPos++;
		while (currentPos < l_nTotalLen)
        {
            char ch = source[currentPos];
            if (ch == '{') break;

            currentPos++;
        }
		return valueWhiteSpace;
	}

	private int MoveToValue()
	{
		currentPos++;
        State = stateValue;
		return 6;
	}

	protected override void InitLexer()
	{
		base.InitLexer();
		RegisterLexerProc(stateValue, LexWhiteSpace);
		RegisterLexerProc(stateValue, '{', MoveToNormal);
		RegisterLexerProc(stateNormal, '}', MoveToValue);

        ILexStyle style = this.Scheme.LexStyles.AddLexStyle();
        style.BackColor = Color.Transparent;

        // The foreground follows the current light or dark UI theme.
        if (Stimulsoft.Base.Drawing.StiUX.IsLight)
            style.ForeColor = Color.DimGray;
        else
            style.ForeColor = Color.White;
    }

	protected override int GetLexerStyle(int token)
	{
		return token == valueWhiteSpace ? this.Scheme.LexStyles.Count - 1 : base.GetLexerStyle(token);
	}

	public override void Reset()
	{
		base.Reset();
        State = stateValue;
	}
}
