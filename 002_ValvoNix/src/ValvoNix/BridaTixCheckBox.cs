/*
 * Draws a check box entirely on its own: the box is a pre-rendered 14 by 16 bitmap and the caption
 * is drawn as text to its right. makeImage builds one bitmap tinted with the fore color for the
 * enabled state and one tinted with the back color for the disabled state, layering images from
 * the assembly's resources; it runs at construction and again whenever either color is set.
 * OnPaint first calls OnPaintBackground, which fills the back color and draws the matching bitmap
 * and check mark, then draws the caption, with a one-pixel shadow when enabled. One constructor
 * takes an existing CheckBox, swaps itself into that control's parent and copies its layout and
 * text.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

namespace ValvoNix
{
/// <summary>
/// Summary description for BridaTixCheckBox.
/// </summary>
public class BridaTixCheckBox : CheckBox
{
    #region Locals

    //
    // Variables for designer support.
    //
    private System.ComponentModel.Container components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Along with the container, the two generated bitmaps belong to this control and are
        // released here.
        if (disposing)
            {
                try
                    {
                        if (components != null)
                            components.Dispose();
                        if (_enabledImage != null)
                            _enabledImage.Dispose();
                        if (_disabledImage != null)
                            _disabledImage.Dispose();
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

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
    }
    #endregion

    //
    // Constructors.
    //
    public BridaTixCheckBox(CheckBox moldFrom)
    {
        // On any failure, such as moldFrom having no parent, the half-built control is disposed
        // and the same exception is rethrown.
        try
            {
                //
                // Perform the mold.
                //
                Control parent = moldFrom.Parent;

                // The original is taken out of its parent but not disposed; only the properties
                // copied below carry over, so its checked state and event handlers stay behind.
                parent.Controls.Remove(moldFrom);
                parent.Controls.Add(this);

                Location = moldFrom.Location;
                Size = moldFrom.Size;
                Anchor = moldFrom.Anchor;
                Name = moldFrom.Name; 
                Text = moldFrom.Text;
                TextAlign = moldFrom.TextAlign;
                Enabled = moldFrom.Enabled;
                AutoSize = moldFrom.AutoSize;
                Font = moldFrom.Font;
                // Runs after the copy, so the custom paint style and images are applied on top of
                // the copied settings.
                InitializeCustomComponent();
            }
        catch
            {
                Dispose(true);
                throw;
            }
    }

    public BridaTixCheckBox()
    {
        try 
            {
                //
                // Do general initialization for class.
                //
                InitializeCustomComponent();
            }
        catch
            {
                Dispose(true);
                throw;
            }
    }

    //
    // Non-virtual methods.
    //
    public void SetEnabledTextColor(int r, int g, int b, int a)
    {
        // Arguments arrive in r, g, b, a order and go to Color.FromArgb as a, r, g, b. Text colors
        // are read at paint time, so no bitmap is rebuilt and the new color shows on the next
        // repaint.
        _enabledTextColor = Color.FromArgb(a, r, g, b);
    }

    public void SetDisabledTextColor(int r, int g, int b, int a)
    {
        _disabledTextColor = Color.FromArgb(a, r, g, b);
    }

    public void SetTextShadowColor(int r, int g, int b, int a)
    {
        _textShadowColor = Color.FromArgb(a, r, g, b);
    }

    public void SetForeColor(int r, int g, int b, int a)
    {
        // The fore color is baked into the enabled bitmap, so the images must be rebuilt.
        _foreColor = Color.FromArgb(a, r, g, b);
        makeImage();
    }

    public void SetBackColor(int r, int g, int b, int a)
    {
        _backColor = Color.FromArgb(a, r, g, b);
        makeImage();
    }

    /// <summary>
    /// UserPaint hands all drawing to OnPaint and OnPaintBackground below.
    /// </summary>
    private void InitializeCustomComponent()
    {
        // 
        // This stops background from being drawn.
        // 
        SetStyle(ControlStyles.UserPaint, true);

        //
        // Set default colors.
        //
        _enabledTextColor = Color.FromArgb(175, 175, 175);
        _disabledTextColor = Color.FromArgb(36, 36, 36);
        _textShadowColor = Color.FromArgb(0, 0, 0);
        _foreColor = Color.FromArgb(78, 78, 78);
        // Fore and back color share one grey by default, so the enabled and disabled boxes look
        // alike until one of them is changed.
        _backColor = Color.FromArgb(78, 78, 78);

        // 
        // Draw enabled and disabled checkbox images.
        // 
        makeImage();
    }

    private void makeImage()
    {    
        // Resources are looked up under this name in the executing assembly each time the images
        // are rebuilt.
        ResourceManager resources = new ResourceManager(@"ValvoNix.BridaTixCheckBox", Assembly.GetExecutingAssembly());

        Image shadow = (Image)resources.GetObject("BridaTixCheckBoxShadow");
        Image background = (Image)resources.GetObject("BridaTixCheckBoxBackground");
        Image colorMask = (Image)resources.GetObject("BridaTixCheckBoxColorMask");
        // The check mark is kept in a field and drawn over either box when Checked; the other
        // three loaded images are disposed at the end.
        _checkMark = (Image)resources.GetObject("BridaTixCheckBoxCheckMark");

        //
        // Generate an image for the checkbox: background, foreground button none
        //
        // setup the area the image occupies  
        //
        Rectangle area = new Rectangle(0, 0, 14, 16);

        //
        // Find the color mask. Make it the label color and 
        // transfer the pattern of the button to it.
        //
        Bitmap newColor = new Bitmap(14, 16);
        Graphics gfx = Graphics.FromImage(newColor);
        using (SolidBrush brush = new SolidBrush(_foreColor))
            gfx.FillRectangle(brush, area);
        gfx.Dispose();

        // The tinted mask is the color mask with a solid fore-color fill drawn over it in the same
        // 14 by 16 area.
        Bitmap newColorMask = new Bitmap(14, 16);
        Graphics gfx2 = Graphics.FromImage(newColorMask);
        gfx2.DrawImage(colorMask, area);
        gfx2.DrawImage(newColor, area);
        gfx2.Dispose();

        newColor.Dispose();

        //
        // Make the enabled checkbox image.
        //
        Bitmap newcheckboxEnabled = new Bitmap(14, 16);
        // The previous bitmap is released before the field is pointed at the new one, so a rebuild
        // does not leave the old one alive.
        if (_enabledImage != null)
            _enabledImage.Dispose();
        _enabledImage = newcheckboxEnabled;
        Graphics gfx3 = Graphics.FromImage(newcheckboxEnabled);
        // Layers are drawn in the order shadow, tinted mask, background, each over the ones
        // before, so the transparency of the resource images decides what shows through.
        gfx3.DrawImage(shadow, area);
        gfx3.DrawImage(newColorMask, area); 
        gfx3.DrawImage(background, area);
        gfx3.Dispose();
        newColorMask.Dispose();

        //
        // Generate an image for the checkbox: background, foreground button none
        //
        // Fill a bitmap with the background color.
        //
        Bitmap newBackColor = new Bitmap(14, 16);
        Graphics gfx4 = Graphics.FromImage(newBackColor);
        using (SolidBrush brush = new SolidBrush(_backColor))
            gfx4.FillRectangle(brush, area);
        gfx4.Dispose();                           

        // Same steps as the enabled image, with the back color in place of the fore color.
        Bitmap newColorMask2 = new Bitmap(14, 16);
        Graphics gfx6 = Graphics.FromImage(newColorMask2);
        gfx6.DrawImage(colorMask, area);
        gfx6.DrawImage(newBackColor, area);
        gfx6.Dispose();
        newBackColor.Dispose();

        //
        // Make the disabled checkbox image.
        //
        Bitmap newcheckboxDisabled = new Bitmap(14, 16);
        if (_disabledImage != null)
            _disabledImage.Dispose();
        _disabledImage = newcheckboxDisabled;
        Graphics gfx5 = Graphics.FromImage(newcheckboxDisabled);
        gfx5.DrawImage(shadow, area);
        gfx5.DrawImage(newColorMask2, area);
        gfx5.DrawImage(background, area);
        gfx5.Dispose();
        newColorMask2.Dispose();
        // The loaded layer images are released once both bitmaps are built.
        shadow.Dispose();
        background.Dispose();
        colorMask.Dispose();
    }

    //
    // Non-designer imposed overrides.
    //
    #region OnPaint
    protected override void OnPaint(PaintEventArgs e)
        {
            // Draw the background and the box first.
            OnPaintBackground(e);

            StringFormat drawFormat = new StringFormat();

            Rectangle rect = this.ClientRectangle;
            RectangleF rectF = rect;
            // The caption starts 16 pixels in, past the 14-pixel box, and its width shrinks by the
            // same amount. Example: a client width of 100 gives a text area starting at x 16 and
            // 84 wide.
            rectF.X = rectF.X + 16;
            rectF.Width = rect.Width - rectF.X;
            
            drawFormat.Alignment = StringAlignment.Near;
            drawFormat.LineAlignment = StringAlignment.Center;

            Color color = new Color();

            // Disabled text is drawn once in the disabled color, with no shadow.
            if (!Enabled) {
                color = _disabledTextColor; 
            } else {
                //
                // Draw a drop shadow text to make it look nicer.
                //
                rectF.X = rectF.X + 1;
                rectF.Y = rectF.Y + 1;
                using (SolidBrush brush = new SolidBrush(_textShadowColor))
                    e.Graphics.DrawString(Text, Font, brush, rectF, drawFormat);
                //
                // Place the text to be drawn over the top.
                //
                rectF.X = rectF.X - 1;
                rectF.Y = rectF.Y - 1;
                
                color = _enabledTextColor;
            }
                
            using (SolidBrush brush = new SolidBrush(color))
                e.Graphics.DrawString(Text, Font, brush, rectF, drawFormat);
            drawFormat.Dispose();
        }

    protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The whole client area is filled first, so nothing from the parent shows behind the
            // box or the text.
            using (SolidBrush brush = new SolidBrush(_backColor))
                e.Graphics.FillRectangle(brush, ClientRectangle);

            //
            // Draws the checkbox using designer-supplied images.
            //

            Rectangle theBox = this.ClientRectangle;

            if (Enabled) {
                // Centers the box vertically. Example: client height 20 and image height 16 give Y
                // 2; an odd gap rounds down, and a client shorter than the image gives a negative
                // Y.
                theBox.Y = ClientRectangle.Y + (ClientRectangle.Height - _enabledImage.Size.Height) / 2;
                theBox.Width = _enabledImage.Size.Width;
                theBox.Height = _enabledImage.Size.Height;
                e.Graphics.DrawImage(_enabledImage, theBox);
                if (Checked) {
                    // The check mark is scaled into the same rectangle as the box image.
                    e.Graphics.DrawImage(_checkMark, theBox);
                }
            } else {
                theBox.Y = ClientRectangle.Y + (ClientRectangle.Height - _enabledImage.Size.Height) / 2;
                theBox.Width = _disabledImage.Size.Width;
                theBox.Height = _disabledImage.Size.Height;
                e.Graphics.DrawImage(_disabledImage, theBox);
                if (Checked) {
                    e.Graphics.DrawImage(_checkMark, theBox);
                }
            }
        }
    #endregion


    #region Locals 
    private Bitmap _enabledImage;
    private Bitmap _disabledImage;
    private Image _checkMark;

    private Color _enabledTextColor;
    private Color _disabledTextColor;
    private Color _textShadowColor;
    private Color _foreColor;
    private Color _backColor;
    #endregion
}
}
