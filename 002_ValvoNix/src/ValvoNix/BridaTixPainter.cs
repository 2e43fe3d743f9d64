using System;
using System.Windows.Forms;
using System.Drawing;

namespace ValvoNix
{
public abstract class BridaTixPainter : IDisposable
{
	// the width of one device pixel, in the units the painted views are laid out in
	public const double ONE_OVER_PREFS_PIXEL_RATIO = 1.0;

	private Color painterColor;

	protected BridaTixPainter(Color painterColor)
	{
		this.painterColor = painterColor;
	}

	public Color PainterColor
	{
		get
		{
			return painterColor;
		}
		set
		{
			painterColor = value;
		}
	}

	public abstract void draw(object sender, PaintEventArgs e);

	// dispose of my resources
	protected virtual void Dispose(bool disposing)
	{
	}

	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}

}
}
