/*
 * Pairs a header with a function expression that computes a decimal from a table element. The
 * expression is compiled on the first successful CalculateValue call, and the resulting delegate
 * is cached. The CalculationAlgoritm setter discards that cache whenever the expression is
 * assigned, so the constructor, loading and WithCalculationAlgoritm all force a recompile on the
 * next calculation. Saving writes the header and the expression, then deletes the type id entry;
 * loading reads both before calling the base loader.
 */
using System;
using Stimulsoft.Form.Expressions;
using Stimulsoft.Form.Expressions.Ast;
using Stimulsoft.Form.Serialization;
using Stimulsoft.Form.Elements;
using Stimulsoft.Form.Elements.Base;

namespace Stimulsoft.Form.Properties.Table
{
    [Serializable]
    public class StiTotalsField : StiFormObject
    {
        #region Properties
        public string Header { get; private set; }

        /// <summary>
        /// All assignments to the expression should go through this setter, because the setter is
        /// what keeps the cached delegate in step with the expression.
        /// </summary>
        public StiFunctionExpression CalculationAlgoritm 
        { 
            get => calculationAlgoritm;
            private set
            {
                calculationAlgoritm = value;
                // Clearing the cache makes the next CalculateValue compile the newly assigned
                // expression instead of running a stale delegate.
                compiledAlgorithm = null;
            }
        }

        /// <summary>
        /// Not serialized; CalculateValue rebuilds it on demand.
        /// </summary>
        private Func<StiTableElement, decimal> compiledAlgorithm;
        private StiFunctionExpression calculationAlgoritm;
        #endregion

        #region Methods.Serialize Overrides
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.DeleteTypeId(StiFormObject.TypeIdPropertyName);
            objectToSaveInto.WriteString(nameof(Header), Header);
            objectToSaveInto.WriteExpression(nameof(CalculationAlgoritm), CalculationAlgoritm);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Header):
                        Header = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    case nameof(CalculationAlgoritm):
                        // The hard cast throws InvalidCastException if the stored expression is
                        // not a StiFunctionExpression.
                        CalculationAlgoritm = (StiFunctionExpression)objectToLoadFrom.ReadAsExpression(propertyName);
                        break;
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Methods.Clone Overrides
        public override object Clone()
        {
            return (StiTotalsField)base.Clone();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Compiles once and then reuses the delegate on every later call. Any exception from
        /// compiling or running the expression yields null instead of a value. A failed compile
        /// leaves the cache null, so the next call tries again.
        /// </summary>
        public decimal? CalculateValue(StiTableElement table)
        {
            try
            {
                if (compiledAlgorithm == null)
                {
                    var compiler = new StiExpressionNetCompiler();
                    compiledAlgorithm = compiler.CompileInto<Func<StiTableElement, decimal>>(CalculationAlgoritm);
                }

                return compiledAlgorithm(table);
            }
            catch
            {
                return null;
            }
        }

        public StiTotalsField WithHeader(string newHeader)
        {
            var mutatedPropertyValue = (StiTotalsField) Clone();
            mutatedPropertyValue.Header = newHeader;
            return mutatedPropertyValue;
        }

        public StiTotalsField WithCalculationAlgoritm(StiFunctionExpression newAlgorithm)
        {
            var mutatedPropertyValue = (StiTotalsField) Clone();
            // Going through the setter clears the clone's cache, so the new expression is compiled
            // on the clone's next CalculateValue call.
            mutatedPropertyValue.CalculationAlgoritm = newAlgorithm;
            return mutatedPropertyValue;
        }
        #endregion

        #region Constructor(s)
        public StiTotalsField(string header, StiFunctionExpression calculationAlgorithm)
        {
            Header = header;
            CalculationAlgoritm = calculationAlgorithm;
        }

        /// <summary>
        /// Leaves Header and the expression null until loading assigns them.
        /// </summary>
        private StiTotalsField() { }
        #endregion
    }
}
