/*
 * Colours text so that everything outside braces is drawn in one extra DimGray style, while text
 * inside braces goes through the VB lexer. The value state consumes characters up to the next '{',
 * '{' enters the normal state, and '}' returns to value. GetLexerStyle maps valueWhiteSpace to the
 * style InitLexer adds last. Reset restores the value state.
 */
namespace Stimulsoft.Report.Design.Editors;

using System.ComponentModel;
using System.Drawing;

[ToolboxItem(false)]
public class StiBraceVbParser : VbParser
{
	public const int valueWhiteSpace = -1;
	public const int stateValue = -1;
	public const int stateNormal = 0;

	public StiBraceVbParser()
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
        // This colour does not change with the UI theme.
        style.ForeColor = Color.DimGray;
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
