/*
 * Paint handler that fills the sender control's whole client area with the painter colour,
 * creating and disposing a brush on each paint; the sender must be a Control.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ValvoNix
{
public class BridaTixFillRectPainter : BridaTixPainter
{
	public BridaTixFillRectPainter(Color painterColor)
		: base(painterColor)
	{
	}

	public override void draw(object sender, PaintEventArgs e)
	{
		Rectangle myFrame = ((Control)sender).ClientRectangle;
		SolidBrush brush = new SolidBrush(PainterColor);
		e.Graphics.FillRectangle(brush, myFrame);
		brush.Dispose();
	}


	protected override void Dispose(bool disposing)
	{
		if(disposing)
		{
			try
			{
			}
			finally
			{
				base.Dispose(true);
			}
		}
		else
		{
			base.Dispose(false);
		}
	}

}
}
