/*
 * Text flow directions; LeftToRight is 0 and so the default value.
 */
namespace Stimulsoft.System.Windows {

	public enum FlowDirection {
		LeftToRight,
		RightToLeft,
	}
}
