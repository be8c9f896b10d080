/*
 * Reports the outcome of a user activation with a success flag, an optional notice and an optional
 * reset key.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiUserActivationResult
    {
        #region Properties
        public bool Success { get; set; }
        public Base.StiNotice? Notice { get; set; }
        public string? ResetKey { get; set; }
        #endregion

        #region Methods.static
        /// <summary>
        /// Builds a failure result that carries the given notice; ResetKey stays null.
        /// </summary>
        public static StiUserActivationResult MakeWrong(Base.StiNotice notice)
        {
            return new StiUserActivationResult { Success = false, Notice = notice };
        }

        /// <summary>
        /// Builds a success result with no notice and no reset key.
        /// </summary>
        public static StiUserActivationResult MakeFine()
        {
            return new StiUserActivationResult { Success = true, };
        }
        #endregion
    }
}
