/*
 * Delegate type for handlers that receive a sender and a StiDesignerKeyEventArgs.
 */
namespace ObtaFen {
    public delegate void StiDesignerKeyDownEventHandler(object sender, StiDesignerKeyEventArgs e);
}
