/*
 * Declares an empty internal class that has no members or behavior.
 */
namespace Stimulsoft.Form.Export.Services.HTML.ReactJS
{
  class AddNumberBox
  {
  }
}
