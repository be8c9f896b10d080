using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class SavePasswordTests
    {
        [Fact]
        public void AnEmptyPasswordIsRefusedAndAnEnteredOneIsKept()
        {
            using (var form = new StiSavePasswordForm())
            {
                form.Show();
                var box = (StiTextBox)typeof(StiSavePasswordForm).GetField("textBoxPassword", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                var ok = (Button)form.AcceptButton;

                ok.PerformClick();
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Equal(string.Empty, form.Password);

                box.Text = "secret";
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("secret", form.Password);
            }
        }
    }
}
