using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Stimulsoft.Form.Pdf.Export
{
    internal static class StiJsGenerator
    {
        private const string DoubleQuote        = "\"";
        private const string Backslash          = "\\";

        private const string Count = @"function Count(numbersArray) {
    return numbersArray.length;
}";
        private const string Max = @"function Max(numbersArray) {
    return Math.max.apply(null, numbersArray);
}";
        private const string Min = @"function Min(numbersArray) {
    return Math.min.apply(null, numbersArray);
}";
        private const string Sum = @"function Sum(numbersArray) {
    return numbersArray.reduce(function (a, b){return a + b;}, 0);
}";
        private const string Cell = @"function Cell(columnIndex, rowIndex, tableName) {
    --rowIndex;
    --columnIndex;
    if(tableName === undefined) { tableName = stiGlobalData.defaultTableName; }
    var suitableCells = stiGlobalData.cells.filter(function(cell){ return cell.tableName === tableName && cell.rowIndex === rowIndex && cell.columnIndex === columnIndex; });
    var cellNumberBoxName = suitableCells[0].cellName;
    return parseFloat(this.getField(cellNumberBoxName).value);
}";
        private const string Col = @"function Col(columnId, tableName) {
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
        private const string Row = @"function Row(rowId, tableName) {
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
        private const string Total = @"function Total(totalsFieldId, tableName) {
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
        private const string ValueNumber = @"function ValueNumber(fieldId) {
    return parseFloat(this.getField(fieldId).value);
}";
        private const string Value = @"function Value(fieldId) {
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
        private const string MaybeApplyFormat_D02DD73041C = @"function MaybeApplyFormat_D02DD73041C(obj) {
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
        private const string FormatDateTime_54FA3F1A27 = @"function FormatDateTime_54FA3F1A27(dateTime, formatString) {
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
     var resultString =  newString.replace(""mmmm"", ""\u0001"").replace(""mmm"", mmm).replace(""mm"", mm).replace(""m"", m).replace(""\u0001"", mmmm);
     valueString = resultString;
    }
    
    return valueString;
}
";
        internal static void Initialize(StiPdfDocument pdfDocument, StiForm form)
        {
            AddCommonJsData(pdfDocument, form);
            AddCommonJsFunctions(pdfDocument);
        }

        private static void AddCommonJsData(StiPdfDocument pdfDocument, StiForm form)
        {
            var cellInfos = new List<string>();
            var totalsInfos = new List<string>();
            var singleSelectionsInfo = new List<string>();
            var multipleSelectionsInfo = new List<string>();

            GetInfoFromForm(form, cellInfos, totalsInfos, singleSelectionsInfo, multipleSelectionsInfo);

            var cellInfoString = string.Join(",\r\n", cellInfos);
            var totalsInfosString = string.Join(",\r\n", totalsInfos);
            var singleSelectionsInfoString = string.Join(",\r\n", singleSelectionsInfo);
            var multipleSelectionsInfoString = string.Join(",\r\n", multipleSelectionsInfo);

            var numberOfDecimalDigits = form.Settings.DecimalDigits;
            var numberFormatInfo = Helpers.StiNumberFormatHelper.GetNumberFormatInfo(form.Settings.ThousandSeparator, new[] { 3 }, numberOfDecimalDigits);
            var decimalSeparator = EscapeJsString(numberFormatInfo.NumberDecimalSeparator);
            var thousandsSeparator = EscapeJsString(numberFormatInfo.NumberGroupSeparator);
            var defaultDateFormat = EscapeJsString(form.Settings.DateFormat);
            var defaultTimeFormat = EscapeJsString(form.Settings.TimeFormat);

            pdfDocument.FunctionCollection.Add(new StiPdfJSFunction
            {
                Name = "StiGlobalData",
                CodeString = $@"var stiGlobalData = {{
    defaultTableName: '',
    cells: [ {cellInfoString} ],
    totals: [ {totalsInfosString} ],
    currentRowForColFunction: NaN,
    labelElementValuesForDependants: {{}},
    singleSelections: [ {singleSelectionsInfoString} ],
    multipleSelections: [ {multipleSelectionsInfoString} ],
    labelElementDecimalDigits: {numberOfDecimalDigits},
    labelElementDecimalSeparator: """ + decimalSeparator + @""",
    labelElementThousandsSeparator: """ + thousandsSeparator + @""",
    defaultDateFormat: """ + defaultDateFormat + @""",
    defaultTimeFormat: """ + defaultTimeFormat + $@""",
    variableCache: {{}}
}};"
            });
        }

        private static void GetInfoFromForm(
            StiForm form,
            List<string> cellInfos,
            List<string> totalsInfos,
            List<string> singleSelectionsInfo,
            List<string> multipleSelectionsInfo)
        {
            foreach (var item in form.GetAllItems()) {
                if (item is StiTableElement table) {
                    var cellInfoFromTable = GetNumberCellInfoFromTable(table);
                    var totalsInfoFromTable = GetTotalsInfoFromTable(table);

                    cellInfos.AddRange(cellInfoFromTable);
                    totalsInfos.AddRange(totalsInfoFromTable);
                }
                else if (item is StiSingleSelectionElement singleSelection) {
                    var ssInfo = GetSingleSelectionInfo(singleSelection);
                    singleSelectionsInfo.Add(ssInfo);
                }
                else if (item is StiMultipleSelectionElement multipleSelection) {
                    var msInfo = GetMultipleSelectionInfo(multipleSelection);
                    multipleSelectionsInfo.Add(msInfo);
                }
            }
        }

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

        private static List<string> GetNumberCellInfoFromTable(StiTableElement table)
        {
            var result = new List<string>();
            var tableName = EscapeJsString(table.GetFullName());

            for (var columnIndex = 0; columnIndex < table.Columns.Count; ++columnIndex) {
                var column = table.Columns[columnIndex];
                var columnLabel = EscapeJsString(column.Label);

                if (!(column is StiNumberBoxColumnItem || column is StiLabelColumnItem))
                    continue;

                for (var rowIndex = 0; rowIndex < table.RowsCollection.Labels.Count; ++rowIndex) {
                    var rowLabel = EscapeJsString(table.RowsCollection.Labels[rowIndex]);

                    string cellElementName;
                    if (column is StiNumberBoxColumnItem numberBoxColumn)
                        cellElementName = EscapeJsString(numberBoxColumn.Cells[rowIndex].GetFullName());
                    else if (column is StiLabelColumnItem)
                        cellElementName = $"{tableName}.Cell-{columnIndex}-{rowIndex}-Label";
                    else
                        continue;

                    var infoStr =
                        $"{{ tableName: \"{tableName}\", cellName: \"{cellElementName}\", " +
                        $"rowIndex: {rowIndex}, columnIndex: {columnIndex}, rowLabel: \"{rowLabel}\", columnLabel: \"{columnLabel}\" }}";

                    result.Add(infoStr);
                }
            }

            return result;
        }

        private static List<string> GetTotalsInfoFromTable(StiTableElement table)
        {
            var result = new List<string>();
            var tableName = EscapeJsString(table.GetFullName());

            for (var index = 0; index < table.TotalsRow.Fields.Count; ++index) {
                var totalsField = table.TotalsRow.Fields[index];
                var fieldName = EscapeJsString(totalsField.GetFullName());
                var infoStr = $"{{ tableName: \"{tableName}\", fieldName: \"{fieldName}\", label: \"{EscapeJsString(totalsField.Header)}\", index: {index} }}";
                result.Add(infoStr);
            }

            return result;
        }

        private static string GetSingleSelectionInfo(StiSingleSelectionElement singleSelection)
        {
            var singleSelection_options = singleSelection.Options.Select(option => {
                var modifiedText = EscapeJsString(option.Text);
                return DoubleQuote + modifiedText + DoubleQuote;
            });
            
            var name = EscapeJsString(singleSelection.GetFullName());
            var options = string.Join(",\r\n", singleSelection_options);
            var customOption = singleSelection.UseCustomOption
                ? ",\r\n customOptionTextBoxName: \"" + EscapeJsString(singleSelection.CustomOption.TextBox.GetFullName()) + "\""
                : string.Empty;
            var result = $"{{ name: \"{name}\", options: [{options}]{customOption} }}";

            return result;
        }

        private static string GetMultipleSelectionInfo(StiMultipleSelectionElement multipleSelection)
        {
            // options
            var multipleSelection_options = multipleSelection.Options.Select(option => {
                var name = EscapeJsString(option.GetFullName());
                var text = EscapeJsString(option.Text);
                return $"{{ name: \"{name}\", text: \"{text}\" }}";
            });

            var name = EscapeJsString(multipleSelection.GetFullName());
            var options = string.Join(",\r\n", multipleSelection_options);
            var customOption = string.Empty;
            if (multipleSelection.UseCustomOption) {
                var customOptionName = EscapeJsString(multipleSelection.CustomOption.GetFullName());
                var customOptionTextBoxName = EscapeJsString(multipleSelection.CustomOption.TextBox.GetFullName());
                customOption = $",\r\n customOptionName: \"{customOptionName}\", customOptionTextBoxName: \"{customOptionTextBoxName}\"";
            }
            var result = $"{{ name: \"{name}\", options: [{options}]{customOption} }}";

            return result;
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
            const string variableNamePlaceholder = "_NAME_";
            const string initializationCodePlaceholder = "_CODE_";
            // We add a random suffix to each cache key to avoid collisions and cross-contamination.
            // But we still keep the name of the variable at the beginning of the cache key to make it human-readable.
            const string cacheKeyRandomSuffixPlaceholder = "_RND_";

            const string initVariableEachTimePattern =
                variableNamePlaceholder + " = " + initializationCodePlaceholder + ";\r\n";

            var initVariableOncePattern =
                $"var variableCacheKey = '{variableNamePlaceholder}_{cacheKeyRandomSuffixPlaceholder}';\r\n" +
                $"if (!(variableCacheKey in stiGlobalData.variableCache)) {{\r\n" +
                $"    stiGlobalData.variableCache[variableCacheKey] = {initializationCodePlaceholder};\r\n" +
                $"}}\r\n" +
                $"{variableNamePlaceholder} = stiGlobalData.variableCache[variableCacheKey];\r\n" +
                $"\r\n";

            var initializations = localVariables
                .Select(variable => {
                    var commonPattern = variable.InitializeOnce ? initVariableOncePattern : initVariableEachTimePattern;
                    return commonPattern
                        .Replace(variableNamePlaceholder, variable.Name)
                        .Replace(initializationCodePlaceholder, variable.InitializationCode)
                        .Replace(cacheKeyRandomSuffixPlaceholder, Guid.NewGuid().ToString("N"));
                });
            var initializationsString = string.Join(string.Empty, initializations);
            
            var deletions = localVariables.Select(var => "delete " + var.Name + ";\r\n");
            var deletionsString = string.Join(string.Empty, deletions);
            
            var result =
                $"{initializationsString}\r\n" +
                $"try {{ {jsCode}; }}\r\n" +
                $"finally {{ {deletionsString} }}";
            return result;
        }

        internal static string GetFormatDateTimeFunctionCall(string dateTime, string formatString) =>
            $"{"FormatDateTime_54FA3F1A27"}({dateTime}, {formatString})";
    }

    internal readonly struct StiJsLocalVariable
    {
        internal StiJsLocalVariable(string name, string initializationCode, bool initializeOnce = false)
        {
            Name = name;
            InitializationCode = initializationCode;
            InitializeOnce = initializeOnce;
        }
        
        internal string Name { get; }
        internal string InitializationCode { get; }
        internal bool InitializeOnce { get; }

        internal static readonly StiJsLocalVariable Today = new StiJsLocalVariable(
            "Today",
            StiJsGenerator.GetFormatDateTimeFunctionCall("new Date()", "stiGlobalData.defaultDateFormat"),
            initializeOnce: true);

        internal static readonly StiJsLocalVariable Time = new StiJsLocalVariable(
            "Time",
            StiJsGenerator.GetFormatDateTimeFunctionCall("new Date()", "stiGlobalData.defaultTimeFormat"),
            initializeOnce: true);
    }
}
