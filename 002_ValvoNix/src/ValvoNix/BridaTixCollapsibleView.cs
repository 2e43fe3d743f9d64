/*
 * Panel that collapses to its header strip and expands back to a remembered full height,
 * optionally animated in 24-pixel steps. A header of the exact header-view type is placed at the
 * top when added, and its Click toggles the state; non-input children have their clicks re-raised
 * as this panel's Click. Toggling goes through collapse or expand, which first offer the target
 * frame to AnimationDelegate and otherwise resize on the UI thread, sleeping between steps. Both
 * then call OnStatusChanged to update the header's triangle and raise StatusChanged. The full
 * height is learned in OnSizeChanged while expanded, or set by RecalcFullHeight and
 * AdjustSubviewsForNewSize.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;


namespace ValvoNix
{
public class BridaTixCollapsibleView : Panel
{
	#region constructors

	public BridaTixCollapsibleView()
	{
		try
		{
			InitializeComponent();
			InitializeCustomComponent();

			Color backgroundColor = Color.FromArgb(78,78,78);
			BridaTixFillRectPainter fillPainter = new BridaTixFillRectPainter(backgroundColor);
			this.BackColor = backgroundColor;
			this.Paint += new PaintEventHandler(fillPainter.draw);

			// draw a frame
			BridaTixFrameRectPainter framePainter = new BridaTixFrameRectPainter(Color.FromArgb(142,142,142));
			// Subscribed after the fill painter, so on each paint the frame is drawn over the
			// filled background.
			this.Paint += new PaintEventHandler(framePainter.draw);

		}
		catch
		{
			base.Dispose(true);
			throw;
		}
	}

	#endregion


	#region events

	// BridaTixCollapsibleViewEventHandler

	public delegate void BridaTixCollapsibleViewEventHandler(object sender, BridaTixCollapsibleViewEventArgs e);

	/// <summary>
	/// Raised after every completed collapse or expand, once the header's triangle has been
	/// updated.
	/// </summary>
	public event BridaTixCollapsibleViewEventHandler StatusChanged;

	// BridaTixCollapsibleViewAnimationHandler

	public delegate bool BridaTixCollapsibleViewAnimationHandler(object sender, BridaTixCollapsibleViewEventArgs e);

	/// <summary>
	/// A handler that returns true takes over the resize: collapse and expand then skip their own
	/// height changes and only raise StatusChanged. With several handlers, only the last one's
	/// return value counts.
	/// </summary>
	public event BridaTixCollapsibleViewAnimationHandler AnimationDelegate;

	#endregion

	#region overridden Framework methods

	/// <summary>
	/// Stored in the header, so until a header child is added, set values are dropped and get
	/// returns an empty string; this makes the Text assignment in InitializeComponent have no
	/// effect.
	/// </summary>
	public override String Text
	{
		set
		{
			Title = value;
		}
		get
		{
			return this.Title;
		}
	}

	/// <summary>
	/// Disabling an expanded view collapses it first, which only happens when IsCollapsible is
	/// true. The header is cast to BridaTixCollapsibleHeaderView, so it must be one.
	/// </summary>
	public new bool Enabled
	{
		set
		{
			if(!value && _expanded)
			{
				toggleState();
			}
			if(_header != null)
			{
				((BridaTixCollapsibleHeaderView)_header).Enabled = value;
			}
			base.Enabled = value;
		}
	}

	#endregion

	#region public methods

	[Description("Gets or sets the title of the CollapsibleView.")]
	public string Title
	{
		get
		{
			if(_header != null)
			{
				return _header.Text;
			}
			return string.Empty;
		}
		set
		{
			if(_header != null)
			{
				_header.Text = value;
			}
		}
	}

	[Description("Gets or sets the status of the CollapsibleView.")]
	public bool Expanded
	{
		// Ignored when IsCollapsible is false. At run time collapse or expand runs only when the
		// value actually changes, and _expanded already holds the new value when they run. In
		// design mode the height is set at once: the full height, the header height, or 1 when
		// there is no header or it has zero height.
		set
		{
			if(IsCollapsible == true)
			{
				bool tempExpanded = _expanded;
				_expanded = value;
				if(!this.DesignMode)
				{
					if(tempExpanded != _expanded)
					{
						if(tempExpanded == true)
						{
							collapse();
						}
						else
						{
							expand();
						}
					}
				}
				else
				{
					if(_expanded)
					{
						this.Height = _fullHeight;
					}
					else
					{
						if(_header != null && _header.Height != 0)
						{
							this.Height = _header.Height;
						}
						else
						{
							this.Height = 1;
						}

					}
					this.Invalidate();
					this.Update();
				}
			}
		}
		get
		{
			return _expanded;
		}
	}

	[Description("Gets or sets the Expand/Collapse Animation Speed.")]
	[Editor(typeof(AnimationSpeedEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public AnimationSpeed ExpandAnimationSpeed
	{
		get
		{
			return _animationSpeed;
		}
		set
		{
			_animationSpeed = value;

			// The delay is the milliseconds slept between 24-pixel animation steps; collapse and
			// expand skip the step loop entirely for NoAnimation, and a value outside these cases
			// leaves the delay unchanged.
			switch (value)
			{
				case AnimationSpeed.NoAnimation : _animationStepDelay = 0; break;
				case AnimationSpeed.High : _animationStepDelay = 5; break;
				case AnimationSpeed.Medium : _animationStepDelay = 10; break;
				case AnimationSpeed.Low : _animationStepDelay = 15; break;
			}
		}
	}

	public int AnimationStepDelay
	{
		get
		{
			return _animationStepDelay;
		}
	}

	public Control Header
	{
		set
		{
			this._header = value;
		}
		get
		{
			return this._header;
		}
	}

	public bool IsCollapsible
	{
		set
		{
			_isCollapsible = value;
		}
		get
		{
			return _isCollapsible;
		}

	}

	#endregion

	#region private 'manual' methoods

	private void ReleaseComponents()
	{
		if( components != null )
			components.Dispose();
	}

	#endregion


	#region protected and public 'manual' methods

	/// <summary>
	/// Updates the header's triangle before raising StatusChanged, so handlers see it already
	/// matching the new state; the header must be a BridaTixCollapsibleHeaderView.
	/// </summary>
	protected virtual void OnStatusChanged(BridaTixCollapsibleViewEventArgs e)
	{
		if(_header != null)
		{
			((BridaTixCollapsibleHeaderView)_header).collapsibleViewStateChanged(this);
		}
		if (StatusChanged != null)
		{
			StatusChanged(this, e);
		}
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint (e);
	}

	/// <summary>
	/// The full height is recorded on every resize in design mode, but at run time only while
	/// expanded, so the shrinking steps of collapse, run with _expanded already false, leave the
	/// remembered height alone.
	/// </summary>
	protected override void OnSizeChanged(EventArgs e)
	{
		if(this.DesignMode)
		{
			_fullHeight = this.Height;
			_expandedSize = new Size(this.Width, this.Height);
		}

		if (_expanded && (_fullHeight != this.Height))
		{
			_fullHeight = this.Height;
			_expandedSize = new Size(this.Width, this.Height);
		}
		this.Invalidate();
		this.Update();
		base.OnSizeChanged(e);
	}

	protected override void OnLocationChanged(EventArgs e)
	{
	}

	/// <summary>
	/// Flips _expanded before calling collapse or expand; both rely on it holding the new state,
	/// for their event arguments and for OnSizeChanged.
	/// </summary>
	public void toggleState()
	{
		if (IsCollapsible)
		{
			if (_expanded)
			{
				_expanded = false;
				collapse();
			}
			else
			{
				_expanded = true;
				expand();
			}
		}
	}

	/// <summary>
	/// Takes the current size as the expanded size, so call it while the view is at its full
	/// height.
	/// </summary>
	public void RecalcFullHeight()
	{
		_fullHeight = this.Height;
		_expandedSize = this.Size;
	}

	private void controlAdded(object sender, ControlEventArgs e)
	{
		Type controlType = e.Control.GetType();
		string typeAsString = e.Control.GetType().ToString();

		// Matches only the exact header type, not subclasses.
		if (controlType == Type.GetType("ValvoNix.BridaTixCollapsibleHeaderView"))
		{
			_header = e.Control;
			// Placed one pixel in from the top left and two pixels narrower than the client area,
			// leaving a one-pixel margin on each side.
			_header.Location = new Point(1,1);
			_header.Width = this.ClientRectangle.Width - 2;
			_header.Click += new EventHandler(headerClicked);
		}
		else if (!(e.Control.CanFocus
				|| typeAsString.Equals("System.Windows.Forms.TextBox")
				|| typeAsString.Equals("System.Windows.Forms.MaskedTextBox")
				|| typeAsString.Equals("System.Windows.Forms.ComboBox") ))
		// we exclude any 'controls' which could accept the keyboard focus
		// which means that we exclude custom textfields,
		// datafields, dates etc
		// but we link any other controls...
			{
				// CanFocus is false for a control that is hidden, disabled or has no window handle
				// yet, which is usual when it is added, so the explicit type names keep those
				// input controls from being linked.
				e.Control.Click += new EventHandler(subview_click);
			}
	}

	#endregion

	#region click events

	/// <summary>
	/// The header raises Click for its own clicks and for those re-raised from its disclosure
	/// triangle, so both toggle the view.
	/// </summary>
	public void headerClicked(Object sender, EventArgs e)
	{
		toggleState();
	}

	private void subview_click(Object sender, EventArgs e)
	{
		// Call inherited onClick
		// Which will notify our owning view - the window..
		OnClick(e);
	}

	#endregion

	/// <summary>
	/// Collapses to the header height plus 2 for the one-pixel margins above and below it, or to 1
	/// without a header. Example: header 20 and view 100 give a target of 22; the loop steps 76,
	/// 52, 28, 4 and stops, then the height is set to 22.
	/// </summary>
	private void collapse()
	{
		int headerHeight;
		if(_header != null)
		{
			headerHeight = _header.Height + 2;
		}
		else
		{
			headerHeight = 1;
		}
		BridaTixCollapsibleViewEventArgs args = new BridaTixCollapsibleViewEventArgs(_expanded);
		args.NewFrame = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Width, headerHeight);
		if (AnimationDelegate != null && AnimationDelegate(this, args))
		{
			OnStatusChanged(new BridaTixCollapsibleViewEventArgs(_expanded));
		}
		else
		{
			if (_animationSpeed != AnimationSpeed.NoAnimation)
			{
				if (!this.DesignMode)
				{
					if (this.Height > headerHeight)
					{
						do
						{
							this.Height = this.Height - 24;
							this.Invalidate();
							this.Update();
							System.Threading.Thread.Sleep(_animationStepDelay);
						} while (this.Height > headerHeight);
					}
				}
			}
			this.Height = headerHeight;
			this.Invalidate();
			this.Update();
			GC.Collect();
			OnStatusChanged(new BridaTixCollapsibleViewEventArgs(_expanded));
		}
	}

	/// <summary>
	/// Example: full height 100 and current height 22 give an end height of 76; the loop steps 46,
	/// 70, 94 and stops, then the final assignment sets 100.
	/// </summary>
	private void expand()
	{
		BridaTixCollapsibleViewEventArgs args = new BridaTixCollapsibleViewEventArgs(_expanded);
		args.NewFrame = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Width, _expandedSize.Height);
		if (AnimationDelegate != null && AnimationDelegate(this, args))
		{
			OnStatusChanged(new BridaTixCollapsibleViewEventArgs(_expanded));
		}
		else
		{
			// each step below resizes us while expanded, which OnSizeChanged records as the full size
			Size expandedSize = _expandedSize;
			// The loop and the final height read the local copy, so the target stays fixed while
			// the field changes during the steps.
			if (_animationSpeed != AnimationSpeed.NoAnimation)
			{
				if (!this.DesignMode)
				{
					int endHeight = expandedSize.Height - 24;
					if (this.Height < endHeight)
					{
						do
						{
							this.Height = this.Height + 24;
							this.Invalidate();
							this.Update();
							System.Threading.Thread.Sleep(_animationStepDelay);
							endHeight = expandedSize.Height - 24;
						} while (this.Height < endHeight);
					}
				}
			}

			this.Height = expandedSize.Height;
			this.Invalidate();
			this.Update();
			GC.Collect();
			OnStatusChanged(new BridaTixCollapsibleViewEventArgs(_expanded));
		}
	}

	// ------------------------------------------------------------------------
	// Code for BridaTixCollapsibleView
	// ------------------------------------------------------------------------

	#region private methods

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.Text = "CollapsibleView";
		this.Padding = new Padding(0);
	}

	/// <summary>
	/// Starts expanded, collapsible and at medium speed with its matching 10 ms delay; _fullHeight
	/// stays 0 until the first recorded resize.
	/// </summary>
	private void InitializeCustomComponent()
	{
		_isCollapsible = true;
		_animationSpeed = AnimationSpeed.Medium;
		_animationStepDelay = 10;
		_expanded = true;
		_justMoved = false;
		_mouseDown = false;
		_header = null;
		_fullHeight = 0;

		// Double buffering with all painting done in WM_PAINT reduces flicker from the repeated
		// Invalidate and Update calls of the animation.
		this.SetStyle(ControlStyles.DoubleBuffer, true);
		this.SetStyle(ControlStyles.UserPaint, true);
		this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

		// add an event for the control added delegate
		this.ControlAdded += new ControlEventHandler(controlAdded);

	}

	#endregion

	// ------------------------------------------------------------------------
	// Tricky Bits
	// ------------------------------------------------------------------------

	#region tricky bits


	public Panel TopSubview
	{
		set
		{
			_topSubview = value;
		}
		get
		{
			return _topSubview;
		}
	}

	public Panel MiddleSubview
	{
		set
		{
			_middleSubview = value;
		}
		get
		{
			return _middleSubview;
		}
	}

	public Panel BottomSubview
	{
		set
		{
			_bottomSubview = value;
		}
		get
		{
			return _bottomSubview;
		}
	}

	/// <summary>
	/// Moves the bottom subview by the height change and records newSize as the expanded size, but
	/// does not resize the view itself. Example: client height 100 and new height 130 give a delta
	/// of 30, so the bottom subview moves down 30 and, when expanded, AnimationDelegate is offered
	/// a frame 130 high; its return value is ignored.
	/// </summary>
	public void AdjustSubviewsForNewSize(Size newSize)
	{
		int deltaHeight = newSize.Height - this.ClientRectangle.Height;
		bool tempExpanded = _expanded;

		// If the bottom subview exists, adjust its position
		// base on the delta height...

		if(_bottomSubview != null)
		{
			Point bottomSubviewLocation = _bottomSubview.Location;
			bottomSubviewLocation.Y = bottomSubviewLocation.Y + deltaHeight;
			_bottomSubview.Location = bottomSubviewLocation;
		}

		// Get the expansion state: if it is open we need to
		// adjust the expanded full height (preserving state).

		if (tempExpanded == true)
		{
			BridaTixCollapsibleViewEventArgs args = new BridaTixCollapsibleViewEventArgs(tempExpanded);
			args.NewFrame = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Width, this.ClientRectangle.Height + deltaHeight);
			if (AnimationDelegate != null)
			{
				AnimationDelegate(this, args);
			}
		}
		_expandedSize = newSize;
	}

	#endregion

	#region static subclasses

	// ------------------------------------------------------------------------
	// BridaTixCollapsibleViewEventArgs
	// ------------------------------------------------------------------------

	public class BridaTixCollapsibleViewEventArgs : EventArgs
	{
		/// <summary>
		/// collapse and expand pass _expanded after it has changed, so ViewExpanded is the new
		/// state.
		/// </summary>
		public BridaTixCollapsibleViewEventArgs(bool expanded)
		{
			this._expanded = expanded;
		}

		public bool ViewExpanded
		{
			get
			{
				return this._expanded;
			}
		}

		/// <summary>
		/// Target rectangle in client coordinates offered to AnimationDelegate; it stays empty in
		/// the arguments passed to StatusChanged.
		/// </summary>
		public Rectangle NewFrame
		{
			set
			{
				_newFrame = value;
			}
			get
			{
				return _newFrame;
			}
		}

		private bool _expanded;

		private Rectangle _newFrame;

	}

	#endregion

	#region Protected instance fields

	/// <summary>
	/// Base disposal sits in the finally block, so it still runs if releasing the components
	/// container throws.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if(disposing)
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

	#region class variables

	// ------------------------------------------------------------------------
	// Standard instance fields
	// ------------------------------------------------------------------------

	private bool _isCollapsible;
	/// <summary>
	/// Set when an exact header-view child is added or through Header; null until then, which the
	/// title, state and resize code checks for.
	/// </summary>
	private Control _header;
	private AnimationSpeed _animationSpeed;
	private int _animationStepDelay;
	private bool _expanded;
	/// <summary>
	/// Height the design-mode Expanded setter restores.
	/// </summary>
	private int _fullHeight;
	private bool _justMoved;
	private bool _mouseDown;
	private int _oldX;
	private int _oldY;
	private System.ComponentModel.Container components;
	/// <summary>
	/// Target size for expand, updated by OnSizeChanged while expanded, by RecalcFullHeight and by
	/// AdjustSubviewsForNewSize.
	/// </summary>
	private Size _expandedSize;

	// ------------------------------------------------------------------------
	// Tricky instance fields
	// ------------------------------------------------------------------------

	private Panel _topSubview;
	private Panel _middleSubview;
	private Panel _bottomSubview;

	#endregion

}

}
