/*
 * Tracks running aggregate calculations whose results are shown in text boxes during report
 * rendering. AddData files one entry under three keys: the object whose begin-render resets it,
 * the object whose rendering feeds it a value, and the object whose end-render writes the result.
 * ProcessBeginRender initializes each function and clears its text box. ProcessRendering checks
 * the optional condition and passes the parsed expression value to the function. ProcessEndRender
 * converts the accumulated value and sets it as the text, so the keys must be processed in begin,
 * rendering, end order.
 */
#region Usings
using System;
using System.Collections;
using System.Collections.Generic;
#endregion

namespace Stimulsoft.Report.Engine
{
    internal class StiAggregateHelper
    {
        #region Fields.AggregateData
        /// <summary>
        /// One registered aggregate: the function that accumulates values, the text box that shows
        /// the result, the expression read for each item, and an optional condition.
        /// ParserParameters must be set whenever Condition is non-null, because its parser runs the
        /// condition.
        /// </summary>
        public class StiAggregateData
        {
            public Stimulsoft.Report.Dictionary.StiAggregateFunctionService Function;
            public Stimulsoft.Report.Components.StiText TextBox;
            public string Expression;
            public string Condition;
            public StiParserParameters ParserParameters = null;
        }

        private StiEngine engine;
        #endregion

        #region Fields
        private Dictionary<object, List<StiAggregateData>> hashBeginRender = new Dictionary<object, List<StiAggregateData>>();
        private Dictionary<object, List<StiAggregateData>> hashEndRender = new Dictionary<object, List<StiAggregateData>>();

        private Hashtable hashBeforePrint = new Hashtable();
        private Hashtable hashAfterPrint = new Hashtable();

        private Dictionary<object, List<StiAggregateData>> hashRendering = new Dictionary<object, List<StiAggregateData>>();
        #endregion

        #region Methods
        /// <summary>
        /// The same data instance is appended to all three lists, so its Function's state carries
        /// across the phases. Registering it twice adds it twice, and each value is then counted
        /// twice.
        /// </summary>
        public void AddData(StiAggregateData data, object begin, object end, object calc)
        {
            List<StiAggregateData> hash;
            if (!hashBeginRender.ContainsKey(begin))
            {
                hash = new List<StiAggregateData>();
                hashBeginRender[begin] = hash;
            }
            else hash = hashBeginRender[begin];
            hash.Add(data);

            if (!hashEndRender.ContainsKey(end))
            {
                hash = new List<StiAggregateData>();
                hashEndRender[end] = hash;
            }
            else hash = hashEndRender[end];
            hash.Add(data);

            if (!hashRendering.ContainsKey(calc))
            {
                hash = new List<StiAggregateData>();
                hashRendering[calc] = hash;
            }
            else hash = hashRendering[calc];
            hash.Add(data);
        }

        public void ProcessBeginRender(object obj)
        {
            if (hashBeginRender.Count == 0) return;

            List<StiAggregateData> hash;
            if (hashBeginRender.TryGetValue(obj, out hash))
            {
                foreach (var data in hash)
                {
                    data.Function.Init();
                    // The text box stays empty until the end key of its aggregate is processed.
                    data.TextBox.TextValue = "";
                }
            }
        }

        public void ProcessRendering(object obj)
        {
            if (hashRendering.Count == 0) return;

            List<StiAggregateData> hash;
            if (hashRendering.TryGetValue(obj, out hash))
            {
                foreach (var data in hash)
                {
                    // A null condition counts every item. Otherwise the condition's result is
                    // converted to bool, and items that yield false are skipped.
                    if (data.Condition == null || Convert.ToBoolean(data.ParserParameters.Parser.ExecuteAsm(data.Condition)))
                    {
                        object value = StiParser.ParseTextValue(data.Expression, data.TextBox, data.ParserParameters);
                        data.Function.CalcItem(value);
                    }
                }
            }
        }

        public void ProcessEndRender(object obj)
        {
            if (hashEndRender.Count == 0) return;

            List<StiAggregateData> hash;
            if (hashEndRender.TryGetValue(obj, out hash))
            {
                foreach (var data in hash)
                {
                    // The accumulated value is first converted to the function's result type, then
                    // the report turns it into the text box's string.
                    string value = engine.Report.ToString(
                        data.TextBox,
                        StiReport.ChangeType(data.Function.GetValue(), data.Function.GetResultType(), true),
                        true);
                    data.TextBox.SetText(value);
                }
            }
        }
        #endregion

        /// <summary>
        /// The engine supplies the report that ProcessEndRender uses to produce the final text.
        /// </summary>
        public StiAggregateHelper(StiEngine engine)
        {
            this.engine = engine;
        }
    }
}
