/*
 * Defines two localization commands, both with Permissions null and IsAuthRequired false. Get
 * takes a name, a format type and a set, and has byte-array and string result slots for each of
 * three resource areas. GetList takes no input and has only a result list.
 */
using System;
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public static class StiLocalizationCommands
    {
        public class Get : StiCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.LocalizationGet;

            public override bool IsAuthRequired => false;

            public override StiCommandPermissions Permissions => null;

            #endregion

            #region Properties

            public string Name { get; set; }

            public StiLocalizationFormatType Type { get; set; }

            public StiLocalizationSet Set { get; set; }

            public string ResultName { get; set; }

            public byte[] ResultExtendedResource { get; set; }

            public byte[] ResultReportsResource { get; set; }

            public byte[] ResultServerResource { get; set; }

            public string ResultExtendedJson { get; set; }

            public string ResultReportsJson { get; set; }

            public string ResultServerJson { get; set; }

            #endregion

            #region Methods

            /// <summary>
            /// A request built with no further setup asks for Type Xml and a Set holding Reports
            /// and Server combined by bitwise OR. To change which areas are requested, add or clear
            /// flags rather than assigning a single member when both are wanted.
            /// </summary>
            public Get()
            {
                this.Type = StiLocalizationFormatType.Xml;
                this.Set = StiLocalizationSet.Reports | StiLocalizationSet.Server;
            }

            #endregion
        }

        public class GetList : StiCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.LocalizationGetList;

            public override bool IsAuthRequired => false;

            public override StiCommandPermissions Permissions => null;

            #endregion

            #region Properties

            public List<StiLocResource> ResultResources { get; set; }

            #endregion

            #region Methods

            public GetList()
            {
                // do nothing
            }

            #endregion
        }
    }
}
