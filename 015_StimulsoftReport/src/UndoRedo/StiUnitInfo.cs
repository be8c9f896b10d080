/*
 * Maps a unit object to an empty marker class of the same kind and back, so only the class itself
 * records which unit was in use.
 */
#region Using directives
using Stimulsoft.Report.Units;
#endregion

namespace Stimulsoft.Report.UndoRedo
{
	public abstract class StiUnitInfo
	{
        #region Methods.static
        public static StiUnitInfo ConvertTo(StiUnit unit)
        {
            // Any unit other than centimeters, inches or hundredths of inch, including null, falls
            // through to millimeters.
            if (unit is StiCentimetersUnit) return new StiCentimetersUnitInfo();
            else if (unit is StiInchesUnit) return new StiInchesUnitInfo();
            else if (unit is StiHundredthsOfInchUnit) return new StiHundredthsOfInchUnitInfo();
            else return new StiMillimetersUnitInfo();
        }

        public static StiUnit ConvertFrom(StiUnitInfo unit)
        {
            // Mirrors ConvertTo: an inches info yields a new StiInchesUnit, while null or any
            // other info yields millimeters.
            if (unit is StiCentimetersUnitInfo) return new StiCentimetersUnit();
            else if (unit is StiInchesUnitInfo) return new StiInchesUnit();
            else if (unit is StiHundredthsOfInchUnitInfo) return new StiHundredthsOfInchUnit();
            else return new StiMillimetersUnit();
        }
        #endregion
	}

	public class StiCentimetersUnitInfo : StiUnitInfo
	{
	}

	public class StiHundredthsOfInchUnitInfo : StiUnitInfo
	{		
	}

	public class StiInchesUnitInfo : StiUnitInfo
	{		
	}

	public class StiMillimetersUnitInfo : StiUnitInfo
	{		
	}
}
