#region Usings
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine.Aggregates;
#endregion

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// Parses the {…} expressions of a text in interpretation mode: compiles each expression into a list of
    /// postfix commands and runs them against the report (variables, data columns, components, totals).
    /// </summary>
    public partial class StiParser
    {
        #region Fields
        private StiReport report;
        private StiComponent component;
        private string source;
        private List<Token> tokens;
        private int tokenIndex;
        private readonly Dictionary<string, List<StiAsmCommand>> cache = new Dictionary<string, List<StiAsmCommand>>();
        // The values of the arguments while the body of a user function is evaluated, by the names of its arguments.
        private Dictionary<string, object> functionArguments;
        private bool variableValueUsed;

        private static readonly Dictionary<string, Type> staticTypes = new Dictionary<string, Type>
        {
            {"Math", typeof(Math)},
            {"Convert", typeof(Convert)},
            {"string", typeof(string)},
            {"String", typeof(string)},
            {"DateTime", typeof(DateTime)},
            {"TimeSpan", typeof(TimeSpan)},
            {"decimal", typeof(decimal)},
            {"Decimal", typeof(decimal)},
            {"double", typeof(double)},
            {"Double", typeof(double)},
            {"int", typeof(int)},
            {"Int32", typeof(int)},
            {"long", typeof(long)},
            {"Int64", typeof(long)},
            {"bool", typeof(bool)},
            {"Boolean", typeof(bool)},
            {"char", typeof(char)},
            {"Char", typeof(char)},
            {"object", typeof(object)}
        };

        private static readonly string[] systemVariables =
        {
            "Line", "LineThrough", "Today", "Time", "PageNumber", "TotalPageCount", "ReportName", "ReportAlias",
            "ReportAuthor", "ReportDescription", "ReportCreated", "ReportChanged", "Column", "GroupLine", "LineABC",
            "LineRoman", "IsFirstPage", "IsFirstPageThrough", "IsLastPage", "IsLastPageThrough", "PageNofM",
            "PageNofMThrough", "PageNumberThrough", "TotalPageCountThrough"
        };

        private static readonly int[] romanValues = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
        private static readonly string[] romanDigits = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
        #endregion

        #region Token
        private enum TokenType
        {
            Number,
            String,
            Char,
            Identifier,
            Operator,
            End
        }

        private class Token
        {
            public TokenType Type;
            public string Text;
            public object Value;
            public int Position;
            public int Length;

            public override string ToString() => Text;
        }
        #endregion

        #region Methods.Static
        /// <summary>
        /// Gives a report that is interpreted a fresh table of the values of its variables while it runs: empty, so the
        /// parser reads each variable from the dictionary (its value, or its expression) until the report sets it.
        /// </summary>
        public static void PrepareReportVariables(StiReport report)
        {
            if (report != null)
                report.Variables = new System.Collections.Hashtable();
        }

        public static object ParseTextValue(string inputExpression, StiComponent component)
        {
            return ParseTextValue(inputExpression, component, component, null);
        }

        public static object ParseTextValue(string inputExpression, StiComponent component, StiParserParameters parameters)
        {
            return ParseTextValue(inputExpression, component, component, parameters);
        }

        /// <summary>
        /// Evaluates a text with {…} expressions. A text that is one expression gives its value; otherwise the
        /// parts are joined to a string. With ReturnAsmList set, the compiled commands are returned instead.
        /// </summary>
        public static object ParseTextValue(string inputExpression, StiComponent component, object sender, StiParserParameters parameters)
        {
            if (inputExpression == null) return null;

            var parser = parameters?.Parser ?? new StiParser();
            if (parameters != null) parameters.Parser = parser;

            // Compiled texts depend on the component (names, the band of a total), so the cache serves one component.
            if (parser.component != component)
                parser.cache.Clear();

            parser.component = component;
            parser.report = component?.Report;

            var asm = parser.CompileText(inputExpression);
            if (parameters != null && parameters.ReturnAsmList)
                return asm;

            return parser.ExecuteAsm(asm);
        }

        /// <summary>
        /// As above; <paramref name="variableValueUsed"/> tells whether a variable of the report was read. With
        /// <paramref name="returnNullOnError"/> an expression that does not parse or run gives null.
        /// </summary>
        public static object ParseTextValue(string inputExpression, StiComponent component, object sender, ref bool variableValueUsed,
            bool returnAsmList, bool returnNullOnError)
        {
            var parameters = new StiParserParameters { ReturnAsmList = returnAsmList, Parser = new StiParser() };
            try
            {
                return ParseTextValue(inputExpression, component, sender, parameters);
            }
            catch when (returnNullOnError)
            {
                return null;
            }
            finally
            {
                variableValueUsed |= parameters.Parser.variableValueUsed;
            }
        }

        /// <summary>
        /// Evaluates an expression property of a report object, in the context of the report.
        /// </summary>
        public static object ParseTextValue(StiReport report, StiExpression expression)
        {
            if (expression == null) return null;

            var parser = new StiParser
            {
                report = report
            };
            return parser.ExecuteAsm(parser.CompileText(expression.Value));
        }

        public static StiParserException CheckExpression(string script, StiComponent component)
        {
            return CheckExpression(script, component, true, null);
        }

        public static StiParserException CheckExpression(string script, StiComponent component, bool useAliases)
        {
            return CheckExpression(script, component, useAliases, null);
        }

        /// <summary>
        /// Compiles the text and returns the first error, or null when it compiles.
        /// </summary>
        public static StiParserException CheckExpression(string script, StiComponent component, bool useAliases, Type returnType)
        {
            return CheckExpression(script, component, useAliases, returnType, null);
        }

        /// <summary>
        /// As above, compiled by the parser of the parameters where they give one.
        /// </summary>
        public static StiParserException CheckExpression(string script, StiComponent component, bool useAliases, Type returnType, StiParserParameters parameters)
        {
            try
            {
                var parser = parameters?.Parser ?? new StiParser();
                parser.component = component;
                parser.report = component?.Report;
                parser.CompileText(script);
                return null;
            }
            catch (StiParserException exception)
            {
                return exception;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs compiled commands (a List of StiAsmCommand) or, given a string, the expression it holds.
        /// </summary>
        public object ExecuteAsm(object objAsmList)
        {
            if (objAsmList is string text)
            {
                var trimmed = text.Trim();
                objAsmList = trimmed.StartsWith("{") && trimmed.EndsWith("}")
                    ? CompileText(text)
                    : CompileExpression(text, 0);
            }

            var asmList = objAsmList as List<StiAsmCommand>;
            if (asmList == null) return objAsmList;

            var stack = new Stack<object>();
            foreach (var command in asmList)
                Execute(command, stack);

            return stack.Count > 0 ? stack.Pop() : null;
        }
        #endregion

        #region Methods.Compile
        private List<StiAsmCommand> CompileText(string text)
        {
            if (cache.TryGetValue(text, out var cached))
                return cached;

            var asm = new List<StiAsmCommand>();
            var parts = 0;
            var position = 0;
            var plain = new StringBuilder();

            while (position < text.Length)
            {
                var start = text.IndexOf('{', position);
                if (start < 0)
                {
                    plain.Append(text, position, text.Length - position);
                    break;
                }

                plain.Append(text, position, start - position);
                var end = FindClosingBrace(text, start);
                if (end < 0)
                    throw new StiParserException("'}' expected.", ParserErrorCode.SyntaxError, start, 1);

                if (plain.Length > 0)
                    AddPart(asm, new List<StiAsmCommand> { new StiAsmCommand(StiAsmCommandType.PushValue, plain.ToString()) }, ref parts, true);
                plain.Clear();

                var code = text.Substring(start + 1, end - start - 1);
                AddPart(asm, CompileExpression(code, start + 1), ref parts, false);

                position = end + 1;
            }

            if (plain.Length > 0 || parts == 0)
                AddPart(asm, new List<StiAsmCommand> { new StiAsmCommand(StiAsmCommandType.PushValue, plain.ToString()) }, ref parts, true);

            cache[text] = asm;
            return asm;
        }

        private static void AddPart(List<StiAsmCommand> asm, List<StiAsmCommand> part, ref int parts, bool isText)
        {
            if (parts > 0 && !isText)
            {
                // Joins as text: the part is turned to a string before the concatenation.
                part.Add(new StiAsmCommand(StiAsmCommandType.Cast, typeof(string)));
            }

            asm.AddRange(part);
            if (parts > 0)
                asm.Add(new StiAsmCommand(StiAsmCommandType.Add));
            parts++;
        }

        private static int FindClosingBrace(string text, int start)
        {
            var depth = 0;
            for (var index = start; index < text.Length; index++)
            {
                var ch = text[index];
                if (ch == '"' || ch == '\'')
                {
                    index++;
                    while (index < text.Length && text[index] != ch)
                    {
                        if (text[index] == '\\') index++;
                        index++;
                    }
                    continue;
                }
                if (ch == '{') depth++;
                else if (ch == '}' && --depth == 0) return index;
            }
            return -1;
        }

        private List<StiAsmCommand> CompileExpression(string code, int offset)
        {
            var savedSource = source;
            var savedTokens = tokens;
            var savedIndex = tokenIndex;
            try
            {
                source = code;
                tokens = Tokenize(code, offset);
                tokenIndex = 0;

                var asm = new List<StiAsmCommand>();
                ParseTernary(asm);
                if (Current.Type != TokenType.End)
                    throw Error($"Unexpected symbol '{Current.Text}'.", ParserErrorCode.UnexpectedSymbol, Current, Current.Text);

                return asm;
            }
            finally
            {
                source = savedSource;
                tokens = savedTokens;
                tokenIndex = savedIndex;
            }
        }

        private Token Current => tokens[tokenIndex];

        private Token Next()
        {
            var token = tokens[tokenIndex];
            if (token.Type != TokenType.End) tokenIndex++;
            return token;
        }

        private bool IsOperator(string text)
        {
            return Current.Type == TokenType.Operator && Current.Text == text;
        }

        private void Expect(string text)
        {
            if (!IsOperator(text))
                throw Error($"'{text}' expected.", ParserErrorCode.SyntaxError, Current, text);
            Next();
        }

        private static StiParserException Error(string message, ParserErrorCode code, Token token, params object[] arguments)
        {
            return new StiParserException(message, code, token.Position, token.Length, arguments);
        }

        private void ParseTernary(List<StiAsmCommand> asm)
        {
            ParseBinary(asm, 0);
            if (!IsOperator("?")) return;

            Next();
            var whenTrue = new List<StiAsmCommand>();
            ParseTernary(whenTrue);
            Expect(":");
            var whenFalse = new List<StiAsmCommand>();
            ParseTernary(whenFalse);
            asm.Add(new StiAsmCommand(StiAsmCommandType.Ternary, whenTrue, whenFalse));
        }

        private static readonly string[][] binaryLevels =
        {
            new[] {"||"},
            new[] {"&&"},
            new[] {"==", "!="},
            new[] {"<", "<=", ">", ">="},
            new[] {"+", "-"},
            new[] {"*", "/", "%"}
        };

        private void ParseBinary(List<StiAsmCommand> asm, int level)
        {
            if (level == binaryLevels.Length)
            {
                ParseUnary(asm);
                return;
            }

            ParseBinary(asm, level + 1);
            while (Current.Type == TokenType.Operator && binaryLevels[level].Contains(Current.Text))
            {
                var op = Next();
                if (op.Text == "&&" || op.Text == "||")
                {
                    var right = new List<StiAsmCommand>();
                    ParseBinary(right, level + 1);
                    asm.Add(new StiAsmCommand(op.Text == "&&" ? StiAsmCommandType.And : StiAsmCommandType.Or, right) { Position = op.Position });
                    continue;
                }

                ParseBinary(asm, level + 1);
                asm.Add(new StiAsmCommand(GetBinaryType(op.Text)) { Position = op.Position });
            }
        }

        private static StiAsmCommandType GetBinaryType(string op)
        {
            switch (op)
            {
                case "+": return StiAsmCommandType.Add;
                case "-": return StiAsmCommandType.Sub;
                case "*": return StiAsmCommandType.Mult;
                case "/": return StiAsmCommandType.Div;
                case "%": return StiAsmCommandType.Mod;
                case "==": return StiAsmCommandType.CompareEqual;
                case "!=": return StiAsmCommandType.CompareNotEqual;
                case "<": return StiAsmCommandType.CompareLeft;
                case "<=": return StiAsmCommandType.CompareLeftEqual;
                case ">": return StiAsmCommandType.CompareRight;
                default: return StiAsmCommandType.CompareRightEqual;
            }
        }

        private void ParseUnary(List<StiAsmCommand> asm)
        {
            if (IsOperator("-") || IsOperator("!") || IsOperator("+"))
            {
                var op = Next();
                ParseUnary(asm);
                if (op.Text != "+")
                    asm.Add(new StiAsmCommand(op.Text == "-" ? StiAsmCommandType.Neg : StiAsmCommandType.Not));
                return;
            }

            // A cast: (type)value
            if (IsOperator("(") && tokens[tokenIndex + 1].Type == TokenType.Identifier &&
                staticTypes.TryGetValue(tokens[tokenIndex + 1].Text, out var castType) &&
                tokens[tokenIndex + 2].Type == TokenType.Operator && tokens[tokenIndex + 2].Text == ")")
            {
                tokenIndex += 3;
                ParseUnary(asm);
                asm.Add(new StiAsmCommand(StiAsmCommandType.Cast, castType));
                return;
            }

            ParsePostfix(asm);
        }

        private void ParsePostfix(List<StiAsmCommand> asm)
        {
            ParsePrimary(asm);
            while (true)
            {
                if (IsOperator("."))
                {
                    Next();
                    var name = Next();
                    if (name.Type != TokenType.Identifier)
                        throw Error("Identifier expected.", ParserErrorCode.SyntaxError, name);

                    if (IsOperator("("))
                    {
                        var count = ParseArguments(asm);
                        asm.Add(new StiAsmCommand(StiAsmCommandType.PushMethod, name.Text, null, count + 1) { Position = name.Position });
                    }
                    else
                        asm.Add(new StiAsmCommand(StiAsmCommandType.PushProperty, name.Text) { Position = name.Position });
                }
                else if (IsOperator("["))
                {
                    Next();
                    ParseTernary(asm);
                    Expect("]");
                    asm.Add(new StiAsmCommand(StiAsmCommandType.PushIndex));
                }
                else return;
            }
        }

        private int ParseArguments(List<StiAsmCommand> asm)
        {
            Expect("(");
            var count = 0;
            if (!IsOperator(")"))
            {
                while (true)
                {
                    ParseTernary(asm);
                    count++;
                    if (!IsOperator(",")) break;
                    Next();
                }
            }
            Expect(")");
            return count;
        }

        private List<List<StiAsmCommand>> ParseArgumentLists()
        {
            Expect("(");
            var lists = new List<List<StiAsmCommand>>();
            if (!IsOperator(")"))
            {
                while (true)
                {
                    var list = new List<StiAsmCommand>();
                    ParseTernary(list);
                    lists.Add(list);
                    if (!IsOperator(",")) break;
                    Next();
                }
            }
            Expect(")");
            return lists;
        }

        private void ParsePrimary(List<StiAsmCommand> asm)
        {
            var token = Current;
            switch (token.Type)
            {
                case TokenType.Number:
                case TokenType.String:
                case TokenType.Char:
                    Next();
                    asm.Add(new StiAsmCommand(StiAsmCommandType.PushValue, token.Value) { Position = token.Position });
                    return;

                case TokenType.Identifier:
                    ParseName(asm);
                    return;

                case TokenType.Operator when token.Text == "(":
                    Next();
                    ParseTernary(asm);
                    Expect(")");
                    return;

                default:
                    throw Error(token.Type == TokenType.End ? "Expression expected." : $"Unexpected symbol '{token.Text}'.",
                        ParserErrorCode.UnexpectedSymbol, token);
            }
        }

        private void ParseName(List<StiAsmCommand> asm)
        {
            var first = Next();
            var name = first.Text;

            switch (name)
            {
                case "true": asm.Add(new StiAsmCommand(StiAsmCommandType.PushValue, true)); return;
                case "false": asm.Add(new StiAsmCommand(StiAsmCommandType.PushValue, false)); return;
                case "null": asm.Add(new StiAsmCommand(StiAsmCommandType.PushValue, null)); return;
            }

            // Function call: Name(...) or Totals.Name(...)
            var isTotals = false;
            if (name == "Totals" && IsOperator(".") && tokens[tokenIndex + 1].Type == TokenType.Identifier)
            {
                isTotals = true;
                Next();
                first = Next();
                name = first.Text;
            }
            if (IsOperator("("))
            {
                ParseFunction(asm, first, isTotals);
                return;
            }

            // Static members of well-known types: Math.PI, DateTime.Now, string.Format(...)
            if (staticTypes.TryGetValue(name, out var type) && IsOperator("."))
            {
                Next();
                var member = Next();
                if (IsOperator("("))
                {
                    var count = ParseArguments(asm);
                    asm.Add(new StiAsmCommand(StiAsmCommandType.PushStaticMethod, type, member.Text, count) { Position = member.Position });
                }
                else
                    asm.Add(new StiAsmCommand(StiAsmCommandType.PushStaticProperty, type, member.Text) { Position = member.Position });
                return;
            }

            if (ParseReportName(asm, first))
                return;

            throw Error($"The name '{name}' does not exist in the current context.", ParserErrorCode.NameDoesNotExistInCurrentContext, first, name);
        }

        /// <summary>
        /// Resolves a name from the report: a variable (of the dictionary or a value set by name on the report), a system variable, Source.Column, Component.Source.Column
        /// or a component.
        /// </summary>
        private bool ParseReportName(List<StiAsmCommand> asm, Token first)
        {
            var name = first.Text;
            var dictionary = report?.Dictionary;

            if (functionArguments != null && functionArguments.TryGetValue(name, out var argument))
            {
                asm.Add(new StiAsmCommand(StiAsmCommandType.PushValue, argument) { Position = first.Position });
                return true;
            }

            if (dictionary?.Variables[name] != null || report?.Variables?.ContainsKey(name) == true)
            {
                asm.Add(new StiAsmCommand(StiAsmCommandType.PushVariable, name) { Position = first.Position });
                return true;
            }

            if (systemVariables.Contains(name))
            {
                asm.Add(new StiAsmCommand(StiAsmCommandType.PushSystemVariable, name) { Position = first.Position });
                return true;
            }

            var dataSource = dictionary?.DataSources[name];
            if (dataSource != null && TryParseColumn(asm, dataSource, null, null))
                return true;

            // Name.Child….Column of a business object: the current object of the (child) business object, whose
            // property the column then reads.
            var businessObject = dictionary?.BusinessObjects[name];
            if (businessObject != null)
            {
                while (IsOperator(".") && tokens[tokenIndex + 1].Type == TokenType.Identifier && businessObject.BusinessObjects[tokens[tokenIndex + 1].Text] != null)
                {
                    businessObject = businessObject.BusinessObjects[tokens[tokenIndex + 1].Text];
                    tokenIndex += 2;
                }
                asm.Add(new StiAsmCommand(StiAsmCommandType.PushValue, businessObject) { Position = first.Position });
                asm.Add(new StiAsmCommand(StiAsmCommandType.PushProperty, nameof(StiBusinessObject.Current)) { Position = first.Position });
                return true;
            }

            var comp = report?.GetComponentByName(name);
            if (comp != null)
            {
                var band = GetAggregateDataBand(comp);
                // Component.Source.Column: a column read through the band the total runs over.
                if (IsOperator(".") && tokens[tokenIndex + 1].Type == TokenType.Identifier)
                {
                    var source = dictionary?.DataSources[tokens[tokenIndex + 1].Text];
                    if (source != null)
                    {
                        var saved = tokenIndex;
                        Next();
                        Next();
                        if (TryParseColumn(asm, source, comp, band))
                            return true;
                        tokenIndex = saved;
                    }
                }

                asm.Add(new StiAsmCommand(StiAsmCommandType.PushComponent, comp, band) { Position = first.Position });
                return true;
            }

            return false;
        }

        private bool TryParseColumn(List<StiAsmCommand> asm, StiDataSource dataSource, StiComponent aggregateComponent, StiDataBand aggregateDataBand)
        {
            if (!IsOperator(".") || tokens[tokenIndex + 1].Type != TokenType.Identifier)
                return false;

            // Source.Relation….Column: the names of parent relations come before the column of the parent source.
            var path = dataSource.Name;
            var relationNames = new List<string>();
            var columnSource = dataSource;
            var columnToken = tokens[tokenIndex + 1];
            while (columnSource.Columns[columnToken.Text] == null && columnSource.GetParentDataSource(columnToken.Text) != null &&
                   tokens[tokenIndex + 2].Type == TokenType.Operator && tokens[tokenIndex + 2].Text == "." && tokens[tokenIndex + 3].Type == TokenType.Identifier)
            {
                relationNames.Add(columnToken.Text);
                path += "." + columnToken.Text;
                columnSource = columnSource.GetParentDataSource(columnToken.Text);
                tokenIndex += 2;
                columnToken = tokens[tokenIndex + 1];
            }
            if (columnSource.Columns[columnToken.Text] == null)
                throw Error($"'{columnSource.Name}' does not contain a definition for '{columnToken.Text}'.", ParserErrorCode.ItemDoesNotContainDefinition, columnToken, columnSource.Name, columnToken.Text);

            tokenIndex += 2;
            var info = new StiParserDataSourceFieldInfo
            {
                DataSource = dataSource,
                RelationNames = relationNames,
                ColumnName = columnToken.Text,
                AggregateComponent = aggregateComponent,
                AggregateDataBand = aggregateDataBand
            };
            asm.Add(new StiAsmCommand(StiAsmCommandType.PushDataSourceField, $"{path}.{columnToken.Text}", info) { Position = columnToken.Position });
            return true;
        }

        private void ParseFunction(List<StiAsmCommand> asm, Token nameToken, bool isTotals)
        {
            var name = nameToken.Text;
            StiFunctionType functionType;
            if (Enum.TryParse(name, false, out functionType) && StiAggregateFunctionFactory.GetInfo(functionType) != null)
            {
                ParseAggregate(asm, nameToken, functionType, isTotals);
                return;
            }

            if (name == "IIF")
            {
                var count = ParseArguments(asm);
                if (count != 3)
                    throw Error("IIF takes 3 arguments.", ParserErrorCode.FunctionHasInvalidArguments, nameToken, "IIF", 3);
                asm.Add(new StiAsmCommand(StiAsmCommandType.PushFunction, StiFunctionType.IIF, null, 3) { Position = nameToken.Position });
                return;
            }

            // A function of the report's dictionary whose body is an expression (a script body needs the compiled report).
            var userFunction = report?.Dictionary?.UserFunctions.ToList()
                .FirstOrDefault(f => f.Name == name && f.ScriptMode == StiFunctionScriptMode.Expression);
            if (userFunction != null)
            {
                var count = ParseArguments(asm);
                if (count != userFunction.Arguments.Count)
                    throw Error($"{name} takes {userFunction.Arguments.Count} arguments.", ParserErrorCode.FunctionHasInvalidArguments, nameToken, name, userFunction.Arguments.Count);
                asm.Add(new StiAsmCommand(StiAsmCommandType.PushFunction, StiFunctionType.Unknown, userFunction, count) { Position = nameToken.Position });
                return;
            }

            throw Error($"The name '{name}' does not exist in the current context.", ParserErrorCode.NameDoesNotExistInCurrentContext, nameToken, name);
        }

        /// <summary>
        /// Compiles a total: the component (named or, if not, the band of the text) comes first, then each
        /// argument as a PushValue holding its own compiled code, then the function.
        /// </summary>
        private void ParseAggregate(List<StiAsmCommand> asm, Token nameToken, StiFunctionType functionType, bool isTotals)
        {
            var arguments = ParseArgumentLists();

            StiAsmCommand target = null;
            if (arguments.Count > 0 && arguments[0].Count == 1 &&
                (arguments[0][0].Type == StiAsmCommandType.PushComponent ||
                 arguments[0][0].Type == StiAsmCommandType.PushDataSourceField &&
                 (arguments[0][0].Parameter2 as StiParserDataSourceFieldInfo)?.AggregateComponent != null))
            {
                target = arguments[0][0];
                arguments.RemoveAt(0);
            }

            StiDataBand dataBand;
            if (target == null)
            {
                // A total outside any band of rows (a report title or summary) runs over the data band of its
                // column, or else over the first data band of the report.
                var owner = GetImplicitComponent(component) ?? GetReportDataBand(arguments);
                dataBand = GetAggregateDataBand(owner);
                target = new StiAsmCommand(StiAsmCommandType.PushComponent, owner, dataBand) { IsImplicitComponent = true };
            }
            else if (target.Type == StiAsmCommandType.PushComponent)
                dataBand = target.Parameter2 as StiDataBand;
            else
            {
                // Component.Source.Column: the column is also the value of a total that needs one.
                var fieldInfo = (StiParserDataSourceFieldInfo)target.Parameter2;
                dataBand = fieldInfo.AggregateDataBand;
                if (arguments.Count == 0 && StiAggregateFunctionFactory.GetInfo(functionType).RequiresArgument)
                {
                    var field = new StiParserDataSourceFieldInfo { DataSource = fieldInfo.DataSource, RelationNames = fieldInfo.RelationNames, ColumnName = fieldInfo.ColumnName };
                    arguments.Add(new List<StiAsmCommand> { new StiAsmCommand(StiAsmCommandType.PushDataSourceField, target.Parameter1, field) });
                }
            }

            asm.Add(target);
            foreach (var argument in arguments)
                asm.Add(new StiAsmCommand(StiAsmCommandType.PushValue, argument));

            // Parameter2 holds the data band the total runs over.
            asm.Add(new StiAsmCommand(StiAsmCommandType.PushFunction, functionType, dataBand, arguments.Count + 1)
            {
                IsTotalsCall = isTotals,
                Position = nameToken.Position
            });
        }

        /// <summary>
        /// The band a total without a named component runs over: the nearest data band or group header around
        /// the text, or the data band of the header or footer band around it.
        /// </summary>
        private static StiComponent GetImplicitComponent(StiComponent comp)
        {
            var parent = comp as StiContainer ?? comp?.Parent;
            while (parent != null && !(parent is StiPage))
            {
                if (parent is StiDataBand || parent is StiGroupHeaderBand)
                    return parent;

                if (parent is StiHeaderBand header)
                    return StiHeaderBandV2Builder.GetMaster(header);

                if (parent is StiFooterBand footer)
                    return StiFooterBandV2Builder.GetMaster(footer);

                if (parent is StiGroupFooterBand)
                {
                    // As the engine pairs them: the first group footer after the data band closes the innermost
                    // group header before it, the next one the group around it, and so on.
                    var comps = parent.Parent.Components;
                    var index = comps.IndexOf(parent) - 1;
                    var level = 0;
                    for (; index >= 0 && !(comps[index] is StiDataBand); index--)
                    {
                        if (comps[index] is StiGroupFooterBand) level++;
                    }
                    for (index--; index >= 0; index--)
                    {
                        if (comps[index] is StiGroupHeaderBand groupHeader)
                        {
                            if (level-- == 0) return groupHeader;
                        }
                        else if (comps[index] is StiBand && !(comps[index] is StiHeaderBand) && !(comps[index] is StiChildBand))
                            break;
                    }
                    return null;
                }

                parent = parent.Parent;
            }
            return null;
        }

        private StiDataBand GetReportDataBand(List<List<StiAsmCommand>> arguments)
        {
            var field = arguments.Count > 0 ? arguments[0].Find(c => c.Type == StiAsmCommandType.PushDataSourceField) : null;
            var dataSourceName = (field?.Parameter2 as StiParserDataSourceFieldInfo)?.DataSource?.Name;

            StiDataBand first = null;
            foreach (StiComponent comp in report?.GetComponents() ?? new StiComponentsCollection())
            {
                if (!(comp is StiDataBand dataBand)) continue;
                if (dataSourceName != null && dataBand.DataSourceName == dataSourceName) return dataBand;
                if (first == null) first = dataBand;
            }
            return first;
        }

        private static StiDataBand GetAggregateDataBand(StiComponent comp)
        {
            if (comp is StiDataBand dataBand) return dataBand;
            if (comp is StiGroupHeaderBand groupHeader) return groupHeader.GetDataBand();
            return null;
        }
        #endregion

        #region Methods.Tokenize
        private static List<Token> Tokenize(string code, int offset)
        {
            var list = new List<Token>();
            var index = 0;
            while (true)
            {
                while (index < code.Length && char.IsWhiteSpace(code[index])) index++;
                if (index >= code.Length) break;

                var start = index;
                var ch = code[index];
                var token = new Token { Position = offset + start };

                if (char.IsDigit(ch) || ch == '.' && index + 1 < code.Length && char.IsDigit(code[index + 1]))
                {
                    while (index < code.Length && (char.IsDigit(code[index]) || code[index] == '.')) index++;
                    var number = code.Substring(start, index - start);
                    var suffix = index < code.Length ? char.ToLowerInvariant(code[index]) : '\0';
                    if ("mdfl".IndexOf(suffix) >= 0 && suffix != '\0') index++;

                    token.Type = TokenType.Number;
                    if (suffix == 'm') token.Value = decimal.Parse(number, CultureInfo.InvariantCulture);
                    else if (suffix == 'd' || suffix == 'f' || number.Contains(".")) token.Value = double.Parse(number, CultureInfo.InvariantCulture);
                    else if (suffix == 'l' || !int.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out var intValue))
                        token.Value = long.Parse(number, CultureInfo.InvariantCulture);
                    else token.Value = intValue;
                }
                else if (ch == '"' || ch == '\'' || ch == '@' && index + 1 < code.Length && code[index + 1] == '"')
                {
                    var verbatim = ch == '@';
                    if (verbatim) index++;
                    var quote = code[index++];
                    var sb = new StringBuilder();
                    while (true)
                    {
                        if (index >= code.Length)
                            throw new StiParserException("Newline in constant.", ParserErrorCode.SyntaxError, offset + start, index - start);
                        var c = code[index++];
                        if (c == quote)
                        {
                            if (verbatim && index < code.Length && code[index] == quote) { sb.Append(quote); index++; continue; }
                            break;
                        }
                        if (c == '\\' && !verbatim && index < code.Length)
                        {
                            var e = code[index++];
                            switch (e)
                            {
                                case 'n': sb.Append('\n'); break;
                                case 'r': sb.Append('\r'); break;
                                case 't': sb.Append('\t'); break;
                                case '0': sb.Append('\0'); break;
                                default: sb.Append(e); break;
                            }
                            continue;
                        }
                        sb.Append(c);
                    }
                    token.Type = quote == '"' ? TokenType.String : TokenType.Char;
                    token.Value = quote == '"' ? sb.ToString() : (sb.Length > 0 ? sb[0] : '\0');
                }
                else if (char.IsLetter(ch) || ch == '_')
                {
                    while (index < code.Length && (char.IsLetterOrDigit(code[index]) || code[index] == '_')) index++;
                    token.Type = TokenType.Identifier;
                }
                else
                {
                    var two = index + 1 < code.Length ? code.Substring(index, 2) : null;
                    if (two == "==" || two == "!=" || two == "<=" || two == ">=" || two == "&&" || two == "||")
                        index += 2;
                    else if ("+-*/%<>!?:.,()[]".IndexOf(ch) >= 0)
                        index++;
                    else
                        throw new StiParserException($"Unexpected symbol '{ch}'.", ParserErrorCode.UnexpectedSymbol, offset + start, 1, ch);
                    token.Type = TokenType.Operator;
                }

                token.Text = code.Substring(start, index - start);
                token.Length = index - start;
                list.Add(token);
            }

            // Three end tokens let the parser look ahead without bounds checks.
            for (var i = 0; i < 3; i++)
                list.Add(new Token { Type = TokenType.End, Text = string.Empty, Position = offset + code.Length });

            return list;
        }
        #endregion

        #region Methods.Execute
        private void Execute(StiAsmCommand command, Stack<object> stack)
        {
            switch (command.Type)
            {
                case StiAsmCommandType.PushValue:
                    stack.Push(command.Parameter1);
                    break;

                case StiAsmCommandType.PushVariable:
                    stack.Push(GetVariableValue((string)command.Parameter1));
                    break;

                case StiAsmCommandType.PushSystemVariable:
                    stack.Push(GetSystemVariable((string)command.Parameter1));
                    break;

                case StiAsmCommandType.PushComponent:
                    stack.Push(command.Parameter1);
                    break;

                case StiAsmCommandType.PushDataSourceField:
                    {
                        var info = (StiParserDataSourceFieldInfo)command.Parameter2;
                        var value = info.DataSource.GetParentData(info.RelationNames, info.ColumnName);
                        stack.Push(value == DBNull.Value ? null : value);
                        break;
                    }

                case StiAsmCommandType.PushFunction:
                    stack.Push(ExecuteFunction(command, PopArguments(stack, command.ArgsCount)));
                    break;

                case StiAsmCommandType.PushStaticMethod:
                    stack.Push(InvokeMethod((Type)command.Parameter1, null, (string)command.Parameter2, PopArguments(stack, command.ArgsCount), command));
                    break;

                case StiAsmCommandType.PushStaticProperty:
                    stack.Push(GetMember((Type)command.Parameter1, null, (string)command.Parameter2, command));
                    break;

                case StiAsmCommandType.PushMethod:
                    {
                        var args = PopArguments(stack, command.ArgsCount);
                        var target = args[0];
                        if (target == null)
                            throw new StiParserException("Object reference not set to an instance of an object.", ParserErrorCode.FieldMethodOrPropertyNotFound, command.Position, 0);
                        stack.Push(InvokeMethod(target.GetType(), target, (string)command.Parameter1, args.Skip(1).ToArray(), command));
                        break;
                    }

                case StiAsmCommandType.PushProperty:
                    {
                        var target = stack.Pop();
                        if (target == null)
                            throw new StiParserException("Object reference not set to an instance of an object.", ParserErrorCode.FieldMethodOrPropertyNotFound, command.Position, 0);
                        stack.Push(GetMember(target.GetType(), target, (string)command.Parameter1, command));
                        break;
                    }

                case StiAsmCommandType.PushIndex:
                    {
                        var index = stack.Pop();
                        var target = stack.Pop();
                        if (target is string str) stack.Push(str[Convert.ToInt32(index)]);
                        else if (target is IList list) stack.Push(list[Convert.ToInt32(index)]);
                        else if (target is IDictionary dictionary) stack.Push(dictionary[index]);
                        else stack.Push(InvokeMethod(target.GetType(), target, "get_Item", new[] { index }, command));
                        break;
                    }

                case StiAsmCommandType.Neg:
                    stack.Push(Arithmetic(StiAsmCommandType.Sub, 0, stack.Pop()));
                    break;

                case StiAsmCommandType.Not:
                    stack.Push(!Convert.ToBoolean(stack.Pop()));
                    break;

                case StiAsmCommandType.And:
                    stack.Push(Convert.ToBoolean(stack.Pop()) && Convert.ToBoolean(ExecuteAsm(command.Parameter1)));
                    break;

                case StiAsmCommandType.Or:
                    stack.Push(Convert.ToBoolean(stack.Pop()) || Convert.ToBoolean(ExecuteAsm(command.Parameter1)));
                    break;

                case StiAsmCommandType.Ternary:
                    stack.Push(ExecuteAsm(Convert.ToBoolean(stack.Pop()) ? command.Parameter1 : command.Parameter2));
                    break;

                case StiAsmCommandType.Cast:
                    {
                        var value = stack.Pop();
                        var type = (Type)command.Parameter1;
                        // A cast to an integer type drops the fraction, as in C#.
                        if ((value is double || value is float || value is decimal) &&
                            (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte)))
                            value = Math.Truncate(Convert.ToDecimal(value));
                        stack.Push(type == typeof(string) ? value?.ToString() ?? string.Empty : StiReport.ChangeType(value, type, true));
                        break;
                    }

                default:
                    {
                        var right = stack.Pop();
                        var left = stack.Pop();
                        stack.Push(command.Type >= StiAsmCommandType.CompareEqual
                            ? Compare(command.Type, left, right)
                            : Arithmetic(command.Type, left, right));
                        break;
                    }
            }
        }

        private static object[] PopArguments(Stack<object> stack, int count)
        {
            var args = new object[count];
            for (var index = count - 1; index >= 0; index--)
                args[index] = stack.Pop();
            return args;
        }

        private object GetVariableValue(string name)
        {
            variableValueUsed = true;
            if (report.Variables.ContainsKey(name))
                return report[name];

            var variable = report.Dictionary.Variables[name];
            if (variable.InitBy == StiVariableInitBy.Expression)
                return Range.IsRangeType(variable.Type) ? variable.EvalExpression(report) : ExecuteAsm(CompileExpression(variable.Value, 0));

            return variable.ValueObject;
        }

        private object GetSystemVariable(string name)
        {
            switch (name)
            {
                case "Today":
                    return DateTime.Today;

                case "Time":
                    return DateTime.Now;

                case "Line":
                case "LineThrough":
                    return GetLine();

                case "LineABC":
                    {
                        // 1 is A, 26 is Z, 27 is AA.
                        var letters = string.Empty;
                        for (var number = GetLine(); number > 0; number = (number - 1) / 26)
                            letters = (char)('A' + (number - 1) % 26) + letters;
                        return letters;
                    }

                case "LineRoman":
                    {
                        var roman = new StringBuilder();
                        var number = GetLine();
                        for (var index = 0; index < romanValues.Length; index++)
                        {
                            for (; number >= romanValues[index]; number -= romanValues[index])
                                roman.Append(romanDigits[index]);
                        }
                        return roman.ToString();
                    }

                case "GroupLine":
                    {
                        var band = GetLineBand();
                        return band == null ? 1 : report?.Engine?.GetGroupLine(band) ?? band.Position + 1;
                    }

                case "Column":
                    return report?.Engine?.Column ?? 1;

                case "IsFirstPage":
                    return report?.PageNumber == 1;

                case "IsFirstPageThrough":
                    return report?.PageNumberThrough == 1;

                case "IsLastPage":
                    return report != null && report.PageNumber == report.TotalPageCount;

                case "IsLastPageThrough":
                    return report != null && report.PageNumberThrough == report.TotalPageCountThrough;

                case "PageNofM":
                    return report == null ? null : GetPageNofM(report.PageNumber, report.TotalPageCount);

                case "PageNofMThrough":
                    return report == null ? null : GetPageNofM(report.PageNumberThrough, report.TotalPageCountThrough);

                default:
                    {
                        // Page numbers, report name and the like are read from the report itself.
                        var property = report?.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                        return property?.GetValue(report, null);
                    }
            }
        }

        /// <summary>
        /// The data band whose row the component shows: the nearest data band, or the component itself.
        /// </summary>
        private StiDataBand GetLineBand()
        {
            return component != null ? StiAggregatesHelper.GetNearestDataBand(component) ?? component as StiDataBand : null;
        }

        private int GetLine()
        {
            var band = GetLineBand();
            return band != null ? band.Position + 1 : 1;
        }

        /// <summary>
        /// The "Page {0} of {1}" text of the language; without a language the key.
        /// </summary>
        private static string GetPageNofM(int pageNumber, int totalPageCount)
        {
            var format = StiLocalization.Get("Report", "PageNofM");
            return format.Contains("{0}") ? string.Format(format, pageNumber, totalPageCount) : format;
        }

        private object ExecuteFunction(StiAsmCommand command, object[] args)
        {
            var functionType = (StiFunctionType)command.Parameter1;
            if (functionType == StiFunctionType.IIF)
                return Convert.ToBoolean(args[0]) ? args[1] : args[2];

            if (command.Parameter2 is StiUserFunction userFunction)
                return ExecuteUserFunction(userFunction, args);

            if (report != null && StiAggregatesHelper.TryGetValue(report, command, out var registered))
                return registered;

            return CalculateAggregate(StiAggregateFunctionFactory.GetInfo(functionType), args, command.Parameter2 as StiDataBand);
        }

        /// <summary>
        /// Evaluates the body of a user function with its arguments named by the function's argument names.
        /// </summary>
        private object ExecuteUserFunction(StiUserFunction userFunction, object[] args)
        {
            var parser = new StiParser
            {
                report = report,
                component = component,
                functionArguments = new Dictionary<string, object>()
            };
            for (var index = 0; index < args.Length; index++)
                parser.functionArguments[userFunction.Arguments[index].Name] = args[index];

            return parser.ExecuteAsm(userFunction.Script);
        }

        /// <summary>
        /// Runs a total over the rows of the data band: the rows of the group that is being rendered when the total
        /// belongs to a group header (a total in a group header or footer), the rows of the page for a page total,
        /// the rows up to the current one for a running total, else all rows. The condition and the arguments are
        /// run for each row.
        /// </summary>
        private object CalculateAggregate(StiAggregateFunctionInfo info, object[] args, StiDataBand dataBand)
        {
            var firstRow = 0;
            var lastRow = int.MaxValue;
            if (args[0] is StiGroupHeaderBand groupHeader && report?.Engine != null &&
                report.Engine.TryGetGroupRows(groupHeader, out var groupFirst, out var groupLast))
            {
                firstRow = groupFirst;
                lastRow = groupLast;
            }

            // A page total runs over the rows placed on the page; a running total from the first row (of the page,
            // for a page running total) to the current row.
            if (dataBand != null && info.IsPage && report?.Engine != null && report.Engine.TryGetPageRows(dataBand, out var pageFirst, out var pageLast))
            {
                firstRow = pageFirst;
                lastRow = pageLast;
            }
            if (dataBand != null && info.IsRunning)
            {
                firstRow = !info.IsPage ? 0 : lastRow < firstRow ? dataBand.Position : firstRow;
                lastRow = dataBand.Position;
            }

            var function = StiAggregateFunctionFactory.CreateService(info, false);
            function.Init();

            var index = 1;
            var argument = info.RequiresArgument ? args[index++] : null;
            var argument2 = info.IsTwoArguments ? args[index++] : null;
            var condition = info.IsCondition ? args[index] : null;

            if (dataBand != null)
            {
                var position = dataBand.Position;
                try
                {
                    dataBand.First();
                    if (firstRow > 0)
                        dataBand.Position = firstRow;
                    for (var row = firstRow; row <= lastRow && row < dataBand.Count && !dataBand.IsEof; row++)
                    {
                        if (condition == null || Convert.ToBoolean(ExecuteAsm(condition)))
                        {
                            var value = argument != null ? ExecuteAsm(argument) : null;
                            if (argument2 != null && function is StiTwoArgumentAggregateFunctionService two)
                                two.CalcItem(value, ExecuteAsm(argument2));
                            else
                                function.CalcItem(value);
                        }
                        dataBand.Next();
                    }
                }
                finally
                {
                    dataBand.Position = position;
                    dataBand.IsEof = false;
                }
            }

            return StiReport.ChangeType(function.GetValue(), function.GetResultType(), true);
        }
        #endregion

        #region Methods.Operators
        private static bool IsNumber(object value)
        {
            return value is int || value is long || value is short || value is byte || value is sbyte ||
                value is uint || value is ulong || value is ushort || value is decimal || value is double || value is float;
        }

        private static bool IsIntegral(object value)
        {
            return IsNumber(value) && !(value is decimal || value is double || value is float);
        }

        private static object Arithmetic(StiAsmCommandType op, object left, object right)
        {
            if (op == StiAsmCommandType.Add && (left is string || right is string))
                return Convert.ToString(left, CultureInfo.CurrentCulture) + Convert.ToString(right, CultureInfo.CurrentCulture);

            if (left is DateTime leftDate)
            {
                if (right is DateTime rightDate && op == StiAsmCommandType.Sub) return leftDate - rightDate;
                if (right is TimeSpan span) return op == StiAsmCommandType.Sub ? leftDate - span : leftDate + span;
            }
            if (left is TimeSpan leftSpan && right is TimeSpan rightSpan)
                return op == StiAsmCommandType.Sub ? leftSpan - rightSpan : leftSpan + rightSpan;

            if (left == null || right == null)
                return null;

            if (left is char) left = (int)(char)left;
            if (right is char) right = (int)(char)right;

            if (!IsNumber(left) || !IsNumber(right))
                throw new StiParserException($"Operator '{op}' cannot be applied to operands of type '{left.GetType().Name}' and '{right.GetType().Name}'.",
                    ParserErrorCode.OperatorCannotBeApplied, -1, 0, op, left.GetType().Name, right.GetType().Name);

            if (left is decimal || right is decimal)
                return Calc(Convert.ToDecimal(left), Convert.ToDecimal(right), op);

            if (left is double || right is double || left is float || right is float)
            {
                double a = Convert.ToDouble(left), b = Convert.ToDouble(right);
                switch (op)
                {
                    case StiAsmCommandType.Add: return a + b;
                    case StiAsmCommandType.Sub: return a - b;
                    case StiAsmCommandType.Mult: return a * b;
                    case StiAsmCommandType.Div: return a / b;
                    default: return a % b;
                }
            }

            var result = Calc(Convert.ToInt64(left), Convert.ToInt64(right), op);
            if (left is int && right is int && result >= int.MinValue && result <= int.MaxValue)
                return (int)result;
            return result;
        }

        private static decimal Calc(decimal a, decimal b, StiAsmCommandType op)
        {
            switch (op)
            {
                case StiAsmCommandType.Add: return a + b;
                case StiAsmCommandType.Sub: return a - b;
                case StiAsmCommandType.Mult: return a * b;
                case StiAsmCommandType.Div: return a / b;
                default: return a % b;
            }
        }

        private static long Calc(long a, long b, StiAsmCommandType op)
        {
            switch (op)
            {
                case StiAsmCommandType.Add: return a + b;
                case StiAsmCommandType.Sub: return a - b;
                case StiAsmCommandType.Mult: return a * b;
                case StiAsmCommandType.Div:
                    if (b == 0) throw new StiParserException("Division by zero.", ParserErrorCode.DivisionByZero, -1, 0);
                    return a / b;
                default: return a % b;
            }
        }

        private static bool Compare(StiAsmCommandType op, object left, object right)
        {
            int result;
            if (left == null || right == null)
            {
                if (op == StiAsmCommandType.CompareEqual) return left == right;
                if (op == StiAsmCommandType.CompareNotEqual) return left != right;
                return false;
            }

            if (IsNumber(left) && IsNumber(right))
            {
                if (IsIntegral(left) && IsIntegral(right))
                    result = Convert.ToInt64(left).CompareTo(Convert.ToInt64(right));
                else if (left is decimal || right is decimal)
                    result = Convert.ToDecimal(left).CompareTo(Convert.ToDecimal(right));
                else
                    result = Convert.ToDouble(left).CompareTo(Convert.ToDouble(right));
            }
            else if (left is string leftText && right is string rightText)
                result = string.CompareOrdinal(leftText, rightText);
            else if (op == StiAsmCommandType.CompareEqual || op == StiAsmCommandType.CompareNotEqual)
                result = Equals(left, right) ? 0 : 1;
            else if (left is IComparable comparable && left.GetType() == right.GetType())
                result = comparable.CompareTo(right);
            else
                throw new StiParserException($"Operator '{op}' cannot be applied to operands of type '{left.GetType().Name}' and '{right.GetType().Name}'.",
                    ParserErrorCode.OperatorCannotBeApplied, -1, 0, op, left.GetType().Name, right.GetType().Name);

            switch (op)
            {
                case StiAsmCommandType.CompareEqual: return result == 0;
                case StiAsmCommandType.CompareNotEqual: return result != 0;
                case StiAsmCommandType.CompareLeft: return result < 0;
                case StiAsmCommandType.CompareLeftEqual: return result <= 0;
                case StiAsmCommandType.CompareRight: return result > 0;
                default: return result >= 0;
            }
        }
        #endregion

        #region Methods.Reflection
        private static object GetMember(Type type, object target, string name, StiAsmCommand command)
        {
            var flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);

            var property = type.GetProperty(name, flags);
            if (property != null && property.GetIndexParameters().Length == 0)
                return property.GetValue(target, null);

            var field = type.GetField(name, flags);
            if (field != null)
                return field.GetValue(target);

            throw new StiParserException($"'{type.Name}' does not contain a definition for '{name}'.",
                ParserErrorCode.FieldMethodOrPropertyNotFound, command.Position, name.Length, type.Name, name);
        }

        /// <summary>
        /// Calls the public method with the given name whose parameters take the arguments (converted when needed).
        /// </summary>
        private static object InvokeMethod(Type type, object target, string name, object[] args, StiAsmCommand command)
        {
            var flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            var methods = type.GetMethods(flags).Where(m => m.Name == name && m.GetParameters().Length == args.Length).ToList();

            // An exact match of the argument types is preferred to a converting one.
            var exact = methods.FirstOrDefault(m => m.GetParameters().Select((p, i) => args[i] == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok));
            if (exact != null)
                return exact.Invoke(target, args);

            foreach (var method in methods)
            {
                try
                {
                    var parameters = method.GetParameters();
                    var converted = args.Select((a, i) => StiReport.ChangeType(a, parameters[i].ParameterType, true)).ToArray();
                    return method.Invoke(target, converted);
                }
                catch (InvalidCastException)
                {
                }
                catch (FormatException)
                {
                }
            }

            throw new StiParserException($"'{type.Name}' does not contain a method '{name}' that takes {args.Length} arguments.",
                ParserErrorCode.FieldMethodOrPropertyNotFound, command.Position, name.Length, type.Name, name, args.Length);
        }
        #endregion
    }
}
