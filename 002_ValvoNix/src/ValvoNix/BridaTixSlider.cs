using System;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
 
namespace ValvoNix
{
    /// <summary>
    /// BridaTixSlider is a UserControl designed to provide a more basic slider.
    /// </summary>
    public class BridaTixSlider : UserControl
    {
        
        /// <summary>
        /// Values are raised as double but are stored as float. The int properties truncate them.
        /// </summary>
        public delegate void ValueChangedHandler(object sender, double value);
        public event ValueChangedHandler ValueChanged;
        public delegate void MinimumChangedHandler(object sender, double value);
        public event MinimumChangedHandler MinimumChanged;
        public delegate void MaximumChangedHandler(object sender, double value);
        public event MaximumChangedHandler MaximumChanged;
 
        private System.ComponentModel.Container components;
        private float _value;
        private float _minimum;
        private float _maximum;
        private int _largeChange;
        private int _smallChange;
        /// <summary>
        /// A flag to determind whether the left mouse button is being held down,
        /// mainly used when the user clicks on the slider thumb and is dragging it around.
        /// </summary>
        private bool _leftButtonDown;
        /// <summary>
        /// Stores the location of the mouse when initially pressed down on the slider thumb.
        /// </summary>
        private float _mouseStartPos;
 
        /// <summary>
        /// An Image containing the left end of the slot the slider slides in.
        /// </summary>
        private Image _slotLeftCap;
        /// <summary>
        /// An Dark mode image containing the left end of the slot the slider slides in.
        /// </summary>
        private Image _slotDarkLeftCap;
        /// <summary>
        /// An Image containing the middle portion of the slot the slider slides in.
        /// </summary>
        private Image _slotFill;
        /// <summary>
        /// An Dark mode image containing the middle portion of the slot the slider slides in.
        /// </summary>
        private Image _slotDarkFill;
        /// <summary>
        /// An Image containing the right end of the slot the slider slides in.
        /// </summary>
        private Image _slotRightCap;
        /// <summary>
        /// An Dark mode image containing the right end of the slot the slider slides in.
        /// </summary>
        private Image _slotDarkRightCap;
        /// <summary>
        /// Image containing the knob that the user can drag to alter the current Value.
        /// </summary>
        private Image _knob;
        /// <summary>
        /// Dark mode image containing the knob that the user can drag to alter the current Value.
        /// </summary>
        private Image _darkKnob;
        
        // Disabled Images
        /// <summary>
        /// An Image containing the left end of the disabled slot the slider slides in.
        /// </summary>
        private Image _disabledLeftCap;
        /// <summary>
        /// An Image containing the right end of the disabled slot the slider slides in.
        /// </summary>
        private Image _disabledRightCap;
        /// <summary>
        /// An Image containing the fill of the disabled slot the slider slides in.
        /// </summary>
        private Image _disabledSlotFill;
        /// <summary>
        /// Image containing the knob that the user can drag to alter the current Value
        /// when the slider is disabled.
        /// </summary>
        private Image _disabledKnob;
        
        private Pen _borderPen;
 
        /// <summary>
        /// Constructor. Sets the default value for properties, creates the border pen, and loads
        /// up the images.
        /// </summary>
        public BridaTixSlider()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
 
            // Initialize Properties
            _maximum = 100;
            _minimum = 0;
            _value = 50;
            _largeChange = 2;
            _smallChange = 1;
 
            // Turn on Double-Buffering for flicker free painting
            this.SetStyle(ControlStyles.ResizeRedraw | 
                          ControlStyles.SupportsTransparentBackColor | 
                          ControlStyles.AllPaintingInWmPaint | 
                          ControlStyles.DoubleBuffer, true);
 
            // Initialize a few variables
            _leftButtonDown = false;
            // -1 means no drag has started yet. It is set on the first press on the knob.
            _mouseStartPos = -1;
            _borderPen = new Pen(SystemColors.ActiveBorder);
           
           
 
            ForeColor = Color.FromArgb(123, 125, 123);
            // Setting a transparent BackColor needs SupportsTransparentBackColor to be set first,
            // as it is above. Without it WinForms throws.
            BackColor = Color.Transparent;
            loadImages();
        }
 
        /// <summary>
        /// Gets or sets a value to be added to or subtracted from the Value property when the
        /// user uses the PageUp or PageDown keys to adjust the slider.
        /// </summary>
        [DefaultValue(2), Category("Behavior"), Description("Gets or sets a value to be added to or subtracted from the Value property when the slider is moved a large distance.")]
        public int LargeChange
        {
            get { return _largeChange; }
            set 
            { 
                _largeChange = value;
                // Values below 1 are raised to 1 so key steps always move the knob.
                if (value < 1) _largeChange = 1;
            }
        }
        
        /// <summary>
        /// Gets or sets a value to be added to or subtracted from the Value property when the
        /// user uses the arrow keys to adjust the slider.
        /// </summary>
        [DefaultValue(1), Category("Behavior"), Description("Gets or sets a value to be added to or subtracted from the Value property when the slider is moved a small distance.")]
        public int SmallChange
        {
            get { return _smallChange; }
            set 
            { 
                _smallChange = value;
                if (value < 1) _smallChange = 1;
            }
        }
 
        /// <summary>
        /// Gets or sets the value of the slider.
        /// </summary>
        [Category("Behavior"), Description("The current value for the BridaTixSlider, in the range specified by the Minimum and Maximum properties.")]
        public int Value
        {
            get { return (int)_value; }
            set
            {
                float actual_value = value;
                // The comparison uses the unclamped input. With Maximum 100, setting 150
                // repeatedly raises ValueChanged with 100 each time.
                if (_value != actual_value)
                {
                    if (actual_value < _minimum)
                        _value = _minimum;
                    else if (actual_value > _maximum)
                        _value = _maximum;
                    else
                        _value = actual_value;
                    OnValueChanged(this._value);
                    Invalidate();
                }
            }
        }
 
        /// <summary>
        /// Gets or sets the minimum value that the slider can be set at.
        /// </summary>
        [Category("Behavior"), Description("The lower bound of the range this BridaTixSlider is working with.")]
        public int Minimum
        {
            get { return (int)_minimum; }
            set
            {
                float actual_value = value;
                // Raising the minimum above the maximum drags the maximum along, and the value is
                // lifted to the new minimum. Events fire in the order Maximum, Value, Minimum.
                // MinimumChanged is raised even when nothing changed.
                _minimum = actual_value;
                if (_minimum > _maximum)
                {
                    _maximum = actual_value;
                    OnMaximumChanged(actual_value);
                }
                if (_minimum > _value)
                {
                    _value = _minimum;
                    OnValueChanged(this._value);
                }
                Invalidate();
                OnMinimumChanged(this._minimum);
            }
        }
 
        /// <summary>
        /// Gets or sets the maximum value that the slider can be set at.
        /// </summary>
        [Category("Behavior"), Description("The uppper bound of the range this BridaTixSlider is working with.")]
        public int Maximum
        {
            get { return (int)_maximum; }
            set
            {
                float actual_value = value;
                // Lowering the maximum clamps the value first, then the minimum. Events fire in
                // the order Value, Minimum, Maximum. MaximumChanged is always raised.
                _maximum = actual_value;
                if (_maximum < _value)
                {
                    _value = actual_value;
                    OnValueChanged(this._value);
                }
                if (_maximum < _minimum)
                {
                    _minimum = actual_value;
                    OnMinimumChanged(_minimum);
                }
                Invalidate();
                OnMaximumChanged(this._maximum);
            }
        }
        /// <summary>
        /// Gets or sets the minimum value that the slider can be set at.
        /// From the base float type (internally used)
        /// </summary>
        public float floatMin
        {
            // Raw access with no clamping, no events and no repaint. The caller must keep minimum
            // <= value <= maximum.
            get { return _minimum; }
            set { _minimum = value; }
        }
        /// <summary>
        /// Gets or sets the actual value that the slider can be set at.
        /// From the base float type (internally used)
        /// </summary>
        public float floatValue
        {
            get { return _value; }
            set { _value = value; }
        }
        /// <summary>
        /// Gets or sets the maximum value that the slider can be set at.
        /// From the base float type (internally used)
        /// </summary>
        public float floatMax
        {
            get { return _maximum; }
            set { _maximum = value; }
        }
        
        public virtual void OnValueChanged(double value)
        {
            if (this.ValueChanged != null)
                this.ValueChanged(this, value);
        }
 
        /// <summary>
        /// Event raised when the 'scroll' event is invoked.
        /// </summary>
        public virtual void OnScroll()
        {
            try
            {
                // Exceptions from Scroll handlers are caught and shown in a message box, so they
                // do not escape the mouse handlers that call this.
                if (this.Scroll != null)
                    this.Scroll(this, new EventArgs());
            }
            catch(Exception ex)
            {
                MessageBox.Show("OnScroll Exception: " + ex.Message);
            }
        }
 
        /// <summary>
        /// Method to add a value to the 'Value' property.
        /// </summary>
        /// <param name="value">The value to be incremented.</param>
        public void Increment(int value)
        {
            if(_value < _maximum)
            {
                // ValueChanged is raised even when the value was already at the maximum and did
                // not move.
                _value = value + _value;
                if (_value > _maximum)
                {
                    _value = _maximum;
                }
            }
            else
            {
                _value = _maximum;
            }
            OnValueChanged(this._value);
            Invalidate();
        }
 
        /// <summary>
        /// Method to subtract a value from the current 'Value' property.
        /// </summary>
        /// <param name="value">The value to be removed from the 'Value' property.</param>
        public void Decrement(int value)
        {
            if(_value > _minimum)
            {
                // ValueChanged is raised even when the value was already at the minimum.
                _value = _value - value;
                if (_value < _minimum)
                {
                    _value = _minimum;
                }
            }
            else
            {
                _value = _minimum;
            }
            OnValueChanged(this._value);
            Invalidate();
        }
 
        /// <summary>
        /// Sets the range for the slider.
        /// </summary>
        /// <param name="minValue">The minimum value of the range.</param>
        /// <param name="maxValue">The maximum value of the range.</param>
        public void SetRange(int minValue, int maxValue)
        {
            float actual_value;
            float old_value = _value;
            // The minimum is applied first, then the maximum, and if the maximum ends up below the
            // minimum, the minimum is set to it. For example, with value 50, SetRange(60, 40)
            // gives value 60, then 40, and a range of 40..40.
            actual_value = minValue;
            _minimum = actual_value;
            if (_minimum > _value)
            {
                _value = actual_value;
            }
            actual_value = maxValue;
            _maximum = actual_value;
            if (_maximum < _value)
            {
                _value = actual_value;
            }
            if (_maximum < _minimum)
            {
                _minimum = actual_value;
            }
            Invalidate();
            // ValueChanged fires only when the value actually moved. MinimumChanged and
            // MaximumChanged always fire.
            if (old_value != _value)
                OnValueChanged(this._value);
            OnMinimumChanged(_minimum);
            OnMaximumChanged(_maximum);
        }
        
        public event EventHandler Scroll;
        
        protected virtual void OnMinimumChanged(double value)
        {
            if (this.MinimumChanged != null)
                this.MinimumChanged(this, value);
        }
        
        protected virtual void OnMaximumChanged(double value)
        {
            if (this.MaximumChanged != null)
                this.MaximumChanged(this, value);
        }
 
        private void Dispose_Objects()
        {
            // Clean up any resources being used.
            if( components != null )
                components.Dispose();
            _borderPen.Dispose();
        }
        
        /// <summary>
        /// Loads the slider images from the resources embedded in the assembly.
        /// </summary>
        protected void loadImages()
        {
            // In design mode no images are loaded. OnPaint then only draws the border, and no code
            // that uses the images runs.
            if(this.DesignMode == false)
            {
                // fetch the images from the .resources file (which
                // is embedded in the assembly)
                Assembly myAssembly = Assembly.GetExecutingAssembly();
                // Must match the base name of the embedded .resources file, or the lookups find
                // nothing.
                string resNameWithoutExtension = "ValvoNix.BridaTixSlider";
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager( resNameWithoutExtension, myAssembly);
                _slotLeftCap  = (System.Drawing.Image)resources.GetObject( "LightSliderSlotLeftCap" );
                _slotDarkLeftCap = (System.Drawing.Image)resources.GetObject( "DarkSliderSlotLeftCap" );
                _slotFill = (System.Drawing.Image)resources.GetObject( "LightSliderSlotFill" );
                _slotDarkFill = (System.Drawing.Image)resources.GetObject( "DarkSliderSlotFill" );
                _slotRightCap = (System.Drawing.Image)resources.GetObject( "LightSliderSlotRightCap" );
                _slotDarkRightCap = (System.Drawing.Image)resources.GetObject( "DarkSliderSlotRightCap" );
                _knob = (System.Drawing.Image)resources.GetObject( "LightSliderThumb" );
                _darkKnob = (System.Drawing.Image)resources.GetObject( "DarkSliderThumb" );
                _disabledLeftCap = (System.Drawing.Image)resources.GetObject( "DisabledSliderSlotLeftCap" );
                _disabledRightCap = (System.Drawing.Image)resources.GetObject( "DisabledSliderSlotRightCap" );
                _disabledSlotFill = (System.Drawing.Image)resources.GetObject( "DisabledSliderSlotFill" );
                _disabledKnob  = (System.Drawing.Image)resources.GetObject( "DisabledSliderThumb" );
            }
        }
 
        #region Overrides
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
        }
        
        protected override void OnLostFocus(EventArgs e)
        {
            this.Refresh();
            base.OnLostFocus (e);
        }
 
        protected override void OnGotFocus(EventArgs e)
        {
            Refresh();
            base.OnGotFocus (e);
        }
        
        protected override void OnClick(EventArgs e)
        {
            this.Focus();
            this.Refresh();
            base.OnClick (e);
        }
 
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool handled = true;
            // 0x100 and 0x104 are WM_KEYDOWN and WM_SYSKEYDOWN. For any other message, handled
            // stays true and the base is not consulted.
            if (msg.Msg == 0x100 || msg.Msg == 0x104)
            {
                switch (keyData)
                {
                    // PageUp raises and PageDown lowers by LargeChange. End jumps to the minimum
                    // and Home to the maximum.
                    case Keys.Prior:
                        Increment(_largeChange);
                        break;
                    case Keys.Next:
                        Decrement(_largeChange);
                        break;
                    case Keys.End:
                        Value = Minimum;
                        break;
                    case Keys.Home:
                        Value = Maximum;
                        break;
                    case Keys.Left:
                    case Keys.Down:
                        Decrement(_smallChange);
                        break;
                    case Keys.Up:
                    case Keys.Right:
                        Increment(_smallChange);
                        break;
                    default:
                        handled = base.ProcessCmdKey(ref msg, keyData);
                        break;
                }
            }
            return handled;
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            // Display a simple border when in design mode.
            Rectangle r;
            if (this.DesignMode)
            {
                r = ClientRectangle;
                e.Graphics.DrawRectangle(_borderPen, r);
            }
            else
            {
                //// Draw the slider control onto the display
                r = ClientRectangle;
                drawSlot(e.Graphics, r);
                r = ClientRectangle;
                drawKnob(e.Graphics, r);
            }
        }
        
        private void drawSlot(Graphics g, Rectangle r)
        {
            System.Drawing.RectangleF rect;
 
            float x = r.Left;
            float y = r.Top;
            float width = r.Width;
            float height = r.Height;
            
            // See if slot is as big as the caps are. If not shift it down a little to center it on the knob.
            if (height > _slotLeftCap.Size.Height)
            {
                y = (height-_slotLeftCap.Size.Height)*0.5f+y;
                height = _slotLeftCap.Size.Height;
            }
            
            // Draw Left Cap
            float capWidth = _slotLeftCap.Size.Width;
            rect = new System.Drawing.RectangleF(x, y, capWidth, height);
            if (Enabled)
            {
                // The dark image is layered over the light one in the same rectangle.
                g.DrawImage(_slotLeftCap, rect);
                g.DrawImage(_slotDarkLeftCap, rect);
            }
            else
            {
                g.DrawImage(_disabledLeftCap, rect);
            }
            
            // Start Drawing the slot just after the left cap
            x = x+capWidth;
            
            // Correct the width for the caps
            width = width-capWidth-_slotRightCap.Size.Width;
 
            // Draw the slot by drawing 1 pixel wide vertical column of the slot
            // repeated from the left cap to the right cap
            int i;
            for (i = 0; i < (int)width; ++i)
            {
                rect = new System.Drawing.RectangleF(i+x, y, 1, height);
                if (Enabled)
                {
                    g.DrawImage(_slotFill, rect);
                    g.DrawImage(_slotDarkFill, rect);
                }
                else
                {
                    g.DrawImage(_disabledSlotFill, rect);
                }
            }
            
            // Draw Right Cap
            x = x+width;
            width = _slotRightCap.Size.Width;
            rect = new System.Drawing.RectangleF(x, y, width, height);
            if(Enabled)
            {
                g.DrawImage(_slotRightCap, rect);
                g.DrawImage(_slotDarkRightCap, rect);
            }
            else
            {
                g.DrawImage(_disabledRightCap, rect);
            }
        }
        
        private void drawKnob(Graphics g, Rectangle r)
        {
            float x, y, width, height;
            
            x = r.Left;
            y = r.Top;
            width = r.Width;
            height = r.Height;
            
            // See if the knob is larger than the slider. If not then shift it down a bit.
            if (height > _knob.Size.Height)
            {
                y = (height-_knob.Size.Height)*0.5f+y;
                height = _knob.Size.Height;
            }
            
            // Calculate the location for the knob.
            SizeF knob = _knob.Size;
            float min = _minimum;
            float knobX = ((_value-min)/(_maximum-min)*width+x);
            if (knobX > width+x-knob.Width*0.5)
            {
                x = width-knob.Width+x;
            }
            else if (knobX > knob.Width*0.5+x)
            {
                x = knobX-knob.Width*0.5f;
            }
            System.Drawing.RectangleF rect = new System.Drawing.RectangleF(x, y, knob.Width, height);
            
            if (Enabled)
            {
                // Drawn at KnobRect so that the painted knob matches the rectangle the mouse
                // handlers hit-test against.
                System.Drawing.RectangleF knobRect = KnobRect;
                g.DrawImage(_knob, knobRect);
                knobRect = KnobRect;
                g.DrawImage(_darkKnob, knobRect);
            }
            else
            {
                System.Drawing.RectangleF knobRect = KnobRect;
                g.DrawImage(_disabledKnob, knobRect);
            }
        }
 
        private void InitializeComponent()
        {
            this.Size = new System.Drawing.Size(100, 15);
            this.Text = "BridaTixSlider";
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if(!DesignMode)
            {
                float result = 0f;
                
                // Get the knob and control rectangles to work with.
                RectangleF knob = KnobRect;
                PointF mousePos = new System.Drawing.PointF(e.X, e.Y);
                if (knob.Contains(mousePos))
                {
                    // The user has clicked on the knob, so lets see if we can
                    // set up the left button flag and set the initial mouse start position.
                    if (_leftButtonDown == false)
                    {
                        _leftButtonDown = true;
                        this.Capture = true;
                        // Remembers where in the knob it was grabbed, so the knob does not jump by
                        // that offset while dragging.
                        _mouseStartPos = mousePos.X-knob.X;
                    }
                }
                else
                {
                    // Calculate the result.
                    float position = mousePos.X + knob.Width * 0.5f;
                    if (position >= Width)
                        result = (_maximum-_minimum);
                    else
                    {
                        if (mousePos.X - knob.Width * 0.5f <= 0)
                        {
                            result = 0.0f;
                        }
                        else
                        {
                            // Maps the knob's left edge over the travel range (Width less knob
                            // width) onto the value range. The +0.5 makes the truncating Value
                            // getter round to nearest. For example, with Width 100, knob 10 and
                            // range 100, a click at x = 50 gives 45*100/90+0.5 = 50.5, and Value
                            // reads 50.
                            result = (float)(((double)(mousePos.X - knob.Width * 0.5f)) * ((_maximum-_minimum)) / ((double)Width - knob.Width) + 0.5f);
                        }
                    }
                    
                    // Compute how much changed, if anything.
                    float old_value = _value;
                    // _value is set directly, so no ValueChanged fires from the property setter.
                    // Scroll and then ValueChanged are raised only if the value moved.
                    _value = _minimum + result;
                    Refresh();
                    if (old_value != _value)
                    {
                        OnScroll();
                        OnValueChanged(this._value);
                    }
                }
                base.OnMouseDown(e);
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if(!DesignMode)
            {
                // Restore the left button and release the mouse to the control.
                _leftButtonDown = false;
                // Ends the drag and releases the capture taken when the knob was pressed.
                this.Capture = false;
                base.OnMouseUp(e);
            }
        }
        
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if(!DesignMode)
            {
                float result = 0;
                
                // Get the rectangle containing the knob.
                RectangleF knob = KnobRect;
                PointF mousePos = new System.Drawing.PointF(e.X, e.Y);
                
                // If the left mouse button is being held down, while we only want to change the value
                // if the mouse was the one to actually change a position, the checking is to lengthy and the
                // resulting value will just be the same if nothing changed anyway.
                if (_leftButtonDown)
                {
                    // If the computation throws, result stays 0 and the finally block still
                    // applies it, which sets the value to the minimum.
                    try
                    {
                        // Compute the final value.
                        float position = knob.Width+mousePos.X-_mouseStartPos;
                        if (position >= Width)
                            result = (_maximum-_minimum);
                        else
                        {
                            if (mousePos.X - _mouseStartPos <= 0)
                            {
                                result = 0.0f;
                            }
                            else
                            {
                                result = (float)(((double)(mousePos.X - _mouseStartPos)) * ((_maximum-_minimum)) / ((double)Width - knob.Width) + 0.5f);
                            }
                        }
                    }
                    catch(Exception)
                    {
                    }
                    finally
                    {
                        // Calculate and display the new position.
                        float old_value = _value;
                        _value = _minimum + result;
                        this.Refresh();
                        if (old_value != _value)
                        {
                            OnScroll();
                            OnValueChanged(this._value);
                        }
                    }
                }
                base.OnMouseMove(e);
            }
        }
        
        /// <summary>
        /// Gets the rectangle containing the slider.
        /// </summary>
        [Description("Gets the rectangle containing the slider.")]
        private System.Drawing.RectangleF KnobRect
        {
            get
            {
                float x, y, width, height;
 
                y = ClientRectangle.Top;
                x = ClientRectangle.Left;
                width = ClientRectangle.Width;
                height = ClientRectangle.Height;
                
                // See if slot is as big as knob. If not shift it down a little to center it on the slot.
                if (height > _knob.Size.Height)
                {
                    y = (height-_knob.Size.Height)*0.5f+y;
                    height = _knob.Size.Height;
                }
                
                SizeF knob = _knob.Size;
                float min = _minimum;
                
                // Places the knob centre proportionally along the width, then clamps so the knob
                // stays inside. For example, width 100, range 0..100, value 50 and knob 10 give x
                // = 45. If the maximum equals the minimum, the ratio is NaN, both tests fail, and
                // the knob stays at the left edge.
                float knobX = ((_value-min)/(_maximum-min)*width+x);
                if (knobX > width+x-knob.Width*0.5)
                {
                    x = width-knob.Width+x;
                }
                else if (knobX > knob.Width*0.5+x)
                {
                    x = knobX-knob.Width*0.5f;
                }
                
                return new System.Drawing.RectangleF(x, y, knob.Width, height);
            }
        }
        #endregion
        
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                try
                {
                    // Releases the designer container and the border pen created in the
                    // constructor.
                    Dispose_Objects();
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
