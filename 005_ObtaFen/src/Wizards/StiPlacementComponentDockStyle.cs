/*
 * Dock style choices: None, or moving into free space on the left or on the right.
 */
namespace ObtaFen.Wizards {
    public enum StiPlacementComponentDockStyle
    {
        None,

        MoveLeftFreeSpace,

        MoveRightFreeSpace
    }
}
