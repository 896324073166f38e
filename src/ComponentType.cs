/*
 * The kinds of actor component. Each ComponentBase subclass sets its own kind when it is constructed.
 */
public enum ComponentType
{
    None,
    Move,
    Ai,
}
