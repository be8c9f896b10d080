/*
 * Declares an empty internal class whose constructor takes no arguments and does nothing.
 */
using Stimulsoft.Form.Elements;
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Export.Services.HTML.AngularJS
{
    class AddDescription
    { 
        public AddDescription()
        {

        }
    }
}
