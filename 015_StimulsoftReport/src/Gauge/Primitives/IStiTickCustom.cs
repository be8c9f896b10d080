/*
 * Lets a custom gauge tick carry one float value together with a settable collection of custom
 * values.
 */
using Stimulsoft.Report.Gauge.Collections;

namespace Stimulsoft.Report.Gauge.Primitives;

public interface IStiTickCustom
{
    float ValueObj { get; set; }

    StiCustomValuesCollection Values { get; set; }
}
