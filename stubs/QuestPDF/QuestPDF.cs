// Stand-in for QuestPDF, which no package registry here serves. It holds only the members that
// DRAVATRO's SkapaPDF.cs calls, in the namespaces that it names; this file lays the pages out and
// hands the drawing to PDFsharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using QuestPDF.Fluent;
using QuestPDF.Helpers;

namespace QuestPDF.Infrastructure
{
    public enum Unit { Point, Inch, Millimetre }

    public enum ImageScaling { FitArea }

    public interface IContainer { }

    public interface IDocumentContainer
    {
        void Page(Action<PageDescriptor> handler);
    }
}

namespace QuestPDF.Helpers
{
    public class PageSize
    {
        public PageSize(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; }
        public float Height { get; }
    }

    public static class PageSizes
    {
        // 210 x 297 mm in points.
        public static readonly PageSize A4 = new PageSize(595.28f, 841.89f);
    }

    public static class Colors
    {
        public static class Grey
        {
            public const string Lighten1 = "#C8C8C8";
        }
    }
}

namespace QuestPDF.Fluent
{
    using QuestPDF.Infrastructure;

    public class Document : IDocumentContainer
    {
        private readonly List<PageDescriptor> mPages = new List<PageDescriptor>();

        static Document()
        {
            // PDFsharp finds no fonts by itself on Linux.
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
        }

        public static Document Create(Action<IDocumentContainer> handler)
        {
            var document = new Document();
            handler(document);
            return document;
        }

        public void Page(Action<PageDescriptor> handler)
        {
            var page = new PageDescriptor();
            handler(page);
            mPages.Add(page);
        }

        public void GeneratePdf(string filePath)
        {
            using (var pdf = new PdfDocument())
            {
                foreach (var page in mPages)
                    page.Render(pdf);
                pdf.Save(filePath);
            }
        }
    }

    public class PageDescriptor
    {
        private PageSize mSize = PageSizes.A4;
        private double mTop, mLeft, mRight, mBottom;
        private string mColor;
        private readonly Container mHeader = new Container();
        private readonly Container mFooter = new Container();
        private readonly Container mContent = new Container();

        public void Size(PageSize size) { mSize = size; }
        public void MarginTop(float value, Unit unit = Unit.Point) { mTop = Units.ToPoints(value, unit); }
        public void MarginLeft(float value, Unit unit = Unit.Point) { mLeft = Units.ToPoints(value, unit); }
        public void MarginRight(float value, Unit unit = Unit.Point) { mRight = Units.ToPoints(value, unit); }
        public void MarginBottom(float value, Unit unit = Unit.Point) { mBottom = Units.ToPoints(value, unit); }
        public void PageColor(string color) { mColor = color; }
        public IContainer Header() { return mHeader; }
        public IContainer Footer() { return mFooter; }
        public IContainer Content() { return mContent; }

        /// <summary>
        /// Draws this page; table rows that do not fit go on to new pages with the same settings.
        /// </summary>
        internal void Render(PdfDocument pdf)
        {
            XGraphics gfx = null;
            double width = mSize.Width - mLeft - mRight;
            double top = 0, bottom = 0;

            void NewPage()
            {
                gfx?.Dispose();
                var page = pdf.AddPage();
                page.Width = XUnit.FromPoint(mSize.Width);
                page.Height = XUnit.FromPoint(mSize.Height);
                gfx = XGraphics.FromPdfPage(page);
                Container.Fill(gfx, mColor, 0, 0, mSize.Width, mSize.Height);
                double headerHeight = mHeader.MeasureHeight(gfx, width);
                double footerHeight = mFooter.MeasureHeight(gfx, width);
                mHeader.Draw(gfx, mLeft, mTop, width, headerHeight);
                mFooter.Draw(gfx, mLeft, mSize.Height - mBottom - footerHeight, width, footerHeight);
                top = mTop + headerHeight;
                bottom = mSize.Height - mBottom - footerHeight;
            }

            NewPage();
            var table = mContent.Table;
            if (table == null)
            {
                // Content other than a table is drawn on a single page and is cut off at the
                // page's foot, unlike QuestPDF, which carries overflowing content on to further
                // pages.
                mContent.Draw(gfx, mLeft, top, width, bottom - top);
            }
            else
            {
                double y = top;
                foreach (var row in table.Cells.GroupBy(c => c.RowNo).OrderBy(g => g.Key))
                {
                    double height = row.Max(c => c.MeasureHeight(gfx, table.CellWidth(c)));
                    // A row taller than a whole page is drawn anyway, cut at the page's foot.
                    if (y + height > bottom && y > top)
                    {
                        NewPage();
                        y = top;
                    }
                    foreach (var cell in row)
                        cell.Draw(gfx, mLeft + table.CellX(cell), y, table.CellWidth(cell), height);
                    y += height;
                }
            }
            gfx.Dispose();
        }
    }

    public class TableDescriptor
    {
        internal readonly List<double> Columns = new List<double>();
        internal readonly List<TableCell> Cells = new List<TableCell>();

        public void ColumnsDefinition(Action<TableColumnsDefinitionDescriptor> handler)
        {
            handler(new TableColumnsDefinitionDescriptor(Columns));
        }

        public ITableCellContainer Cell()
        {
            var cell = new TableCell();
            Cells.Add(cell);
            return cell;
        }

        internal double CellX(TableCell cell)
        {
            return Columns.Take((int)cell.ColumnNo - 1).Sum();
        }

        internal double CellWidth(TableCell cell)
        {
            return Columns.Skip((int)cell.ColumnNo - 1).Take((int)cell.Span).Sum();
        }
    }

    public class TableColumnsDefinitionDescriptor
    {
        private readonly List<double> mColumns;

        internal TableColumnsDefinitionDescriptor(List<double> columns) { mColumns = columns; }

        public void ConstantColumn(float width, Unit unit = Unit.Point)
        {
            mColumns.Add(Units.ToPoints(width, unit));
        }
    }

    public interface ITableCellContainer : IContainer { }

    internal class TableCell : Container, ITableCellContainer
    {
        /// <summary>
        /// Cells that are never given Row or Column all stay at row 1 and column 1 in this stub,
        /// unlike QuestPDF, which places unpositioned cells in the next free slot.
        /// </summary>
        internal uint RowNo = 1;
        internal uint ColumnNo = 1;
        internal uint Span = 1;
    }

    /// <summary>
    /// One box: its size rules, background, border and alignment, and what it holds (text, an
    /// image or a table).
    /// </summary>
    internal class Container : IContainer
    {
        /// <summary>
        /// All text here uses one fixed font and size with no style options, unlike QuestPDF, where
        /// the text style can be set for each element.
        /// </summary>
        private static readonly XFont TextFont = new XFont("Arial", 11);

        internal double? Width, Height, MinHeight;
        internal double Border;
        internal string Background;
        internal bool Center, Middle;
        internal string Text;
        internal byte[] Image;
        internal TableDescriptor Table;

        internal double MeasureHeight(XGraphics gfx, double width)
        {
            if (Height.HasValue)
                return Height.Value;
            double content = Text == null ? 0 : Lines(gfx, Width ?? width).Count * TextFont.GetHeight();
            return Math.Max(content, MinHeight ?? 0);
        }

        internal void Draw(XGraphics gfx, double x, double y, double width, double height)
        {
            double w = Width ?? width;
            double h = Height ?? height;
            Fill(gfx, Background, x, y, w, h);
            if (Border > 0)
                gfx.DrawRectangle(new XPen(XColors.Black, Border), x, y, w, h);

            if (Text != null)
            {
                var lines = Lines(gfx, w);
                double lineHeight = TextFont.GetHeight();
                double ty = Middle ? y + (h - lines.Count * lineHeight) / 2 : y;
                foreach (var line in lines)
                {
                    double lx = Center ? x + (w - gfx.MeasureString(line, TextFont).Width) / 2 : x;
                    gfx.DrawString(line, TextFont, XBrushes.Black, lx, ty, XStringFormats.TopLeft);
                    ty += lineHeight;
                }
            }

            if (Image != null)
            {
                var image = XImage.FromStream(new MemoryStream(Image));
                double scale = Math.Min(w / image.PixelWidth, h / image.PixelHeight);
                double iw = image.PixelWidth * scale, ih = image.PixelHeight * scale;
                gfx.DrawImage(image, Center ? x + (w - iw) / 2 : x, Middle ? y + (h - ih) / 2 : y, iw, ih);
            }
        }

        /// <summary>
        /// The text's own lines, each wrapped at spaces to the given width.
        /// </summary>
        private List<string> Lines(XGraphics gfx, double width)
        {
            var lines = new List<string>();
            foreach (var paragraph in Text.Replace("\r\n", "\n").Split('\n', '\r'))
            {
                string line = string.Empty;
                foreach (var word in paragraph.Split(' '))
                {
                    string longer = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && gfx.MeasureString(longer, TextFont).Width > width)
                    {
                        lines.Add(line);
                        line = word;
                    }
                    else
                    {
                        line = longer;
                    }
                }
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// Fills with "#RRGGBB" or "#AARRGGBB"; a fully transparent colour draws nothing.
        /// </summary>
        internal static void Fill(XGraphics gfx, string color, double x, double y, double width, double height)
        {
            if (string.IsNullOrEmpty(color))
                return;
            uint argb = Convert.ToUInt32(color.TrimStart('#'), 16);
            if (color.Length == 7)
                argb |= 0xFF000000;
            if ((argb >> 24) == 0)
                return;
            gfx.DrawRectangle(new XSolidBrush(XColor.FromArgb((int)argb)), x, y, width, height);
        }
    }

    internal static class Units
    {
        internal static double ToPoints(float value, Unit unit)
        {
            switch (unit)
            {
                case Unit.Inch:
                    return value * 72.0;
                case Unit.Millimetre:
                    return value * 72.0 / 25.4;
                default:
                    return value;
            }
        }
    }

    public static class ContainerExtensions
    {
        private static Container Box(IContainer container) { return (Container)container; }

        public static IContainer Width(this IContainer container, float value, Unit unit = Unit.Point)
        {
            Box(container).Width = Units.ToPoints(value, unit);
            return container;
        }

        public static IContainer Height(this IContainer container, float value, Unit unit = Unit.Point)
        {
            Box(container).Height = Units.ToPoints(value, unit);
            return container;
        }

        public static IContainer MinHeight(this IContainer container, float value, Unit unit = Unit.Point)
        {
            Box(container).MinHeight = Units.ToPoints(value, unit);
            return container;
        }

        public static IContainer Border(this IContainer container, float value)
        {
            Box(container).Border = value;
            return container;
        }

        public static IContainer Background(this IContainer container, string color)
        {
            Box(container).Background = color;
            return container;
        }

        /// <summary>
        /// Nothing here is repeated on a following page, so every box is shown once already.
        /// </summary>
        public static IContainer ShowOnce(this IContainer container)
        {
            return container;
        }

        public static IContainer AlignCenter(this IContainer container)
        {
            Box(container).Center = true;
            return container;
        }

        public static IContainer AlignMiddle(this IContainer container)
        {
            Box(container).Middle = true;
            return container;
        }

        public static IContainer Element(this IContainer container, Func<IContainer, IContainer> handler)
        {
            return handler(container);
        }

        public static void Table(this IContainer container, Action<TableDescriptor> handler)
        {
            var table = new TableDescriptor();
            handler(table);
            Box(container).Table = table;
        }

        public static void Image(this IContainer container, string filePath, ImageScaling scaling)
        {
            Image(container, File.ReadAllBytes(filePath), scaling);
        }

        public static void Image(this IContainer container, byte[] imageData, ImageScaling scaling)
        {
            Box(container).Image = imageData;
        }

        public static void Text(this IContainer container, string text)
        {
            Box(container).Text = text;
        }

        public static ITableCellContainer Row(this ITableCellContainer cell, uint value)
        {
            ((TableCell)cell).RowNo = value;
            return cell;
        }

        public static ITableCellContainer Column(this ITableCellContainer cell, uint value)
        {
            ((TableCell)cell).ColumnNo = value;
            return cell;
        }

        public static ITableCellContainer ColumnSpan(this ITableCellContainer cell, uint value)
        {
            ((TableCell)cell).Span = value;
            return cell;
        }
    }
}
