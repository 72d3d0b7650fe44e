// Stand-in for Syncfusion.Pdf in this build: the document, its pages, the header and footer
// templates and the page number fields. Save hands the recorded drawing to PdfSharpCore.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharpCore.Drawing;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf
{
    /// <summary>
    /// A4 pages with a 40 point margin. The top template is drawn at the top margin and the
    /// bottom template above the bottom margin of every page; a page's own drawing starts below
    /// the top template.
    /// </summary>
    public class PdfDocument
    {
        internal const float PageWidth = 595;
        internal const float PageHeight = 842;
        internal const float Margin = 40;

        public PdfDocument()
        {
            Pages = new PdfPageCollection(this);
        }

        public PdfPageCollection Pages { get; }

        public PdfDocumentTemplate Template { get; } = new PdfDocumentTemplate();

        /// <summary>
        /// The height left on a page between the templates.
        /// </summary>
        internal float BodyHeight => PageHeight - 2 * Margin - TemplateHeight(Template.Top) - TemplateHeight(Template.Bottom);

        static float TemplateHeight(PdfPageTemplateElement template) => template == null ? 0 : template.Bounds.Height;

        public void Save(Stream stream)
        {
            var output = new PdfSharpCore.Pdf.PdfDocument();
            int pageCount = Pages.Count;

            for (int i = 0; i < pageCount; i++)
            {
                var outputPage = output.AddPage();
                outputPage.Width = XUnit.FromPoint(PageWidth);
                outputPage.Height = XUnit.FromPoint(PageHeight);

                using (var xGraphics = XGraphics.FromPdfPage(outputPage))
                {
                    var canvas = new PdfCanvas { Graphics = xGraphics, PageNumber = i + 1, PageCount = pageCount };
                    if (Template.Top != null)
                    {
                        Replay(Template.Top.Graphics, canvas, Margin, Margin);
                    }
                    Replay(Pages[i].Graphics, canvas, Margin, Margin + TemplateHeight(Template.Top));
                    if (Template.Bottom != null)
                    {
                        Replay(Template.Bottom.Graphics, canvas, Margin, PageHeight - Margin - Template.Bottom.Bounds.Height);
                    }
                }
            }

            output.Save(stream, false);
        }

        static void Replay(PdfGraphics graphics, PdfCanvas canvas, float x, float y)
        {
            canvas.X = x;
            canvas.Y = y;
            foreach (var operation in graphics.Operations)
            {
                operation(canvas);
            }
        }

        /// <summary>
        /// Nothing stays open between Save calls, so there is nothing to release.
        /// </summary>
        public void Close(bool completely)
        {
        }
    }

    public class PdfPageCollection
    {
        readonly PdfDocument document;
        readonly List<PdfPage> pages = new List<PdfPage>();

        internal PdfPageCollection(PdfDocument document)
        {
            this.document = document;
        }

        internal int Count => pages.Count;

        internal PdfPage this[int index] => pages[index];

        public PdfPage Add()
        {
            var page = new PdfPage(document);
            pages.Add(page);
            return page;
        }

        /// <summary>
        /// The page after the given one; a new page when it is the last.
        /// </summary>
        internal PdfPage After(PdfPage page)
        {
            int index = pages.IndexOf(page);
            return index + 1 < pages.Count ? pages[index + 1] : Add();
        }
    }

    public class PdfPage
    {
        internal readonly PdfDocument Document;

        internal PdfPage(PdfDocument document)
        {
            Document = document;
            Graphics = new PdfGraphics(new SizeF(PdfDocument.PageWidth - 2 * PdfDocument.Margin, PdfDocument.PageHeight - 2 * PdfDocument.Margin));
        }

        public PdfGraphics Graphics { get; }
    }

    public class PdfDocumentTemplate
    {
        public PdfPageTemplateElement Top { get; set; }
        public PdfPageTemplateElement Bottom { get; set; }
    }

    /// <summary>
    /// A header or footer: what is drawn on its graphics appears on every page. The height of
    /// its bounds is the room it takes from each page.
    /// </summary>
    public class PdfPageTemplateElement
    {
        public PdfPageTemplateElement(RectangleF bounds)
        {
            Bounds = bounds;
            Graphics = new PdfGraphics(bounds.Size);
        }

        public RectangleF Bounds { get; }

        public PdfGraphics Graphics { get; }
    }

    /// <summary>
    /// A text whose value is known only when a page is written.
    /// </summary>
    public abstract class PdfAutomaticField
    {
        internal readonly PdfFont Font;
        internal readonly PdfBrush Brush;

        internal PdfAutomaticField(PdfFont font, PdfBrush brush)
        {
            Font = font;
            Brush = brush;
        }

        internal abstract string GetValue(PdfCanvas canvas);
    }

    public class PdfPageNumberField : PdfAutomaticField
    {
        public PdfPageNumberField(PdfFont font, PdfBrush brush)
            : base(font, brush)
        {
        }

        internal override string GetValue(PdfCanvas canvas) => canvas.PageNumber.ToString();
    }

    public class PdfPageCountField : PdfAutomaticField
    {
        public PdfPageCountField(PdfFont font, PdfBrush brush)
            : base(font, brush)
        {
        }

        internal override string GetValue(PdfCanvas canvas) => canvas.PageCount.ToString();
    }

    /// <summary>
    /// Fills the fields' values into a composite format string ("{0}/{1}") with the composite's
    /// own font and brush.
    /// </summary>
    public class PdfCompositeField : PdfAutomaticField
    {
        readonly string text;
        readonly PdfAutomaticField[] fields;

        public PdfCompositeField(PdfFont font, PdfBrush brush, string text, params PdfAutomaticField[] list)
            : base(font, brush)
        {
            this.text = text;
            fields = list;
        }

        /// <summary>
        /// Kept as given; the text is placed at the location passed to Draw.
        /// </summary>
        public RectangleF Bounds { get; set; }

        internal override string GetValue(PdfCanvas canvas) => string.Format(text, fields.Select(f => (object)f.GetValue(canvas)).ToArray());

        public void Draw(PdfGraphics graphics, PointF location)
        {
            graphics.Operations.Add(c => PdfGraphics.DrawLines(c, GetValue(c), Font, Brush, location.X, location.Y));
        }
    }
}
