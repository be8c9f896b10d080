/*
 * Pairs a display string with any object; ToString returns only the text, so list controls display
 * that.
 */
namespace Stimulsoft.Database
{
    internal struct TextAndObject
    {
        public string text;
        public object obj;
        public TextAndObject(string _text, object _obj)
        {
            this.text = _text;
            this.obj = _obj;
        }
        public override string ToString()
        {
            return text;
        }
    }
}
