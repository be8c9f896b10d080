/*
 * Declares a single public save command for a quote training, which needs UserOrHigher. It takes a
 * StiQuoteTraining and holds its answer as a string in ResultQuoteTrainingData.
 */
namespace Stimulsoft.Server.Objects
{
    public static class StiQuoteTrainingCommands
    {
        #region Save
        public class Save : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.QuoteTrainingSave;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            public StiQuoteTraining QuoteTraining { get; set; }

            public string ResultQuoteTrainingData { get; set; }
            #endregion
        }
        #endregion
    }
}
