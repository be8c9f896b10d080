/*
 * Constant display strings for a start page that lists Stimulsoft applications. Each app gets a
 * display name, a launch target, a setup name and a description split into two parts. The
 * descriptions, section headings and version message each have a Russian twin under the same name
 * with a _ru suffix. The class has no logic, so callers choose the English or _ru constant
 * themselves.
 */
namespace Stimulsoft.Accounts.Wpf.GetStarted
{
    internal class StiStimulsoftAppConsts
    {
        public const string DesignerJsAppName = "Stimulsoft Designer.JS";
        /// <summary>
        /// Same value as AppExeName, so the launch name alone does not tell Designer.JS apart from
        /// the Designer.
        /// </summary>
        public const string DesignerJsAppExeName = "Designer";
        public const string DesignerJsAppSetupName = "Stimulsoft-Designer-JS";
        /// <summary>
        /// The first part ends in a space, so the two parts join into one sentence, for example
        /// "Create and publish reports and dashboards for " + "your JS applications". Every
        /// Description1 here follows the same pattern.
        /// </summary>
        public const string DesignerJsDescription1 = "Create and publish reports and dashboards for ";
        public const string DesignerJsDescription2 = "your JS applications";
        public const string DesignerJsDescription1_ru = "Создавайте и используйте отчеты и аналитику ";
        public const string DesignerJsDescription2_ru = "в ваших JS приложениях";


        public const string ServerAppName = "Stimulsoft Server";
        /// <summary>
        /// Unlike the other launch targets, this one is a local http address rather than a bare
        /// name.
        /// </summary>
        public const string ServerAppExeName = "http://localhost:40010/";
        public const string ServerAppSetupName = "Stimulsoft-Server";
        public const string ServerDescription1 = "The platform for full cycle working ";
        public const string ServerDescription2 = "with reporting and dashboards in your organization";
        public const string ServerDescription1_ru = "Полнофункциональная платформа для работы ";
        public const string ServerDescription2_ru = "с аналитическими отчетами в вашей организации";

        public const string DesktopAppName = "Stimulsoft Desktop";
        public const string DesktopAppExeName = "Viewer";
        public const string DesktopAppSetupName = "Stimulsoft-Desktop";
        public const string DesktopDescription1 = "Create, explore and share ";
        public const string DesktopDescription2 = "your interactive reports";
        public const string DesktopDescription1_ru = "Создавайте, изучайте и делитесь ";
        public const string DesktopDescription2_ru = "вашими интерактивными отчетами";

        public const string DemoAppName = "Stimulsoft Demo";
        public const string DemoAppExeName = "Demo";
        public const string DemoAppSetupName = "Stimulsoft-Demo";
        public const string DemoDescription1 = "Explore our library of report and ";
        public const string DemoDescription2 = "dashboard samples";
        public const string DemoDescription1_ru = "Изучите нашу библиотеку примеров ";
        public const string DemoDescription2_ru = "отчетов и аналитики";

        /// <summary>
        /// These constants have no prefix; by their values they describe the Stimulsoft Designer
        /// itself, while the prefixed groups above describe the other apps.
        /// </summary>
        public const string AppName = "Stimulsoft Designer";
        public const string AppExeName = "Designer";
        public const string AppSetupName = "Stimulsoft-Designer";
        public const string Description1 = "Connect your data and edit layout for ";
        public const string Description2 = "reports and analytics";
        public const string Description1_ru = "Создавайте отчеты и внедряйте аналитику ";
        public const string Description2_ru = "в ваши приложения";

        /// <summary>
        /// Section headings, each followed by its description and the Russian versions of both.
        /// </summary>
        public const string Apps = "Apps";
        public const string Apps_ru = "Приложения";

        public const string AppsDescription = "Try our other applications to process and analyze your data.";
        public const string AppsDescription_ru = "Попробуйте наши другие приложения для работы с данными.";

        public const string Develop = "Develop";
        public const string Develop_ru = "Разработчикам";

        public const string DevelopDescription = "Download the assemblies and files from repositories. Check the samples of using our software.";
        public const string DevelopDescription_ru = "Скачайте сборки и файлы из репозиториев. Изучите примеры использования наших продуктов.";

        public const string Help = "Help";
        public const string Help_ru = "Помощь";

        public const string HelpDescription = "Use our help center to start creating reports and dashboards quickly.";
        public const string HelpDescription_ru = "Используйте центр помощи, чтобы быстро начать создавать отчеты и дашборды.";

        /// <summary>
        /// Message for when the installed product is already up to date, with its Russian version
        /// below.
        /// </summary>
        public const string UsingLatestVersion = "You are using the latest version of the product.";
        public const string UsingLatestVersion_ru = "Вы используете последнюю версию продукта.";
    }
}
