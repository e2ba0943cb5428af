/*
 * Directions and orientations of diagram routing. The routing code names the vertical directions
 * both Top/Bottom and Up/Down, and the vertical orientation both Vertical and VERTICAL.
 */
namespace Miratia.WISCE.UI.Views
{
    public enum Direction
    {
        Left,
        Right,
        Top,
        Bottom,
        Up = Top,
        Down = Bottom
    }

    public enum Orientation
    {
        Horizontal,
        Vertical,
        VERTICAL = Vertical
    }
}
