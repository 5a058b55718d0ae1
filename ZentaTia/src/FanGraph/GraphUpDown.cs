/*
 * Two small enums naming four directions and two orientations.
 */
namespace ZentaTia.FanGraph
{
    public enum Direction
    {
        Left,
        Right,
        Up,
        Down
    }

    public enum Position
    {
        Horizontal,
        Vertical
    }
}
