/*
 * Draws one straight line in PainterColor between two points fixed at construction, in the
 * sender's client coordinates, on every paint call.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ValvoNix {
  public class BridaTixLinePainter : BridaTixPainter {
      // Points for the line...
      private Point _startPoint;
      private Point _endPoint;
      public BridaTixLinePainter(Color painterColor, Point startPoint, Point endPoint) : base(painterColor) {
        _startPoint = startPoint;
        _endPoint = endPoint;
      }
      private void releaseResources() {}
      /* Lines: 
         Use this signature to draw 
      */
      public override void draw(object sender, PaintEventArgs e) {
        // A pen is made for each call and disposed straight away, so the painter holds no pen
        // between paints.
        Pen framingPen = new Pen(PainterColor);
        e.Graphics.DrawLine(framingPen, _startPoint, _endPoint);      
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
