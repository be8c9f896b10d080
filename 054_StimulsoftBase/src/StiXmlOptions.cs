namespace Stimulsoft.Base
{
    /// <summary>
    /// An XML file with its schema: the schema's content (XSD, may be null), the data's content, and whether the
    /// schema is read (else the schema is inferred from the data).
    /// </summary>
    public class StiXmlOptions : StiFileDataOptions
    {
        #region Properties
        public byte[] Schema { get; set; }

        public bool IsSchema { get; set; }
        #endregion

        #region Constructors
        public StiXmlOptions(byte[] schema, byte[] content, bool isSchema) : base(content)
        {
            this.Schema = schema;
            this.IsSchema = isSchema;
        }
        #endregion
    }
}
