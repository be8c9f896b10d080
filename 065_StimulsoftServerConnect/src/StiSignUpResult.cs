namespace Stimulsoft.Server.Connect
{
    /// <summary>
    /// Result of a sign-up: whether activation by email follows and whether login is possible at
    /// once.
    /// </summary>
    public class StiSignUpResult
    {
        public bool ActivationByEmail { get; set; }

        public bool LoginPossible { get; set; }
    }
}
