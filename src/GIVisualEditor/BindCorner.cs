/*
 * Selects which side midpoint of a node view a connector binds to.
 */
namespace GIVisualEditor
{
    public enum BindCorner
    {
        Left = 0,
        Top = 1,
        Right = 2,
        Bottom = 3
    }
}
