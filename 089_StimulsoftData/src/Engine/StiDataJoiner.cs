namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// How the data of an element is joined: by the engine for the element itself (Engine), also for the grids that
    /// show it (EngineAndGrid), or for the whole screen that holds it (Screen), whose data the element then takes.
    /// </summary>
    public static class StiDataJoiner
    {
        #region enum StiDataJoinEngine
        public enum StiDataJoinEngine
        {
            Engine,
            EngineAndGrid,
            Screen
        }
        #endregion

        #region Properties
        public static StiDataJoinEngine JoinEngine { get; set; } = StiDataJoinEngine.Engine;
        #endregion
    }
}
