using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Castle.Core.Logging;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Castle.Windsor.Installer;
using PRIRONOR.CertificatePrintouts.Common.CastleWindsor;

namespace PRIRONOR.CertificatePrintouts.Bridge.PrintoutContract
{
    /// <summary>
    /// The keeper of a printout package inside the package's own app domain (the host calls it through a proxy): it holds
    /// the package's container, which the contract version's facade fills, and the package's extra assemblies, services
    /// and fonts.
    /// </summary>
    public abstract class BaseBridgeKeeperFacade : MarshalByRefObject, IDisposable
    {
        protected BaseBridgeKeeperFacade(string packageRootAssemblyPath, string[] assembliesToLoad)
        {
            if (string.IsNullOrEmpty(packageRootAssemblyPath))
                throw new ArgumentNullException(nameof(packageRootAssemblyPath));

            PackageRootAssemblyPath = packageRootAssemblyPath;
            AssembliesToLoad = assembliesToLoad ?? new string[0];
        }

        /// <summary>
        /// The package's entry assembly.
        /// </summary>
        public string PackageRootAssemblyPath { get; }

        /// <summary>
        /// The extra assemblies the host gives the package (their installers are installed too).
        /// </summary>
        public string[] AssembliesToLoad { get; }

        protected ILogger Logger { get; set; } = NullLogger.Instance;

        protected IWindsorContainer Container { get; set; }

        /// <summary>
        /// The keeper lives as long as its domain.
        /// </summary>
        public override object InitializeLifetimeService() => null;

        /// <summary>
        /// Installs the installers of the extra assemblies.
        /// </summary>
        protected void RegisterAdditionalAssemblies()
        {
            foreach (var path in AssembliesToLoad.Where(p => !string.IsNullOrEmpty(p)))
                Container.Install(FromAssembly.Instance(Assembly.LoadFrom(path), OrderedInstallersFactory.Instance));
        }

        /// <summary>
        /// Makes the fonts that the package ships (the .ttf and .otf files of its folder and its Fonts folder) known to the
        /// drawing of its reports.
        /// </summary>
        protected void RegisterFonts()
        {
            var folder = Path.GetDirectoryName(Path.GetFullPath(PackageRootAssemblyPath));
            var folders = new[] { folder, Path.Combine(folder, "Fonts") }.Where(Directory.Exists);
            foreach (var file in folders.SelectMany(f => Directory.GetFiles(f)).Where(f => f.EndsWith(".ttf", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".otf", StringComparison.OrdinalIgnoreCase)))
            {
                Logger.Debug($"BridgeKeeper :: registering font {file}");
                Stimulsoft.Base.StiFontCollection.Instance.AddFontFile(file);
            }
        }

        /// <summary>
        /// Registers the services the host gives the package, each for its type and interfaces.
        /// </summary>
        public void RegisterAdditionalServices(object[] services)
        {
            foreach (var service in (services ?? new object[0]).Where(s => s != null))
            {
                var type = service.GetType();
                Container.Register(Component.For(new[] { type }.Concat(type.GetInterfaces())).Instance(service).Named(type.FullName + "#" + Guid.NewGuid()).IsFallback());
            }
        }

        public void Dispose()
        {
            Container?.Dispose();
            Container = null;
        }
    }
}
