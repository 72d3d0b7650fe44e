// Stand-in for Syncfusion.Pdf in this build: the light table, drawn as rows of text cells of equal
// width across the page, continued on the next page when a page is full.
using System;
using System.Collections.Generic;
using PdfSharpCore.Drawing;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf.Tables
{
    public class PdfLightTable
    {
        public List<PdfColumn> Columns { get; } = new List<PdfColumn>();

        public List<object[]> Rows { get; } = new List<object[]>();

        public PdfLightTableStyle Style { get; } = new PdfLightTableStyle();

        /// <summary>
        /// The header row (column names) and every row use DefaultStyle, except that every second
        /// row uses AlternateStyle.
        /// </summary>
        public void Draw(PdfPage page, PointF location)
        {
            float columnWidth = (page.Graphics.ClientSize.Width - location.X) / Columns.Count;
            float y = location.Y;

            if (Style.ShowHeader)
            {
                DrawRow(ref page, ref y, location.X, columnWidth, Columns.ConvertAll(c => (object)c.ColumnName).ToArray(), Style.DefaultStyle);
            }

            for (int i = 0; i < Rows.Count; i++)
            {
                DrawRow(ref page, ref y, location.X, columnWidth, Rows[i], i % 2 == 1 ? Style.AlternateStyle : Style.DefaultStyle);
            }
        }

        void DrawRow(ref PdfPage page, ref float y, float x, float columnWidth, object[] cells, PdfCellStyle style)
        {
            float height = style.Font.LineHeight + 2;

            if (y + height > page.Document.BodyHeight)
            {
                page = page.Document.Pages.After(page);
                y = 0;
            }

            var rowTop = y;
            for (int column = 0; column < Columns.Count; column++)
            {
                var cell = new XRect(x + column * columnWidth, rowTop, columnWidth, height);
                string text = column < cells.Length ? Convert.ToString(cells[column]) ?? "" : "";
                var format = Columns[column].StringFormat?.XFormat ?? XStringFormats.TopLeft;

                page.Graphics.Operations.Add(c =>
                {
                    var area = new XRect(c.X + cell.X, c.Y + cell.Y, cell.Width, cell.Height);
                    if (style.BackgroundBrush != null)
                    {
                        c.Graphics.DrawRectangle(style.BackgroundBrush.XBrush, area);
                    }
                    c.Graphics.DrawString(text, style.Font.XFont, style.TextBrush.XBrush, area, format);
                });
            }

            y += height;
        }
    }

    public class PdfLightTableStyle
    {
        public bool ShowHeader { get; set; }
        public PdfCellStyle AlternateStyle { get; set; }
        public PdfCellStyle DefaultStyle { get; set; }
    }

    public class PdfColumn
    {
        internal readonly string ColumnName;

        public PdfColumn(string columnName)
        {
            ColumnName = columnName;
        }

        public PdfStringFormat StringFormat { get; set; }
    }

    /// <summary>
    /// The light table draws no cell borders, so the border pen is not kept.
    /// </summary>
    public class PdfCellStyle
    {
        internal readonly PdfFont Font;
        internal readonly PdfBrush TextBrush;

        public PdfCellStyle(PdfFont font, PdfBrush fontBrush, PdfPen borderPen)
        {
            Font = font;
            TextBrush = fontBrush;
        }

        public PdfBrush BackgroundBrush { get; set; }
    }
}
