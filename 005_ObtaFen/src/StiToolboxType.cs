/*
 * Toolbox type choice among None, Page and Form, with None equal to zero.
 */
namespace ObtaFen {
    public enum StiToolboxType
    {
        None,
        Page,
        Form
    }
}
