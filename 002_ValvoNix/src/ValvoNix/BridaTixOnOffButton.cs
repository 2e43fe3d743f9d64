/*
 * A CheckBox that paints itself as a small 21×14 slide switch on a dark background. It draws a
 * bevelled track, a bitmap knob and a shadowed label to the right. The knob sits on the left when
 * off, on the right when checked, and in the middle while the mouse is held down. Mouse handling
 * is done here rather than by the base class: pressing sets Selected, releasing over the control
 * flips Checked, and both repaint at once. The knob bitmap is built by InitializeCustomComponent,
 * which each constructor calls first, and is disposed with the control.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace ValvoNix {
  public class BridaTixOnOffButton : CheckBox {
    private Container components;
    /// <summary>
    /// A 10×12 bitmap that OnPaint draws at 1:1; it must exist before the first paint.
    /// </summary>
    private Bitmap _knobImage;
    private string _alternateText;
    /// <summary>
    /// True only between mouse down and mouse up while the control is enabled; it moves the knob to
    /// the middle.
    /// </summary>
    private bool _selected;

    /// <summary>
    /// Replaces the given check box in its parent and copies only its location, size, anchor, name
    /// and text. On failure it disposes itself and rethrows.
    /// </summary>
    public BridaTixOnOffButton(CheckBox checkbox) {
      try {
        InitializeCustomComponent();
        // Get the parent of the checkbox so that we can add ourselves to it....
        Control parent = checkbox.Parent;
        parent.Controls.Remove(checkbox);
        parent.Controls.Add(this);
        Location = checkbox.Location;
        Size = checkbox.Size;
        Anchor = checkbox.Anchor;
        Name = checkbox.Name;
        Text = checkbox.Text;
      } // try
      catch {
        Dispose(true);
        throw;
      }
    }
    
    public BridaTixOnOffButton() {
      try {
        InitializeCustomComponent();
      } // try
      catch {
        Dispose(true);
        throw;
      }
    }
    
    /// <summary>
    /// Hides the base property so that setting it repaints; code holding this control as a CheckBox
    /// reaches the base property and skips the Invalidate.
    /// </summary>
    new public bool Checked {
      get { return base.Checked; }
      set { base.Checked = value; this.Invalidate(); }
    }
    
    /// <summary>
    /// Setting it does not repaint; the mouse handlers invalidate after changing it.
    /// </summary>
    public bool Selected {
      get { return _selected; }
      set { _selected = value;}
    }
    
    /// <summary>
    /// Shown instead of Text only while checked, so a repaint is needed only then.
    /// </summary>
    public string AlternateText {
      get { return _alternateText; }
      set { _alternateText = value; if (this.Checked) this.Invalidate(); }
    }
    
    private void disposeComponents() {
      if (components != null) components.Dispose();
    }
    private void InitializeComponent() {}
    
    protected override void OnPaint(PaintEventArgs e) {
      OnPaintBackground(e);

      // The track is 21×14 at the left edge, centred vertically. A client height of 20 gives Y 3,
      // and the knob area inside it then starts at (1, 4) with size 19×12.
      RectangleF rect = new RectangleF(0, 0, 21, 14);
      Rectangle clientRect = ClientRectangle;
      float halfVerticalDifference = (clientRect.Height - rect.Height) * 0.5f;
      rect.Y = clientRect.Y + halfVerticalDifference;
      Rectangle boundsRect = new Rectangle((int) rect.X, (int) rect.Y, (int) rect.Width, (int) rect.Height);
      
      Rectangle knobRect = boundsRect;
      knobRect.Inflate(-1, -1);
      Point p1 = new Point();
      Point p2 = new Point();

      // Selected wins over Checked, so a held press shows the middle position whatever the state.
      // The knob moves to X+6 with a dark line at X+5, or to X+11 with a line at X+10; otherwise
      // it stays on the left.
      if (Selected) {
        p1 = knobRect.Location;
        p1.X = p1.X + 5;
        p2 = p1;
        p2.Y += knobRect.Height;
        Color color = Color.FromArgb(16, 16, 16);
        using (Pen pen = new Pen(color))
          e.Graphics.DrawLine(pen, p1, p2);
        knobRect.X = knobRect.X + 6;
      } else if (Checked) {
        p1 = knobRect.Location;
        p1.X = p1.X + 10;
        p2 = p1;
        p2.Y += knobRect.Height;
        Color color = Color.FromArgb(16, 16, 16);
        using (Pen pen = new Pen(color))
          e.Graphics.DrawLine(pen, p1, p2);
        knobRect.X = knobRect.X + 11;
      }

      // Sized to match the bitmap so it is drawn without scaling.
      knobRect.Width = 10;
      knobRect.Height = 12;
      e.Graphics.DrawImage(_knobImage, knobRect, 0, 0, _knobImage.Width, _knobImage.Height, GraphicsUnit.Pixel);

      // If we’re disabled, we dim ourselves with a translucency
      if (!Enabled) {
        Color dim = Color.FromArgb(127, 36, 36, 26);
        using (SolidBrush brush = new SolidBrush(dim))
          e.Graphics.FillRectangle(brush, knobRect);
      }
      
      String textToUse;
      // AlternateText replaces Text only when it is set and the control is checked.
      if (_alternateText != null && Checked) {
        textToUse = _alternateText;
      } else {
        textToUse = Text;
      }
      
      // The label starts 26 pixels in, past the track, and spans the rest of the width.
      RectangleF textRect = new RectangleF(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height);
      textRect.X = textRect.X + 26;
      textRect.Width = ClientRectangle.Width - textRect.X;
      StringFormat format = new StringFormat();
      format.Alignment = StringAlignment.Near;
      format.LineAlignment = StringAlignment.Center;
      
      Color textColor = Color.FromArgb(0, 0, 0);
      // When enabled, a black copy is drawn one pixel down and right, then light grey on top at
      // the original place. When disabled, a single dark grey copy is drawn with no shadow.
      if (Enabled) {
        // bump the rectangle to show textual depth...
        textRect.X = textRect.X + 1;
        textRect.Y = textRect.Y + 1;
        using (SolidBrush brush = new SolidBrush(textColor))
          e.Graphics.DrawString(textToUse, Font, brush, textRect, format);
        textRect.X = textRect.X - 1;
        textRect.Y = textRect.Y - 1;
        textColor = Color.FromArgb(175, 175, 175);
      } else {
        textColor = Color.FromArgb(36, 36, 36);
      }

      using (SolidBrush brush = new SolidBrush(textColor))
        e.Graphics.DrawString(textToUse, Font, brush, textRect, format);    
      format.Dispose();
    }
  
    /// <summary>
    /// Fills the whole client area with grey 47, then draws the track border and two inset bevel
    /// rings.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e) {
      Point point1;
      Point point2;
      
      // Clear the background
      Color backgroundColor = Color.FromArgb(47, 47, 47);
      using (SolidBrush brush = new SolidBrush(backgroundColor))
        e.Graphics.FillRectangle(brush, ClientRectangle);
    
      // Create the checkbox container ...
      RectangleF rectF = new RectangleF(0, 0, 21, 14);
      Rectangle clientRect = ClientRectangle;
      float halfVerticalDifference = (clientRect.Height - rectF.Height) * 0.5f;
      rectF.Y = clientRect.Y + halfVerticalDifference;

      Pen borderPen = new Pen(Color.FromArgb(37, 37, 37));
      Rectangle rect = new Rectangle((int) rectF.X, (int) rectF.Y, (int) rectF.Width, (int) rectF.Height);
      e.Graphics.DrawRectangle(borderPen, rect);    
      borderPen.Dispose();

      point2 = new Point();
      point1 = new Point();
      // Each pass traces the left, bottom, right and top edges. Left and top use the darker colour
      // and bottom and right the lighter one, which reads as a sunken track. The second pass runs
      // one pixel further in with darker greys.
      for (int i = 0; i < 2; i++) {
        Color color = new Color();
        Color color2 = new Color();
        if (i != 0) {
          color = Color.FromArgb(47, 47, 47);
          color2 = Color.FromArgb(26, 26, 26);
        } else {
          color = Color.FromArgb(57, 57, 57);
          color2 = Color.FromArgb(37, 37, 37);
        }
        point1 = new Point(rect.X, rect.Y);
        point2 = new Point(rect.X, point1.Y + rect.Height);
        using (Pen pen = new Pen(color2))
          e.Graphics.DrawLine(pen, point1, point2);
        point1 = point2;
        point2.X += rect.Width;
        using (Pen pen = new Pen(color))
          e.Graphics.DrawLine(pen, point1, point2);
        point1 = point2;
        point2.Y -= rect.Height;
        using (Pen pen = new Pen(color))
          e.Graphics.DrawLine(pen, point1, point2);
        point1 = point2;
        point2.X -= rect.Width;
        using (Pen pen = new Pen(color2))
          e.Graphics.DrawLine(pen, point1, point2);
        rect.Inflate(-1, -1);
      }
      
    }
    /// <summary>
    /// While enabled, base is skipped so no MouseDown handlers fire, and Invalidate plus Update
    /// shows the press at once.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e) {
      if (!Enabled) {
        base.OnMouseDown(e);
      } else {      
        Selected = true;
        this.Invalidate();
        this.Update();
      }  
    }
    /// <summary>
    /// Checked flips only when the button is released over the control, so dragging off cancels the
    /// press. The base property is set directly, which still raises CheckedChanged but skips the
    /// hiding property's Invalidate, so this handler repaints itself.
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e) {
      if (!Enabled) {
        base.OnMouseUp(e);
      } else {
        if (ClientRectangle.Contains(e.Location)) {
          base.Checked = !base.Checked;
        }	
        Selected = false;
        this.Invalidate();
        this.Update();      
      }
    }

  /// <summary>
  /// Builds the 10×12 knob. A 9-pixel-wide body fades from 200 to 160 over its top six rows and
  /// from 160 to 120 over the bottom six. A 1-pixel right edge fades from 128 to 110, then from 110
  /// to 92.
  /// </summary>
  private void makeKnobImage() {
    Rectangle rect = new Rectangle(0, 0, 10, 12);
    _knobImage = new Bitmap(10, 12);
    Graphics graphics = Graphics.FromImage(_knobImage);
    Color color;
    Color color2;
    Color color3;
    Color color4;
    rect.Height = 6;
    rect.Width = rect.Width - 1;
    Rectangle rect3 = rect;
    rect3.Y = rect3.Y + rect.Height;
    color = Color.FromArgb(200, 200, 200);
    color2 = Color.FromArgb(160, 160, 160);
    LinearGradientBrush brush = new LinearGradientBrush(rect, color, color2, LinearGradientMode.Vertical);
    graphics.FillRectangle(brush, rect);
    brush.Dispose();
    color3 = Color.FromArgb(160, 160, 160);
    color4 = Color.FromArgb(120, 120, 120);
    LinearGradientBrush brush2 = new LinearGradientBrush(rect3, color3, color4, LinearGradientMode.Vertical);
    graphics.FillRectangle(brush2, rect3);
    brush2.Dispose();
    rect.X = rect.X + rect.Width;
    rect.Width = 1;
    rect3 = rect;
    rect3.Y = rect3.Y + rect.Height;
    Color color5 = Color.FromArgb(128, 128, 128);
    Color color6 = Color.FromArgb(110, 110, 110);
    LinearGradientBrush brush3 = new LinearGradientBrush(rect, color5, color6, LinearGradientMode.Vertical);
    graphics.FillRectangle(brush3, rect);
    brush3.Dispose();
    Color color7 = Color.FromArgb(110, 110, 110);
    Color color8 = Color.FromArgb(92, 92, 92);
    LinearGradientBrush brush4 = new LinearGradientBrush(rect3, color7, color8, LinearGradientMode.Vertical);
    graphics.FillRectangle(brush4, rect3);
    brush4.Dispose();
    if (graphics != null) graphics.Dispose();
    }

    /// <summary>
    /// Called first by both constructors so that _knobImage exists before any paint.
    /// </summary>
    private void InitializeCustomComponent() {
      SetStyle(ControlStyles.DoubleBuffer, true);
      SetStyle(ControlStyles.UserPaint, true);
      makeKnobImage();
      _selected = false;
    }
    /// <summary>
    /// The knob bitmap is released along with the components container, and base disposal always
    /// runs in finally.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        try {
          disposeComponents();
          if (_knobImage != null) _knobImage.Dispose();
        } finally {
          base.Dispose(true);
        }
      } else {
        base.Dispose(false);
      }
    }
  }
}
