/*
 * Paints a spacer control by filling its client area black, drawing a border in the painter's
 * color inset two pixels on each side, and then drawing vertical lines every three pixels across
 * that border, all from draw using the sender control's bounds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
 
namespace ValvoNix
{
	/// <summary>
	/// Summary description for BridaTixSpacerPainter.
	/// </summary>
	public class BridaTixSpacerPainter : BridaTixPainter
	{
        public BridaTixSpacerPainter(Color painterColor)
            : base(painterColor)
        {
        }

        void InitializeComponent()
        {
        }
        
        public override void draw(Object sender, PaintEventArgs e)
        {
            // Get the dimensions
            Rectangle bounds = ((System.Windows.Forms.Control)sender).ClientRectangle;
            
            using (SolidBrush backBrush = new SolidBrush(Color.Black))
                e.Graphics.FillRectangle(backBrush, bounds);
            
            // Shrinking by one keeps the right and bottom border edges inside the client area,
            // because DrawRectangle covers width plus one pixels.
            bounds.Height = bounds.Height - 1;
            bounds.Width = bounds.Width - 1;
            bounds = Rectangle.Inflate(bounds, -2, 0);
            
            // Draw the border
            using (Pen borderPen = new Pen(PainterColor))
                e.Graphics.DrawRectangle(borderPen, bounds);
            
            // Draw the dots
            Point p1 = new Point(bounds.X, bounds.Y);
            Point p2 = new Point(bounds.X, bounds.Y + bounds.Height);
            
            Pen pn;
            
            // For a client width of 15, the bounds become X 2 and width 10, so lines are drawn at
            // x 2, 5, 8 and 11.
            while (p1.X < (bounds.X + bounds.Width))
            {
                pn = new Pen(this.PainterColor);
                e.Graphics.DrawLine(pn, p1, p2);
                pn.Dispose();
                p1.X = p1.X + 3;
                p2.X = p2.X + 3;
            }
        }
 
        #region From Dispose pattern.
        // This code implements the Dispose pattern, and is required by
        // Code Analysis to ensure that any (IDisposable) objects are properly
        // disposed.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion
        

	}
}
