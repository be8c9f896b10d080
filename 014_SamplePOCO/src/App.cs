using System.Windows;

namespace SamplePOCO
{
	/// <summary>
	/// App
	/// </summary>
	public partial class App : System.Windows.Application 
	{
	}
}
