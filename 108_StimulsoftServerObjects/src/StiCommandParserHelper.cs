/*
 * Converts command strings into commands and back. Load reads the Ident from the parsed JSON,
 * creates the matching command through StiCommandCreator, and lets LoadFromString reset and fill
 * it; Save defers to SaveToString.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Server.Objects
{
    public static class StiCommandParserHelper
    {
        #region Methods
        public static StiCommand Load(string commandString)
        {
            // Null or empty input is the one case that leaves as StiCommandNotSpecifiedException;
            // whitespace passes on to the parser.
            if (string.IsNullOrEmpty(commandString)) throw new StiCommandNotSpecifiedException();
            
            try
            {
                var jObj = JObject.Parse(commandString);
                var keyPair = jObj.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(a => a.Key == "Ident");
                if (keyPair.Value == null) throw new StiCommandParserException(commandString);
                
                string ident = keyPair.Value.ToString();

                var command = StiCommandCreator.New(ident);
                command.LoadFromString(commandString);

                return command;
            }
            catch (JsonReaderException ex)
            {
                throw new StiCommandParserException(ex.Message, commandString);
            }
            catch (Exception ex)
            {
                // Every failure in the try block, including the missing-Ident exception thrown
                // above, is rewrapped here with its message and the original string.
                throw new StiCommandParserException(ex.Message, commandString);
            }
        }
        
        public static string Save(StiCommand command)
        {
            return command.SaveToString();
        }
        #endregion
    }
}
