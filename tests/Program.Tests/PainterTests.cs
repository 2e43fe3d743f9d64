using System.Drawing;
using System.Windows.Forms;
using ValvoNix;
using Xunit;
using static Program.Tests.TestSupport;

namespace Program.Tests
{
    public class PainterTests
    {
        static readonly Color Paint = Color.FromArgb(200, 40, 10);
        static readonly Color Back = Color.FromArgb(0, 0, 255);

        // paints a 20x10 panel whose Paint event the painter is hooked to
        static Bitmap Painted(BridaTixPainter painter)
        {
            Panel panel = new Panel { Size = new Size(20, 10), BackColor = Back };
            // The painter draws only through this hook, so the blue back colour shows wherever it
            // paints nothing.
            panel.Paint += painter.draw;
            using (Form form = ShownForm(panel))
                return Draw(panel);
        }

        static void AssertPixel(Color expected, Bitmap bitmap, int x, int y)
        {
            Assert.Equal(expected.ToArgb(), bitmap.GetPixel(x, y).ToArgb());
        }

        [Fact]
        public void FillRectPainterFillsTheControl()
        {
            Bitmap bitmap = Painted(new BridaTixFillRectPainter(Paint));
            AssertPixel(Paint, bitmap, 0, 0);
            AssertPixel(Paint, bitmap, 10, 5);
            AssertPixel(Paint, bitmap, 19, 9);
        }

        [Fact]
        public void FrameRectPainterDrawsAOnePixelFrame()
        {
            Bitmap bitmap = Painted(new BridaTixFrameRectPainter(Paint));
            AssertPixel(Paint, bitmap, 0, 0);
            AssertPixel(Paint, bitmap, 19, 9);
            // (10, 9) is on the bottom edge; (1, 1), just inside the frame, must keep the back
            // colour.
            AssertPixel(Paint, bitmap, 10, 9);
            AssertPixel(Back, bitmap, 1, 1);
            AssertPixel(Back, bitmap, 10, 5);
        }

        [Fact]
        public void LinePainterDrawsFromItsStartToItsEndPoint()
        {
            Bitmap bitmap = Painted(new BridaTixLinePainter(Paint, new Point(2, 4), new Point(15, 4)));
            AssertPixel(Paint, bitmap, 2, 4);
            // Both end points are painted, but x = 17, past the end, is not.
            AssertPixel(Paint, bitmap, 15, 4);
            AssertPixel(Back, bitmap, 17, 4);
            AssertPixel(Back, bitmap, 8, 6);
        }

        [Fact]
        public void SpacerPainterDrawsDotsOnBlack()
        {
            Bitmap bitmap = Painted(new BridaTixSpacerPainter(Paint));
            // Dots fall every 3 pixels from x = 2 (2, 5, 8 … 17), with black between them and at x
            // = 0, 3 and 19.
            AssertPixel(Color.Black, bitmap, 0, 5);
            AssertPixel(Paint, bitmap, 2, 5);
            AssertPixel(Color.Black, bitmap, 3, 5);
            AssertPixel(Paint, bitmap, 5, 5);
            AssertPixel(Paint, bitmap, 8, 5);
            AssertPixel(Paint, bitmap, 17, 5);
            AssertPixel(Color.Black, bitmap, 19, 5);
        }

        [Fact]
        public void ToolbarPainterFillsAboveItsBottomStroke()
        {
            Color stroke = Color.FromArgb(63, 63, 63);
            Bitmap bitmap = Painted(new BridaTixToolbarPainter(Paint, stroke));
            // Only the bottom row, y = 9, is stroke; the rows above it, through y = 8, are filled.
            AssertPixel(Paint, bitmap, 0, 0);
            AssertPixel(Paint, bitmap, 19, 7);
            AssertPixel(stroke, bitmap, 0, 9);
            AssertPixel(stroke, bitmap, 19, 9);
        }
    }
}
