/*
 * Reports an error when the email processor's error file exists. The returned new instance takes
 * its LongMessage from that file's error text, while the instance ProcessCheck runs on keeps an
 * empty message.
 */
namespace Stimulsoft.Server.Check
{
    public class StiEmailProcessorErrorCheck : StiServerCheck
    {
        public override string ShortMessage
        {
            get
            {
                return "The Server Worker cannot process email's commands!";
            }
        }

        public override string LongMessage
        {
            get
            {
                return longMessage;
            }
        }

        public override StiCheckServerStatus ServerStatus
        {
            get
            {
                return StiCheckServerStatus.Error;
            }
        }

        /// <summary>
        /// Stays empty on the checking instance; only the instance built in ProcessCheck receives
        /// text, through its object initializer.
        /// </summary>
        private string longMessage = "";

        public override object ProcessCheck(object obj)
        {
            this.Element = obj;

            if (StiServerFile.EmailProcessorError.Exists())
            {
                return new StiEmailProcessorErrorCheck
                {
                    Element = obj,

                    longMessage = StiServerFile.EmailProcessorError.GetError()
                };
            }

            return null;
        }
    }
}
