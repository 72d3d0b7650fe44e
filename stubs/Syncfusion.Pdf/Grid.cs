// Stand-in for Syncfusion.Pdf in this build: the grid cell style with its border pens (the one
// caller sets the left and right border colours).
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf.Grid
{
    public class PdfGridCellStyle
    {
        public PdfBorders Borders { get; } = new PdfBorders();
    }

    public class PdfBorders
    {
        public PdfPen Left { get; } = new PdfPen();
        public PdfPen Right { get; } = new PdfPen();
    }
}
