/*
 * Returns one fixed string literal; the class keeps no state.
 */
namespace Stimulsoft.Server.Objects {
    public static class StiCompanyName {

        #region Methods

        public static string GetName() {
            return "Stimulsoft";
        }

        #endregion
    }
}
