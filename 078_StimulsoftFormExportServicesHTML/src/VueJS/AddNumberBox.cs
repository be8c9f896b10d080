/*
 * Internal class containing nothing except an empty parameterless constructor.
 */
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Export.Services.HTML.VueJS
{
    class AddNumberBox
    {
        public AddNumberBox() {
}
}
}
