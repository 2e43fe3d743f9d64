/*
 * Draws a radio button by hand: a state image at the left edge and the text to its right, using
 * colours held in fields. Either constructor ends in InitializeCustomComponent, which turns on
 * UserPaint, sets default colours and loads four images from the assembly resources. The copying
 * constructor first puts this control in place of the given button in that button's parent and
 * copies its layout and text. OnPaint calls OnPaintBackground first, so the fill and the image lie
 * beneath the text. The Set...Color methods only store a colour and trigger no repaint, so a
 * change shows on the next paint.
 */
namespace ValvoNix
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Reflection;
    using System.Resources;

    public class BridaTixRadioButton : System.Windows.Forms.RadioButton
    {
        private System.ComponentModel.Container components = null;

        private Image _enabledImage;
        private Image _enabledOnImage;
        private Image _disabledImage;
        private Image _disabledOnImage;

        private Color _enabledTextColor;
        private Color _disabledTextColor;
        private Color _textShadowColor;
        private Color _foreColor;
        private Color _backColor;

        /// <summary>
        /// moldFrom must already sit in a parent, since its parent's Controls collection is used at
        /// once; if it has no parent, the next line throws and the catch below disposes this
        /// control.
        /// </summary>
        public BridaTixRadioButton(BridaTixRadioButton moldFrom)
        {
            try
            {
                // remove source button
                // add this button
                Control control = moldFrom.Parent;
                control.Controls.Remove(moldFrom);
                control.Controls.Add(this);

                // mold properties
                this.Location = moldFrom.Location;
                this.Size = moldFrom.Size;

                this.Anchor = moldFrom.Anchor;
                this.Name = moldFrom.Name;
                this.Text = moldFrom.Text;
                this.TextAlign = moldFrom.TextAlign;
                this.Enabled = moldFrom.Enabled;
                this.AutoSize = moldFrom.AutoSize;
                this.Font = moldFrom.Font;

                // This runs after the copying and sets only the paint style, colours and images,
                // so it overwrites none of the copied properties.
                InitializeCustomComponent();
            }
            catch (Exception)
            {
                // Releases anything loaded before the failure, then rethrows the original
                // exception unchanged.
                Dispose();
                throw;
            }
        }

        public BridaTixRadioButton()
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
        /// set the color of text on enabled state!
        /// </summary>
        public void SetEnabledTextColor(int r, int g, int b, int a)
        {
            // The arguments arrive as r, g, b, a, but Color.FromArgb takes alpha first, so they
            // are reordered here. Each value must be 0 to 255 or FromArgb throws. The other
            // Set...Color methods below follow the same rule.
            _enabledTextColor = Color.FromArgb(a, r, g, b);
        }

        /// <summary>
        /// set the color of text on disabled state!
        /// </summary>
        public void SetDisabledTextColor(int r, int g, int b, int a)
        {
            _disabledTextColor = Color.FromArgb(a, r, g, b);
        }

        /// <summary>
        /// set the color of the text shadow
        /// </summary>
        public void SetTextShadowColor(int r, int g, int b, int a)
        {
            _textShadowColor = Color.FromArgb(a, r, g, b);
        }

        /// <summary>
        /// set the fore color
        /// </summary>
        public void SetForeColor(int r, int g, int b, int a)
        {
            _foreColor = Color.FromArgb(a, r, g, b);
        }

        /// <summary>
        /// set the color of the background
        /// </summary>
        public void SetBackColor(int r, int g, int b, int a)
        {
            _backColor = Color.FromArgb(a, r, g, b);
        }

        /// <summary>
        /// Remove Resources
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null) components.Dispose();
        }

        private void InitializeComponent()
        {
        }

        private void InitializeCustomComponent()
        {
            // With UserPaint the control draws itself through OnPaint and OnPaintBackground
            // instead of using the system radio button.
            SetStyle(ControlStyles.UserPaint, true);

            // set up default color
            _enabledTextColor = Color.FromArgb(175, 175, 175);
            _disabledTextColor = Color.FromArgb(36, 36, 36);
            _textShadowColor = Color.FromArgb(0, 0, 0);
            _foreColor = Color.FromArgb(78, 78, 78);
            _backColor = Color.FromArgb(78, 78, 78);

            // All four images must load here, because OnPaintBackground reads their sizes on every
            // paint without checking for null.
            readImages();
        }

        /// <summary>
        /// get image resource from the resources
        /// <remarks>this function is for image initialization only!</remarks>
        /// </summary>
        private void readImages()
        {

            // get resources
            Assembly oneAssembly = Assembly.GetExecutingAssembly();
            // The images are looked up by key in the resource set with this base name in the
            // executing assembly.
            ResourceManager rm =
                        new ResourceManager("ValvoNix.BridaTixRadioButton",
                                            oneAssembly);

            this._enabledImage = (Image)rm.GetObject("BridaTixRadioEnabled");
            this._enabledOnImage = (Image)rm.GetObject("BridaTixRadioEnabledOn");
            this._disabledImage = (Image)rm.GetObject("BridaTixRadioDisabled");
            this._disabledOnImage = (Image)rm.GetObject("BridaTixRadioDisabledOn");
        }

        /// <summary>
        /// paint text to show as button's icon
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            OnPaintBackground(e);

            /// draw text
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;

            Color foreColor;

            RectangleF textRect = new RectangleF(
                                                 ClientRectangle.X,
                                                 ClientRectangle.Y,
                                                 ClientRectangle.Width,
                                                 ClientRectangle.Height);

            // Leaves 20 pixels at the left for the state image and shrinks the width by the same
            // amount: with a client width of 120, the text gets X 20 and width 100.
            textRect.X += 20;
            textRect.Width = ClientRectangle.Width - textRect.X;

            if (this.Enabled == false)
            {
                // gray text
                foreColor = _disabledTextColor;
            }
            else
            {
                // shadow
                textRect.X++;
                // When enabled, the text is first drawn one pixel down and to the right in the
                // shadow colour. The rectangle is then moved back so the main text covers it.
                // Disabled text gets no shadow.
                textRect.Y++;
                using (SolidBrush brush = new SolidBrush(_textShadowColor))
                    e.Graphics.DrawString(this.Text, this.Font, brush,
                        textRect, sf);

                textRect.X--;
                textRect.Y--;
                foreColor = _enabledTextColor;
            }

            using (SolidBrush brush = new SolidBrush(foreColor))
                e.Graphics.DrawString(this.Text, this.Font, brush,
                    textRect, sf);
            sf.Dispose();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            /// fill background
            using (SolidBrush brush = new SolidBrush(_backColor))
                e.Graphics.FillRectangle(brush, this.ClientRectangle);

            /// draw image to show button icon
            Rectangle rect = this.ClientRectangle;
            // Enabled selects the image set and Checked selects the on or off image. The off
            // image's size places and sizes both images, so each is centred vertically and drawn
            // unscaled at the left edge. For example, a client height of 24 and an image height of
            // 13 give Y = 11 / 2 = 5 with integer division.
            if (this.Enabled == true)
            {
                rect.Y = this.ClientRectangle.Y +
						 (this.ClientRectangle.Height - _enabledImage.Size.Height) / 2;

                rect.Width = _enabledImage.Size.Width;
                rect.Height = _enabledImage.Size.Height;

                if (Checked == true)
                    e.Graphics.DrawImage(_enabledOnImage, rect);
                else
                    e.Graphics.DrawImage(_enabledImage, rect);
            }
            else
            {
                rect.Y = this.ClientRectangle.Y +
                          (this.ClientRectangle.Height - _disabledImage.Size.Height) / 2;
                rect.Width = _disabledImage.Size.Width;
                rect.Height = _disabledImage.Size.Height;

                if (Checked == true)
                    e.Graphics.DrawImage(_disabledOnImage, rect);
                else
                    e.Graphics.DrawImage(_disabledImage, rect);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                    // Each image was loaded by this instance in readImages, so it is disposed
                    // together with the control.
                    if (_enabledImage != null) _enabledImage.Dispose();
                    if (_enabledOnImage != null) _enabledOnImage.Dispose();
                    if (_disabledImage != null) _disabledImage.Dispose();
                    if (_disabledOnImage != null) _disabledOnImage.Dispose();
                }
                finally
                {
                    // This runs in finally, so the base control is still disposed even if freeing
                    // an image throws.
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
