using System.Windows.Forms;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    /// <summary>
    /// The dictionary's new variable: the form its form creator makes, filled as the panel's handler fills it.
    /// </summary>
    public class VariableFormTests
    {
        [Fact]
        public void NewVariableFormRefusesAnEmptyNameAndItsValuesMakeTheVariable()
        {
            var report = new StiReport();
            using (var form = StiDictionaryFormCreator.CreateVariableEditorForm(report, null, false))
            {
                Assert.NotNull(form);
                form.VariableType = typeof(string);
                form.VariableReadOnly = false;
                form.VariableAllowUserValues = true;
                form.SetBaseName("Variable1");
                Assert.Equal(typeof(string), form.VariableType);
                Assert.Equal("Variable1", form.VariableAlias);

                ((Form)form).Show();
                var ok = (Button)((Form)form).AcceptButton;

                form.VariableName = "";
                ok.PerformClick();
                Assert.NotEqual(DialogResult.OK, form.DialogResult);

                form.VariableName = "Title ";
                form.VariableDefaultValue = "Sales";
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);

                report.Dictionary.Variables.Add(new StiVariable(string.Empty, form.VariableName.Trim(), form.VariableAlias,
                    form.VariableDescription, form.VariableType, form.VariableDefaultValue, form.VariableReadOnly,
                    form.VariableInitBy, form.VariableRequestFromUser));
            }

            var variable = report.Dictionary.Variables["Title"];
            Assert.Equal(typeof(string), variable.Type);
            Assert.Equal("Sales", variable.Value);
            Assert.Equal(StiVariableInitBy.Value, variable.InitBy);
        }
    }
}
