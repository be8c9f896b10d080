/*
 * Lists the text alignment choices for infographics: automatic, left or right.
 */
namespace Stimulsoft.Report.Dictionary
{
    public enum StiInfographicsTextAllignment
	{
		Auto,
		Left,
		Right		
	}
}
