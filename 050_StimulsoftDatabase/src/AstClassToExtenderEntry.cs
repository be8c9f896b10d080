/*
 * Holds two Type references: a node class and its extender class.
 */
namespace Stimulsoft.Database
{
	public class AstClassToExtenderEntry
    {
        #region Fields
		public System.Type NodeClass;
		public System.Type ExtenderClass;
        #endregion
	}
}
