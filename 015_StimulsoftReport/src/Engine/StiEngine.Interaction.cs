using System.Collections.Generic;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Engine
{
    public partial class StiEngine
    {
        #region Fields.Interaction
        /// <summary>
        /// The number of copies of each band that collapses on a click made so far (their collapsing indexes).
        /// </summary>
        private readonly Dictionary<StiBand, int> collapsingIndexes = new Dictionary<StiBand, int>();
        #endregion

        #region Methods.Interaction
        /// <summary>
        /// Gives the rendered copy of a band that collapses on a click (CollapsingEnabled) the next collapsing index of
        /// its band; returns whether a viewer collapsed it (the collapsing states of the report).
        /// </summary>
        private bool IsCollapsed(StiBand band, StiComponent copy)
        {
            if (!(band.Interaction is StiBandInteraction interaction && interaction.CollapsingEnabled) || !(copy is StiContainer container))
                return false;

            collapsingIndexes.TryGetValue(band, out var index);
            collapsingIndexes[band] = index + 1;
            container.CollapsingIndex = index;
            return StiDataBandV2Builder.IsCollapsed(container, false);
        }

        /// <summary>
        /// Returns the values of the drill-down parameters of the template for its current row by their names, null
        /// when it has no drill-down.
        /// </summary>
        private static Dictionary<string, object> GetDrillDownParameters(StiComponent template)
        {
            var interaction = template.Interaction;
            if (interaction == null || !interaction.DrillDownEnabled) return null;

            var values = new Dictionary<string, object>();
            foreach (var parameter in new[] { interaction.DrillDownParameter1, interaction.DrillDownParameter2, interaction.DrillDownParameter3,
                interaction.DrillDownParameter4, interaction.DrillDownParameter5, interaction.DrillDownParameter6, interaction.DrillDownParameter7,
                interaction.DrillDownParameter8, interaction.DrillDownParameter9, interaction.DrillDownParameter10 })
            {
                if (!string.IsNullOrEmpty(parameter.Name))
                    values[parameter.Name] = EvaluateProperty(parameter.Expression?.Value, template);
            }
            return values;
        }
        #endregion
    }
}
