/*
 * Supplies a list of StiFont objects from a single method.
 */
using System.Collections.Generic;

namespace Stimulsoft.Base;

public interface IStiGetFonts
{
	List<StiFont> GetFonts();
}
