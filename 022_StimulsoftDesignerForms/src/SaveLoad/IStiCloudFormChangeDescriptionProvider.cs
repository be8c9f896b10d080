namespace Stimulsoft.Designer.Forms.SaveLoad
{
    /// <summary>
    /// Asks the user to describe the changes of a form saved into the cloud.
    /// </summary>
    internal interface IStiCloudFormChangeDescriptionProvider
    {
        bool ShouldAskForChangeDescription { get; }

        bool TryGetFormChangeDescription(out string changeDescription);
    }
}
