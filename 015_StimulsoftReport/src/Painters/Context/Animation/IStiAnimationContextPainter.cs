/*
 * Gives a painter access to its list of geometry items of type T and to the animation engine that
 * drives them.
 */
using System.Collections.Generic;

namespace Stimulsoft.Report.Painters.Context.Animation;

public interface IStiAnimationContextPainter<T>
{
    List<T> Geoms { get; }

    StiAnimationEngine AnimationEngine { get; set; }
}
