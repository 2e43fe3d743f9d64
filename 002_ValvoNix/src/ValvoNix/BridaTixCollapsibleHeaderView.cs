/*
 * Header strip for a collapsible view that keeps a disclosure triangle child in step with the
 * view's expanded state. When a triangle of the exact triangle type is added, its clicks are
 * re-raised as this header's own Click. The containing BridaTixCollapsibleView handles that Click
 * by toggling, and after each collapse or expand it calls collapsibleViewStateChanged so the
 * triangle image matches. Other added children go to the base header's handling, and enabling or
 * disabling the header does the same to the triangle.
 */
using System;
using System.Windows.Forms;

namespace ValvoNix
{
public class BridaTixCollapsibleHeaderView : BridaTixHeaderView
{
	#region class variables

	private Control _disclosureControl;

	#endregion

	#region constructors

	public BridaTixCollapsibleHeaderView()
	{
		try
		{
			_disclosureControl = null;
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
	/// containingView must be a BridaTixCollapsibleView, since it is cast to one; nothing happens
	/// until a triangle has been added.
	/// </summary>
	public void collapsibleViewStateChanged(Control containingView)
	{
		if (_disclosureControl != null)
		{
			BridaTixCollapsibleView collapsibleView = (BridaTixCollapsibleView)containingView;
			BridaTixDisclosureTriangleControl triangle = (BridaTixDisclosureTriangleControl)_disclosureControl;
			if (collapsibleView.Expanded)
			{
				triangle.State = BridaTixDisclosureTriangleControl.States.Expanded;
			}
			else
			{
				triangle.State = BridaTixDisclosureTriangleControl.States.Collapsed;
			}
		}
	}

	public new bool Enabled
	{
		set
		{
			base.Enabled = value;
			if (_disclosureControl != null)
				((BridaTixDisclosureTriangleControl)_disclosureControl).Enabled = value;
		}
	}

	#endregion

	#region protected methods

	protected override void OnMouseDown(MouseEventArgs e)
	{
		base.OnMouseDown(e);
	}

	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		base.OnMouseUp(e);
	}

	protected override void OnMouseEnter(EventArgs e)
	{
		base.OnMouseEnter(e);
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		base.OnMouseLeave(e);
	}

	protected override void OnClick(EventArgs e)
	{
		base.OnClick(e);
	}

	protected override void controlAdded(object sender, ControlEventArgs e)
	{
		Type controlType = e.Control.GetType();

		// Only the exact triangle type is captured, not subclasses; a second triangle replaces the
		// reference while the first keeps its Click subscription.
		if (controlType == Type.GetType("ValvoNix.BridaTixDisclosureTriangleControl"))
		{
			// save a reference to the disclosure triangle control...
			_disclosureControl = e.Control;
			_disclosureControl.Click += new EventHandler(disclosureControlClicked);
		}
		else
		{
			// default processing
			base.controlAdded(sender, e);
		}
	}

	private void disclosureControlClicked(object sender, EventArgs e)
	{
		// Call inherited onClick
		// Which will notify our owning view
		OnClick(e);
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

	#endregion


}
}
