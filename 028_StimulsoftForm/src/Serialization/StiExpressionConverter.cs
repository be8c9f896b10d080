/*
 * Converts an expression tree to and from a format-specific node type TResult. Subclasses supply
 * node creation and the reading and writing of named properties. To serialize, Visit calls Accept,
 * which dispatches to the matching VisitX method; that method builds a node with New and writes
 * each child through Visit, and Visit then stamps the node with its expression name. To
 * deserialize, ReverseVisit reads that name and calls a creator delegate, bound by reflection in
 * the static constructor to the matching ReverseVisitX method. That method reads child nodes and
 * reverse-visits them. Two per-instance maps keep parameter identity across a tree: one parameter
 * object always gets one generated id, and one id always maps back to one parameter object.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Stimulsoft.Form.Expressions;
using Stimulsoft.Form.Expressions.Ast;

namespace Stimulsoft.Form.Serialization
{
    internal abstract class StiExpressionConverter<TResult> : IStiExpressionVisitor<TResult>, IStiExpressionReverseVisitor<TResult>
    {
        #region Fields
        /// <summary>
        /// Property key under which a parameter's generated id is stored.
        /// </summary>
        private static readonly string ParameterIdPropertyName = "ID";
        /// <summary>
        /// Static, so each closed TResult type has one copy, filled once by the static constructor.
        /// It maps the exact CLR type of an expression to its serialized name.
        /// </summary>
        private static readonly Dictionary<Type, string> expressionNamesTable =
            new Dictionary<Type, string>();
        /// <summary>
        /// Maps a serialized name to an open-instance delegate over the matching ReverseVisit
        /// method. The converter instance is passed as the first argument when the delegate is
        /// called.
        /// </summary>
        private static readonly Dictionary<string, Func<StiExpressionConverter<TResult>, TResult, StiExpression>> expressionCreatorsTable =
            new Dictionary<string, Func<StiExpressionConverter<TResult>, TResult, StiExpression>>();
        /// <summary>
        /// Gives each parameter object one id for the life of this converter. All references to
        /// that parameter, such as a function argument and its uses in the body, are written with
        /// the same id.
        /// </summary>
        private readonly Dictionary<StiParameterExpression, string> idFromParameter =
            new Dictionary<StiParameterExpression, string>();
        /// <summary>
        /// The first node with a given id creates the parameter; later nodes with that id reuse it,
        /// so all references resolve to one object.
        /// </summary>
        private readonly Dictionary<string, StiParameterExpression> parameterFromId =
            new Dictionary<string, StiParameterExpression>();
        #endregion

        /// <summary>
        /// New makes an empty node, and the WriteProperty overloads add a named child holding a
        /// string, a nested node or a raw value.
        /// </summary>
        protected abstract TResult New();
        protected abstract void WriteExpressionName(TResult target, string name);
        protected abstract void WriteProperty(TResult target, string propertyName, string propertyValue);
        protected abstract void WriteProperty(TResult target, string propertyName, TResult propertyValue);
        protected abstract void WriteProperty(TResult target, string propertyName, object propertyValue);
        /// <summary>
        /// Readers return the stored expression name, a nested node, a string, or a value converted
        /// to a requested type.
        /// </summary>
        protected abstract string ReadExpressionName(TResult source);
        protected abstract TResult ReadProperty(TResult source, string propertyName);
        protected abstract string ReadStringProperty(TResult source, string propertyName);
        protected abstract object ReadPropertyAsType(TResult source, string propertyName, Type typeToReadAs);
        /// <summary>
        /// Every error raised by this class goes through here, so each format reports its own
        /// exception type. The one exception is VisitConstant's NotImplementedException.
        /// </summary>
        protected abstract Exception NewException(string message, Exception innerException = null);

        #region IStiExpressionVisitor + IStiExpressionReverseVisitor
        /// <summary>
        /// The name is written after the VisitX method has filled in the properties. A subclass
        /// must therefore be able to name a node that already has content.
        /// </summary>
        public TResult Visit(StiExpression expression)
        {
            var result = expression.Accept(this);
            WriteExpressionName(result, GetExpressionName(expression));
            return result;
        }

        /// <summary>
        /// Only int and decimal constants are handled; any other type throws. The type is stored as
        /// FullName, for example "System.Int32", which GetTypeFromTypeName resolves again on read.
        /// </summary>
        public TResult VisitConstant(StiConstantExpression constant)
        {
            if (constant.Type != typeof(int) && constant.Type != typeof(decimal))
                throw new NotImplementedException();
            var result = New();
            WriteProperty(result, "Type", constant.Type.FullName);
            WriteProperty(result, "Value", constant.Value);
            return result;
        }

        /// <summary>
        /// The first visit of a parameter assigns a fresh GUID string as its id; later visits of
        /// the same object reuse it.
        /// </summary>
        public TResult VisitParameter(StiParameterExpression parameter)
        {
            // PERF: dictionary has no GetOrAdd-like method, so this kind of construction is used.
            if (!idFromParameter.ContainsKey(parameter))
                idFromParameter[parameter] = GenerateParameterId();

            var result = New();
            WriteProperty(result, "Type", parameter.Type.FullName);
            WriteProperty(result, ParameterIdPropertyName, idFromParameter[parameter]);
            return result;
        }

        /// <summary>
        /// Both children go through Visit, so each nested node carries its own expression name for
        /// ReverseVisit to read.
        /// </summary>
        public TResult VisitNumberColumn(StiNumberColumnExpression numberColumn)
        {
            var result = New();
            WriteProperty(result, "ColumnIndex", Visit(numberColumn.ColumnIndex));
            WriteProperty(result, "Table", Visit(numberColumn.Table));
            return result;
        }

        public TResult VisitNumberColumnMax(StiNumberColumnMaxExpression numberColumnMax)
        {
            var result = New();
            WriteProperty(result, "NumberColumn", Visit(numberColumnMax.NumberColumn));
            return result;
        }

        public TResult VisitNumberColumnSum(StiNumberColumnSumExpression numberColumnSum)
        {
            var result = New();
            WriteProperty(result, "NumberColumn", Visit(numberColumnSum.NumberColumn));
            return result;
        }

        public TResult VisitNumberCell(StiNumberCellExpression numberCell)
        {
            var result = New();
            WriteProperty(result, "RowIndex", Visit(numberCell.RowIndex));
            WriteProperty(result, "NumberColumn", Visit(numberCell.NumberColumn));
            return result;
        }

        public TResult VisitNumberCellValue(StiNumberCellValueExpression numberCellValue)
        {
            var result = New();
            WriteProperty(result, "NumberCell", Visit(numberCellValue.NumberCell));
            return result;
        }

        /// <summary>
        /// The argument is a parameter, so it gets the same id as every reference to it inside the
        /// body.
        /// </summary>
        public TResult VisitFunction(StiFunctionExpression function)
        {
            var result = New();
            WriteProperty(result, "Argument", Visit(function.Argument));
            WriteProperty(result, "Body", Visit(function.Body));
            return result;
        }

        /// <summary>
        /// An unknown name makes GetExpressionCreator throw before any property is read.
        /// </summary>
        public StiExpression ReverseVisit(TResult source)
        {
            var name = ReadExpressionName(source);
            return GetExpressionCreator(name)(this, source);
        }

        /// <summary>
        /// The type is read first because the value has to be converted into that type.
        /// </summary>
        public StiConstantExpression ReverseVisitConstant(TResult source)
        {
            var typeName = ReadStringProperty(source, "Type");
            var type = GetTypeFromTypeName(typeName);

            var value = ReadPropertyAsType(source, "Value", type);
            return new StiConstantExpression(value, type);
        }

        /// <summary>
        /// Type is read only for an id not seen before. Later nodes with that id return the cached
        /// object without looking at their own Type.
        /// </summary>
        public StiParameterExpression ReverseVisitParameter(TResult source)
        {
            var id = ReadStringProperty(source, ParameterIdPropertyName);
            if (!parameterFromId.ContainsKey(id))
            {
                var typeName = ReadStringProperty(source, "Type");
                var type = GetTypeFromTypeName(typeName);
                parameterFromId[id] = new StiParameterExpression(type);
            }

            return parameterFromId[id];
        }

        /// <summary>
        /// The constructor takes the table first and the column index second, the reverse of the
        /// order in which VisitNumberColumn writes them.
        /// </summary>
        public StiNumberColumnExpression ReverseVisitNumberColumn(TResult source)
        {
            var columnIndex = ReadProperty(source, "ColumnIndex");
            var table = ReadProperty(source, "Table");

            var reversedColumnIndex = ReverseVisit(columnIndex);
            var reversedTable = ReverseVisit(table);
            return new StiNumberColumnExpression(reversedTable, reversedColumnIndex);
        }

        public StiNumberColumnMaxExpression ReverseVisitNumberColumnMax(TResult source)
        {
            var numberColumn = ReadProperty(source, "NumberColumn");

            var reversedNumberColumn = ReverseVisit(numberColumn);
            return new StiNumberColumnMaxExpression(reversedNumberColumn);
        }

        public StiNumberColumnSumExpression ReverseVisitNumberColumnSum(TResult source)
        {
            var numberColumn = ReadProperty(source, "NumberColumn");

            var reversedNumberColumn = ReverseVisit(numberColumn);
            return new StiNumberColumnSumExpression(reversedNumberColumn);
        }

        /// <summary>
        /// The constructor takes the column first and the row index second.
        /// </summary>
        public StiNumberCellExpression ReverseVisitNumberCell(TResult source)
        {
            var numberColumn = ReadProperty(source, "NumberColumn");
            var rowIndex = ReadProperty(source, "RowIndex");

            var reversedNumberColumn = ReverseVisit(numberColumn);
            var reversedRowIndex = ReverseVisit(rowIndex);
            return new StiNumberCellExpression(reversedNumberColumn, reversedRowIndex);
        }

        public StiNumberCellValueExpression ReverseVisitNumberCellValue(TResult source)
        {
            var numberCell = ReadProperty(source, "NumberCell");

            var reversedNumberCell = ReverseVisit(numberCell);
            return new StiNumberCellValueExpression(reversedNumberCell);
        }

        /// <summary>
        /// The argument node is cast to a parameter, so a node of any other kind throws
        /// InvalidCastException.
        /// </summary>
        public StiFunctionExpression ReverseVisitFunction(TResult source)
        {
            var argument = ReadProperty(source, "Argument");
            var body = ReadProperty(source, "Body");

            var reversedArgument = (StiParameterExpression)ReverseVisit(argument);
            var reversedBody = ReverseVisit(body);
            return new StiFunctionExpression(reversedArgument, reversedBody);
        }

        /// <summary>
        /// Lookup uses the exact runtime type, so a subclass of a registered expression type is not
        /// found and throws.
        /// </summary>
        private string GetExpressionName(StiExpression expression)
        {
            var type = expression.GetType();
            if (!expressionNamesTable.ContainsKey(type))
            {
                throw NewException($"Expression of type \"{type.Name}\" cannot be serialized: " +
                                   $"corresponding name was not found.");
            }

            return expressionNamesTable[type];
        }

        /// <summary>
        /// Returns a new GUID string on each call, for example 36 characters including hyphens.
        /// </summary>
        private static string GenerateParameterId()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Type.GetType resolves names such as "System.Int32". A null result raises NewException
        /// inside the try; the catch then wraps that exception, or any exception thrown by GetType,
        /// in a second NewException with the same message.
        /// </summary>
        private Type GetTypeFromTypeName(string typeName)
        {
            try
            {
                var result = Type.GetType(typeName);
                if (result == null)
                {
                    throw NewException($"{GetType().Name} failed to deserialize expression: " +
                                       $"type \"{typeName}\" was not found.");
                }

                return result;
            }
            catch (Exception e)
            {
                throw NewException($"{GetType().Name} failed to deserialize expression: " +
                                   $"type \"{typeName}\" was not found.", e);
            }
        }

        private Func<StiExpressionConverter<TResult>, TResult, StiExpression> GetExpressionCreator(string expressionName)
        {
            if (!expressionCreatorsTable.ContainsKey(expressionName))
            {
                throw NewException($"Expression of type \"{expressionName}\" cannot be deserialized: " +
                                   $"corresponding creator was not found.");
            }

            return expressionCreatorsTable[expressionName];
        }

        /// <summary>
        /// Finds the public method "ReverseVisit" + name, so "Constant" binds ReverseVisitConstant.
        /// The name must match such a method exactly. Binding an instance method to a Func whose
        /// first parameter is the converter gives an open-instance delegate. A return type like
        /// StiConstantExpression fits StiExpression through reference covariance. Dictionary.Add
        /// throws on a duplicate type or name, so each may be registered only once.
        /// </summary>
        private static void Register(Type type, string name)
        {
            var method = typeof(StiExpressionConverter<TResult>).GetMethod($"ReverseVisit{name}");

            expressionNamesTable.Add(type, name);
            var expressionCreator =
                (Func<StiExpressionConverter<TResult>, TResult, StiExpression>)method.CreateDelegate(
                    typeof(Func<StiExpressionConverter<TResult>, TResult, StiExpression>));
            expressionCreatorsTable.Add(name, expressionCreator);
        }
        #endregion

        protected StiExpressionConverter()
        {
        }

        /// <summary>
        /// Runs once per closed TResult type. A new expression kind needs a Register line here, a
        /// VisitX method and a ReverseVisitX method whose suffix matches the registered name.
        /// </summary>
        static StiExpressionConverter()
        {
            Register(typeof(StiConstantExpression), "Constant");
            Register(typeof(StiParameterExpression), "Parameter");
            Register(typeof(StiNumberColumnExpression), "NumberColumn");
            Register(typeof(StiNumberColumnMaxExpression), "NumberColumnMax");
            Register(typeof(StiNumberColumnSumExpression), "NumberColumnSum");
            Register(typeof(StiNumberCellExpression), "NumberCell");
            Register(typeof(StiNumberCellValueExpression), "NumberCellValue");
            Register(typeof(StiFunctionExpression), "Function");
        }
    }
}
