/*
 * Defines two nested StiPlan subclasses, Trial and Developer, each overriding the identifier, name
 * and three limits with fixed values; Developer allows larger files and more report pages than
 * Trial.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Plans;
using Stimulsoft.Base.Drawing;
using System.ComponentModel.Design.Serialization;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Describes plans which are used by StiCloud.
    /// </summary>
    public class StiCloudPlans
    {
        public class Trial : StiPlan
        {
            public override StiPlanIdent Ident => StiPlanIdent.Trial;

            public override string Name => "Trial";

            public override int MaxFileSize => 3000000;

            /// <summary>
            /// Nullable, so a plan may return no item count at all.
            /// </summary>
            public override int? MaxItems => 20;

            public override int MaxReportPages => 50;            
        }

        public class Developer : StiPlan
        {
            public override StiPlanIdent Ident => StiPlanIdent.Developer;

            public override string Name => "Developer";

            public override int MaxFileSize => 10000000;

            /// <summary>
            /// Null here, where Trial returns 20.
            /// </summary>
            public override int? MaxItems => null;

            public override int MaxReportPages => 100;
        }
    }
}
