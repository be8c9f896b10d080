/*
 * Internal class; its sole parameterless constructor performs no work at all.
 */
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Export.Services.HTML.VueJS
{
    class AddListBox
    {
        public AddListBox() {
        }
}
}
