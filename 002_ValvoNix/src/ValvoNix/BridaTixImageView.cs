/*
 * A PictureBox with no added behaviour; its Dispose override calls a helper that does nothing,
 * then passes on to the base class.
 */
using System.Windows.Forms;

namespace ValvoNix {
  public class BridaTixImageView : PictureBox {
    public BridaTixImageView() {
    }
    private void releaseResources() {}
    private void InitializeComponent() {}
    private void InitializeCustomComponent() {}
    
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
