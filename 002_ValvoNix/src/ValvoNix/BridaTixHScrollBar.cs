/*
 * An owner-drawn horizontal scroll bar that keeps an integer Value inside [Minimum, Maximum]. It
 * maps that value to a pixel offset for a thumb built from three bitmaps loaded from assembly
 * resources. A left press starts one gesture, stored in _scrollbarAction, and OnMouseMove, the
 * repeat timer and OnMouseUp all act on it: pressing the thumb drags it, pressing beside it pages
 * by LargeChange, and the arrow regions step by SmallChange. Value and _thumbPosition are kept in
 * step: setting ThumbPosition derives Value, and a changed Value recomputes the pixel offset
 * through SyncThumbPositionWithLogicalValue. All geometry comes from virtual rectangle properties,
 * and the arrow rectangles here are empty.
 */
namespace ValvoNix
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Resources;
	using System.Reflection;

	public class BridaTixHScrollBar : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Only returned by SmallDecrementArrowDirection and SmallIncrementArrowDirection; nothing
		/// in this class draws arrows.
		/// </summary>
		public enum ArrowDirections
		{
			Down = 3,
			Up = 1,
			Right = 2,
			Left = 0
		}

		/// <summary>
		/// Records which region the current left press began on; it is reset to None on mouse up.
		/// </summary>
		public enum ScrollBarAction
		{
			None = 0,
			SmallIncrement = 5,
			LargeIncrement = 4,
			ThumbTrack = 3,
			LargeDecrement = 2,
			SmallDecrement = 1
		}

		protected int _minimum;
		protected int _maximum;
		protected int _value;
		protected int _smallChange;
		protected int _largeChange;
		/// <summary>
		/// Pixel offset of the thumb from its leftmost position; ThumbPosition clamps it to [0,
		/// PixelDomain].
		/// </summary>
		protected int _thumbPosition;
		/// <summary>
		/// Distance from the thumb's edge to the grab point, so a drag keeps the thumb under the
		/// same spot of the pointer.
		/// </summary>
		protected int _diffMouseDownThumbOffset;
		protected BridaTixHScrollBar.ScrollBarAction _scrollbarAction;
		/// <summary>
		/// True while the pointer is still over the arrow region that was pressed.
		/// </summary>
		protected bool _scrollbarActionFlag;
		protected bool _thumbVisible;
		/// <summary>
		/// Null unless a press is repeating; StartTimer creates it and OnMouseUp disposes it.
		/// </summary>
		protected System.Windows.Forms.Timer _timer;
		/// <summary>
		/// Last pointer position during a page press, so timer ticks can check whether the pointer
		/// is still beside the thumb.
		/// </summary>
		protected int _mouseX;
		protected int _mouseY;
		/// <summary>
		/// Owned by the control and released in Dispose.
		/// </summary>
		protected System.Drawing.Image _thumbTopLeftCap;
		protected System.Drawing.Image _thumbFill;
		protected System.Drawing.Image _thumbBottomRightCap;
		private System.ComponentModel.Container components;

		public BridaTixHScrollBar()
		{
			// If setup fails, the partly built control is disposed before the exception is
			// rethrown. Defaults give range 0..100 with steps of 1 and 10.
			try
			{
				//
				// Required for Windows Form Designer support
				//
				this.InitializeComponent();

				_minimum = 0;
				_maximum = 100;
				_value = 0;
				_smallChange = 1;
				_largeChange = 10;
				_thumbPosition = 0;
				_scrollbarAction = BridaTixHScrollBar.ScrollBarAction.None;
				_scrollbarActionFlag = false;
				_thumbVisible = true;
				_timer = null;
				this.Height = 15;
				// Must run before the first paint, because drawThumb reads the image sizes.
				loadImages();

			}
			catch
			{
				// Not much of anything we can deal with here, so just re-throw
				// and let the container of this control worry about it.
				Dispose(true);
				throw;
			}
		}

		#region Properties

		public int Minimum
		{
			get { return _minimum; }
			set
			{
				// The check uses the current maximum. To move the range from 0..100 to 200..300,
				// set Maximum first, or setting Minimum to 200 throws.
				if (value > _maximum)
					throw new System.ArgumentOutOfRangeException("Minimum",
						"Minimum cannot be greater than Maximum.");

				_minimum = value;
				// Clamping goes through Value so the thumb resyncs and ValueChanged is raised.
				if (_value < _minimum)
					this.Value = _minimum;
				this.Invalidate();
			}
		}

		public int Maximum
		{
			get { return _maximum; }
			set
			{
				if (value < _minimum)
					throw new System.ArgumentOutOfRangeException("Maximum",
						"Maximum cannot be less than Minimum.");

				_maximum = value;
				if (_value > _maximum)
					this.Value = _maximum;
				this.Invalidate();
			}
		}

		public int Value
		{
			get { return _value; }
			set
			{
				// Out-of-range values throw rather than clamp; the increment methods clamp before
				// assigning.
				if (value < _minimum || value > _maximum)
					throw new System.ArgumentOutOfRangeException("Value",
						"Value must be in range [Minimum,Maximum].");

				// Assigning the current value raises no event and leaves _thumbPosition untouched.
				if (_value != value)
				{
					_value = value;
					this.SyncThumbPositionWithLogicalValue();
					this.Invalidate(
						new System.Drawing.Rectangle(this.ThumbBarRectangle.X,
						this.ThumbBarRectangle.Y,
						this.ThumbBarRectangle.Width,
						this.ThumbBarRectangle.Height));

					OnValueChanged(System.EventArgs.Empty);
				}
			}
		}

		public int SmallChange
		{
			get { return _smallChange; }
			set
			{
				if (value < 0)
					throw new System.ArgumentOutOfRangeException("SmallChange",
						String.Format("Value must be in range [0,{0}].", System.Int32.MaxValue));

				_smallChange = value;
			}
		}

		public int LargeChange
		{
			get { return _largeChange; }
			set
			{
				if (value < 0)
					throw new System.ArgumentOutOfRangeException("LargeChange",
						String.Format("Value must be in range [0,{0}].", System.Int32.MaxValue));

				_largeChange = value;
			}
		}

		public int ThumbPosition
		{
			get { return _thumbPosition; }
			set
			{
				// The pixel is clamped to [0, PixelDomain] and then scaled to a value, with
				// truncation. Example: PixelDomain 200, range 0..100, pixel 51 gives 25.5, so
				// Value becomes 25. If 25 was already the value, the setter skips the resync and
				// the thumb stays at pixel 51, so dragging moves smoothly between value steps.
				_thumbPosition = value;

				int domain = this.PixelDomain;

				if (value < 0)
					_thumbPosition = 0;

				if (value > domain)
					_thumbPosition = domain;

				System.Double diff = (System.Double)_maximum - _minimum;

				if (diff > 0)
				{
					this.Value = _minimum + (System.Int32)((System.Double)_thumbPosition /
						domain * diff);
				}
				else
				{
					this.Value = _minimum;
				}
			}
		}

		#endregion Properties

		#region Events

		public event System.EventHandler ValueChanged;

		#endregion Events

		#region Events Raisers

		/// <summary>
		/// Virtual so derived controls can react before or instead of subscribers.
		/// </summary>
		protected virtual void OnValueChanged(System.EventArgs e)
		{
			if (this.ValueChanged != null)
				this.ValueChanged(this, e);
		}

		#endregion Events Raisers

		#region Public Methods

		public void OnTimerTick(object sender,System.EventArgs e)
		{
			// The first tick comes after the 250 ms start delay; later ticks repeat every 50 ms.
			if (_timer.Interval == 250)
				_timer.Interval = 50;

			// Page steps stop once the page region no longer holds the stored pointer. That region
			// ends at the thumb, so paging halts when the thumb reaches the pointer. ThumbTrack
			// and None do nothing here.
			switch (_scrollbarAction)
			{
				case ScrollBarAction.SmallDecrement:
					if (_value == _minimum) // prevents repaint
						break;
					SmallDecrement();
					break;
				case ScrollBarAction.SmallIncrement:
					if (_value == _maximum) // prevents repaint
						break;
					SmallIncrement();
					break;
				case ScrollBarAction.LargeDecrement:
					if (this.LargeDecrementRectangle.Contains(_mouseX,_mouseY)
						== false)
						break;
					
					if (_value == _minimum) // prevents repaint
						break;
					
					LargeDecrement();

					break;
				case ScrollBarAction.LargeIncrement:
					if (this.LargeIncrementRectangle.Contains(_mouseX,_mouseY)
						== false)
						break;
					
					if (_value == _maximum) // prevents repaint
						break;
					
					LargeIncrement();

					break;
			}
		}

		#endregion Public Methods

		#region Protected Methods

		protected virtual void drawSlot(System.Drawing.Graphics g,
			System.Drawing.Rectangle r)
		{
            // Fills the whole client area black, then draws an inset border unless BorderStyle is
            // None.
            System.Drawing.SolidBrush bkBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            g.FillRectangle(bkBrush, r);
			this.DrawBorder(g, r,true);
			bkBrush.Dispose();
		}

		protected void SyncThumbPositionWithLogicalValue()
		{
			// Maps the value to a pixel, with truncation. Example: range 0..100, value 30,
			// PixelDomain 200 gives 60. A range of zero width pins the thumb at 0.
			System.Double diff = (System.Double)_maximum - _minimum;

			if (diff > 0)
			{
				_thumbPosition = (System.Int32)(PixelDomain *
					((System.Double)(_value - _minimum) / diff));
			}
			else
			{
				_thumbPosition = 0;
			}

			this.Invalidate();
		}

		protected void SmallIncrement()
		{
			// The result is clamped to Maximum before assigning. The Value setter already resyncs
			// on change; the later call recomputes and repaints even when the value was already at
			// the limit.
			int newValue = _smallChange + _value;
			newValue = (newValue <= _maximum ? newValue : _maximum);

			this.Value = newValue;

			this.SyncThumbPositionWithLogicalValue();
		}

		protected void SmallDecrement()
		{
			// Same pattern as SmallIncrement, clamped to Minimum.
			int newValue = _value - _smallChange;

			newValue = (newValue >= _minimum ? newValue : _minimum);

			this.Value = newValue;
			
			this.SyncThumbPositionWithLogicalValue();
		}

		protected void LargeIncrement()
		{
			// Same pattern as SmallIncrement, stepping by LargeChange.
			int newValue = _largeChange + _value;
			newValue = (newValue <= _maximum ? newValue : _maximum);

			this.Value = newValue;

			this.SyncThumbPositionWithLogicalValue();
		}

		protected void LargeDecrement()
		{
			// Same pattern as SmallDecrement, stepping by LargeChange.
			int newValue = _value - _largeChange;

			newValue = (newValue >= _minimum ? newValue : _minimum);

			this.Value = newValue;
			
			this.SyncThumbPositionWithLogicalValue();
		}

		#endregion Protected Methods

		#region overriden methods

		// these guys do nothing in the base class, but they do in derived classes

		protected virtual System.Drawing.Rectangle SmallDecrementRectangle
		{
			// An empty rectangle contains no point, so arrow hit tests never succeed here, and
			// PixelDomain reserves only 6 pixels for arrows.
			get
			{
				return new System.Drawing.Rectangle(0,0,0,0);
			}
		}

		protected virtual System.Drawing.Rectangle SmallIncrementRectangle
		{
			get
			{
				return new System.Drawing.Rectangle(0,0,0,0);
			}
		}

		protected virtual System.Drawing.Rectangle LargeDecrementRectangle
		{
			get
			{
				// Spans from x=2 to the thumb's offset, inset 2 pixels vertically; it is empty
				// when the thumb is at 0.
				return new System.Drawing.Rectangle(2,2,_thumbPosition,
					this.Height - 4);
			}
		}

		protected virtual System.Drawing.Rectangle LargeIncrementRectangle
		{
			get
			{
				System.Drawing.Rectangle rectClient = this.ClientRectangle;
				System.Drawing.Rectangle rectThumb = this.ThumbRectangle;

				// Starts at the thumb's right edge and runs to 2 pixels inside the control's right
				// edge.
				int startPosition = rectThumb.Left + rectThumb.Width;

				int width = rectClient.Right - 2 - (startPosition);

				return new Rectangle(startPosition,2,
					width,this.Height - 4);
			}
		}

		protected virtual System.Drawing.Rectangle ThumbRectangle
		{
			get
			{
				System.Drawing.Rectangle rectClient = this.ClientRectangle;

				int thumbWidth = _maximum;

				// The thumb width is LargeChange's share of the range size plus one, applied to
				// the inner width. Example: Width 202, range 0..100, LargeChange 10 gives 200 /
				// 10.1 = 19. A LargeChange of 0 divides by infinity, giving 0 and then 6.
				System.Double valueRange = ((System.Double)thumbWidth -
					_minimum) + 1;

				if (_largeChange >= thumbWidth - _minimum)
					thumbWidth = this.Width - 2;
				else
					thumbWidth = (System.Int32)((this.Width - 2) /
						(valueRange / _largeChange));

				// Never narrower than 6 pixels.
				thumbWidth = (thumbWidth >= 6 ? thumbWidth : 6);

				// Shifted by 1 to sit inside the border.
				return new System.Drawing.Rectangle(this._thumbPosition + 1,
					1,thumbWidth,rectClient.Height - 2);
			}
		}

		protected virtual System.Drawing.Rectangle ThumbBarRectangle
		{
			get
			{
				// The client area inside a 1-pixel border.
				return new Rectangle(1,1,
					this.Width - 2,this.Height - 2);
			}
		}

		protected virtual BridaTixHScrollBar.ArrowDirections SmallDecrementArrowDirection
		{
			get
			{
				return (BridaTixHScrollBar.ArrowDirections.Left);
			}
		}

		protected virtual BridaTixHScrollBar.ArrowDirections SmallIncrementArrowDirection
		{
			get
			{
				return (BridaTixHScrollBar.ArrowDirections.Right);
			}
		}

		protected virtual int PixelDomain
		{
			get
			{
				// the up arrow (we use it for the purposes of calculating size)
				System.Drawing.Rectangle rectUpArrow = this.SmallDecrementRectangle;

				System.Drawing.Rectangle rectThumb = this.ThumbRectangle;

				// The reserved width is twice the arrow width plus 3. With the empty arrows here,
				// Width 202 and thumb 19 give 202 - 6 - 19 = 177. Very narrow controls give a
				// negative domain.
				int slotHeight = (rectUpArrow.Width + 3) * 2;

				return (this.Width - slotHeight - rectThumb.Width);
			}
		}

		#endregion overriden methods

		#region overridden methods

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);

			// A width change alters PixelDomain, so the thumb pixel is recomputed from the value.
			this.SyncThumbPositionWithLogicalValue();

			System.Drawing.Rectangle rectUpArrow = this.SmallDecrementRectangle;

			int slotHeight = (rectUpArrow.Width + 3) * 2;

			// With the empty arrows here, the thumb can be dragged only when Width is at least 12.
			_thumbVisible = this.Width - slotHeight >= 6;
		}

		#endregion overridden methods

		#region Event Handlers

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint (e);

			System.Drawing.Rectangle rectClient = this.ClientRectangle;

			// The slot is painted first so the thumb draws over it.
			this.drawSlot(e.Graphics,rectClient);

			System.Drawing.Rectangle rectThumb = ThumbRectangle;
			this.drawThumb(e.Graphics,rectThumb);
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown(e);
			
			if (e.Button == MouseButtons.Left)
			{
				// Hit tests run in a fixed order: thumb, arrows, then page regions. Capture keeps
				// moves and the release arriving even outside the control.
				System.Drawing.Rectangle rect = ThumbRectangle;

				if (_thumbVisible == true && _largeChange < _maximum &&
					rect.Contains(e.X,e.Y))
				{
					// Only this exact type measures the grab offset along X; any derived type
					// measures along Y.
					if (this.GetType() == typeof(BridaTixHScrollBar))
						_diffMouseDownThumbOffset = e.X - rect.Left;
					else
						_diffMouseDownThumbOffset = e.Y - rect.Top;
						
					this.Capture = true;
					_scrollbarAction = BridaTixHScrollBar.ScrollBarAction.ThumbTrack;
				}
				else if (this.SmallDecrementRectangle.Contains(e.X, e.Y))
				{
					this.Capture = true;
					_scrollbarAction = BridaTixHScrollBar.ScrollBarAction.SmallDecrement;
					_scrollbarActionFlag = true;
					this.Invalidate(this.SmallDecrementRectangle);

					// One step happens at once, then the timer repeats it. At the limit there is
					// no step and no timer.
					if (_value != _minimum)
					{
						this.SmallDecrement();
						this.StartTimer();
					}

				}
				else if (this.SmallIncrementRectangle.Contains(e.X, e.Y))
				{
					this.Capture = true;
					_scrollbarAction = BridaTixHScrollBar.ScrollBarAction.SmallIncrement;
					_scrollbarActionFlag = true;
					this.Invalidate(this.SmallIncrementRectangle);
					if (_value != _maximum)
					{
						this.SmallIncrement();
						this.StartTimer();
					}
				}
				else if (this.LargeDecrementRectangle.Contains(e.X,e.Y))
				{
					this.Capture = true;
					_scrollbarAction = BridaTixHScrollBar.ScrollBarAction.LargeDecrement;
					_scrollbarActionFlag = true;
					_mouseX = e.X;
					_mouseY = e.Y;
					if (_value != _minimum)
					{
						this.LargeDecrement();
						this.StartTimer();
					}
				}
				else if (this.LargeIncrementRectangle.Contains(e.X,e.Y))
				{
					this.Capture = true;
					_scrollbarAction = BridaTixHScrollBar.ScrollBarAction.LargeIncrement;
					_scrollbarActionFlag = true;
					_mouseX = e.X;
					_mouseY = e.Y;
					if (_value != _maximum)
					{
						this.LargeIncrement();
						this.StartTimer();
					}
				}
			}
		}

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove(e);
			
			if (e.Button == MouseButtons.Left)
			{
				switch (_scrollbarAction)
				{
						
					case ScrollBarAction.ThumbTrack:
						// The grab offset, 3 pixels and the arrow width are subtracted from the
						// pointer to get the thumb pixel.
						if (_thumbVisible)
						{
							if (this.GetType() == typeof(BridaTixHScrollBar))
							{
								System.Int32 x = -3 - this._diffMouseDownThumbOffset
									- this.SmallDecrementRectangle.Width;
								
								this.ThumbPosition = e.X + x;
							}
							else
							{
								System.Int32 y = -3 - this._diffMouseDownThumbOffset
									- this.SmallDecrementRectangle.Height;
							
								this.ThumbPosition = e.Y + y;
							}
						}
						
						break;
					case ScrollBarAction.SmallDecrement:
						System.Drawing.Rectangle r = this.SmallDecrementRectangle;
						
						// The timer pauses while the pointer is off the pressed arrow and resumes
						// when it returns.
						_scrollbarActionFlag = this.SmallDecrementRectangle.Contains(e.X, e.Y);
						this.Invalidate(r);
						
						if (_timer != null)
							_timer.Enabled = _scrollbarActionFlag;
						
						break;
					case ScrollBarAction.SmallIncrement:
						System.Drawing.Rectangle r2 = this.SmallIncrementRectangle;
						
						_scrollbarActionFlag = SmallIncrementRectangle.Contains(e.X, e.Y);
						this.Invalidate(r2);
						
						if (_timer != null)
							this._timer.Enabled = _scrollbarActionFlag;
						
						break;
					case ScrollBarAction.LargeDecrement:

						System.Drawing.Rectangle r3 = this.LargeDecrementRectangle;

						// The timer pauses off the page region, and the pointer is stored for
						// OnTimerTick's check.
						if (_timer != null)
							this._timer.Enabled = r3.Contains(e.X,e.Y);

						_mouseX = e.X;
						_mouseY = e.Y;
						
						break;
					case ScrollBarAction.LargeIncrement:

						System.Drawing.Rectangle r4 = this.LargeIncrementRectangle;

						if (_timer != null)
							this._timer.Enabled = r4.Contains(e.X,e.Y);

						_mouseX = e.X;
						_mouseY = e.Y;
						
						break;
				}
			}
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp(e);
			
			if (e.Button == MouseButtons.Left)
			{
				// Ends the gesture and disposes the timer, so the next press builds a fresh one.
				this.Capture = false;
				_scrollbarAction = BridaTixHScrollBar.ScrollBarAction.None;
				_scrollbarActionFlag = false;
				this.Invalidate();

				if (_timer != null)
				{
					this._timer.Dispose();
					this._timer = null;
				}
			}
		}

		#endregion Event Handlers

		#region Utility Methods

		protected void StartTimer()
		{
			// An existing timer is reused. Resetting the interval to 250 gives every press the
			// same start delay before OnTimerTick speeds it up.
			if (_timer == null)
			{
				_timer = new System.Windows.Forms.Timer();
				_timer.Tick += new EventHandler(this.OnTimerTick);
			}

			_timer.Interval = 250;
			_timer.Start();
		}

		private void DrawBorder(System.Drawing.Graphics g, System.Drawing.Rectangle r,
			bool inset)
		{
			// Draws a two-pixel bevel: dark at top-left for inset, light for raised.
			if (this.BorderStyle == System.Windows.Forms.BorderStyle.None)
				return;

			System.Drawing.Color topLeft = (inset ? System.Drawing.SystemColors.ControlDark : System.Drawing.SystemColors.ControlLight);
			System.Drawing.Color bottomRight = (inset ? System.Drawing.SystemColors.ControlLight : System.Drawing.SystemColors.ControlDark);

			System.Drawing.Pen tlpen = new System.Drawing.Pen(topLeft);
			System.Drawing.Pen brpen = new System.Drawing.Pen(bottomRight);

			g.DrawLine(tlpen,r.X,r.Y,r.Right - 1,r.Y);
			g.DrawLine(tlpen,r.X,r.Y + 1, r.Right - 1,r.Y + 1);
			g.DrawLine(tlpen,r.X,r.Y,r.X,r.Bottom - 1);
			g.DrawLine(tlpen,r.X + 1,r.Y,r.X + 1,r.Bottom - 2);

			g.DrawLine(brpen,r.X + 2, r.Bottom - 2, r.Right - 1, r.Bottom - 2);
			g.DrawLine(brpen,r.X + 1, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
			g.DrawLine(brpen,r.Right - 1, r.Y + 1,r.Right - 1, r.Bottom - 1);
			g.DrawLine(brpen,r.Right - 2,r.Y + 2,r.Right - 2,r.Bottom - 1);

			tlpen.Dispose();
			brpen.Dispose();
		}

		private void DrawFocusRectangle(System.Drawing.Graphics g,
			System.Drawing.Rectangle r)
		{
			System.Windows.Forms.ControlPaint.DrawFocusRectangle(g, r);
		}

		#endregion Utility Methods

		#region Dispose

		/// <summary>
		/// The finally block makes the base dispose run even if releasing an image throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				try
				{
					if (components != null)
						components.Dispose();
					if (_thumbTopLeftCap != null)
						_thumbTopLeftCap.Dispose();
					if (_thumbFill != null)
						_thumbFill.Dispose();
					if (_thumbBottomRightCap != null)
						_thumbBottomRightCap.Dispose();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
				base.Dispose(false);
		}

		#endregion Dispose

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

			this.SetStyle(ControlStyles.UserPaint |
				ControlStyles.ResizeRedraw |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer,true); 
		}

		private void loadImages()
		{
			ResourceManager rm;

			Assembly assembly = Assembly.GetExecutingAssembly();
			// Loads the three horizontal thumb pieces from the resource set named
			// ValvoNix.BridaTixVScrollBar in this assembly.
			rm = new ResourceManager("ValvoNix.BridaTixVScrollBar", assembly);

			_thumbTopLeftCap = (Image)rm.GetObject("ScrollerThumbHLeftCap");
			_thumbFill = (Image)rm.GetObject("ScrollerThumbHFill");
			_thumbBottomRightCap = (Image)rm.GetObject("ScrollerThumbHRightCap");
		}

		protected virtual void drawThumb(System.Drawing.Graphics g, System.Drawing.Rectangle r)
		{
			float y = r.Top;
			float x = r.Left;
			float w = r.Width;
			float h = r.Height;

			// Each cap keeps its natural width and is centred vertically when shorter than r. The
			// fill goes between the caps.
			SizeF sf = _thumbTopLeftCap.Size;

	
			if (sf.Height < h)
			{
				y = (float)((((double)h - sf.Height) * 0.5) + y);
				h = sf.Height;
			}

			w = sf.Width;

			RectangleF rf = new RectangleF(x,y,w,h);

			g.DrawImage(_thumbTopLeftCap,rf);

			x += sf.Width;

			// The fill width is the thumb width minus both cap widths. Example: a 19-pixel thumb
			// with 3-pixel caps gives 13 fill columns.
			w = r.Width - sf.Width;
			w = w - _thumbBottomRightCap.Size.Width;

			// Draws one 1-pixel column per step; a negative or fractional width is truncated, so
			// it can draw none.
			for (int i = 0; i < (int)w; i++)
			{
				rf = new RectangleF(i + x,y,1,h);
				g.DrawImage(_thumbFill,rf);
			}

			sf = _thumbBottomRightCap.Size;

			y = r.Top;
			w = r.Width;
			h = r.Height;

			// The right cap is aligned to the thumb's right edge and centred by its own height.
			float x2 = r.Left + r.Width;

			x  = x2 - sf.Width;

			if (sf.Height < h)
			{
				y = (float)((((double)h - sf.Height) * 0.5) + y);
				h = sf.Height;
			}

			w = sf.Width;

			rf = new System.Drawing.RectangleF(x,y,w,h);

			g.DrawImage(_thumbBottomRightCap,rf);
		}

		#endregion 
	}
}
