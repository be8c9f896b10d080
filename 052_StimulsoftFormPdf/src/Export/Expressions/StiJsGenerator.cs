using Stimulsoft.Base.Drawing;
using Stimulsoft.Form.Helpers;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.JsLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Stimulsoft.Form.Pdf.Export.Expressions
{
    internal static class StiJsGenerator
    {
        #region JS strings
        #region String functions
        const string DoubleQuote = "\"";

        const string Backslash = @"\";
        #endregion

        #region Aggregate functions for numbers
        const string Count = @"function Count(numbersArray) {
    return numbersArray.length;
}";

        const string Max = @"function Max(numbersArray) {
    return Math.max.apply(null, numbersArray);
}";

        const string Min = @"function Min(numbersArray) {
    return Math.min.apply(null, numbersArray);
}";

        const string Sum = @"function Sum(numbersArray) {
    return numbersArray.reduce(function (a, b){return a + b;}, 0);
}";
        #endregion

        #region Cell, Col, Row functions
        const string Cell = @"function Cell(columnIndex, rowIndex, tableName) {
    --rowIndex;
    --columnIndex;
    if(tableName === undefined) { tableName = stiGlobalData.defaultTableName; }
    var suitableCells = stiGlobalData.cells.filter(function(cell){ return cell.tableName === tableName && cell.rowIndex === rowIndex && cell.columnIndex === columnIndex; });
    var cellNumberBoxName = suitableCells[0].cellName;
    return parseFloat(this.getField(cellNumberBoxName).value);
}";

        const string Col = @"function Col(columnId, tableName) {
    if(tableName === undefined) { tableName = stiGlobalData.defaultTableName; }
    
    if(typeof columnId === 'string') {
        var cellsWithColumnLabel = stiGlobalData.cells.filter(function(cell){ return cell.tableName === tableName && cell.columnLabel === columnId });
        var minColumnIndex = Math.min.apply(null, cellsWithColumnLabel.map(function(cell) { return cell.columnIndex; }));
        var suitableCells = cellsWithColumnLabel.filter(function(cell) { return cell.columnIndex === minColumnIndex; });
    }
    else if (typeof columnId === 'number') {
        --columnId;
        var suitableCells = stiGlobalData.cells.filter(function(cell){ return cell.tableName === tableName && cell.columnIndex === columnId; });
    }

    if(Number.isInteger(stiGlobalData.currentRowForColFunction) ){
        var suitableCell = suitableCells.filter(function(cell){ return cell.rowIndex === stiGlobalData.currentRowForColFunction; })[0];
        return parseFloat(this.getField(suitableCell.cellName).value);
    }
    else{
        return suitableCells.map(function(cell) { return parseFloat(this.getField(cell.cellName).value); });
    }
}";

        const string Row = @"function Row(rowId, tableName) {
    if(tableName === undefined) { tableName = stiGlobalData.defaultTableName; }
    
    if(typeof rowId === 'string') {
        var cellsWithRowLabel = stiGlobalData.cells.filter(function(cell){ return cell.tableName === tableName && cell.rowLabel === rowId });
        var minRowIndex = Math.min.apply(null, cellsWithRowLabel.map(function(cell) { return cell.rowIndex; }));
        var suitableCells = cellsWithRowLabel.filter(function(cell) { return cell.rowIndex === minRowIndex; });
    }
    else if (typeof rowId === 'number') {
        --rowId;
        var suitableCells = stiGlobalData.cells.filter(function(cell){ return cell.tableName === tableName && cell.rowIndex === rowId });
    }
    return suitableCells.map(function(cell) { return parseFloat(this.getField(cell.cellName).value); });
}";
        #endregion

        #region Total function
        const string Total = @"function Total(totalsFieldId, tableName) {
    if(tableName === undefined) { tableName = stiGlobalData.defaultTableName; }
    
    if(typeof totalsFieldId === 'string')
        var suitableTotalsFields = stiGlobalData.totals.filter(function(totalsField){ return totalsField.tableName === tableName && totalsField.label === totalsFieldId });
    else if (typeof totalsFieldId === 'number') {
        --totalsFieldId;
        var suitableTotalsFields = stiGlobalData.totals.filter(function(totalsField){ return totalsField.tableName === tableName && totalsField.index === totalsFieldId });
    }
    var totalsFieldName = suitableTotalsFields[0].fieldName;
    return this.getField(totalsFieldName).value;
}";
        #endregion

        #region Value functions
        const string ValueNumber = @"function ValueNumber(fieldId) {
    return parseFloat(this.getField(fieldId).value);
}";

        const string Value = @"function Value(fieldId) {
    if (stiGlobalData.labelElementValuesForDependants[fieldId] !== undefined)
        return stiGlobalData.labelElementValuesForDependants[fieldId];

    var ssEntry = stiGlobalData.singleSelections.filter(function(sse){ return sse.name === fieldId; })[0];
    if (ssEntry !== undefined) {
        var group = this.getField(ssEntry.name);
        var selectedOptionText = ssEntry.options.filter(function(text, optionIndex){ return group.isBoxChecked(optionIndex) == true; })[0];
        if (selectedOptionText !== undefined)
            return selectedOptionText;
        if (ssEntry.customOptionTextBoxName !== undefined && group.isBoxChecked(ssEntry.options.length) == true)
            return this.getField(ssEntry.customOptionTextBoxName).value;
        return '';
    }

    var msEntry = stiGlobalData.multipleSelections.filter(function(mse){ return mse.name === fieldId; })[0];
    if (msEntry !== undefined) {
        var selectedOptions = msEntry.options.filter(function(option){ return this.getField(option.name).value !== 'Off'; });
        var selectedOptionTexts = selectedOptions.map(function(option){ return option.text; });
        if (msEntry.customOptionTextBoxName !== undefined && this.getField(msEntry.customOptionName).value !== 'Off')
            selectedOptionTexts.push(this.getField(msEntry.customOptionTextBoxName).value);
        return selectedOptionTexts.join();
    }

    return this.getField(fieldId).value;
}";
        #endregion

        #region Number and datetime format functions
        const string MaybeApplyFormat_D02DD73041C = @"function MaybeApplyFormat_D02DD73041C(obj) {
    if (typeof obj !== 'number')
        return obj;

    var decimalDigits = stiGlobalData.labelElementDecimalDigits;
    if (typeof decimalDigits !== 'number' || decimalDigits < 0 || decimalDigits > 100)
        decimalDigits = 0;

    var numberString = obj.toFixed(decimalDigits);
    if (!Number.isFinite(obj) || obj <= -1e21 || 1e21 <= obj)
        return numberString;

    var leftmostSeparatorIndex = 1;
    if (obj < 0)
        leftmostSeparatorIndex = leftmostSeparatorIndex + 1;

    var decimalSeparatorIndex = numberString.indexOf(""."");
    if (decimalSeparatorIndex === -1)
        decimalSeparatorIndex = numberString.length;
    else
        numberString = numberString.replace(""."", stiGlobalData.labelElementDecimalSeparator);

    var currentSeparatorIndex = decimalSeparatorIndex - 3;

    while (leftmostSeparatorIndex <= currentSeparatorIndex) {
        numberString =
            numberString.slice(0, currentSeparatorIndex)
          + stiGlobalData.labelElementThousandsSeparator
          + numberString.slice(currentSeparatorIndex);

        currentSeparatorIndex -= 3;
    }

    return numberString;
}";

        const string FormatDateTime_54FA3F1A27 = @"function FormatDateTime_54FA3F1A27(dateTime, formatString) {
    var m = (dateTime.getMonth() + 1).toString();
    var mm = (dateTime.getMonth() + 1).toString();
    var d = dateTime.getDate().toString();
    var dd = dateTime.getDate().toString();
    var dayIndex = dateTime.getDay();
    var yyyy = dateTime.getFullYear().toString();
    var yy = yyyy.slice(2, 4);
    var HH = dateTime.getHours().toString();
    var MM = dateTime.getMinutes().toString();
    var tt = dateTime.getSeconds().toString();
    var months = [""January"", ""February"", ""March"", ""April"", ""May"", ""June"", ""July"", ""August"", ""September"", ""October"", ""November"", ""December""];
    var days = [""Sunday"", ""Monday"", ""Tuesday"", ""Wednesday"", ""Thursday"", ""Friday"", ""Saturday""];
    var mmmm = months[dateTime.getMonth()].toString();
    var mmm = mmmm.slice(0, 3);
    var dddd = days[dayIndex].toString();
    var h = 1;
    var hours = dateTime.getHours();
    var hMMtt = """";
    var hMMsstt = """";
    var mer = ""AM"";

    if (MM.toString().length == 1)
        MM = ""0"" + MM;

    if (HH.toString().length == 1)
        HH = ""0"" + HH;

    if (dd.toString().length == 1)
        dd = ""0"" + dd;

    if (mm.toString().length == 1)
        mm = ""0"" + mm;

    if (tt.toString().length == 1)
        tt = ""0"" + tt;


    if (hours >= 12) {
        h = hours - 12;
        mer = ""pm"";
    }
    else {
        h = hours;
        mer = ""am"";
    }

    var valueString = """";

    if (formatString != """")
    {
     var newString = formatString.replace(""MM"", MM).replace(""dd"", dd).replace(""d"", d).replace(""HH"", HH).replace(""h"", h).replace(""yyyy"", yyyy).replace(""yy"", yy).replace(""tt"", tt);
     var resultString =  newString.replace(""mmmm"", mmmm).replace(""mmm"", mmm).replace(""mm"", mm).replace(""m"", m);
     valueString = resultString;
    }
    
    return valueString;
}
";

        #endregion

        #endregion

        #region Methods
        internal static void Initialize(StiPdfDocument pdfDocument, StiForm form)
        {
            AddCommonJsData(pdfDocument, form);
            AddCommonJsFunctions(pdfDocument);
        }

        private static void AddCommonJsData(StiPdfDocument pdfDocument, StiForm form)
        {
            var cellsInfo = new List<string>();
            var totalsInfo = new List<string>();
            var singleSelectionsInfo = new List<string>();
            var multipleSelectionsInfo = new List<string>();

            GetInfoFromForm(form, cellsInfo, totalsInfo, singleSelectionsInfo, multipleSelectionsInfo);

            var cellsString = string.Join(",\r\n", cellsInfo);
            var totalsString = string.Join(",\r\n", totalsInfo);
            var singleSelectionsString = string.Join(",\r\n", singleSelectionsInfo);
            var multipleSelectionsString = string.Join(",\r\n", multipleSelectionsInfo);

            int decimalDigits = form.Settings.DecimalDigits;
            var numberFormatinfo = StiNumberFormatHelper.GetNumberFormatInfo(form.Settings.ThousandSeparator, new[] { 3 }, decimalDigits);
            string decimalSeparator = numberFormatinfo.NumberDecimalSeparator;
            string thousandsSeparator = numberFormatinfo.NumberGroupSeparator;

            var dateFormat = form.Settings.DateFormat;
            var timeFormat = form.Settings.TimeFormat;

            pdfDocument.FunctionCollection.Add(new StiPdfJSFunction
            {
                Name = "StiGlobalData",
                CodeString = $@"var stiGlobalData = {{
    defaultTableName: '',
    cells: [ {cellsString} ],
    totals: [ {totalsString} ],
    currentRowForColFunction: NaN,
    labelElementValuesForDependants: {{}},
    singleSelections: [ {singleSelectionsString} ],
    multipleSelections: [ {multipleSelectionsString} ],
    labelElementDecimalDigits: {decimalDigits},
    labelElementDecimalSeparator: ""{decimalSeparator}"",
    labelElementThousandsSeparator: ""{thousandsSeparator}"",
    defaultDateFormat: ""{dateFormat}"",
    defaultTimeFormat: ""{timeFormat}"",
    variableCache: {{}}
}};"
            });
        }

        private static void GetInfoFromForm(StiForm form, List<string> cellInfos, List<string> totalsInfos, List<string> singleSelectionsInfo, List<string> multipleSelectionsInfo)
        {
            foreach(var item in form.GetAllItems())
            {
                var table = item as StiTableElement;
                var singleSelectionElement = item as StiSingleSelectionElement;
                var multipleSelectionElement = item as StiMultipleSelectionElement;
                if (table != null)
                {
                    var cellsFromTable = GetNumberCellInfoFromTable(table);
                    var totalsFromTable = GetTotalsInfoFromTable(table);
                    cellInfos.AddRange(cellsFromTable);
                    totalsInfos.AddRange(totalsFromTable);
                }
                else if(singleSelectionElement != null)
                {
                    var singleSelectionInfo = GetSingleSelectionInfo(singleSelectionElement);
                    singleSelectionsInfo.Add(singleSelectionInfo);
                }
                else if (multipleSelectionElement != null)
                {
                    var multipleSelectionInfo = GetMultipleSelectionInfo(multipleSelectionElement);
                    multipleSelectionsInfo.Add(multipleSelectionInfo);
                }
            }
        }

        private static List<string> GetNumberCellInfoFromTable(StiTableElement table)
        {
            var cellInfos = new List<string>();
            var tableName = table.GetFullName();
            for (int columnIndex = 0; columnIndex < table.Columns.Count; columnIndex++)
            {
                var column = table.Columns[columnIndex];
                string columnLabel = column.Label;
                if (column is StiNumberBoxColumnItem || column is StiLabelColumnItem)
                {
                    for (int rowIndex = 0; rowIndex < table.RowsCollection.Labels.Count; rowIndex++)
                    {
                        var rowLabel = table.RowsCollection.Labels[rowIndex];
                        string cellName;
                        var numberBoxColumn = column as StiNumberBoxColumnItem;
                        if (numberBoxColumn != null)
                            cellName = numberBoxColumn.Cells[rowIndex].GetFullName();
                        else {
                            if (!(column is StiLabelColumnItem))
                                continue;
                            cellName = tableName + $".Cell-{columnIndex}-{rowIndex}-Label";
                        }
                        var cellInfo = $"{{ tableName: \"{tableName}\", cellName: \"{cellName}\", " +
                            $"rowIndex: {rowIndex}, columnIndex: {columnIndex}, rowLabel: \"{EscapeJsString(rowLabel)}\", columnLabel: \"{EscapeJsString(columnLabel)}\" }}";
                        cellInfos.Add(cellInfo);
                    }
                }
            }
            return cellInfos;
        }

        private static List<string> GetTotalsInfoFromTable(StiTableElement table)
        {
            var totalsInfo = new List<string>();
            var tableName = table.GetFullName();
            for (int i = 0; i < table.TotalsRow.Fields.Count; i++)
            {
                var totalsField = table.TotalsRow.Fields[i];
                var fieldName = totalsField.GetFullName();
                var singleTotalsInfo = $"{{ tableName: \"{tableName}\", fieldName: \"{fieldName}\", label: \"{EscapeJsString(totalsField.Header)}\", index: {i} }}";
                totalsInfo.Add(singleTotalsInfo);
            }
            return totalsInfo;
        }

        /// <summary>
        /// The quotes, the backslash, line ends and other control characters and the tag brackets
        /// are written as \uXXXX escapes, so the text cannot end or break the JS string literal.
        /// </summary>
        private static string EscapeJsString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            var sb = new StringBuilder(value.Length);
            foreach (var c in value) {
                if (c == '\\' || c == '"' || c == '\'' || c < 0x20 || c == '\u2028' || c == '\u2029' || c == '<' || c == '>')
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        private static string GetSingleSelectionInfo(StiSingleSelectionElement singleSelection)
        {
            IEnumerable<string> optionsStrings = singleSelection.Options.Select(option =>
            {
                var escapedOptionText = option.Text.Replace(DoubleQuote, Backslash + DoubleQuote);
                return DoubleQuote + escapedOptionText + DoubleQuote;
            });
            var name = singleSelection.GetFullName();
            var optionsString = string.Join(",\r\n", optionsStrings);
            var customOptionTextBoxString = singleSelection.UseCustomOption ? ",\r\n customOptionTextBoxName: \"" + singleSelection.CustomOption.TextBox.GetFullName() + "\"" : string.Empty;
            return $"{{ name: \"{name}\", options: [{optionsString}]{customOptionTextBoxString} }}";
        }

        private static string GetMultipleSelectionInfo(StiMultipleSelectionElement multipleSelection)
        {
            var optionsInfos = multipleSelection.Options.Select(option =>
            {
                var optionName = option.GetFullName();
                var escapedOptionText = option.Text.Replace(DoubleQuote, Backslash + DoubleQuote);
                return $"{{ name: \"{optionName}\", text: \"{escapedOptionText}\" }}";
            });
            var name = multipleSelection.GetFullName();
            var optionsString = string.Join(",\r\n", optionsInfos);
            var customOptionInfo = string.Empty;
            if(multipleSelection.UseCustomOption)
            {
                var customOptionName = multipleSelection.CustomOption.GetFullName();
                var customOptionTextBoxName = multipleSelection.CustomOption.TextBox.GetFullName();
                customOptionInfo = $",\r\n customOptionName: \"{customOptionName}\", customOptionTextBoxName: \"{customOptionTextBoxName}\"";
            }
            return $"{{ name: \"{name}\", options: [{optionsString}]{customOptionInfo} }}";
        }

        private static void AddCommonJsFunctions(StiPdfDocument pdfDocument)
        {
            pdfDocument.FunctionCollection.Add(new StiPdfJSFunction
            {
                Name = "Count",
                CodeString = Count
            });

            pdfDocument.FunctionCollection.Add(new StiPdfJSFunction
            {
                Name = "Max",
                CodeString = Max
            });

            pdfDocument.FunctionCollection.Add(new StiPdfJSFunction
            {
                Name = "Min",
                CodeString = Min
            });

            pdfDocument.FunctionCollection.Add(new StiPdfJSFunction
            {
                Name = "Sum",
                CodeString = Sum
            });


            pdfDocument.FunctionCollection.Add(new StiPdfJSFunction
            {
                Name = "Cell",
                CodeString = Cell
            });

            pdfDocument.FunctionCollection.Add(new StiPdfJSFunction
            {
                Name = "Col",
                CodeString = Col
            });

            pdfDocument.FunctionCollection.Add(new StiPdfJSFunction
            {
                Name = "Row",
                CodeString = Row
            });


            pdfDocument.FunctionCollection.Add(new StiPdfJSFunction
            {
                Name = "Total",
                CodeString = Total
            });


            pdfDocument.FunctionCollection.Add(new StiPdfJSFunction
            {
                Name = "Value",
                CodeString = Value
            });

            pdfDocument.FunctionCollection.Add(new StiPdfJSFunction
            {
                Name = "ValueNumber",
                CodeString = ValueNumber
            });


            pdfDocument.FunctionCollection.Add(new StiPdfJSFunction
            {
                Name = "MaybeApplyFormat_D02DD73041C",
                CodeString = MaybeApplyFormat_D02DD73041C
            });

            pdfDocument.FunctionCollection.Add(new StiPdfJSFunction
            {
                Name = "FormatDateTime_54FA3F1A27",
                CodeString = FormatDateTime_54FA3F1A27
            });
        }

        internal static string AddLocalVariablesToJsCode(string jsCode, params StiJsLocalVariable[] localVariables)
        {
            const string nameContainer = "_NAME_";
            const string codeContainer = "_CODE_";
            const string randomContainer = "_RND_";

            const string eachTimePattern = nameContainer + " = " + codeContainer + ";\r\n";

            const string oncePattern =
                "var variableCacheKey = '" + nameContainer + "_" + randomContainer + @"';
if (!(variableCacheKey in stiGlobalData.variableCache)) {
    stiGlobalData.variableCache[variableCacheKey] = " + codeContainer + @";
}
" + nameContainer + @" = stiGlobalData.variableCache[variableCacheKey];

";

            var variableInitializationCodes = localVariables.Select(variable =>
            {
                var pattern = variable.InitializeOnce ? oncePattern : eachTimePattern;
                return pattern
                    .Replace(nameContainer, variable.Name)
                    .Replace(codeContainer, variable.InitializationCode)
                    .Replace(randomContainer, Guid.NewGuid().ToString("N"));
            });

            string variableInitializationCode = string.Join(string.Empty, variableInitializationCodes);

            var variableReset = string.Join(string.Empty, localVariables.Select(@var => $"delete {@var.Name};\r\n"));

            var localVariablesCode = $@"{variableInitializationCode}
try {{ {jsCode}; }}
finally {{ {variableReset} }}";

            return localVariablesCode;
        }

        internal static string GetFormatDateTimeFunctionCall(string dateTime, string formatString)
        {
            return $"{nameof(FormatDateTime_54FA3F1A27)}({dateTime}, {formatString})";
        }
        #endregion
    }

    internal readonly struct StiJsLocalVariable
    {
        internal string Name { get; }

        internal string InitializationCode { get; }

        internal bool InitializeOnce { get; }

        internal StiJsLocalVariable(string name, string initializationCode, bool initializeOnce = false)
        {
            Name = name;
            InitializationCode = initializationCode;
            InitializeOnce = initializeOnce;
        }

        internal static readonly StiJsLocalVariable Today = new StiJsLocalVariable(
            "Today",
            StiJsGenerator.GetFormatDateTimeFunctionCall("new Date()", @"stiGlobalData.defaultDateFormat"),
            true);

        internal static readonly StiJsLocalVariable Time = new StiJsLocalVariable(
            "Time",
            StiJsGenerator.GetFormatDateTimeFunctionCall("new Date()", @"stiGlobalData.defaultTimeFormat"),
            true);
    }
}
