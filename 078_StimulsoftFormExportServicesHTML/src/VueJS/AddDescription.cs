/*
 * Declares an internal class with an empty, parameterless constructor only.
 */
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Export.Services.HTML.VueJS
{
    class AddDescription
    {
        public AddDescription() { 
        }
    }
}
