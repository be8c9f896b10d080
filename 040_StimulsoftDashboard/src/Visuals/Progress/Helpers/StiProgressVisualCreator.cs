/*
 * Picks the concrete progress visual for an element from its Mode. Data bars, circle and pie modes
 * each get their own subclass, built from the same element and iteration list. Any other mode ends
 * in an exception instead of a null visual.
 */
#region Using directives

using Stimulsoft.Data.Exceptions;
using Stimulsoft.Dashboard.Components.Progress;
using Stimulsoft.Report.Dashboard;
using System.Collections.Generic;

#endregion

namespace Stimulsoft.Dashboard.Visuals.Progress.Helpers
{
    public static class StiProgressVisualCreator
    {
        public static StiProgressVisual CreateProgressVisual(StiProgressElement element, List<StiProgressIteration> iterations)
        {
            switch (element.Mode)
            {
                case StiProgressElementMode.DataBars:
                    return new StiDataBarsProgressVisual(element, iterations);

                case StiProgressElementMode.Circle:
                    return new StiCircleProgressVisual(element, iterations);

                case StiProgressElementMode.Pie:
                    return new StiPieProgressVisual(element, iterations);
            }

            // Reached only when no case above returned, so an unknown or newly added mode fails
            // loudly here.
            throw new StiTypeNotRecognizedException(element.Mode);
        }
    }
}
