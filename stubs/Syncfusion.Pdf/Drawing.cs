// Stand-in for Syncfusion.Pdf in this build: the point, size, rectangle and colour types its
// callers name, in points with y growing downwards.
namespace Syncfusion.Drawing
{
    public struct PointF
    {
        /// <summary>
        /// X and Y are internal fields here; Syncfusion's PointF exposes them as public properties.
        /// </summary>
        internal readonly float X;
        internal readonly float Y;

        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }
    }

    public struct SizeF
    {
        internal readonly float Height;

        public SizeF(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; }
    }

    public struct RectangleF
    {
        internal readonly float Width;
        internal readonly float Height;

        public RectangleF(float x, float y, float width, float height)
        {
            Left = x;
            Top = y;
            Width = width;
            Height = height;
        }

        public RectangleF(PointF location, SizeF size)
            : this(location.X, location.Y, size.Width, size.Height)
        {
        }

        public float Left { get; }
        public float Top { get; }
        public float Bottom => Top + Height;
        public SizeF Size => new SizeF(Width, Height);
    }

    public struct Color
    {
        internal readonly byte R;
        internal readonly byte G;
        internal readonly byte B;

        Color(byte r, byte g, byte b)
        {
            R = r;
            G = g;
            B = b;
        }

        public static Color Black => new Color(0, 0, 0);
    }
}
