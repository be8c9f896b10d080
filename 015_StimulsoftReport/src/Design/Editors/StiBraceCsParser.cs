/*
 * Lexer that colors text containing brace expressions. Text outside braces becomes one dim gray
 * span, and '{' and '}' switch into and out of the state where the base C# parser's rules apply.
 * Each brace is returned as token 6 and changes State. The style added in InitLexer is the last
 * one in the scheme, so GetLexerStyle maps the outside-text token to it.
 */
using System.ComponentModel;
using System.Drawing;


namespace Stimulsoft.Report.Design.Editors
{
	/// <summary>
	/// Lexers for brace c#
	/// </summary>
	[ToolboxItem(false)]
	public class StiBraceCsParser : CsParser
	{
		#region Fields
		public const  int valueWhiteSpace = -1;

		public const int StateValue = -1;
		public const int StateNormal = 0;

		private const int valueBraceChar = 6;
		#endregion

		#region Constructors
		public StiBraceCsParser()
		{
			this.DefaultState = (int)StateValue;
		}
		#endregion

		#region Methods
		private int moveToNormal()
		{		
			++currentPos;
			this.State = StateNormal;
			return valueBraceChar;
		}

		private int lexWhiteSpace()
		{
			int SourceLen = source.Length;
			++currentPos;
			while((currentPos < SourceLen) && (source[currentPos] != '{'))++currentPos;
			return valueWhiteSpace;
		}

		private int moveToValue()
		{		
			++currentPos;
			this.State = StateValue;
			return valueBraceChar;
		}
		
		protected override void InitLexer()
		{
			base.InitLexer ();
			this.RegisterLexerProc(StateValue, lexWhiteSpace);
			this.RegisterLexerProc(StateValue, '{', moveToNormal);
			this.RegisterLexerProc(StateNormal, '}', moveToValue);
			
			ILexStyle style = Scheme.LexStyles.AddLexStyle();
			style.BackColor = Color.Transparent;
			style.ForeColor = Color.DimGray;
		}

		protected override int GetLexerStyle(int token)
		{
			if(token == valueWhiteSpace)
				return Scheme.LexStyles.Count-1;
			else
				return base.GetLexerStyle (token);
		}

		public override void Reset()
		{
			base.Reset();
			// Resetting returns to the outside-brace state, so each new text starts out as plain
			// text.
			this.State = StateValue;
		}
		#endregion
	}
}
