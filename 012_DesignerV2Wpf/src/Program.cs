using System;

namespace DesignerV2.Wpf
{
    /// <summary>
    /// The program's entry point: the first commit's App (App.xaml.cs) has no markup that would make
    /// one, so it is started here.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            new App().Run();
        }
    }
}
