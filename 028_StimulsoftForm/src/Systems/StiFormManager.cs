namespace Stimulsoft.Form.Systems
{
    using Stimulsoft.Form.Components.Base;

    /// <summary>
    /// Groups the changes of a form: changes reported between the first StartChange and the
    /// matching EndChange form one change, whose changed items are queued for the form's systems.
    /// </summary>
    internal sealed class StiFormManager
    {
        #region Fields
        private int changeLevel;
        private readonly StiFormChangesQueue changes = new StiFormChangesQueue();
        #endregion

        #region Properties
        internal bool ChangeIsInProgress => changeLevel > 0;

        internal StiFormChangesQueue Changes => changes;
        #endregion

        #region Methods
        internal void StartChange()
        {
            changeLevel++;
        }

        internal void EndChange()
        {
            if (changeLevel > 0)
                changeLevel--;
        }

        internal void ReportChange(StiChangeReportingComponent changedComponent, string propertyName)
        {
            var item = changedComponent?.ItemToReportAsChanged;
            if (item != null)
                changes.Add(item);
        }
        #endregion
    }
}
