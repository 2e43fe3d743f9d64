/*
 * Draws its own vertical scroll bar: a black slot, and a thumb built from three images held in the
 * assembly's resources. The arrow-button areas are empty rectangles, so there are no arrow
 * buttons. Value stays within [Minimum, Maximum] and is mirrored by _thumbPosition, a pixel offset
 * from 0 to PixelDomain. Setting Value recomputes the offset, and setting ThumbPosition recomputes
 * Value. ValueChanged is raised only when Value actually changes. Pressing above or below the
 * thumb steps by LargeChange and starts a timer that repeats the step while the pointer stays in
 * that area. Dragging the thumb maps pointer movement back to Value. Releasing the left button
 * ends the action.
 */
namespace ValvoNix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using System.Reflection;
	using System.Reflection.Emit;
	using System.Resources;
	/// <summary>
	/// Summary description for BridaTixVScrollBar.
	/// </summary>
	public class BridaTixVScrollBar : System.Windows.Forms.UserControl
	{
		public enum ScrollBarAction
		{
			None, 
			SmallDecrement, 
			LargeDecrement, 
			ThumbTrack, 
			LargeIncrement, 
			SmallIncrement
		};

		public enum ArrowDirections
		{
			Left=0,
			Up=1,
			Right=2,
			Down=3
		};

		protected int	_minimum;
		protected int	_maximum;
		protected int	_value;
		protected int	_lineSize;
		protected int	_pageSize;
		protected int	_thumbPosition;
		/// <summary>
		/// Distance from the thumb's top to the pointer at the press, so the thumb keeps the same
		/// grab point while it is dragged.
		/// </summary>
		protected int	_diffMouseDownThumbOffset;

		/// <summary>
		/// Current press action. OnMouseDown sets it, OnMouseMove and OnTimerTick read it, and
		/// releasing the left button resets it to None.
		/// </summary>
		protected ScrollBarAction _scrollbarAction;
		protected bool _scrollbarActionFlag;
		protected bool _thumbVisible;

		protected System.Windows.Forms.Timer _timer;

		/// <summary>
		/// Last pointer position during a large-step action; OnTimerTick repeats the step only
		/// while this point is inside the step area.
		/// </summary>
		protected int _mouseX;
		protected int _mouseY;

		protected Image _thumbTopLeftCap;
		protected Image _thumbFill;
		protected Image _thumbBottomRightCap;

		protected System.ComponentModel.Container components;

		public BridaTixVScrollBar()
		{
			try
			{
				InitializeComponent();

        _minimum				= 0;
        _maximum				= 100;
        _value					= 0;
        _lineSize				= 1;
        _pageSize				= 50;
        _thumbPosition			= 0;

        _scrollbarAction		= ScrollBarAction.None;
        _scrollbarActionFlag	= false;
        _thumbVisible			= true;
        _timer					= null;

        // Must run before any paint, because drawThumb reads the sizes of these images.
        loadImages();

				Width = 15;
			}
			catch
			{
				Dispose();
				throw;
			}
		}

		public int Minimum
		{
			get
			{ 
				return _minimum;
			} 
			set
			{
				// A minimum above Maximum is lowered to Maximum. Example: with Maximum 100,
				// setting 150 stores 100 and raises Value to 100, which fires ValueChanged.
				value = value > _maximum ? _maximum : value;
				_minimum = value;
				if(_value < value)
					Value = value;
				else
					Invalidate();
			}
		}

		public int Maximum
		{
			get
			{
				return _maximum;
			}
			set
			{
				// A maximum below Minimum is raised to Minimum. If the current Value is above the
				// new Maximum, Value is pulled down through the setter, so listeners are notified.
				value = value < _minimum ? _minimum : value;
				_maximum = value;
				if(_value > value)
					Value = value;
				else
					Invalidate();
			}
		}

		public int Value
		{
			get
			{
				return _value;
			}
			set
			{
				// Clamps into [Minimum, Maximum] first. An unchanged result neither raises
				// ValueChanged nor repaints.
				if(value < _minimum)
					value = _minimum;
				else if(value > _maximum)
					value = _maximum;

				if(_value != value)
				{
					_value = value;
					SyncThumbPositionWithLogicalValue();
					OnValueChanged(EventArgs.Empty);
					Invalidate();
				}
			}
		}

		public int SmallChange
		{
			get
			{
				return _lineSize;
			}
			set
			{
				// Negative step sizes are rejected with ArgumentOutOfRangeException; zero is
				// allowed.
				if(value < 0)
					throw new ArgumentOutOfRangeException("SmallChange", string.Format("Value must be in range [0,{0}].",Int32.MaxValue));
				_lineSize = value;
			}
		}

		public int LargeChange
		{
			get
			{
				return _pageSize;
			}
			set
			{
				if(value < 0)
					throw new ArgumentOutOfRangeException("LargeChange", string.Format("Value must be in range [0,{0}].",Int32.MaxValue));
				_pageSize = value;
			}
		}

		public int ThumbPosition
		{
			get
			{
				return _thumbPosition;
			}
			set
			{ 
				int range, domain;
				// Clamps the pixel offset to [0, PixelDomain] and maps it proportionally onto the
				// value range. Example: domain 130, range 0..100, position 65 gives Value = 0 +
				// (int)(65/130.0 * 100) = 50. An empty range sets Value to Minimum.
				_thumbPosition = value;

				domain = PixelDomain;

				if(value < 0)
					_thumbPosition = 0;
				if(value > domain)
					_thumbPosition = domain;
				range = _maximum - _minimum;
				if (range > 0) 
				{
					Value = _minimum + (int)(_thumbPosition/(double)domain * range);
				} 
				else 
				{
					Value = _minimum;
				} 
			} 
		}

		public event EventHandler ValueChanged;

		protected virtual void OnValueChanged(EventArgs e)
		{
			if(ValueChanged != null)
				ValueChanged(this,e);
		}

		protected void SyncThumbPositionWithLogicalValue()
		{
			// Inverse of the ThumbPosition mapping: value 50 in 0..100 with domain 130 gives
			// (int)(130 * 0.5) = 65. An empty range puts the thumb at 0.
			int range = _maximum - _minimum;

			if (range > 0) 
			{
				_thumbPosition = (int) (PixelDomain * ((_value - _minimum)/(double)range));
			} 
			else 
			{
				_thumbPosition = 0;
			};
			this.Invalidate();
		}

		protected void SmallIncrement()
		{
			// Clamps before assigning, then realigns the thumb; the large steps below follow the
			// same pattern with LargeChange.
			Value = Math.Min(_lineSize + _value,_maximum);
			SyncThumbPositionWithLogicalValue();
		}

		protected void SmallDecrement()
		{
			Value = Math.Max(_value-_lineSize,_minimum);
			SyncThumbPositionWithLogicalValue();
		}

		protected void LargeIncrement()
		{
			Value = Math.Min(_pageSize + _value,_maximum);
			SyncThumbPositionWithLogicalValue();
		}

		protected void LargeDecrement()
		{
			Value = Math.Max(_value-_pageSize,_minimum);
			SyncThumbPositionWithLogicalValue();
		}

		/// <summary>
		/// The timer is created once and reused. The first tick fires after 250 ms, and OnTimerTick
		/// then switches to 50 ms, so holding the button gives a pause followed by fast repeats.
		/// </summary>
		protected void StartTimer()
		{
			if(_timer == null)
			{
				_timer = new System.Windows.Forms.Timer();
				_timer.Tick += new EventHandler(OnTimerTick);
			}
			_timer.Interval = 250;
			_timer.Start();
		}

		public void OnTimerTick(object sender, System.EventArgs e)
		{
			if(_timer.Interval == 250)
				_timer.Interval = 50;

			switch(_scrollbarAction)
			{
				case ScrollBarAction.SmallDecrement:
					if(_value != _minimum)
						SmallDecrement();
					break;
				case ScrollBarAction.SmallIncrement:
					if(_value != _maximum)
						SmallIncrement();
					break;
				case ScrollBarAction.LargeDecrement:
					// The large-step areas shrink as the thumb moves toward the pointer, so
					// repeating stops once the thumb reaches the recorded pointer position.
					if(LargeDecrementRectangle.Contains(_mouseX,_mouseY) && _value != _minimum)
						LargeDecrement();
					break;
				case ScrollBarAction.LargeIncrement:
					if(LargeIncrementRectangle.Contains(_mouseX,_mouseY) && _value != _maximum)
						LargeIncrement();
					break;
			}
		}

		#region Painting

		private void loadImages()
		{
			ResourceManager resManager;
			Assembly currentAssembly = Assembly.GetExecutingAssembly();
			resManager = new ResourceManager("ValvoNix.BridaTixVScrollBar",currentAssembly);
			_thumbTopLeftCap = (Image)resManager.GetObject("ScrollerThumbVTopCap");
			_thumbFill = (Image)resManager.GetObject("ScrollerThumbVFill");
			_thumbBottomRightCap = (Image)resManager.GetObject("ScrollerThumbVBottomCap");
		}

		/// <summary>
		/// Returns an empty rectangle, so there is no arrow area: PixelDomain and OnResize count
		/// its height as 0, and hit tests against it in OnMouseDown find nothing.
		/// </summary>
		protected Rectangle SmallDecrementRectangle
		{
			get
			{
				return Rectangle.Empty;
			}
		}

		protected Rectangle SmallIncrementRectangle
		{
			get
			{
				return Rectangle.Empty;
			}
		}

		/// <summary>
		/// Track above the thumb: from y = 2 down for _thumbPosition pixels, inset two pixels on
		/// each side.
		/// </summary>
		protected Rectangle LargeDecrementRectangle
		{
			get
			{
				Rectangle topRect;
				int thumbPos,slot;

				slot = this.Width - 4;
				thumbPos = _thumbPosition;

				topRect = new Rectangle(2, 2, slot, thumbPos);
				return topRect;
			}
		}

		/// <summary>
		/// Track below the thumb: from the thumb's bottom to two pixels above the client bottom,
		/// inset two pixels on each side.
		/// </summary>
		protected Rectangle LargeIncrementRectangle
		{
			get
			{
				Rectangle cRect = ClientRectangle;
				Rectangle thumb = ThumbRectangle;
				int thumbBottom = thumb.Y + thumb.Height;
				Rectangle bottomRect;
				int height,slot;

				slot = this.Width - 4;
				height = (cRect.Bottom - 2) - thumbBottom;
				bottomRect = new Rectangle(2, thumbBottom, slot, height);

				return bottomRect;
			}
		}

		protected Rectangle ThumbRectangle
		{
			get
			{
				Rectangle r = ClientRectangle;
				Rectangle thumb;
				int range, pSize, numThumbs, lineRemainder, thisThumbSize, lastThumbSize, thumbWidth, thumbHeight, thumbStart;

				// Get the vertical distribution (range) and number of line steps
				// Calculate the last thumb size
				range				= _maximum - _minimum;				
				pSize				= Math.Max(_pageSize, 1);
				numThumbs			= range / pSize;
				lineRemainder	= range - (pSize * numThumbs);
				
				thisThumbSize = (this.Height - 2) / (numThumbs + 1);
				lastThumbSize = (this.Height - 2) / (numThumbs + 2);

				thumbHeight = thisThumbSize - (int)(((float)lineRemainder / pSize) * lastThumbSize);

				// An empty range gives a zero-height thumb, which drawThumb skips. Otherwise any
				// nonzero height is raised to at least 25 pixels.
				if(_maximum == _minimum)
				{
					thumbHeight = 0;
				}
				else if(thumbHeight != 0 && thumbHeight < 25)
				{
					thumbHeight = 25;
				}

				thumbWidth	= r.Width - 2;
				thumbStart	= _thumbPosition+1;
				// Pulls the thumb back when it would extend past Height - 1, so it always stays
				// inside the bar.
				if(thumbStart + thumbHeight > this.Height - 1)
					thumbStart = this.Height - thumbHeight - 1;

				thumb = new Rectangle(1, thumbStart, thumbWidth, thumbHeight);
				return thumb;
			}
		}

		protected Rectangle ThumbBarRectangle
		{
			get
			{
				return new Rectangle(1,1,Width-2,Height-2);
			}
		}

		protected ArrowDirections SmallDecrementArrowDirection
		{
			get
			{
				return ArrowDirections.Up;
			}
		}

		protected ArrowDirections SmallIncrementArrowDirection
		{
			get
			{
				return ArrowDirections.Down;
			}
		}

		/// <summary>
		/// Number of pixels the thumb's top can travel. With the empty arrow rectangle, lineHeight
		/// is 3. Example: Height 202 and thumb height 66 give 202 - 6 - 66 = 130.
		/// </summary>
		protected int PixelDomain
		{
			get
			{
				int domain,lineHeight,pageHeight,trackHeight;
				Rectangle rect;

				rect = SmallDecrementRectangle;
				lineHeight = rect.Height+3;
				rect = ThumbRectangle;
				pageHeight = rect.Height;
				trackHeight	= Height;

				domain = trackHeight - (lineHeight*2) - pageHeight;
				return domain;
			}
		}

		/// <summary>
		/// Realigns the thumb with the new height. Thumb dragging is turned off when Height - 6
		/// &lt; 6, that is, when the bar is shorter than 12 pixels.
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			Rectangle rect;
			int lineHeight,totalHeight;

			base.OnResize(e);
			SyncThumbPositionWithLogicalValue();

			rect = SmallDecrementRectangle;
			lineHeight = rect.Height+3;
			totalHeight = lineHeight*2;

			_thumbVisible = Height-totalHeight >= 6 ? true : false;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle rect;

			base.OnPaint(e);

			rect = ClientRectangle;
			drawSlot(e.Graphics,rect);

			rect = ThumbRectangle;
			drawThumb(e.Graphics,rect);
		}

		protected virtual void drawSlot(Graphics g,Rectangle r)
		{
			SolidBrush brush = new SolidBrush(Color.Black);
			g.FillRectangle(brush,r);
			DrawBorder(g,r,true);
			brush.Dispose();
		}

		/// <summary>
		/// Draws the top cap, then the fill image stretched into one-pixel rows, then the bottom
		/// cap aligned with the thumb's bottom. Each cap is centred when it is narrower than the
		/// thumb. Example: a 46-pixel thumb with 5-pixel caps gets 36 fill rows.
		/// </summary>
		protected virtual void drawThumb(Graphics g,Rectangle r)
		{
			float y = r.Top;
			float x = r.Left;
			float w = r.Width;
			float h;

			if(r.Height == 0)
				return;

			SizeF size = _thumbTopLeftCap.Size;
			if(size.Width < w)
			{
				x += (w-size.Width)*0.5f;
				w = size.Width;
			}
			h = size.Height;
			RectangleF destRect = new RectangleF(x,y,w,h);
			g.DrawImage(_thumbTopLeftCap,destRect);

			y += size.Height;
			size = _thumbBottomRightCap.Size;
			h = r.Height-h-size.Height;
			int i;
			for(i=0;i<(int)h;i++)
			{
				RectangleF destRectM = new RectangleF(x,y+i,w,1);
				g.DrawImage(_thumbFill,destRectM);
			}


			size = _thumbBottomRightCap.Size;
			y = r.Top + r.Height;
			y = y - size.Height;
			x = r.Left;
			w = r.Width;
			h = r.Height;
			if(size.Width < w)
			{
				x += (w-size.Width)*0.5f;
				w = size.Width;
			}
			h = size.Height;
			RectangleF destRect2 = new RectangleF(x,y,w,h);
			g.DrawImage(_thumbBottomRightCap,destRect2);
		}

		#endregion

		#region Mouse Support

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if(e.Button == MouseButtons.Left)
			{
				Rectangle r = ThumbRectangle;

				// A drag starts only when the thumb is visible, Maximum is nonzero and the press
				// lands on the thumb. Capture keeps mouse events coming to this control while the
				// pointer is outside it.
				if(_thumbVisible && _maximum != 0 && r.Contains(e.X,e.Y))
				{
					_diffMouseDownThumbOffset = e.Y - r.Top;
					Capture = true;
					_scrollbarAction = ScrollBarAction.ThumbTrack;
				}
				else if((r=SmallDecrementRectangle).Contains(e.X,e.Y))
				{
					Capture = true;
					_scrollbarAction = ScrollBarAction.SmallDecrement;
					_scrollbarActionFlag = true;
					Invalidate(r);
					if(_value != _minimum)
					{
						SmallDecrement();
						StartTimer();
					}
				}
				else if((r=SmallIncrementRectangle).Contains(e.X,e.Y))
				{
					Capture = true;
					_scrollbarAction = ScrollBarAction.SmallIncrement;
					_scrollbarActionFlag = true;
					Invalidate(r);
					if(_value != _maximum)
					{
						SmallIncrement();
						StartTimer();
					}
				}
				else if((r = LargeDecrementRectangle).Contains(e.X,e.Y))
				{
					Capture = true;
					_scrollbarAction = ScrollBarAction.LargeDecrement;
					_scrollbarActionFlag = true;
					_mouseX = e.X;
					_mouseY = e.Y;
					if(_value != _minimum)
					{
						LargeDecrement();
						StartTimer();
					}
				}
				else if((r = LargeIncrementRectangle).Contains(e.X,e.Y))
				{
					Capture = true;
					_scrollbarAction = ScrollBarAction.LargeIncrement;
					_scrollbarActionFlag = true;
					_mouseX = e.X;
					_mouseY = e.Y;
					if(_value != _maximum)
					{
						LargeIncrement();
						StartTimer();
					}
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if(e.Button == MouseButtons.Left)
			{
				Rectangle r;
				switch(_scrollbarAction)
				{
				case ScrollBarAction.ThumbTrack:
					if(_thumbVisible)
						ThumbPosition = e.Y+(-3-_diffMouseDownThumbOffset-SmallDecrementRectangle.Height);
					break;
				case ScrollBarAction.SmallDecrement:
					r =	SmallDecrementRectangle;
					_scrollbarActionFlag = r.Contains(e.X,e.Y);
					Invalidate(r);
					if(_timer!=null)
						_timer.Enabled = _scrollbarActionFlag;
					break;
				case ScrollBarAction.SmallIncrement:
					r = SmallIncrementRectangle;
					_scrollbarActionFlag = r.Contains(e.X,e.Y);
					Invalidate(r);
					if(_timer!=null)
						_timer.Enabled = _scrollbarActionFlag;
					break;
				case ScrollBarAction.LargeDecrement:
					r = LargeDecrementRectangle;
					// Pauses repeating while the pointer is outside the step area and resumes it
					// when the pointer comes back, without ending the action.
					if(_timer!=null)
						_timer.Enabled = r.Contains(e.X,e.Y);
					_mouseX = e.X;
					_mouseY = e.Y;
					break;
				case ScrollBarAction.LargeIncrement:
					r = LargeIncrementRectangle;
					if(_timer!=null)
						_timer.Enabled = r.Contains(e.X,e.Y);
					_mouseX = e.X;
					_mouseY = e.Y;
					break;
				default:
					break;
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			if(e.Button == MouseButtons.Left)
			{
				// Releases capture and ends the action. The timer is disposed, so the next press
				// starts again with the 250 ms delay.
				Capture = false;
				_scrollbarAction = ScrollBarAction.None;
				_scrollbarActionFlag = false;
				Invalidate();

				if(_timer!=null)
				{
					_timer.Dispose();
					_timer = null;
				}
			}
		}
		
		#endregion

		#region Utils
		/// <summary>
		/// Draws a two-pixel bevel only when the control's BorderStyle is not None. With inset true
		/// the top and left edges get ControlDark and the bottom and right get ControlLight, which
		/// makes the slot look sunken.
		/// </summary>
		protected void DrawBorder(System.Drawing.Graphics g,Rectangle r,bool inset)
		{
			if(BorderStyle != System.Windows.Forms.BorderStyle.None)
			{
				Pen darkPen;
				Pen lightPen;
				Color dcolor;
				Color lcolor;

				if(inset)
				{
					lcolor = SystemColors.ControlDark;
					dcolor = SystemColors.ControlLight;
				}
				else
				{
					lcolor = SystemColors.ControlLight;
					dcolor = SystemColors.ControlDark;
				}

				lightPen = new Pen(lcolor);

				g.DrawLine(lightPen,r.X,r.Y,r.Right-1,r.Y);					// Top
				g.DrawLine(lightPen,r.X,r.Y+1,r.Right-1,r.Y+1);
				g.DrawLine(lightPen,r.X,r.Y,r.X,r.Bottom-1);				// Left
				g.DrawLine(lightPen,r.X+1,r.Y,r.X+1,r.Bottom-2);

				darkPen = new Pen(dcolor);

				g.DrawLine(darkPen,r.X+2,r.Bottom-2,r.Right-1,r.Bottom-2);	// Bottom right
				g.DrawLine(darkPen,r.X+1,r.Bottom-1,r.Right-1,r.Bottom-1);
				g.DrawLine(darkPen,r.Right-1,r.Y+1,r.Right-1,r.Bottom-1);	// Right
				g.DrawLine(darkPen,r.Right-2,r.Y+2,r.Right-2,r.Bottom-1);

				lightPen.Dispose();
				darkPen.Dispose();
			}
		}

		protected void DrawFocusRectangle(System.Drawing.Graphics g,Rectangle r)
		{
			ControlPaint.DrawFocusRectangle(g,r);
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		protected void InitializeComponent()
		{
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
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
	}
}
