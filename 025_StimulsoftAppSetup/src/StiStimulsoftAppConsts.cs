/*
 * Holds the application name, the executable and setup names, and a two-part description line in
 * English, Russian and German.
 */
namespace Stimulsoft.App.Setup
{
    internal class StiStimulsoftAppConsts
    {
        #region Const
        public const string AppName = "Stimulsoft Designer";
        public const string AppExeName = "Designer";
        public const string AppSetupName = "Stimulsoft-Designer";
        /// <summary>
        /// Each first part ends with a space so it can be joined directly to its second part.
        /// </summary>
        public const string Description1 = "Connect your data and edit layout for ";
        public const string Description2 = "reports and analytics";

        public const string Description1_ru = "Создавайте отчеты и внедряйте аналитику ";
        public const string Description2_ru = "в ваши приложения";

        public const string Description1_de = "Erstellen Sie die Berichte und implementieren Sie die Analytik ";
        public const string Description2_de = "in Ihre Applikationen";
        #endregion
    }
}
