// Stand-in: the AI wizard that creates the tables of a cloud database (its later pages and the cloud's tables are in no
// part and not reached). It shows the task-description page; as no later page stands here, NextPage closes it.
using System.Windows;

namespace Stimulsoft.Accounts.Wpf.Access
{
    public sealed class StiCreateTablesAIWindow : Window
    {
        public StiCreateTablesAIWindow()
        {
            Title = "Create Tables";
            Width = 600;
            Height = 400;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Content = new StiCreateTablesAI_TaskDescriptionControl(this);
        }

        public void NextPage()
        {
            Close();
        }
    }
}
