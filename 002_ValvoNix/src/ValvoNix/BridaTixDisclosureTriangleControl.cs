/*
 * Small image button that shows one of four images from the assembly's resources, chosen by its
 * expanded or collapsed state and by whether the mouse is held over it. The State setter picks the
 * resting image and repaints. Mouse down switches to the pressed image, and mouse move swaps
 * between pressed and resting as the pointer leaves or re-enters the bounds while held. Mouse up
 * and click clear the held flag. The panel-taking constructor swaps itself into the panel's place
 * in the parent, copying its location and size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Reflection;

namespace ValvoNix
{
public class BridaTixDisclosureTriangleControl : UserControl
{
	// ------------------------------------------------------------------------
	// standard constructor
	// ------------------------------------------------------------------------

	#region constructors

	public BridaTixDisclosureTriangleControl(Panel panel)
	{
		try
		{
			InitializeComponent();
			_state = States.Expanded;
			_mouseDown = false;

			Assembly assembly = Assembly.GetExecutingAssembly();
			ResourceManager resources = new ResourceManager("ValvoNix.BridaTixDisclosureTriangleControl", assembly);
			// GetObject returns null for a missing resource name, and OnPaint then draws nothing.
			_collapsedImage = (Image)resources.GetObject("BridaTixDisclosureClosed");
			_collapsedPressedImage = (Image)resources.GetObject("BridaTixDisclosureClosedPressed");
			_expandedImage = (Image)resources.GetObject("BridaTixDisclosureOpen");
			_expandedPressedImage = (Image)resources.GetObject("BridaTixDisclosureOpenPressed");

			_currentImage = _expandedImage;

			// The panel must already have a parent; it is removed from that parent, not disposed,
			// and this control takes over its location and size.
			Control parent = panel.Parent;
			// must add THIS to the parent, otherwise
			// mouseup events are LOST...

			parent.Controls.Remove(panel);
			parent.Controls.Add(this);

			this.Location = panel.Location;
			base.Size = panel.Size;

			// Make the backdrop, err, transparent
			this.BackColor = Color.FromKnownColor(KnownColor.Transparent);

		}
		catch
		{
			base.Dispose(true);
			throw;
		}
	}

	/// <summary>
	/// Same set-up without replacing a panel, so the size stays the 9 by 9 set in
	/// InitializeComponent.
	/// </summary>
	public BridaTixDisclosureTriangleControl()
	{
		try
		{
			InitializeComponent();
			_state = States.Expanded;
			_mouseDown = false;

			Assembly assembly = Assembly.GetExecutingAssembly();
			ResourceManager resources = new ResourceManager("ValvoNix.BridaTixDisclosureTriangleControl", assembly);
			_collapsedImage = (Image)resources.GetObject("BridaTixDisclosureClosed");
			_collapsedPressedImage = (Image)resources.GetObject("BridaTixDisclosureClosedPressed");
			_expandedImage = (Image)resources.GetObject("BridaTixDisclosureOpen");
			_expandedPressedImage = (Image)resources.GetObject("BridaTixDisclosureOpenPressed");

			_currentImage = _expandedImage;

		}
		catch
		{
			base.Dispose(true);
			throw;
		}
	}

	#endregion



	#region public methods

	/// <summary>
	/// Shows the resting image for the new state and repaints at once, which also replaces any
	/// pressed image left after a click.
	/// </summary>
	public States State
	{
		set
		{
			_state = value;
			if (value == States.Expanded)
			{
				_currentImage = _expandedImage;
			}
			else
			{
				_currentImage = _collapsedImage;
			}
			this.Invalidate();
			this.Update();
		}
		get
		{
			return _state;
		}
	}

	/// <summary>
	/// Hides the setter so this type exposes its size read-only; the constructors set base.Size
	/// directly.
	/// </summary>
	[Category("Layout")]
	[ReadOnly(true)]
	public new Size Size
	{
		get
		{
			return base.Size;
		}
	}

	#endregion

	#region private methods

	private void ReleaseComponents()
	{
		if (components != null)
		{
			components.Dispose();
		}
	}

	#endregion

	#region protected methods

	protected override void OnPaint(PaintEventArgs e)
	{
		Graphics g = e.Graphics;

		if (_currentImage != null)
		{
			g.DrawImage(_currentImage, this.ClientRectangle);
		}
	}


	// Pressed Mode Handing

	protected override void OnMouseMove(MouseEventArgs eventArgs)
	{
		base.OnMouseMove (eventArgs);

		// Acts only while the button is held, repainting only when the chosen image differs from
		// the current one.
		if (_mouseDown)
		{
			Image newImage;
			if (this.ClientRectangle.Contains(eventArgs.Location))
			{
				if (_state == States.Expanded)
				{
					newImage = _expandedPressedImage;
				}
				else
				{
					newImage = _collapsedPressedImage;
				}
			}
			else
			{
				if (_state == States.Expanded)
				{
					newImage = _expandedImage;
				}
				else
				{
					newImage = _collapsedImage;
				}
			}

			if (newImage != _currentImage)
			{
				_currentImage = newImage;
				this.Refresh();
			}
		}
	}

	// Pressed Mode Handing

	protected override void OnMouseDown(MouseEventArgs eventArgs)
	{
		// Dont' do anything if disabled
		if (!this.Enabled)  return;

		// Double clicks are ignored entirely, including the MouseDown event, so a fast second
		// click does not show the pressed image.
		if (eventArgs.Clicks <= 1)
		{
			base.OnMouseDown (eventArgs);

			this._mouseDown = true;
			Image newImage;

			if (_state == States.Expanded)
			{
				newImage = _expandedPressedImage;
			}
			else
			{
				newImage = _collapsedPressedImage;
			}

			_currentImage = newImage;
			this.Refresh();
		}
	}

	// Pressed Mode Handing

	protected override void OnMouseUp(MouseEventArgs e)
	{
		// Dont' do anything if disabled
		if (!this.Enabled)  return;

		// The pressed image is not reset here; it stays until the State setter runs.
		this._mouseDown = false;

		// Much like a view, we only send Click events on Mouse Up...

		base.OnMouseUp (e);
	}

	// Pressed Mode Handing

	protected override void OnClick(EventArgs e)
	{
		this._mouseDown = false;
		base.OnClick(e);
	}


	private void InitializeComponent()
	{
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.Size = new System.Drawing.Size(9, 9);

		// make the backdrop invisible
		this.BackColor = Color.Transparent;
	}

	protected override void Dispose(bool disposing)
	{
		if( disposing )
		{
			try
			{
				this.ReleaseComponents();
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

	#endregion

	#region static subclasses

	public enum States
	{
		Expanded=1,
		Collapsed=0
	}

	#endregion

	#region class variables

	private States _state;
	private bool _mouseDown;
	private Image _expandedImage;
	private Image _expandedPressedImage;
	private Image _collapsedImage;
	private Image _collapsedPressedImage;
	private Image _currentImage;
	private System.ComponentModel.Container components;

	#endregion
}
}
