namespace Stimulsoft.Base.Plans
{
    /// <summary>
    /// Identifies a subscription plan of the cloud, the server or the BI server.
    /// </summary>
    public enum StiPlanIdent
    {
        Free,
        Trial,
        DeveloperTrial,
        Developer,
        Team5,
        Team10,
        Team25,
        Team50,
        Business,
        Enterprise,
        WorldWide,

        #region Cloud
        CloudTrial,
        CloudDeveloper,
        CloudSingle,
        CloudTeam,
        CloudEnterprise,
        #endregion

        #region Server
        ServerTeam5,
        ServerTeam10,
        ServerTeam25,
        ServerTeam50,
        ServerBusiness,
        ServerEnterprise,
        ServerWorldWide,
        #endregion

        #region BI
        BITrial,
        BISingle,
        BITeam,
        BISite,
        BIWorldWide
        #endregion
    }
}
