/*
 * Declares a delegate type for callbacks that take one Position.
 */
namespace GIVisualEditor
{
    public delegate void PropertyChangedHandler(Position p);
}
