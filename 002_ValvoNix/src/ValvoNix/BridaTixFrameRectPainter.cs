/*
 * Paints a one-pixel outline around the sender control's client area in PainterColor, making and
 * disposing a new pen on each draw; the sender must be a Control.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ValvoNix {
  public class BridaTixFrameRectPainter : BridaTixPainter {
    public BridaTixFrameRectPainter(Color painterColor) : base(painterColor) {}
    private void releaseResources() {}
    public override void draw(object sender, PaintEventArgs e) {
      Rectangle rect = ((Control) sender).ClientRectangle;
      // DrawRectangle covers width plus one pixels, so this keeps the right and bottom edges
      // inside the client area.
      rect.Width = rect.Width - 1;   // We do our size decrement because the inflated stuff isn’t working out for us...
      rect.Height = rect.Height - 1;

      Pen framingPen = new Pen(PainterColor);
      e.Graphics.DrawRectangle(framingPen, rect);      
      framingPen.Dispose();
    }
    
    protected override void Dispose(bool disposing) {
      if (disposing) {
        try {
          releaseResources();
        } finally {
          base.Dispose(true);
        }
      } else {
        base.Dispose(false);
      }
    }
  }
}
