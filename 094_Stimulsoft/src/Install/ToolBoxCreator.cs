/*
 * Adds or removes the product's toolbox tabs in each installed Visual Studio version through its
 * EnvDTE automation object. The public RunInstaller first asks the user to close running
 * instances, then calls the per-version overload for each version found. That overload starts a
 * new instance with the message filter registered and, on install, opens a throwaway project. It
 * then deletes any existing tab of the same name and, on install, recreates it with components
 * from each assembly under the Bin folder. The instance is closed and released in a finally block.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
using System.IO;
using Stimulsoft.Install;
using EnvDTE;
using Microsoft.Win32.SafeHandles;

namespace Stimulsoft.Install
{
    public class ToolBoxCreator
	{
		internal static ToolBox GetToolBox(DTE dte)
		{
            // The GUID selects the Toolbox tool window. Its Object is the ToolBox automation
            // interface, or null if the cast fails.
            Window window = dte.Windows.Item("{B1E99781-AB81-11D0-B683-00AA00A3EE26}");
			
			return window.Object as ToolBox;
		}

		private static ToolBoxTab FindTab(ToolBoxTabs tabs, string name)
		{
			if (tabs != null)
			{
				// Toolbox tab collections are indexed from 1, so the loop runs from 1 to Count
				// inclusive. Names compare case-insensitively and the first match wins.
				for (int i = 1; i < tabs.Count + 1; i++)
				{
					ToolBoxTab item = tabs.Item(i);
					if (string.Compare(item.Name, name, true) == 0)
						return item;
				}
			}
			return null;
		}

		internal static void RunInstaller(Tab[] tabs, ToolboxTabAction action, IDEVersion version)
		{
            if (VisualStudioHelper.IsExists(version))
            {
                DTE app = null;
                try
                {
                    MessageFilter.Register(); // Register fix for busy application in try/finally		
                    app = VisualStudioHelper.GetEnvDTEObject(VisualStudioHelper.GetVisualStudioID(version));

                    if (app != null)
                    {
                        // Install opens a temporary Windows Forms project first, while uninstall
                        // only deletes tabs.
                        if (action == ToolboxTabAction.Install)
                            VisualStudioHelper.CreateEmptyWinProject(app);

                        ToolBox toolBox = ToolBoxCreator.GetToolBox(app);
                        Tab[] tabArray = tabs;
                        for (int i = 0; i < tabArray.Length; i++)
                        {
                            Tab tb = tabArray[i];
                            try
                            {
                                // Failures while finding or clearing the old tab are swallowed so
                                // that, on install, the tab is still added.
                                ToolBoxTab df = FindTab(toolBox.ToolBoxTabs, tb.Name);
                                if (df != null)
                                {
                                    df.Activate();
                                    df.Delete();

                                    //Delete all component
                                    while (df.ToolBoxItems.Count > 1)
                                    {
                                        // Deletes item 2 repeatedly until only item 1 remains.
                                        df.ToolBoxItems.Item(2).Delete();
                                    }
                                }
                            }
                            catch
                            { }

                            if (action == ToolboxTabAction.Install)
                            {
                                ToolBoxTab stimulsoftTab = toolBox.ToolBoxTabs.Add(tb.Name);
                                stimulsoftTab.Activate();

                                string[] asm = tb.Assemblies;
                                for (int j = 0; j < asm.Length; j++)
                                {
                                    string aa = asm[j];
                                    // The Bin path is read again for each assembly. If it is
                                    // missing, the tab is created empty.
                                    string path = Registry.GetValue("Bin");

                                    if (path != null)
                                    {
                                        string p = Path.Combine(path, aa);
                                        // With the DotNETComponent format, the second argument is
                                        // the path of the assembly whose components are added.
                                        stimulsoftTab.ToolBoxItems.Add("Unused?", p, vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                { }
                finally
                {
                    // Closes the solution without saving, quits the instance and releases the COM
                    // reference. Revoke then removes the filter even when no instance was created.
                    if (app != null)
                    {
                        app.Solution.Close(false);
                        app.Quit();
                        Marshal.ReleaseComObject(app);
                    }

                    MessageFilter.Revoke();
                }
            }
		}

		public static void RunInstaller(ToolboxTabAction action, Tab[] tabs)
		{
			DialogResult dialogResult = DialogResult.OK;
            // Shows the prompt again while any devenv process runs and the user keeps pressing OK.
            // Cancel continues with Visual Studio still open.
            while (VisualStudioHelper.IsOpen && dialogResult == DialogResult.OK)
			{
				dialogResult = MessageBox.Show("Setup has found that MS Visual Studio.Net is running.\nPlease close it and click the OK (recommended) button to continue the installation process.\nTo skip this operation click Cancel.", "Setup Wizard", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
			}
			IDEVersion[] installedVersions = VisualStudioHelper.GetVisualStudioVersions();

            IDEVersion[] versions = installedVersions;
            for (int i = 0; i < versions.Length; i++)
            {
                IDEVersion version = versions[i];
				RunInstaller(tabs, action, version);
			}
		}
	}
}
