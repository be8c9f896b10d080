/*
 * Commit adds the product's Visual Studio toolbox tabs and Uninstall removes them. Both swallow
 * any exception so none reaches the caller. The work runs on a new foreground STA thread, the
 * apartment COM automation of Visual Studio expects, and the caller blocks until that thread ends.
 * The worker builds a fixed list of five tabs with their assembly file names and hands it to
 * ToolBoxCreator.
 */
using System;

namespace Stimulsoft.Install
{
	public class StimulsoftInstaller
	{
        public static void Commit()
		{
            try
            {
                Install(ToolboxTabAction.Install);
            }
            catch { }
		}

		public static void Uninstall()
		{
            try
            {
                Install(ToolboxTabAction.Uninstall);
            }
            catch { }
		}

		#region ToolBox
		private static void Install(ToolboxTabAction action)
		{
            try
            {
                System.Threading.Thread ds = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(InstallCore));
                ds.SetApartmentState(System.Threading.ApartmentState.STA);
                ds.IsBackground = false;
                ds.Start(action);

                // Waits by polling every 200 ms until the worker thread has finished.
                while (ds.IsAlive)
                {
                    System.Threading.Thread.Sleep(200);
                }
            }
            catch {}
		}
		
		/// <summary>
		/// The boxed argument must be a ToolboxTabAction, as Install passes it.
		/// </summary>
		private static void InstallCore(object action)
		{
		    string tabWinForm = "Stimulsoft: WinForms";
            string tabAspNet = "Stimulsoft: ASP.NET";
            string tabAspNetMobile = "Stimulsoft: ASP.NET Mobile";
            string tabAspNetFx = "Stimulsoft: ASP.NET Fx";
            string tabAspNetSl = "Stimulsoft: ASP.NET Silverlight";

            ToolboxTabAction act = (ToolboxTabAction)action;
            Tab[] tabs = new Tab[5];
            tabs[0] = new Tab(tabWinForm, new string[] { "Stimulsoft.Report.dll", "Stimulsoft.Report.Win.dll", "Stimulsoft.Report.Design.dll" });
            tabs[1] = new Tab(tabAspNet, new string[] { "Stimulsoft.Report.Web.dll" });
            tabs[2] = new Tab(tabAspNetMobile, new string[] { "Stimulsoft.Report.Mobile.dll", "Stimulsoft.Report.MobileDesign.dll" });
            tabs[3] = new Tab(tabAspNetFx, new string[] { "Stimulsoft.Report.WebFx.dll", "Stimulsoft.Report.WebDesign.dll" });
            tabs[4] = new Tab(tabAspNetSl, new string[] { "Stimulsoft.Report.WebSL.dll", "Stimulsoft.Report.WebDesignSL.dll" });
			
			ToolBoxCreator.RunInstaller(act, tabs);

            // Forces a collection and waits for finalizers so COM wrappers left from the
            // automation session are released before the thread exits.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
		}
        #endregion
	}

    /// <summary>
    /// One toolbox tab: its caption and the assembly file names, relative to the registered Bin
    /// folder, whose components it lists.
    /// </summary>
    public class Tab
    {
        public string Name;
        public string[] Assemblies;

        public Tab(string name, string[] assemblies)
		{
            Name = name;
			Assemblies = assemblies;
		}
    }
}
