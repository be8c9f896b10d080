/*
 * Defines the base for server commands that travel as JSON. The JsonConverter attribute sends
 * deserialization through StiCommandJsonConverter, which picks the concrete subclass from the
 * Ident value, and LoadFromString resets a command before the base loader fills it. Reflection
 * over public properties does the rest, with the name prefix "Result" splitting outputs from
 * inputs. ClearArguments resets each writable non-Result property to its DefaultValueAttribute
 * value or null, and ClearResults assigns null to the writable Result properties. ToString(true)
 * lists the non-null properties that can be both read and written, leaving out SessionKey.
 */
#region Using
using Stimulsoft.Base;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
#endregion

namespace Stimulsoft.Server.Objects
{
    #region StiCommand
    [JsonConverter(typeof(StiCommandJsonConverter))]
    public abstract class StiCommand : StiObject
    {
        #region Properties
        /// <summary>
        /// It has no setter, so the reflection loops below skip it. Unlike Permissions and
        /// IsAuthRequired it carries no JsonIgnore, which keeps it in the JSON that
        /// StiCommandJsonConverter reads back.
        /// </summary>
        public abstract StiCommandIdent Ident
        {
            get;
        }

        [JsonIgnore]
        public abstract StiCommandPermissions Permissions
        {
            get;
        }

        /// <summary>
        /// True unless a subclass overrides it to return false.
        /// </summary>
        [JsonIgnore]
        public virtual bool IsAuthRequired
        {
            get
            {
                return true;
            }
        }

        public string SessionKey { get; set; }

        /// <summary>
        /// ResultSuccess and ResultNotice carry the Result prefix, so ClearResults resets them and
        /// ClearArguments leaves them alone.
        /// </summary>
        public bool ResultSuccess { get; set; }

        public StiNotice ResultNotice { get; set; }
        #endregion

        #region Methods
        public override string ToString()
        {
            return ToString(false);
        }

        /// <summary>
        /// With showArgs true, a command holding Count = 5000, ResultSuccess = true and a session
        /// key gives "&lt;Ident&gt; (Count = 5000, ResultSuccess = True)". Pairs follow the order
        /// reflection returns them in.
        /// </summary>
        public string ToString(bool showArgs)
        {
            if (!showArgs) return this.Ident.ToString();

            // Any reflection or formatting failure inside the try falls through to the bare Ident
            // text.
            try
            {
                var args = new StringBuilder();

                foreach (var property in this.GetType().GetProperties())
                {
                    // SessionKey is never listed, and read-only properties such as Ident,
                    // Permissions and IsAuthRequired are skipped.
                    if (property.Name == "SessionKey" || !property.CanWrite || !property.CanRead) continue;

                    var value = property.GetValue(this, null);
                    // Null values are left out entirely, so unset strings and notices do not
                    // appear.
                    if (value == null) continue;

                    if (args.Length != 0) args.Append(", ");
                    args.AppendFormat("{0} = {1}", property.Name, value);
                }

                return string.Format("{0} ({1})", this.Ident, args);
            }
            catch
            {
            }

            return this.Ident.ToString();
        }

        public List<StiCommand> ToList()
        {
            return new List<StiCommand> { this };
        }

        /// <summary>
        /// The copy's arguments are reset while its Result properties keep whatever the clone
        /// received.
        /// </summary>
        internal StiCommand CloneAndClear()
        {
            var command = this.Clone() as StiCommand;
            command.ClearArguments();
            return command;
        }

        /// <summary>
        /// For a data request command with Count 200, VersionKey set and ResultData filled, this
        /// leaves Count 5000 and Index 0 from their attributes. VersionKey and SessionKey go to
        /// null, because neither has an attribute or the Result prefix, and ResultData is
        /// untouched.
        /// </summary>
        public void ClearArguments()
        {
            foreach (var property in this.GetType().GetProperties())
            {
                // The try is per property, so a failing setter or attribute lookup skips that one
                // property and the loop goes on.
                try
                {
                    var attribute = property.GetCustomAttributes(typeof(DefaultValueAttribute), true).FirstOrDefault() as DefaultValueAttribute;
                    var defaultValue = attribute != null ? attribute.Value : null;

                    if (property.CanWrite && !property.Name.StartsWith("Result"))
                        property.SetValue(this, defaultValue, null);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Only writable properties whose names start with "Result" are touched, and each one is
        /// given null.
        /// </summary>
        public void ClearResults()
        {
            foreach (var property in this.GetType().GetProperties())
            {
                try
                {
                    if (property.CanWrite && property.Name.StartsWith("Result"))
                        property.SetValue(this, null, null);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Resetting first means a property the string omits stays at its reset value instead of
        /// keeping what this instance held before, unless the base loader sets it otherwise.
        /// </summary>
        public override void LoadFromString(string str)
        {
            ClearArguments();
            ClearResults();
            base.LoadFromString(str);
        }

        /// <summary>
        /// A freshly built command reports success until something sets ResultSuccess otherwise.
        /// </summary>
        public StiCommand()
        {
            ResultSuccess = true;
        }
        #endregion
    }
    #endregion
}
