/*
 * Two main menu types: Standard and Enhanced.
 */
namespace ObtaFen {
    public enum StiMainMenuType
    {
        Standard,

        Enhanced
    }
}
