/*
 * Draws a label's text itself in fixed colors: light grey over a black copy offset by one pixel
 * when enabled, and a single dark grey copy when disabled. OnPaint turns TextAlign into a
 * StringFormat, taking the row for vertical placement and the column for horizontal, and adds
 * ellipsis trimming when AutoEllipsis is set. One constructor takes an existing Label, removes it
 * from its parent, puts itself in its place and copies the label's layout, text and font.
 * ResizeToWidth fits the height to the text wrapped at the current width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValvoNix
{
/// <summary>
/// Summary description for BridaTixLabel.
/// </summary>
public class BridaTixLabel : Label
{
    #region Locals

    private System.ComponentModel.Container components = null;

    public BridaTixLabel(Label label)
    {
        try
            {
                // Defaults come first, so the assignment after them leaves _hasShadow false even
                // though InitializeCustomComponent set it to true.
                InitializeCustomComponent();
                _hasShadow = false;

                //
                // Replace the label with this one.
                //
                Control parent = label.Parent;

                // The old label is removed but not disposed; the new one is added to the parent
                // before its position and size are copied.
                parent.Controls.Remove(label);
                parent.Controls.Add(this);

                Location = label.Location;
                Size = label.Size;
                Anchor = label.Anchor;
                AutoSize = label.AutoSize;
                TextAlign = label.TextAlign;
                Text = label.Text;
                Font = label.Font;
            }
        catch
            {
                // On any failure, such as a label with no parent, the new control is disposed and
                // the exception rethrown.
                Dispose(true);
                throw;
            }
    }

    public BridaTixLabel() : base()
    {
        try 
            {
                //
                // Do general initialization for class.
                //
                InitializeCustomComponent();
                _hasShadow = false;
            }
        catch
            {
                Dispose(true);
                throw;
            }
    }

    #region Class Properties
    public bool HasShadow
    {
        get {
            return _hasShadow;
        }
        set {
            _hasShadow = value;
        }
    }

    public Size ShadowOffset
    {
        get {
            return _shadowOffset;
        }
        set {
            _shadowOffset = value;
        }
    }

    public Color ShadowColor
    {
        get {
            return _shadowColor;
        }
        set {
            _shadowColor = value;
        }
    }

    #endregion

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
            {
                try
                    {
                        if (components != null)
                            components.Dispose();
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

    #region Control Overrides

    #region On Paint
    protected override void OnPaint(PaintEventArgs e)
        {
            StringFormat drawFormat = new StringFormat();

            //
            // Calculate the vertical alignment.
            //
            switch (TextAlign) {
                // Each row of ContentAlignment maps to one LineAlignment: top to Near, middle to
                // Center, bottom to Far.
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight: 
                    {
                        drawFormat.LineAlignment = StringAlignment.Near;
                        break;
                    }
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight: 
                    {
                        drawFormat.LineAlignment = StringAlignment.Center;
                        break;
                    }
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight: 
                    {
                        drawFormat.LineAlignment = StringAlignment.Far;
                        break;
                    }
            }

            //
            // Make the text appear with an ellipsis when clipped.
            //
            if (AutoEllipsis) {
                // Trimming only comes into play when the text does not fit the client rectangle.
                drawFormat.Trimming = StringTrimming.EllipsisCharacter;
            }

            //
            // Calculate the text alignment and position.
            //
            switch (TextAlign) {
                // Columns map to horizontal alignment: left to Near, center to Center, right to
                // Far. Example: BottomRight ends as LineAlignment Far and Alignment Far.
                case ContentAlignment.TopLeft: 
                case ContentAlignment.MiddleLeft: 
                case ContentAlignment.BottomLeft: 
                    {
                        drawFormat.Alignment = StringAlignment.Near;
                        break;
                    }
                case ContentAlignment.TopCenter: 
                case ContentAlignment.MiddleCenter: 
                case ContentAlignment.BottomCenter: 
                    {
                        drawFormat.Alignment = StringAlignment.Center;
                        break;
                    }
                case ContentAlignment.TopRight: 
                case ContentAlignment.MiddleRight: 
                case ContentAlignment.BottomRight: 
                    {
                        drawFormat.Alignment = StringAlignment.Far;
                        break;
                    }
            }

            if (Enabled) {
                Color darkColor = Color.FromArgb(0, 0, 0); 
                Rectangle shadowRect = ClientRectangle;
                // The black copy is drawn first, one pixel right and down, so the light text
                // covers it except along its lower right edge.
                shadowRect.X = shadowRect.X + 1;
                shadowRect.Y = shadowRect.Y + 1;
                RectangleF shadowRectF = shadowRect;
                using (SolidBrush brush = new SolidBrush(darkColor))
                    e.Graphics.DrawString(Text, Font, brush, shadowRectF, drawFormat);

                Color color = Color.FromArgb(175, 175, 175);
                RectangleF rectF = ClientRectangle;
                using (SolidBrush brush = new SolidBrush(color))
                    e.Graphics.DrawString(Text, Font, brush, rectF, drawFormat);
            } else {
                // Disabled text has no shadow copy.
                Color darkColor = Color.FromArgb(36, 36, 36);
                RectangleF rectF = ClientRectangle;
                using (SolidBrush brush = new SolidBrush(darkColor))
                    e.Graphics.DrawString(Text, Font, brush, rectF, drawFormat);
            }
            drawFormat.Dispose();
        }
    #endregion

    #region Designer imposed.
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
    }

    public void InitializeCustomComponent()
    {
        // A transparent back color lets the parent show through, since OnPaint only draws text.
        BackColor = Color.Transparent;
        ForeColor = Color.FromArgb(175, 175, 175);
        HasShadow = true;
        ShadowColor = Color.Black;
        ShadowOffset = new Size(2, 2);
    }
    #endregion
    #endregion

    //
    // Non-virtual methods
    //
    public void ResizeToWidth()
    {
        Graphics gfx = CreateGraphics();
        // Passing the width makes MeasureString wrap the text at the label's current width, so
        // only the height changes. Example: a measured height of 31.6 becomes 32.
        SizeF rect = gfx.MeasureString(Text, Font, Size.Width);
        Height = (int)System.Math.Round(rect.Height);
        gfx.Dispose();
    }
    #endregion

    #region Locals
    private bool _hasShadow;
    private Size _shadowOffset;
    private Color _shadowColor;
    #endregion
}
}
