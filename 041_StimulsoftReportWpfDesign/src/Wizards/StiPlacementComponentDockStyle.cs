namespace Stimulsoft.Report.WpfDesign.Wizards
{
    /// <summary>
    /// Decides which side the free space ends up on when components are shifted. None keeps the
    /// layout unchanged, MoveLeftFreeSpace leaves the free space on the left, and
    /// MoveRightFreeSpace leaves it on the right.
    /// </summary>
    public enum StiPlacementComponentDockStyle
    {
        /// <summary>
        /// Без измениий формата.
        /// </summary>
        None = 0,
        /// <summary>
        /// При смещении заполняется свободное дисковое пространство, вправо. Свободное дисковое пространство располагается слева.
        /// </summary>
        MoveLeftFreeSpace = 1,
        /// <summary>
        /// При смещении заполняется свободное дисковое пространство, влево. Свободное дисковое пространство располагается справа.
        /// </summary>
        MoveRightFreeSpace = 2
    }
}
