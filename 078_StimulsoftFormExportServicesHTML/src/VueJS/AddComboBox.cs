/*
 * Internal class whose only member is a constructor that does nothing.
 */
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Export.Services.HTML.VueJS
{
    class AddComboBox
    {
        public AddComboBox() {
    }
    }
}
