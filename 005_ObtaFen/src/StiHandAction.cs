/*
 * Distinguishes the Hand action from the HandMove action.
 */
namespace ObtaFen {
    public enum StiHandAction
    {
        Hand,
        HandMove
    }
}
