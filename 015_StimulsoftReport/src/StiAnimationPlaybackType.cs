/*
 * Playback flags; None is 0, and OnStart|OnPreview combine to 3.
 */
using System;

namespace Stimulsoft.Report
{
    [Flags]
    public enum StiAnimationPlaybackType
	{
		None = 0,

		OnStart = 1,

		OnPreview = 2
	}
}
