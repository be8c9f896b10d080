using System.ComponentModel;
using System.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The service behind the designer's main menu: the links of its Help items and the commands
    /// of its Tools items, which the tools toolbar and the actions of the menu reach through it.
    /// </summary>
    public class StiMainMenuService : StiDesignerInitService
    {
        #region Properties
        public override string ServiceName => StiLocalization.Get("Services", "categoryDesigner");

        [StiServiceParam]
        [StiCategory("Parameters")]
        [DefaultValue(@"http://www.product.example")]
        [Browsable(false)]
        public string ProductHomePage { get; set; } = @"http://www.product.example";

        [StiServiceParam]
        [StiCategory("Parameters")]
        [DefaultValue(@"http://www.product.example/FAQ_SR.aspx")]
        [Browsable(false)]
        public string FaqPage { get; set; } = @"http://www.product.example/FAQ_SR.aspx";

        [StiServiceParam]
        [StiCategory("Parameters")]
        [DefaultValue(@"mailto:support@product.example")]
        [Browsable(false)]
        public string Support { get; set; } = @"mailto:support@product.example";

        [StiServiceParam]
        [StiCategory("Parameters")]
        [DefaultValue(@"http://www.product.example/support")]
        [Browsable(false)]
        public string SupportPage { get; set; } = @"http://www.product.example/support";
        #endregion

        #region Methods
        public virtual void InvokeDataStore()
        {
            StiActions.MainMenu.InvokeDataStore(Designer);
        }

        public virtual void InvokePagesManager()
        {
            StiActions.MainMenu.InvokePagesManager(Designer);
        }

        public void InvokeServicesConfigurator()
        {
            StiActions.MainMenu.InvokeServicesConfigurator(Designer);
        }

        public static StiMainMenuService GetService()
        {
            return GetService(null);
        }

        /// <summary>
        /// The designer's own service is preferred; without a designer the one the designer options list.
        /// </summary>
        public static StiMainMenuService GetService(StiDesignerControl designer)
        {
            if (designer != null)
                return designer.Services.GetServices(typeof(StiMainMenuService)).OfType<StiMainMenuService>().FirstOrDefault();

            return StiDesignerOptions.MainMenu.FirstOrDefault();
        }
        #endregion
    }
}
