/*
 * Adds rounded-rectangle and triangle figures to a GraphicsPath; both bodies are empty, so the
 * path is left unchanged.
 */
namespace Miratia.WISCE.Extensions
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public static class GraphicsExtensions
    {
        public static void AddRoundedRectangle(this GraphicsPath path, Rectangle rect, int radius)
        { }

        public static void AddTriangle(this GraphicsPath path, Point centre, float radius, double angle)
        { }
    }
}
