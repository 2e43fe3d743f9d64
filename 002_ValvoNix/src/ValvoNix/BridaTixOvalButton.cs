namespace ValvoNix
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// this class represents a oval shaped button.
    /// the button can be either in toggle mode or press button mode
    /// </summary>
    public class BridaTixOvalButton : System.Windows.Forms.Button
    {
        /// <summary>
        /// Nothing in this class assigns components, so DisposeComponents only acts if a value is
        /// stored here later.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private GraphicsPath _path;
        private bool _toggle;
        private int _value;
        private string _altText;

        /// <summary>
        /// construct a oval button based on a popup button
        /// </summary>
        /// <param name="moldFrom">the pop up button to copy infomation from</param>
        public BridaTixOvalButton(System.Windows.Forms.Button moldFrom)
        {
            try
            {
                // remove source button
                // add this button
                System.Windows.Forms.Control control = moldFrom.Parent;
                // moldFrom must already have a Parent. The mold is swapped out of its parent
                // first, and its properties are copied afterwards.
                control.Controls.Remove(moldFrom);
                control.Controls.Add(this);

                // mold properties
                this.Location = moldFrom.Location;
                this.Size = moldFrom.Size;

                this.Text = moldFrom.Text;
                this.TabIndex = moldFrom.TabIndex;
                this.TabStop = moldFrom.TabStop;

                this.Name = moldFrom.Name;
                this.Anchor = moldFrom.Anchor;

                this.FlatStyle = moldFrom.FlatStyle;
                this.FlatAppearance.BorderSize = moldFrom.FlatAppearance.BorderSize;
                this.FlatAppearance.BorderColor = moldFrom.FlatAppearance.BorderColor;
                this.FlatAppearance.CheckedBackColor = moldFrom.FlatAppearance.CheckedBackColor;
                this.FlatAppearance.MouseDownBackColor = moldFrom.FlatAppearance.MouseDownBackColor;
                this.FlatAppearance.MouseOverBackColor = moldFrom.FlatAppearance.MouseOverBackColor;

                this.DialogResult = moldFrom.DialogResult;
                // This resets the button to press mode with Value 0. Toggle state is never carried
                // over from the mold.
                InitializeCustomComponent();
            }
            catch (Exception)
            {
                // Dispose runs before rethrowing, so a half-built button releases its path and
                // handle.
                Dispose();
                throw;
            }
        }

        /// create new object
        /// refes to create an object on the fly
        public BridaTixOvalButton()
        {
            try
            {
                InitializeCustomComponent();
            }
            catch (Exception)
            {
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// set the mode of the button
        /// </summary>
        /// <value>true: put button in toggle mode; false: button in press mode</value>
        public bool Toggle
        {
            set
            {
                _toggle = value;
            }
            get
            {
                return _toggle;
            }
        }

        /// <summary>
        /// set the toggle value
        /// </summary>
        /// <remarks>
        /// if you want to change the value from default string, please refes
        /// to AltText
        /// </remarks>
        /// <value>0 to 1</value>
        public int Value
        {
            set
            {
                // Setting the same value again returns early and skips the synchronous Refresh.
                if (value == _value)
                    return;
                _value = value;
                Refresh();
            }
            get
            {
                return _value;
            }
        }

        /// <summary>
        /// Used to overwrite Button Title
        /// </summary>
        /// <value>String presenting button's title</value>
        [Localizable(true)]
        public string AltText
        {
            set
            {
                _altText = value;
            }
            get
            {
                return _altText;
            }
        }


#region Misc
        /// Remove Resources
        private void DisposeComponents()
        {
            if (components != null) components.Dispose();
        }

        /// <summary>
        /// Update Movable Hit Area
        /// </summary>
        /// <remarks>fitting the clip area</remarks>
        protected void UpdatePath()
        {
            // The arc diameter is the client height minus 1, so the outline stays inside the
            // client area. For a 100x30 client, rectSize is 29: the left half-circle sits in
            // (0,0,29,29) and the right one in (70,0,29,29). Joined, they form a capsule. A width
            // below the height makes the arcs overlap.
            int rectSize = this.ClientRectangle.Height - 1;
            Rectangle rect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, rectSize, rectSize);

            if (_path != null)
                _path.Dispose();
            _path = new GraphicsPath();

            _path.AddArc(rect, 90, 180);
            rect.X = ClientRectangle.Width - rectSize + rect.X - 1;
            _path.AddArc(rect, -90, 180);
            _path.CloseFigure();
        }

        /// <summary>
        /// Updates the path when the size changed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // The path is rebuilt before base, so SizeChanged handlers and the next paint already
            // use the new outline.
            UpdatePath();
            base.OnSizeChanged(e);
        }

        private void InitializeComponent()
        {
        }
#endregion

        private void InitializeCustomComponent()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.Selectable, false);

            // _path must exist before the first paint, because OnPaint clips to it and
            // OnPaintBackground fills it.
            UpdatePath();

            _toggle = false;
            _value = 0;
        }

        /// <summary>
        /// paint text area
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            OnPaintBackground(e);
            // The background is painted before the clip is set, so only the text is limited to the
            // capsule.
            e.Graphics.SetClip(_path);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

            SolidBrush textBrush = new SolidBrush(Color.FromArgb(175, 175, 175));
            SolidBrush shadowBrush = new SolidBrush(Color.FromArgb(0, 0, 0));

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            Rectangle rect = this.ClientRectangle;
            // The black shadow is drawn 1px down and right, then the gray text is drawn over it at
            // the unshifted rectangle.
            rect.X++;
            rect.Y++;
            String thisString;

            // AltText replaces Text only while Value is nonzero, that is while toggled on. A null
            // AltText always falls back to Text.
            if (_altText != null && _value != 0)
                thisString = _altText;
            else
                thisString = this.Text;
            e.Graphics.DrawString(thisString, this.Font, shadowBrush, rect, sf);

            RectangleF rectf = this.ClientRectangle;
            e.Graphics.DrawString(thisString, this.Font, textBrush, rectf, sf);
            textBrush.Dispose();
            shadowBrush.Dispose();
            sf.Dispose();
        }

        /// <summary>
        /// paint the background area
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            int value;
            Color backColor = Color.FromArgb(78, 78, 78);
            using (SolidBrush brush = new SolidBrush(backColor))
                e.Graphics.FillRectangle(brush, this.ClientRectangle);

            // Check If Mouse At Hot Zone
            Point loc = this.PointToClient(Control.MousePosition);

            // While the left button is held inside the bounds, the shade previews the pressed
            // look: 109 for press mode or toggle off, 70 for toggle on. Otherwise an enabled
            // button shows 70 when off and 109 when toggled on. A disabled button shows 29, and
            // Enabled is checked only when the button is not held.
            if (Control.MouseButtons == MouseButtons.Left
                && this.ClientRectangle.Contains(loc))
            {
                value = _toggle ? (_value == 0 ? 109 : 70) : 109;
            }
            else
                value = this.Enabled ?
                        (_toggle ? (_value == 0 ? 70 : 109) : 70)
                        : 29;

            Color curBackColor = Color.FromArgb(value, value, value);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (SolidBrush brush = new SolidBrush(curBackColor))
                e.Graphics.FillPath(brush, _path);

            // Any nonzero BorderSize gives the same 1px black outline. The size itself is not used
            // for thickness.
            if (this.FlatAppearance.BorderSize != 0)
                e.Graphics.DrawPath(Pens.Black, _path);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            if (_toggle)
            {
                // Any mouse button release flips the state. It is written to the field, not
                // through Value, and before base, so MouseUp handlers already see the new value.
                _value = _value == 0 ? 1 : 0;
            }
            base.OnMouseUp(mevent);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                    // _path is owned by this control and created on every resize, so the last one
                    // is released here.
                    if (_path != null)
                        _path.Dispose();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }
    }
}
