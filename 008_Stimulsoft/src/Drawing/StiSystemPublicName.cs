/*
 * Holds compile-time string constants for the company, product and trademark names, which callers
 * read directly through the class without creating an instance.
 */
namespace Stimulsoft.Drawing
{
    /// <summary>
    /// Класс, объявляющий именована используемых библиотек.
    /// </summary>
    public class StiSystemPublicName
    {
        #region Consts
        public const string Company = "Stimulsoft";
        public const string Product = "Stimulsoft Reports";
		public const string Trademark =  "Stimulsoft";
        #endregion
        #region Constructors
        public StiSystemPublicName()
        {
        }
        #endregion
    }
}
