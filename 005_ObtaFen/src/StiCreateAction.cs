/*
 * Distinguishes creating a component from sizing a component.
 */
namespace ObtaFen {
    public enum StiCreateAction
    {
        CreateComponent,
        SizeComponent
    }
}
