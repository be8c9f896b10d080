using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Report.Components;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class PropertyEditorsTests
    {
        /// <summary>The property grid's host: it shows the drop-down and the user clicks an item (or nothing).</summary>
        private class EditorHost : IServiceProvider, ITypeDescriptorContext, IWindowsFormsEditorService
        {
            private readonly object instance;
            private readonly PropertyDescriptor property;
            private readonly int? pick;

            public EditorHost(object instance, PropertyDescriptor property, int? pick)
            {
                this.instance = instance;
                this.property = property;
                this.pick = pick;
            }

            public void DropDownControl(Control control)
            {
                var listBox = (ListBox)control;
                if (pick == null) return;
                listBox.SelectedIndex = pick.Value;
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(listBox, new object[] { EventArgs.Empty });
            }

            public void CloseDropDown() { }
            public DialogResult ShowDialog(Form dialog) => dialog.ShowDialog();
            public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            public IContainer Container => null;
            public object Instance => instance;
            public PropertyDescriptor PropertyDescriptor => property;
            public bool OnComponentChanging() => true;
            public void OnComponentChanged() { }
        }

        private static object Edit(object component, string propertyName, int? pick)
        {
            var property = TypeDescriptor.GetProperties(component)[propertyName];
            var editor = (UITypeEditor)property.GetEditor(typeof(UITypeEditor));
            var host = new EditorHost(component, property, pick);

            Assert.Equal(UITypeEditorEditStyle.DropDown, editor.GetEditStyle(host));
            return editor.EditValue(host, host, property.GetValue(component));
        }

        [Fact]
        public void TheBoolEditorOfAComponentPropertySetsTheClickedValue()
        {
            var markdown = new StiMarkdown();
            var property = TypeDescriptor.GetProperties(markdown)["CanBreak"];

            property.SetValue(markdown, Edit(markdown, "CanBreak", 0));
            Assert.True(markdown.CanBreak);

            property.SetValue(markdown, Edit(markdown, "CanBreak", 1));
            Assert.False(markdown.CanBreak);
        }

        [Fact]
        public void ADropDownClosedWithoutAClickKeepsTheValue()
        {
            var markdown = new StiMarkdown { CanBreak = true };

            Assert.Equal(true, Edit(markdown, "CanBreak", null));
        }
    }
}
