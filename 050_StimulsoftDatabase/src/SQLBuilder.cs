/*
 * Turns a stream of SQL tokens into formatted text. A caller runs BeginBuild, then the Write*
 * methods mixed with Space, NewLine, GoodNewLinePos and paired AddIndent/EndIndent calls, then
 * EndBuild, and reads Result. Spaces are held back and only emitted before the next token. A stack
 * of cumulative indents sets the padding written after each line break. SQLBuilderPiped buffers
 * every token, space, break point and indent change as SQLBuilderElement records, and on NewLine
 * or EndBuild picks where to break so lines stay within RightMargin when a break candidate allows.
 * The three format classes hold layout options for main queries, expression subqueries and FROM
 * subqueries.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Globalization;
using Stimulsoft.Base;

namespace Stimulsoft.Database
{
	/// <summary>
	/// Describes how to format logical conditions
	/// </summary>
    public class SQLBuilderConditionFormat : UpdatablePersistent 
	{
		private SQLBuilderConditionFormatNL fNewLineAfter;		
		private int fIndentNestedConditions;

		[DefaultValue(SQLBuilderConditionFormatNL.TopmostOr)]
		public SQLBuilderConditionFormatNL NewLineAfter
		{
			get
			{
				return fNewLineAfter;
			}
			set
			{
				SetNewLineAfter(value);
			}
		}
		
		[DefaultValue(2)]
		public int IndentNestedConditions
		{
			get
			{
				return fIndentNestedConditions;
			}
			set
			{
				SetIndentNestedConditions(value);
			}
		}
		
		/// <summary>
		/// The DefaultValue attributes only describe the defaults, so the constructor must set the
		/// same values (TopmostOr and 2) or the attributes would misreport them.
		/// </summary>
		public SQLBuilderConditionFormat(UpdatablePersistent AParent) : base(AParent)
		{
			fNewLineAfter = SQLBuilderConditionFormatNL.TopmostOr;
			fIndentNestedConditions = 2;
		}
		
		/// <summary>
		/// NotifyUpdated is raised only on an actual change, so assigning the current value again
		/// triggers no update.
		/// </summary>
		private void SetNewLineAfter(SQLBuilderConditionFormatNL Value)
		{
			if (fNewLineAfter != Value)
			{
				fNewLineAfter = Value;
				NotifyUpdated();
			}
		}

		private void SetIndentNestedConditions(int Value)
		{
			if (Value != fIndentNestedConditions) 
			{
				fIndentNestedConditions = Value;
				NotifyUpdated();
			}
		}

		/// <summary>
		/// Copies settings from another SQLBuilderConditionFormat, and any other source goes to the
		/// base Assign. The finally keeps BeginUpdate and EndUpdate paired even if a property
		/// setter throws.
		/// </summary>
		public override void Assign(Object Source)
		{
			if (Source is SQLBuilderConditionFormat)
			{
				BeginUpdate();
				try
				{
					NewLineAfter = ((SQLBuilderConditionFormat)Source).NewLineAfter;
					IndentNestedConditions = ((SQLBuilderConditionFormat)Source).IndentNestedConditions;
				}
				finally
				{
					EndUpdate();
				}
			}
			else
				base.Assign(Source);
		}
	}

	/// <summary>
	/// Describes how to format From clause
	/// </summary>
    public class SQLBuilderFromClauseFormat : UpdatablePersistent 
	{
		private bool fNewLineAfterJoin;
		private bool fNewLineAfterDatasource;		
		private SQLBuilderConditionFormat fJoinConditionFormat;

		[DefaultValue(false)]
		public bool NewLineAfterDatasource
		{
			get
			{
				return fNewLineAfterDatasource;
			}
			set
			{
				SetNewLineAfterDatasource(value);
			}
		}

		[DefaultValue(true)]
		public bool NewLineAfterJoin
		{
			get
			{
				return fNewLineAfterJoin;
			}
			set
			{
				SetNewLineAfterJoin(value);
			}
		}

		public SQLBuilderConditionFormat JoinConditionFormat
		{
			get
			{
				return fJoinConditionFormat;
			}
			set
			{
				SetJoinConditionFormat(value);
			}
		}
		
		/// <summary>
		/// The join condition format is created with this as parent, and SetJoinConditionFormat
		/// only assigns into it, so JoinConditionFormat returns the same instance for the object's
		/// whole lifetime.
		/// </summary>
		public SQLBuilderFromClauseFormat(UpdatablePersistent AParent) : base(AParent) 
		{
			fNewLineAfterDatasource = false;
			fNewLineAfterJoin = true;
			fJoinConditionFormat = new SQLBuilderConditionFormat(this);			
		}
		
		private void SetNewLineAfterDatasource(bool Value)
		{
			if (fNewLineAfterDatasource != Value) 
			{
				fNewLineAfterDatasource = Value;
				NotifyUpdated();
			}
		}

		private void SetNewLineAfterJoin(bool Value)
		{
			if (fNewLineAfterJoin != Value) 
			{
				fNewLineAfterJoin = Value;
				NotifyUpdated();
			}
		}

		private void SetJoinConditionFormat(SQLBuilderConditionFormat Value)
		{
			fJoinConditionFormat.Assign(Value);
		}

		/// <summary>
		/// Copies the two line-break flags from another SQLBuilderFromClauseFormat between
		/// BeginUpdate and EndUpdate, and sends other sources to the base Assign.
		/// </summary>
		public override void Assign(Object Source)
		{
			if (Source is SQLBuilderFromClauseFormat) 
			{
				BeginUpdate();
				try 
				{
					NewLineAfterDatasource = ((SQLBuilderFromClauseFormat)Source).NewLineAfterDatasource;
					NewLineAfterJoin = ((SQLBuilderFromClauseFormat)Source).NewLineAfterJoin;
				} 
				finally 
				{
					EndUpdate();
				}
			}
			else
				base.Assign(Source);
		}
	}

	/// <summary>
	/// Describes how to format Select expression or arbitrary nested Select expression
	/// </summary>
    public class SQLBuilderSelectFormat : UpdatablePersistent 
	{
		private bool fMainPartsNL;		
		private int fIndentInPart;
		private bool fNewLineAfterPartKeywords;		
		private SQLBuilderItemListFormat fSelListFmt;		
		private SQLBuilderFromClauseFormat fFromFmt;		
		private SQLBuilderConditionFormat fWhereFmt;
		private SQLBuilderItemListFormat fGroupByFmt;
		private SQLBuilderConditionFormat fHavingFmt;
		private int fIndentGlobal;
		private SQLBuilderItemListFormat fOrderByFmt;

		[DefaultValue(0)]
		public int IndentGlobal
		{
			get
			{
				return fIndentGlobal;
			}
			set
			{
				SetIndentGlobal(value);
			}
		}

		[DefaultValue(true)]
		public bool MainPartsFromNewLine
		{
			get
			{
				return fMainPartsNL;
			}
			set
			{
				SetMainPartsNL(value);
			}
		}

		[DefaultValue(2)]
		public int IndentInPart
		{
			get
			{
				return fIndentInPart;
			}
			set
			{
				SetIndentInPart(value);
			}
		}

		[DefaultValue(false)]
		public bool NewLineAfterPartKeywords
		{
			get
			{
				return fNewLineAfterPartKeywords;
			}
			set
			{
				SetNewLineAfterPartKeywords(value);
			}
		}

		public SQLBuilderItemListFormat SelectListFormat
		{
			get
			{
				return fSelListFmt;
			}
			set
			{
				SetSelListFmt(value);
			}
		}

		public SQLBuilderFromClauseFormat FromClauseFormat
		{
			get
			{
				return fFromFmt;
			}
			set
			{
				SetFromFmt(value);
			}
		}

		public SQLBuilderConditionFormat WhereFormat
		{
			get
			{
				return fWhereFmt;
			}
			set
			{
				SetWhereFmt(value);
			}
		}
	
		public SQLBuilderItemListFormat GroupByFormat
		{
			get
			{
				return fGroupByFmt;
			}
			set
			{
				SetGrouByFmt(value);
			}
		}

		public SQLBuilderConditionFormat HavingFormat
		{
			get
			{
				return fHavingFmt;
			}
			set
			{
				SetHavingFmt(value);
			}
		}

		public SQLBuilderItemListFormat OrderByFormat
		{
			get
			{
				return fOrderByFmt;
			}
			set
			{
				SetOrderByFmt(value);
			}
		}

		/// <summary>
		/// Every nested format is created here with this as parent, and the property setters assign
		/// into these instances instead of replacing them, so references taken from the getters
		/// stay valid.
		/// </summary>
		public SQLBuilderSelectFormat(UpdatablePersistent AParent) : base(AParent) 
		{
			fIndentGlobal = 0;
			fMainPartsNL = true;
			fIndentInPart = 2;
			fNewLineAfterPartKeywords = false;
			fSelListFmt = new SQLBuilderItemListFormat(this);
			fFromFmt = new SQLBuilderFromClauseFormat(this);
			fWhereFmt = new SQLBuilderConditionFormat(this);
			fGroupByFmt = new SQLBuilderItemListFormat(this);
			fHavingFmt = new SQLBuilderConditionFormat(this);
			fOrderByFmt = new SQLBuilderItemListFormat(this);
		}

		private void SetIndentGlobal(int Value)
		{
			if (fIndentGlobal != Value) 
			{
				fIndentGlobal = Value;
				NotifyUpdated();
			}
		}

		private void SetFromFmt(SQLBuilderFromClauseFormat Value)
		{
			fFromFmt.Assign(Value);
		}

		private void SetGrouByFmt(SQLBuilderItemListFormat Value)
		{
			fGroupByFmt.Assign(Value);
		}

		private void SetHavingFmt(SQLBuilderConditionFormat Value)
		{
			fHavingFmt.Assign(Value);
		}

		private void SetIndentInPart(int Value)
		{
			if (Value != IndentInPart) 
			{
				fIndentInPart = Value;
				NotifyUpdated();
			}
		}

		private void SetMainPartsNL(bool Value)
		{
			if (Value != MainPartsFromNewLine) 
			{
				fMainPartsNL = Value;
				NotifyUpdated();
			}
		}

		private void SetSelListFmt(SQLBuilderItemListFormat Value)
		{
			fSelListFmt.Assign(Value);
		}

		private void SetWhereFmt(SQLBuilderConditionFormat Value)
		{
			fWhereFmt.Assign(Value);
		}
		
		private void SetNewLineAfterPartKeywords(bool Value)
		{
			if (Value != fNewLineAfterPartKeywords) 
			{
				fNewLineAfterPartKeywords = Value;
				NotifyUpdated();
			}
		}

		/// <summary>
		/// Scalars are copied first, then each nested format through its property setter, which
		/// assigns into the owned instance. base.Assign runs after the if block for every source,
		/// matching or not.
		/// </summary>
		public override void Assign(Object Source)
		{
			if (Source is SQLBuilderSelectFormat) 
			{
				BeginUpdate();
				try 
				{
					MainPartsFromNewLine = ((SQLBuilderSelectFormat)Source).MainPartsFromNewLine;
					NewLineAfterPartKeywords = ((SQLBuilderSelectFormat)Source).NewLineAfterPartKeywords;
					IndentInPart = ((SQLBuilderSelectFormat)Source).IndentInPart;
					IndentGlobal = ((SQLBuilderSelectFormat)Source).IndentGlobal;
					SelectListFormat = ((SQLBuilderSelectFormat)Source).SelectListFormat;
					FromClauseFormat = ((SQLBuilderSelectFormat)Source).FromClauseFormat;
					WhereFormat = ((SQLBuilderSelectFormat)Source).WhereFormat;
					GroupByFormat = ((SQLBuilderSelectFormat)Source).GroupByFormat;
					HavingFormat = ((SQLBuilderSelectFormat)Source).HavingFormat;
					OrderByFormat = ((SQLBuilderSelectFormat)Source).OrderByFormat;
				} 
				finally 
				{
					EndUpdate();
				}
			}
			base.Assign(Source);
		}

		private void SetOrderByFmt(SQLBuilderItemListFormat Value)
		{
			fOrderByFmt.Assign(Value);
		}
	}

	/// <summary>
	/// Base class for SQL builders
	/// </summary>
    public class SQLBuilder : UpdatablePersistent 
	{
		/// <summary>
		/// True just after a line break or at the start of a build. NewLine checks it so that
		/// consecutive NewLine calls give one break, and every Write* call clears it.
		/// </summary>
		private bool fNewLineWasWritten;
		/// <summary>
		/// A space has been requested but not yet written. fSpaceNewLineIndex holds the smallest
		/// new-line index among the Space calls since the last token, and CheckSpaceWritten hands
		/// it to SpaceInternal.
		/// </summary>
		private bool fSpaceWritten;
		private int fSpaceNewLineIndex;
		private int fRightMargin;
		private SQLBuilderSelectFormat fSubFmt;
		private SQLBuilderSelectFormat fMainFmt;
		protected string fNewLine;
		/// <summary>
		/// Indent stack. fIndents holds cumulative indents as boxed doubles, and fIndentIndex
		/// points at the current level, with -1 meaning no indent is open. Slots above the index
		/// are kept and overwritten on the next push.
		/// </summary>
		private int fIndentIndex;
		private ArrayList fIndents = new ArrayList();
		private KeywordFormat fKeywordFormat;
		private SQLBuilderSelectFormat fDerFmt;		
		private IdentQuotation fQuoteIdentifiers;
		private ObjectPrefixSkippingEnum fObjectPrefixSkipping;
		private SQLIdentifiersCollection fDefaultSchemaNames;
		private SQLQualifiedName fDefaultDatabaseName;
		/// <summary>
		/// Accumulated output. WriteStringToResult appends to it by string concatenation, and
		/// BeginBuildInternal resets it.
		/// </summary>
		private string fResult;

		/// <summary>
		/// The right margin as a weight that can be compared with CalcWeight results.
		/// SetRightMargin maps a margin of zero or less to Int32.MaxValue so that no width exceeds
		/// it.
		/// </summary>
		protected double fRightWeight;

		[DefaultValue(80)]
		public int RightMargin
		{
			get
			{
				return fRightMargin; 
			}
			set
			{
				SetRightMargin(value);
			}
		}

		[DefaultValue(KeywordFormat.FirstUpper)]
		public KeywordFormat KeywordFormat
		{
			get
			{
				return fKeywordFormat; 
			}
			set
			{
				SetKeywordFormat(value);
			}
		}

		[DefaultValue(IdentQuotation.IfNeed)]
		public IdentQuotation QuoteIdentifiers
		{
			get
			{
				return fQuoteIdentifiers;
			}
			set
			{
				SetQuoteIdentifiers(value);
			}
		}

		public SQLBuilderSelectFormat MainQueryFormat
		{
			get
			{
				return fMainFmt;
			}
			set
			{
				SetMainFmt(value);
			}
		}

		public SQLBuilderSelectFormat ExpressionsSubQueryFormat
		{
			get
			{
				return fSubFmt;
			}
			set
			{
				SetSubFmt(value);
			}
		}

		public SQLBuilderSelectFormat FromSubQueryFormat
		{
			get
			{
				return fDerFmt;
			}
			set
			{
				SetDerFmt(value);
			}
		}

		[Browsable(false)]
		public SQLQualifiedName DefaultDatabaseName
		{
			get
			{
				return fDefaultDatabaseName;
			}
			set
			{
				SetDefaultDatabaseName(value);
			}
		}

		[Browsable(false)]
		public SQLIdentifiersCollection DefaultSchemaNames
		{
			get
			{
				return fDefaultSchemaNames;
			}
			set
			{
				SetDefaultSchemaNames(value);
			}
		}

		[DefaultValue(ObjectPrefixSkippingEnum.SkipAll)]
		public ObjectPrefixSkippingEnum ObjectPrefixSkipping
		{
			get
			{
				return fObjectPrefixSkipping;
			}
			set
			{
				SetObjectPrefixSkipping(value);
			}
		}

		/// <summary>
		/// fRightWeight is set directly to match fRightMargin, because SetRightMargin only
		/// recomputes it when the value changes. The expression-subquery format is adjusted so that
		/// its main parts, data sources and joins do not start new lines.
		/// </summary>
		public SQLBuilder(UpdatablePersistent AParent) : base(AParent) 
		{
			fQuoteIdentifiers = IdentQuotation.IfNeed;
			fObjectPrefixSkipping = ObjectPrefixSkippingEnum.SkipAll;
			fDefaultDatabaseName = new SQLQualifiedName(null);
			fDefaultSchemaNames = new SQLIdentifiersCollection(null);			
			fResult = "";
			fNewLine = "\r\n";
			fRightMargin = 80;
			fRightWeight = (double)80;
			fIndentIndex = -1;			
			fMainFmt = new SQLBuilderSelectFormat(this);
			fSubFmt = new SQLBuilderSelectFormat(this);
			fSubFmt.MainPartsFromNewLine = false;
			fSubFmt.FromClauseFormat.NewLineAfterDatasource = false;
			fSubFmt.FromClauseFormat.NewLineAfterJoin = false;
			fDerFmt = new SQLBuilderSelectFormat(this);
		}

		/// <summary>
		/// Example: RightMargin 0 gives fRightWeight Int32.MaxValue, so in practice the width check
		/// in SQLBuilderPiped.WriteBuffer never trips and lines are not wrapped.
		/// </summary>
		private void SetRightMargin(int Value)
		{
			if (fRightMargin != Value) 
			{
				fRightMargin = Value;
				if (fRightMargin > 0)
					fRightWeight = (double)fRightMargin;
				else
					fRightWeight = (double)Int32.MaxValue;
				NotifyUpdated();
			}
		}

		private void SetMainFmt(SQLBuilderSelectFormat Value)
		{
			fMainFmt.Assign(Value);
		}

		private void SetSubFmt(SQLBuilderSelectFormat Value)
		{
			fSubFmt.Assign(Value);
		}

		/// <summary>
		/// Stores the given instance itself, so later changes the caller makes to that object show
		/// through FromSubQueryFormat.
		/// </summary>
		private void SetDerFmt(SQLBuilderSelectFormat Value)
		{
			fDerFmt = Value;
		}

		private void SetKeywordFormat(KeywordFormat Value)
		{
			if (fKeywordFormat != Value) 
			{
				fKeywordFormat = Value;
				NotifyUpdated();
			}
		}

		private void SetQuoteIdentifiers(IdentQuotation Value)
		{
			if (fQuoteIdentifiers != Value) 
			{
				fQuoteIdentifiers = Value;
				NotifyUpdated();
			}
		}
		
		protected void WriteStringToResult(string s)
		{
			fResult += s;
		}

		/// <summary>
		/// Emits the held-back space before the next token. The flag is cleared before
		/// SpaceInternal runs, because the base SpaceInternal writes through WriteSymbol, which
		/// calls this method again.
		/// </summary>
		protected void CheckSpaceWritten()
		{
			if (fSpaceWritten) 
			{
				fSpaceWritten = false;
				SpaceInternal(fSpaceNewLineIndex);
			}
		}

		/// <summary>
		/// Returns the cumulative indent at the top of the stack, or 0 when no level is open.
		/// </summary>
		protected double CurrentIndent()
		{
			if (fIndentIndex == -1)
				return 0;
			else
				return (double)fIndents[fIndentIndex];
		}

		/// <summary>
		/// Width of a piece of text; the base counts characters. An override changes the measure
		/// used both for indent padding and for line wrapping in SQLBuilderPiped.
		/// </summary>
		protected virtual double CalcWeight(string ElVal) 
		{
			return ElVal.Length;
		}

		/// <summary>
		/// Pads with enough spaces to cover the current indent: the indent divided by the weight of
		/// one space, rounded up. Example: indent 2.5 with the base weight 1 gives 3 spaces, and
		/// indent 0 writes nothing. The padding goes straight to the result, bypassing the
		/// held-back space and any buffer.
		/// </summary>
		protected void WriteIndent() 
		{
			double indent, charWeight;
			int repeatCount;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			indent = CurrentIndent();
			if (indent > 0)
			{
				charWeight = CalcWeight(" ");
				repeatCount = (int)Math.Ceiling(indent / charWeight);
				sb.Length = repeatCount;
				for (int i=0; i < repeatCount; i++)
					sb[i] = ' ';
				WriteStringToResult(sb.ToString());
			}
		}

		/// <summary>
		/// Pushes a level whose value is the previous level plus AIndent, so levels accumulate.
		/// Example: AddIndent(2) then AddIndent(4) stores 2 and 6, and CurrentIndent returns 6. The
		/// list grows by ten null slots when the new index is past its end.
		/// </summary>
		protected virtual void DoAddIndent(double AIndent)
		{
			fIndentIndex++;
			if (fIndents.Count < fIndentIndex + 1)
			{
				for (int i=0; i < 10; i++)
					fIndents.Add(null);
			}
			if (fIndents.Count < fIndentIndex + 1)
				fIndents.Capacity += 10;

			if (fIndentIndex > 0)
				fIndents[fIndentIndex] = (double)fIndents[fIndentIndex-1] + AIndent;
			else
				fIndents[fIndentIndex] = AIndent;				
		}

		/// <summary>
		/// Pops a level by moving the index only. Calls must pair with earlier pushes: below -1,
		/// CurrentIndent would index the list with a negative value and throw.
		/// </summary>
		protected virtual void DoEndIndent()
		{
			fIndentIndex--;
		}

		protected virtual void BeginBuildInternal() 
		{
			fResult = "";
		}

		protected virtual void EndBuildInternal() 
		{
		}

		/// <summary>
		/// The base hooks write directly to the result, and SQLBuilderPiped overrides them to
		/// record elements instead. The new-line index is ignored here.
		/// </summary>
		protected virtual void SpaceInternal(int ANewLineIndex)
		{
			WriteSymbol(" ");
		}

		/// <summary>
		/// Goes through WriteSymbol, so any held-back space is written before the line break.
		/// </summary>
		protected virtual void NewLineInternal() 
		{
			WriteSymbol(fNewLine);
		}

		/// <summary>
		/// Does nothing in the base builder. Only SQLBuilderPiped records break points.
		/// </summary>
		protected virtual void GoodNewLinePosInternal(int ANewLineIndex) 
		{
		}

		protected virtual void WriteKeywordInternal(string Keyword) 
		{
			WriteStringToResult(Keyword);
		}

		protected virtual void WriteIdentifierInternal(string Identifier) 
		{
			WriteStringToResult(Identifier);
		}

		protected virtual void WriteSymbolInternal(string Symbol) 
		{
			WriteStringToResult(Symbol);
		}
		
		protected virtual void WriteNumberInternal(string ANumber) 
		{
			WriteStringToResult(ANumber);
		}
		
		protected virtual void WriteStringInternal(string AString) 
		{
			WriteStringToResult(AString);
		}

		public string Result
		{
			get {return fResult;}
		}
		
		/// <summary>
		/// Must run before any writing. It resets the result through the virtual hook and empties
		/// the indent stack, so WriteIndent at index -1 writes nothing. It also marks the state as
		/// just after a new line, so a leading NewLine writes nothing.
		/// </summary>
		public void BeginBuild()
		{
			BeginBuildInternal();
			fIndentIndex = -1;
			WriteIndent();
			fNewLineWasWritten = true;
			fSpaceWritten = false;
			fSpaceNewLineIndex = Int32.MaxValue;
		}

		public void EndBuild()
		{
			EndBuildInternal();
		}

		/// <summary>
		/// Writes nothing yet: it marks a space as held back and keeps the smallest new-line index
		/// asked for. Example: Space(3) then Space(1) before the next token yield one space with
		/// index 1.
		/// </summary>
		public void Space(int ANewLineIndex)	
		{
			if (!fSpaceWritten)
			{
				fSpaceWritten = true;
				fSpaceNewLineIndex = ANewLineIndex;
			}
			else
			{
				if (ANewLineIndex < fSpaceNewLineIndex)
					fSpaceNewLineIndex = ANewLineIndex;					
			}
		}

		public virtual void AddIndent(double AIndent) 
		{
			DoAddIndent(AIndent);
		}

		public virtual void EndIndent() 
		{
			DoEndIndent();
		}

		/// <summary>
		/// Skipped when nothing has been written since the last break, so repeated calls give a
		/// single line break. After the break, padding for the current indent level is written.
		/// </summary>
		public void NewLine() 
		{
			if (!fNewLineWasWritten) 
			{
				NewLineInternal();
				WriteIndent();
			}
			fNewLineWasWritten = true;
			fSpaceWritten = false;
		}

		public void NewLineOrSpace(bool ANewLine, int ANewLineIndex)
		{
			if (ANewLine)
				NewLine();
			else
				Space(ANewLineIndex);
		}

		/// <summary>
		/// Marks a place where a line may be broken. In SQLBuilderPiped, a lower ANewLineIndex
		/// usually scores higher as a break point; see CalcCRQual.
		/// </summary>
		public void GoodNewLinePos(int ANewLineIndex)
		{
			GoodNewLinePosInternal(ANewLineIndex);
		}

		/// <summary>
		/// Casing uses the invariant culture, so the result does not depend on the current locale.
		/// FirstUpper and any other value leave the keyword as given.
		/// </summary>
		public void WriteKeyword(string Keyword) 
		{
			CheckSpaceWritten();
			switch (fKeywordFormat)
			{
				case KeywordFormat.UpperCase:
					WriteKeywordInternal(Keyword.ToUpper(CultureInfo.InvariantCulture));
					break;
				case KeywordFormat.LowerCase:
					WriteKeywordInternal(Keyword.ToLower(CultureInfo.InvariantCulture));
					break;
				default:
					WriteKeywordInternal(Keyword);
					break;
			}
			fNewLineWasWritten = false;
		}

		public void WriteKeywordAndSpace(string Keyword, int ANewLineIndex)
		{
			WriteKeyword(Keyword);
			Space(ANewLineIndex);
		}

		/// <summary>
		/// Each Write* method follows the same steps: emit a held-back space, hand the text to its
		/// virtual hook, then clear the new-line flag so that the next NewLine takes effect.
		/// </summary>
		public void WriteIdentifier(string Identifier) 
		{
			CheckSpaceWritten();
			WriteIdentifierInternal(Identifier);
			fNewLineWasWritten = false;
		}

		public void WriteSymbol(string Symbol) 
		{
			CheckSpaceWritten();
			WriteSymbolInternal(Symbol);
			fNewLineWasWritten = false;
		}

		public void WriteNumber(string Number) 
		{
			CheckSpaceWritten();
			WriteNumberInternal(Number);
			fNewLineWasWritten = false;
		}

		public void WriteString(string AString) 
		{
			CheckSpaceWritten();
			WriteStringInternal(AString);
			fNewLineWasWritten = false;
		}

		/// <summary>
		/// Assigns Value into the owned name through Assign rather than storing the reference, then
		/// clears that name's SyntaxProvider. Passing the owned instance itself is skipped by the
		/// reference check.
		/// </summary>
		public void SetDefaultDatabaseName(SQLQualifiedName Value)
		{
			if (fDefaultDatabaseName != Value)
			{
				fDefaultDatabaseName.Assign(Value);
				fDefaultDatabaseName.SyntaxProvider = null;
			}
		}

		public void SetDefaultSchemaNames(SQLIdentifiersCollection Value)
		{
			if (fDefaultSchemaNames != Value)
			{
				fDefaultSchemaNames.Assign(Value);
				fDefaultSchemaNames.SyntaxProvider = null;
			}
		}

		public void SetObjectPrefixSkipping(ObjectPrefixSkippingEnum Value)
		{
			if (fObjectPrefixSkipping != Value)
			{
				fObjectPrefixSkipping = Value;
				NotifyUpdated();
			}
		}
	}
	
	/// <summary>
	/// Describes internal SQL generation element
	/// </summary>
	public class SQLBuilderElement 
	{
		/// <summary>
		/// Kind of element. WriteBuffer writes String and Space, applies AddIndent and EndIndent to
		/// the indent stack, and writes nothing for NewLinePoint.
		/// </summary>
		public SQLBuilderElementType ElementType;
		/// <summary>
		/// Break priority for Space and NewLinePoint elements. A Space with -1 is never chosen as a
		/// break.
		/// </summary>
		public int NewLineIndex;
		public double AddIndent;
		/// <summary>
		/// Width from CalcWeight; zero for break points and indent changes. Val is the measured
		/// text, and ValToWrite is what actually reaches the result.
		/// </summary>
		public double Weight; 
		public string Val;
		public string ValToWrite;
	}
	
	/// <summary>
	/// SQL builder using intermediate DOM, useful when we need to know SQL expression size
	/// </summary>
    public class SQLBuilderPiped : SQLBuilder 
	{
		/// <summary>
		/// Elements not yet written, in output order. WriteBuffer empties it.
		/// </summary>
		private ArrayList fBuf;
		
		public SQLBuilderPiped(UpdatablePersistent AParent) : base(AParent) 
		{
			fBuf = new ArrayList();
		}
		
		/// <summary>
		/// Queues a String element measured on AString. An empty AStringToWrite means AString
		/// itself is written, and every override here passes an empty one.
		/// </summary>
		protected SQLBuilderElement AddNewStringNode(string AString, string AStringToWrite) 
		{
			SQLBuilderElement result = new SQLBuilderElement();
			result.ElementType = SQLBuilderElementType.String;
			result.Val = AString;
			result.Weight = CalcWeight(AString);
			if (AStringToWrite != "")
				result.ValToWrite = AStringToWrite;
			else
				result.ValToWrite = AString;
			fBuf.Add(result);
			return result;
		}
		
		/// <summary>
		/// Scores a break candidate from the width w already used on the line. cvar is the room
		/// left, and below 10 it is squeezed to 10 + cvar/10. Example: margin 80, w 30, index 1
		/// gives cvar 50 and score 50. With w 75, cvar 5 becomes 10.5 and the score is 89.5, so
		/// breaks late in the line and with low indexes score higher.
		/// </summary>
		private double CalcCRQual(ref double w, SQLBuilderElement e) 
		{
			double cvar;
			cvar = fRightWeight - w;
			if (cvar < 10)
				cvar = 10 + cvar / 10;
				
			return 100 - e.NewLineIndex * cvar; 
		}

		/// <summary>
		/// Lays out the buffer one line at a time. Starting from the current indent, it adds
		/// element weights until one would pass fRightWeight. Along the way it scores each break
		/// candidate and keeps the best one. Elements before that break are flushed, then the break
		/// element is removed and replaced by a line break plus indent. This repeats until the
		/// buffer is empty.
		/// </summary>
		protected void WriteBuffer() 
		{
			int i,j;
			double psval,ecst,psnlc;
			SQLBuilderElement tnlspi = null;
			SQLBuilderElement el;
			while (fBuf.Count > 0)
			{
				psnlc=0;
				psval = CurrentIndent();
				tnlspi = null; 
				i = 0;
				while (i < fBuf.Count)
				{
					el = (SQLBuilderElement)fBuf[i];
					if ((el.ElementType == SQLBuilderElementType.Space) || (el.ElementType == SQLBuilderElementType.NewLinePoint)) 
					{
						// Candidates are every NewLinePoint and every Space whose NewLineIndex is
						// not -1. The score uses the width before the element itself is added.
						if ((el.ElementType != SQLBuilderElementType.Space) || (el.NewLineIndex != -1)) 
						{
							ecst = CalcCRQual(ref psval, el);
							// The comparison uses <=, so on equal scores the later candidate wins.
							if ((tnlspi == null) || (psnlc <= ecst)) 
							{
								tnlspi = el;
								psnlc = ecst;
							}
						}
					}
					j = 0;
					ecst = el.Weight;
					// The overflowing element ends the scan, but it and any candidate before it
					// have already been counted.
					if (psval + ecst > fRightWeight)
						j = 1;
					psval = psval + ecst;
					if (j != 0)
						break;
					i++;
				}
				// If the whole buffer fits, no break is used and everything is flushed.
				if (i == fBuf.Count)
					tnlspi = null;
				// With no chosen break, for example when an overflow comes before any candidate,
				// this loop flushes the entire buffer and the line stays longer than the margin.
				while ((fBuf.Count > 0) && ((tnlspi == null) || (fBuf[0] != tnlspi))) 
				{
					el = (SQLBuilderElement)fBuf[0];
					switch (el.ElementType)
					{
						case SQLBuilderElementType.String:
							WriteStringToResult(el.ValToWrite);
							break;
						case SQLBuilderElementType.Space:
							WriteStringToResult(el.ValToWrite);
							break;
						case SQLBuilderElementType.AddIndent:
							DoAddIndent(el.AddIndent);
							break;
						case SQLBuilderElementType.EndIndent:
							DoEndIndent();
							break;
					}
					// delete first element
					fBuf.RemoveAt(0);	
				}
				// The chosen Space or NewLinePoint is dropped instead of written. The new line is
				// indented with the indent left by the AddIndent and EndIndent elements flushed
				// before it.
				if (tnlspi != null) 
				{
					fBuf.RemoveAt(0);	
					WriteStringToResult(fNewLine);
					WriteIndent();
				}
			}
		}
	
		/// <summary>
		/// Clears the buffer along with the result, so elements from an unfinished earlier build
		/// are not written.
		/// </summary>
		protected override void BeginBuildInternal() 
		{
			base.BeginBuildInternal();
			fBuf.Clear();
		}

		/// <summary>
		/// Lays out the remaining elements before the base hook. Until EndBuild runs, Result lacks
		/// everything still buffered.
		/// </summary>
		protected override void EndBuildInternal() 
		{
			WriteBuffer();
			base.EndBuildInternal();
		}

		/// <summary>
		/// The held-back space becomes an element so that WriteBuffer can turn it into a line
		/// break, in which case it is not written.
		/// </summary>
		protected override void SpaceInternal(int ANewLineIndex)
		{
			SQLBuilderElement newItem = new SQLBuilderElement();
			newItem.ElementType = SQLBuilderElementType.Space;
			newItem.NewLineIndex = ANewLineIndex;
			newItem.Weight = CalcWeight(" ");
			newItem.ValToWrite = " ";
			fBuf.Add(newItem);
		}

		/// <summary>
		/// A forced break: all buffered elements are laid out first, then the line break is written
		/// directly. NewLine then pads using the indent left after the buffered indent changes.
		/// </summary>
		protected override void NewLineInternal() 
		{
			// write buffer
			WriteBuffer();
			WriteStringToResult(fNewLine);
		}
		
		protected override void GoodNewLinePosInternal(int ANewLineIndex) 
		{
			SQLBuilderElement newItem = new SQLBuilderElement();
			newItem.ElementType = SQLBuilderElementType.NewLinePoint;
			newItem.NewLineIndex = ANewLineIndex;
			newItem.Weight = 0;
			fBuf.Add(newItem);
		}

		protected override void WriteKeywordInternal(string AKeyword) 
		{
			AddNewStringNode(AKeyword,"");
		}

		protected override void WriteIdentifierInternal(string AIdentifier) 
		{
			AddNewStringNode(AIdentifier,"");
		}

		protected override void WriteSymbolInternal(string ASymbol) 
		{
			AddNewStringNode(ASymbol,"");
		}

		protected override void WriteNumberInternal(string ANumber) 
		{
			AddNewStringNode(ANumber,"");
		}

		protected override void WriteStringInternal(string AString) 
		{
			AddNewStringNode(AString,"");
		}

		/// <summary>
		/// Indent changes are buffered rather than applied at once, so each takes effect in
		/// WriteBuffer at its place in the element stream.
		/// </summary>
		public override void AddIndent(double AIndent) 
		{
			SQLBuilderElement newItem = new SQLBuilderElement();
			newItem.ElementType = SQLBuilderElementType.AddIndent;
			newItem.AddIndent = AIndent;
			newItem.Weight = 0;
			fBuf.Add(newItem);
		}

		public override void EndIndent() 
		{
			SQLBuilderElement newItem = new SQLBuilderElement();
			newItem.ElementType = SQLBuilderElementType.EndIndent;
			newItem.Weight = 0;
			fBuf.Add(newItem);
		}
	}
}
