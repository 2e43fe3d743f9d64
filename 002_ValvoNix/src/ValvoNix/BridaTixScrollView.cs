/*
 * Wraps a content control in a panel that clips it and scrolls it up and down with a custom
 * vertical scroll bar on the right edge. Assigning contentView places the control at (1,1), hooks
 * its size, wheel and click events, and sets the bar's Maximum to how much taller the content is
 * than the panel's inner height. When the bar's Value changes, scrollVertical moves every child
 * except the bar by the difference from _vValue, so child positions and _vValue must stay in step.
 * Resizing the panel moves and resizes the bar and recomputes the range.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValvoNix
{
	/// <summary>
	/// Summary description for BridaTixScrollView.
	/// </summary>
	public class BridaTixScrollView : System.Windows.Forms.Panel
	{
		private BridaTixVScrollBar _vScrollBar;
		private BridaTixHScrollBar _hScrollBar;

		/// <summary>
		/// Bar value last applied to the children's positions; scrollVertical moves children by the
		/// new value minus this one.
		/// </summary>
		private int _vValue;
		private int _hValue;

		private System.Windows.Forms.Control _contentView;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Takes the given control's place in its parent, copying its location, size and anchor.
		/// The control must already have a Parent. On any exception the panel disposes itself and
		/// rethrows.
		/// </summary>
		public BridaTixScrollView(Control control)
		{
			try
			{
				_vValue = 0;
				_hValue = 0;

				_contentView = null;

				// Vertical
				_vScrollBar = new BridaTixVScrollBar();
				// 
				// vScrollBar
				// 
				int vbarWidth = _vScrollBar.Width;
				// The panel still has its default size here, so these bar values are provisional;
				// OnSizeChanged sets location, height and LargeChange again once the panel gets
				// its real size.
				_vScrollBar.LargeChange = this.Height-2;
				_vScrollBar.Location = new System.Drawing.Point((this.Width - vbarWidth)-1, 1);
				// Starts with an empty range, so the thumb has zero height and is not drawn until
				// adjustScrollbars sets a Maximum.
				_vScrollBar.Maximum = 0;
				_vScrollBar.Minimum = 0;
				_vScrollBar.Name = "vScrollBar";
				_vScrollBar.Size = new System.Drawing.Size(15, this.Height-2);
				_vScrollBar.SmallChange = 1;
				_vScrollBar.ThumbPosition = 0;
				_vScrollBar.Value = _vValue;
				this.Controls.Add(_vScrollBar);
				// Subscribed last, so setting up the bar above cannot trigger scrolling before the
				// panel is ready.
				_vScrollBar.ValueChanged+=new EventHandler(scrollVertical);

				Control parent = control.Parent;
				parent.Controls.Remove(control);
				parent.Controls.Add(this);					//	add backdrop/clipper
				this.Location = control.Location;			//	take position of original content view control
				this.Size = control.Size;
				this.Anchor = control.Anchor;
			}
			catch
			{
				Dispose();
				throw;
			}
		}

		/// <summary>
		/// Builds the same scroll bar as the other constructor but leaves placement in a parent to
		/// the caller.
		/// </summary>
		public BridaTixScrollView()
		{
			try
			{
				_vValue = 0;
				_hValue = 0;

				_contentView = null;

				// Vertical
				_vScrollBar = new BridaTixVScrollBar();
				// 
				// vScrollBar
				// 
				int vbarWidth = _vScrollBar.Width;
				_vScrollBar.LargeChange = this.Height-2;
				_vScrollBar.Location = new System.Drawing.Point((this.Width - vbarWidth)-1, 1);
				_vScrollBar.Maximum = 0;
				_vScrollBar.Minimum = 0;
				_vScrollBar.Name = "vScrollBar";
				_vScrollBar.Size = new System.Drawing.Size(15, this.Height-2);
				_vScrollBar.SmallChange = 1;
				_vScrollBar.ThumbPosition = 0;
				_vScrollBar.Value = _vValue;
				this.Controls.Add(_vScrollBar);
				_vScrollBar.ValueChanged+=new EventHandler(scrollVertical);
			}
			catch
			{
				Dispose();
				throw;
			}
		}

		public int VerticalPosition
		{
			get { return _vScrollBar==null ? 0 : _vScrollBar.Value;			}
			set { if(_vScrollBar!=null)_vScrollBar.Value = value;			}
		}

		public int VerticalMaximum
		{
			get { return _vScrollBar==null ? 0 : _vScrollBar.Maximum;		}
			set { if(_vScrollBar!=null)_vScrollBar.Maximum = value;			}
		}

		public int VerticalMinimum
		{
			get { return _vScrollBar==null ? 0 : _vScrollBar.Minimum;		}
			set { if(_vScrollBar!=null)_vScrollBar.Minimum = value;			}
		}

		/// <summary>
		/// Visible height inside the one-pixel border at the top and bottom.
		/// </summary>
		public int VerticalSize
		{
			get { return Height-2;											}
		}

		public Control contentView
		{
			get
			{
				return _contentView;
			}
			set
			{
				// Assigning the current control again does nothing. The old view is removed and
				// unhooked before the new one is hooked, so only the current content raises these
				// handlers. Assigning null leaves the bar's Maximum as it was, because
				// adjustScrollbars skips a null view.
				Control oldView = _contentView;
				if(value != oldView)
				{
					if(oldView != null)
					{
						this.Controls.Remove(oldView);
						oldView.SizeChanged -= new EventHandler(contentSizeChanged);
						oldView.MouseWheel -= new MouseEventHandler(contentView_mouseWheel);
						oldView.Click -= new EventHandler(contentView_click);
					}
					_contentView = value;
					if(_contentView != null)
					{
						_contentView.SizeChanged += new EventHandler(contentSizeChanged);
						_contentView.MouseWheel += new MouseEventHandler(contentView_mouseWheel);
						_contentView.Click += new EventHandler(contentView_click);
						// Offset the content view by a pixel so that the border can be drawn using
						// the full provided width and height.
						_contentView.Location = new System.Drawing.Point(1, 1);
						this.Controls.Add(_contentView);
					}
					adjustScrollbars();
					Invalidate();
					Update();
				}
			}
		}

		#region Events
		/// <summary>
		/// Keeps the bar flush with the right edge inside a one-pixel inset and as tall as the
		/// visible area. LargeChange equals the visible height, so a page click scrolls one
		/// screenful.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			int vbarWidth = _vScrollBar.Width;
			_vScrollBar.Location = new System.Drawing.Point((this.Width - vbarWidth)-1, 1);
			_vScrollBar.Height = this.Height-2;
            _vScrollBar.LargeChange = this.Height - 2;
            adjustScrollbars();
			base.OnSizeChanged(e);
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			int vbarWidth = _vScrollBar.Width;
			_vScrollBar.Location = new System.Drawing.Point((this.Width - vbarWidth)-1, 1);
			base.OnLocationChanged(e);
		}

		protected override void OnScroll(ScrollEventArgs e)
		{
		}

		protected virtual void Scroll(object sender, ScrollEventArgs e)
		{
		}

		/// <summary>
		/// The wheel delta is multiplied by SmallChange. With the standard 120 per notch and
		/// SmallChange 1, one notch toward the user (Delta -120) raises Value by 120, and the bar's
		/// Value setter clamps the result to [Minimum, Maximum].
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			BridaTixVScrollBar v = _vScrollBar;
			v.Value = v.Value - e.Delta * v.SmallChange;
		}

		/// <summary>
		/// Moves children by the change in value, not to an absolute offset. Example: _vValue 0 and
		/// new value 40 gives delta 40, so each child moves up 40 pixels; going back to 10 gives
		/// delta -30 and moves them down 30.
		/// </summary>
		private void scrollVertical(object sender, EventArgs e)
		{
			int scroll = ((BridaTixVScrollBar)sender).Value;
			int delta = scroll - _vValue;
			int i, num;
			Point loc,loc2;

			ControlCollection controls = this.Controls;
			num = controls.Count;
			for (i = 0; i < num; i++)
			{
				Control childControl = controls[i];

				// Don't move the scroll bar(s)
				if (childControl == _vScrollBar)
					continue;

				loc = childControl.Location;
				loc2 = childControl.Location;
				loc2.Y = loc.Y - delta;
				childControl.Location = loc2;
			}

			// Must be stored after the move so the next delta is measured from the position the
			// children now have.
			_vValue = scroll;							//	track values with property - logic does not rely on scrollbar

			Parent.Refresh();
		}

		private void contentSizeChanged(object sender, EventArgs e)
		{
			// Ignores size events from any control that is no longer the current content.
			if(sender == _contentView)
				adjustScrollbars();
		}

		private void contentView_mouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void contentView_click(object sender, EventArgs e)
		{
			// Gives this panel, which does the wheel scrolling in OnMouseWheel, the input focus
			// when the content is clicked.
			Focus();
		}
		#endregion

		#region Scroll Bars
		private void adjustScrollbars()
		{
			if(_contentView != null)
			{
				// Example: content 500 high in a client area 202 high gives 500 - 200 = 300.
				// Content 150 high gives -50, which is clamped to 0. If the new Maximum is below
				// the current value, the bar pulls Value down and raises ValueChanged, which
				// scrolls the children back.
				int max = _contentView.Height - (ClientRectangle.Height - 2);
				if(max<0) max=0;
				VerticalMaximum = max;
				Invalidate();
				Update();
			}
		}
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion
	}
}
