/*
 * Replaces designer-placed Label, Button and Panel controls with custom-painted controls that take
 * over the old control's slot in its parent along with its position, size and main properties.
 * BridaTixTextBox paints shadowed text on a fixed dark gray fill; on mouse down or focus it hides
 * itself and shows a TextBox editor, created on first use, over the same spot in the same parent.
 * The editor's focus gain raises TextDidBeginEditing. BridaTixTextOnlyButton draws only centered,
 * shadowed text, BridaTixToolbarPainter fills a control above a one pixel bottom stroke, and
 * BridaTixView moves a panel's children into itself before taking the panel's place.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ValvoNix
{
	// This class stands in for a standard windows forms Label. When it is clicked or gets
	// the focus it hides itself and shows a text box editor in its place. While the left
	// mouse button is pressed over it, its text is drawn dimmer.
	public partial class BridaTixTextBox : Label
	{
		#region data
	    /// <summary>
	    /// Set to true by abortEditing, and only while the editor exists and is visible;
	    /// InitializeCustomComponent resets it to false.
	    /// </summary>
	    private bool _aborting;
		/// <summary>
		/// Stored and returned by the NumbersOnly, Limits, Maximum and Minimum accessors; the
		/// bound_ handlers also write the two limits.
		/// </summary>
		private bool _numbersOnly;
		private bool _hasLimits;
        /// <summary>
        /// While true, OnTextChanged does not raise TextChanged; SetText holds it for a single Text
        /// assignment.
        /// </summary>
        private bool _ignoreTextChanged;
		private double _maximum;
		private double _minimum;
		/// <summary>
		/// Null until setupEditor first runs from OnMouseDown, OnGotFocus or the Editor getter;
		/// afterwards the same instance is reused.
		/// </summary>
		private TextBox _editor;
	    /// <summary>
	    /// Dispose disposes this container only when it is non-null.
	    /// </summary>
	    private System.ComponentModel.Container components;  
		#endregion

		#region events
		public event EventHandler TextDidBeginEditing;
		protected virtual void OnTextDidBeginEditing(EventArgs e)
		{
			if (TextDidBeginEditing != null)
				TextDidBeginEditing(this, e);
		}
		public event EventHandler TextDidEndEditing;
		protected virtual void OnTextDidEndEditing(EventArgs e)
		{
			if (TextDidEndEditing != null)
				TextDidEndEditing(this, e);
		}
		public event EventHandler TextDidChange;
		protected virtual void OnTextDidChange(EventArgs e)
		{
			if (TextDidChange != null)
				TextDidChange(this, e);
		}
		#endregion

		#region accessors
		public bool NumbersOnly
		{
			get 
			{
				return _numbersOnly;
			}
			set 
			{
				_numbersOnly = value;
			}
		}
		public bool Limits
		{
			get 
			{
				return _hasLimits;
			}
			set 
			{
				_hasLimits = value;
			}
		}
		public double Maximum
		{
			get 
			{
				return _maximum;
			}
			set 
			{
				_maximum = value;
			}
		}
		public double Minimum
		{
			get 
			{
				return _minimum;
			}
			set 
			{
				_minimum = value;
			}
		}
		#endregion

		#region constructors/destructors
		/// <summary>
		/// moldFrom must already have a parent, or the Remove call throws; on any failure the new
		/// control is disposed and the exception rethrown. Because this is added at the end of the
		/// parent's Controls collection, its z-order position can differ from the label it
		/// replaces.
		/// </summary>
		public BridaTixTextBox(Label moldFrom)
		{
			try
			{
				InitializeComponent();

				Control loParent = moldFrom.Parent;
				loParent.Controls.Remove(moldFrom);
				loParent.Controls.Add(this);
				this.Location = moldFrom.Location;
				this.Size = moldFrom.Size;
				this.Anchor = moldFrom.Anchor;
				this.Name = moldFrom.Name;
				this.Text = moldFrom.Text;
				this.TextAlign = moldFrom.TextAlign;
				this.Enabled = moldFrom.Enabled;
				this.AutoSize = moldFrom.AutoSize;
				this.Font = moldFrom.Font;
				this.InitializeCustomComponent();
			}
			catch
			{
			    this.Dispose();
			    throw;
			}
		}

		public BridaTixTextBox()
		{
			try
			{
			    InitializeComponent();
    			this.InitializeCustomComponent();
			}
			catch
			{
			    this.Dispose();
			    throw;
			}
		}

		private void InitializeComponent()
		{
            _editor = null;
		}

		private void InitializeCustomComponent()
		{
       		// UserPaint makes the overrides of OnPaint and OnPaintBackground below do all the
       		// drawing.
       		this.SetStyle(ControlStyles.UserPaint, true);
            _aborting = false;
            _ignoreTextChanged = false;
		}

		/// <summary>
		/// The editor is added to the label's parent as a sibling rather than as a child, because
		/// the label hides itself while editing and a hidden control hides its children. It sits 3
		/// pixels higher and 7 pixels taller: a label at (10,20) sized 100x13 gives an editor at
		/// (10,17) sized 100x20. Parent must be non-null here.
		/// </summary>
		private void setupEditor()
		{
			this._editor = new TextBox();
			this._editor.Location = new System.Drawing.Point(this.Location.X, this.Location.Y - 3);
			this._editor.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + 7);
			this._editor.Anchor = this.Anchor;
			this._editor.Name = this.Name + ":" + "Editor";
			this._editor.Text = this.Text;
			this._editor.Enabled = this.Enabled;
			this._editor.AutoSize = this.AutoSize;
			this._editor.Font = this.Font;
			this._editor.Visible = false;
			this._editor.LostFocus += new EventHandler(this.Editor_LostFocus);
			this._editor.GotFocus += new EventHandler(this.Editor_GotFocus);
			this.Parent.Controls.Add(this._editor);
		}
		#endregion

        // marks the current edit as aborted while the editor is shown
        public void abortEditing()
        {
            // When no editor exists or it is hidden, the call does nothing.
            if (this._editor != null && this._editor.Visible)
                _aborting = true;
        }    

		#region overriders
		protected override void OnPaint( PaintEventArgs e )
		{
			OnPaintBackground( e );

			// draw the text
            int brightness;
            // The test needs exactly the left button: with left and right both held, MouseButtons
            // is Left|Right, and the text stays at full brightness 255 instead of the pressed 218.
            if (Control.MouseButtons == MouseButtons.Left &&
                ClientRectangle.Contains(this.PointToClient(Control.MousePosition)))
				brightness = 218;
            else 
				brightness = 255;

			// The black shadow is drawn first, one pixel right and down, so the lighter text drawn
			// next sits on top of it.
			Rectangle shadowRect = ClientRectangle;
			shadowRect.X += 1;
			shadowRect.Y += 1;
			System.Drawing.Color shadowColor = Color.FromArgb(0, 0, 0);
			System.Drawing.StringFormat stringStyle = new StringFormat();
			stringStyle.Alignment = StringAlignment.Near;
            stringStyle.LineAlignment = StringAlignment.Center;

			if (this.Enabled)
			{
            	using (SolidBrush brush = new SolidBrush(shadowColor))
            		e.Graphics.DrawString(Text, Font, brush, shadowRect, stringStyle );
            	System.Drawing.Color foreColor = Color.FromArgb(brightness, brightness, brightness);
            	using (SolidBrush brush = new SolidBrush(foreColor))
            		e.Graphics.DrawString(Text, Font, brush, ClientRectangle, stringStyle);
			}
			else
			{
            	// A disabled label gets no shadow, only dark gray text.
            	System.Drawing.Color foreColor = Color.FromArgb(36, 36, 36);
            	using (SolidBrush brush = new SolidBrush(foreColor))
            		e.Graphics.DrawString(Text, Font, brush, ClientRectangle, stringStyle);
			}
			stringStyle.Dispose();
		}

		// fill the background with a fixed dark gray
		protected override void OnPaintBackground( PaintEventArgs e )
		{
			// BackColor is ignored; the fill is always the same gray.
			Rectangle aRect = ClientRectangle;
			Color aBackColor = Color.FromArgb(78, 78, 78);
			using (SolidBrush brush = new SolidBrush(aBackColor))
				e.Graphics.FillRectangle( brush, aRect );
		}

		/// <summary>
		/// base.OnMouseDown is not called, so MouseDown handlers on the label do not run. The
		/// editor's Text is refreshed on every press so it starts from the label's current text,
		/// and Update paints it before Focus moves input to it.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// get rid of us
			Visible = false;

			// setup and then use the editor
			if (this._editor == null)
				this.setupEditor();
			this._editor.Text = this.Text;
			this._editor.Visible = true;
			this._editor.Update();
			this._editor.Focus();
		}

		/// <summary>
		/// Mirrors OnMouseDown. Since base.OnGotFocus is not called, GotFocus handlers on the label
		/// do not run.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			// get rid of us
			Visible = false;

			// setup and then use the editor
			if (this._editor == null)
				this.setupEditor();
			this._editor.Text = this.Text;
			this._editor.Visible = true;
			this._editor.Update();
			this._editor.Focus();
		}

		/// <summary>
		/// Leaving this empty, without calling the base, keeps LostFocus handlers on the label from
		/// running.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
		}
		#endregion

		#region controllers
	    /// <summary>
	    /// Runs every time the editor gains focus, so TextDidBeginEditing can fire more than once
	    /// per editing session; the sender is this label, not the editor.
	    /// </summary>
	    private void Editor_GotFocus(object sender, EventArgs e)
    	{
			this.OnTextDidBeginEditing(e);
    	}
		/// <summary>
		/// Only updates the stored limit; nothing is repainted or checked.
		/// </summary>
		public void bound_MaximumChanged(object sender, double newMaximum)
		{
			this._maximum = newMaximum;
		}
		public void bound_MinimumChanged(object sender, double newMinimum)
		{
			this._minimum = newMinimum;
		}
        /// <summary>
        /// Control.ContainsFocus is not virtual, so this property hides it: only callers using a
        /// BridaTixTextBox reference see it. Once the editor exists, it reports the editor's focus
        /// and no longer the label's.
        /// </summary>
        public bool ContainsFocus
        {
            get 
            {
                if (this._editor != null)
                    return this._editor.ContainsFocus;
                else
                    return base.ContainsFocus;
            }
        }
        /// <summary>
        /// The flag is reset to false afterwards, whatever its value was before the call.
        /// </summary>
        public void SetText(string inText, bool inIgnoreTextChanged)
        {
            this._ignoreTextChanged = inIgnoreTextChanged;
            this.Text = inText;
            this._ignoreTextChanged = false;
        }
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }
        /// <summary>
        /// When the flag is set, base.OnTextChanged is skipped, so TextChanged handlers do not run
        /// for that change.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (!this._ignoreTextChanged)
                base.OnTextChanged(e);
        }
	    /// <summary>
	    /// Reading this creates the editor if needed, which requires the label to have a parent.
	    /// </summary>
	    public TextBox Editor
	    {
	        get 
            {
                if (this._editor == null)
                    this.setupEditor();

                return this._editor;
            }
	    }
		#endregion
		#region overloads
		// overload requires cleaning up components and calling base.Dispose()
		protected override void Dispose( bool disposing )
		{
			// base.Dispose runs in both branches, even when disposing components throws.
			if( disposing )
			{
				try
				{
					if (components != null) 
						components.Dispose();
				}
				finally
				{
    				base.Dispose( disposing );
				}
			}
			else
			{
				base.Dispose( disposing );
			}
		}
		#endregion
    }

	// this is basically a text only looking button
	public class BridaTixTextOnlyButton : Button
	{
		#region data
	    private System.ComponentModel.Container components;  
		#endregion

		#region constructors/destructors
		/// <summary>
		/// Same replacement steps as the label constructor; moldFrom must have a parent.
		/// </summary>
		public BridaTixTextOnlyButton(Button moldFrom)
		{
			try
			{
				Control loParent = moldFrom.Parent;
				loParent.Controls.Remove(moldFrom);
				loParent.Controls.Add(this);
				this.Location = moldFrom.Location;
				this.Size = moldFrom.Size;
				this.Anchor = moldFrom.Anchor;
				this.Name = moldFrom.Name;
				this.Text = moldFrom.Text;
				this.TextAlign = moldFrom.TextAlign;
				this.Enabled = moldFrom.Enabled;
				this.AutoSize = moldFrom.AutoSize;
				this.Font = moldFrom.Font;
				this.InitializeCustomComponent();
			}
			catch
			{
			    this.Dispose();
			    throw;
			}
		}

		public BridaTixTextOnlyButton()
		{
			try
			{
    			this.InitializeCustomComponent();
			}
			catch
			{
			    this.Dispose();
			    throw;
			}
		}

		private void InitializeComponent()
		{
		}

		private void InitializeCustomComponent()
		{
			// ImageIndex 0 selects the dimmer 175 text brightness in OnPaint.
			this.ImageIndex = 0;
			this.BackColor = Color.FromArgb(47, 47, 47);
		}
		#endregion

		#region overriders
		/// <summary>
		/// base.OnPaint is never called, so no button face or border is drawn: only the background
		/// and the text. Enabled and disabled buttons are drawn the same way.
		/// </summary>
		protected override void OnPaint( PaintEventArgs e )
		{
			this.OnPaintBackground( e );

			// draw the text
            int brightness;
            // Brightness examples: left button held over the button gives 218; otherwise
            // ImageIndex 0 gives 175 and any other index gives 255.
            if (Control.MouseButtons == MouseButtons.Left &&
                ClientRectangle.Contains(this.PointToClient(Control.MousePosition)))
				brightness = 218;
            else 
				brightness = ImageIndex == 0 ? 175 : 255;

			Rectangle shadowRect = ClientRectangle;
			shadowRect.X += 1;
			shadowRect.Y += 1;
			System.Drawing.Color shadowColor = Color.FromArgb(0, 0, 0);
			System.Drawing.StringFormat stringStyle = new StringFormat();
			stringStyle.Alignment = StringAlignment.Center;
			stringStyle.LineAlignment = StringAlignment.Center;
            using (SolidBrush brush = new SolidBrush(shadowColor))
                e.Graphics.DrawString(this.Text, Font, brush, shadowRect, stringStyle );
            System.Drawing.Color foreColor = Color.FromArgb(brightness, brightness, brightness);
            using (SolidBrush brush = new SolidBrush(foreColor))
                e.Graphics.DrawString(this.Text, Font, brush, ClientRectangle, stringStyle);
            stringStyle.Dispose();
		}
		#endregion

		#region overloads
		// overload requires cleaning up components and calling base.Dispose()
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				try
				{
					if (components != null) 
						components.Dispose();
				}
				finally
				{
    				base.Dispose( disposing );
				}
			}
			else
			{
				base.Dispose( disposing );
			}
		}
		#endregion
	}

	// this class will paint a toolbar, filled with the painter color. The stroke will always
	// be one pixel high at the lowest most line of the rectangle.
	public class BridaTixToolbarPainter : BridaTixPainter
	{
		#region data
		/// <summary>
		/// Color of the one pixel line along the bottom row.
		/// </summary>
		private Color _strokeColor;
		#endregion

		#region constructors/destructors
		public BridaTixToolbarPainter(Color painterColor, Color strokeColor)
			: base(painterColor)
		{
			_strokeColor = strokeColor;
		}
		#endregion

		#region drawers
		/// <summary>
		/// sender must be a Control, or the cast throws. For a client height of 30, the stroke is
		/// drawn at y = 29 after the first decrement, and the fill, with height 28, covers rows 0
		/// through 27.
		/// </summary>
		public override void draw ( Object sender, PaintEventArgs e)
		{
			// draw the bottom stroke, then fill the area above it
			Rectangle panelRect = ((Control)sender).ClientRectangle;
			panelRect.Height -= 1;
			Point panelRectLowerLeft = new Point(panelRect.X, panelRect.Y + panelRect.Height);
			Point panelRectLowerRight = new Point(panelRect.X + panelRect.Width, panelRect.Y + panelRect.Height);
			Pen panelRectPen = new Pen(this._strokeColor);			
			e.Graphics.DrawLine(panelRectPen, panelRectLowerLeft, panelRectLowerRight);
			panelRectPen.Dispose();

			panelRect.Height -= 1;
			SolidBrush loHeaderBrush = new SolidBrush(PainterColor);
			e.Graphics.FillRectangle(loHeaderBrush, panelRect);
			loHeaderBrush.Dispose();
		}
		#endregion

		#region overloads
	    // overload requires calling base.Dispose()
		protected override void Dispose( bool disposing )
		{
			// Only the base class is disposed; this painter holds no fields of its own that need
			// disposing.
			if( disposing )
			{
				try
				{
				}
				finally
				{
    				base.Dispose( disposing );
				}
			}
			else
			{
				base.Dispose( disposing );
			}
		}
		#endregion
	}

    // this class is a double buffered, user painted panel that can take the
    // place of another panel together with its child controls
    public class BridaTixView : Panel
    {
		#region data
	    private System.ComponentModel.Container components;  
		#endregion

		#region constructors/destructors
		/// <summary>
		/// Styles are set before any properties are copied. Name is not copied from moldFrom,
		/// unlike the other two replacement constructors.
		/// </summary>
		public BridaTixView(Panel moldFrom)
		{
			try
			{
    			this.InitializeCustomComponent();

				this.Location = moldFrom.Location;
				this.Size = moldFrom.Size;
				this.Anchor = moldFrom.Anchor;
				this.BackColor = moldFrom.BackColor;
				this.ForeColor = moldFrom.ForeColor;

                // move the child controls from the old panel to the new panel
				Control.ControlCollection loControls = moldFrom.Controls;
				// Adding a child to this panel removes it from moldFrom's collection, so each pass
				// takes the current last child. The new order is reversed: children A, B, C end up
				// as C, B, A, which also reverses their z-order.
				int loChildCount = loControls.Count;
			    if (loChildCount > 0)
			    {
			        do
			        {
			            int loChildIndex = loChildCount - 1;
			            Control loChild = loControls[loChildIndex];
			            this.Controls.Add(loChild);
			            loChildCount = loChildIndex;
			        }
			        while (loChildCount > 0);
			    }
			    loControls.Clear();

				// put the new panel in the old panel's place in its parent
				Control loParent = moldFrom.Parent;
				loParent.Controls.Remove(moldFrom);
				loParent.Controls.Add(this);
			}
			catch
			{
			    this.Dispose();
			    throw;
			}
		}

		public BridaTixView()
		{
			try
			{
    			this.InitializeCustomComponent();
			}
			catch
			{
			    this.Dispose();
			    throw;
			}
		}
	
		#endregion

		#region paint
	    /// <summary>
	    /// Only calls the base, which raises Paint so attached handlers can draw.
	    /// </summary>
	    protected override void OnPaint(PaintEventArgs e) 
	    {
	        base.OnPaint(e);
	    }
		#endregion
		
		#region overloads
		private void InitializeComponent()
		{
		}

		private void InitializeCustomComponent()
		{
			// don't erase background ever, its handled
        	this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        	this.SetStyle(ControlStyles.UserPaint, true);
        	// Together with AllPaintingInWmPaint and UserPaint, DoubleBuffer makes painting go to
        	// an offscreen buffer before it is shown.
        	this.SetStyle(ControlStyles.DoubleBuffer, true);
		}

		// overload requires cleaning up components and calling base.Dispose()
		protected override void Dispose( bool disposing )
		{
			// base.Dispose runs in both branches, even when disposing components throws.
			if( disposing )
			{
				try
				{
					if (components != null) 
						components.Dispose();
				}
				finally
				{
    				base.Dispose( disposing );
				}
			}
			else
			{
				base.Dispose( disposing );
			}
		}
		#endregion
    }
}
