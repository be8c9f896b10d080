/*
 * Name and content pair, both required by the only constructor.
 */
#region Usings
#endregion

namespace Stimulsoft.Server.Objects
{
    #region StiEmailToken
    public class StiEmailToken
    {
        #region Properties
        public string Name { get; set; }

        public string Content { get; set; }
        #endregion

        public StiEmailToken(string name, string content)
        {
            Name = name;
            Content = content;
        }
    }
    #endregion
}
