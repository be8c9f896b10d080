/*
 * Implements the converter's node operations over XElement. Each expression is one element,
 * renamed to its expression name, with one child element per property; a nested expression sits
 * inside its property element. Values are read back as element text and converted with the
 * invariant culture. Errors are raised as XmlException.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Stimulsoft.Form.Expressions.Ast;

namespace Stimulsoft.Form.Serialization
{
    internal sealed class StiXmlExpressionConverter : StiExpressionConverter<XElement>
    {
        #region Methods
        protected override XElement New()
        {
            // The placeholder name is replaced by WriteExpressionName once the properties are
            // written.
            return new XElement("EXPRESSION");
        }

        protected override void WriteExpressionName(XElement target, string name)
        {
            // For example, a constant 5 of type int ends up as
            // <Constant><Type>System.Int32</Type><Value>5</Value></Constant>.
            target.Name = name;
        }

        protected override void WriteProperty(XElement target, string propertyName, string propertyValue)
        {
            target.Add(new XElement(propertyName, propertyValue));
        }

        protected override void WriteProperty(XElement target, string propertyName, XElement propertyValue)
        {
            target.Add(new XElement(propertyName, propertyValue));
        }

        protected override void WriteProperty(XElement target, string propertyName, object propertyValue)
        {
            target.Add(new XElement(propertyName, propertyValue));
        }

        protected override string ReadExpressionName(XElement source)
        {
            return source.Name.LocalName;
        }
        
        protected override XElement ReadProperty(XElement source, string propertyName)
        {
            // The property element must contain exactly one child element; Single throws on zero
            // or more than one, and a missing property element throws too.
            return source.Element(propertyName).Elements().Single();
        }

        protected override string ReadStringProperty(XElement source, string propertyName)
        {
            return source.Element(propertyName).Value;
        }

        protected override object ReadPropertyAsType(XElement source, string propertyName, Type type)
        {
            // The invariant culture makes text such as "1.5" parse the same way on any system
            // locale.
            return Convert.ChangeType(source.Element(propertyName).Value, type, CultureInfo.InvariantCulture);
        }

        protected override Exception NewException(string message, Exception innerException = null)
        {
            return new XmlException(message, innerException);
        }
        #endregion
    }
}
