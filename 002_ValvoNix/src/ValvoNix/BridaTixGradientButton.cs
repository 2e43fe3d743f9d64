/*
 * A button that paints its own dark vertical gradient face, black border and shadowed centred
 * label in place of the system look. One constructor takes a Button placed by the designer, takes
 * its place in the same parent and copies its layout, text, tab order, name, anchor, flat-style
 * settings and dialog result. If any of those steps throws, the new button disposes itself and
 * rethrows. The face colour is chosen at paint time from the live mouse buttons, the cursor
 * position and the enabled flag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace ValvoNix {
  public class BridaTixGradientButton : Button {
    private Container components;

    /// <summary>
    /// The mold must already have a parent; a null Parent throws here, and that exception is
    /// rethrown after disposal.
    /// </summary>
    public BridaTixGradientButton(Button mold) {
      try {
        // Get the parent of the mold so that we can add ourselves to it....
        Control parent = mold.Parent;
        parent.Controls.Remove(mold);
        parent.Controls.Add(this);
        Location = mold.Location;
        Size = mold.Size;
        Text = mold.Text;
        TabIndex = mold.TabIndex;
        TabStop = mold.TabStop;
        Name = mold.Name;
        Anchor = mold.Anchor;
        FlatStyle = mold.FlatStyle;
        FlatAppearance.BorderSize = mold.FlatAppearance.BorderSize;

        FlatAppearance.BorderColor = mold.FlatAppearance.BorderColor;
        FlatAppearance.CheckedBackColor = mold.FlatAppearance.CheckedBackColor;
        FlatAppearance.MouseDownBackColor = mold.FlatAppearance.MouseDownBackColor;
        FlatAppearance.MouseOverBackColor = mold.FlatAppearance.MouseOverBackColor;
        DialogResult = mold.DialogResult;
      } // try 
      catch {
        Dispose(true);
        throw;
      }
    }
    
    public BridaTixGradientButton() {}
    
    private void disposeComponents() {
      if (components != null) components.Dispose();
    }
    private void InitializeComponent() {}
    /// <summary>
    /// The label is drawn twice: in black one pixel down and right, then in light grey at its
    /// normal place, so the dark copy shows as a shadow.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e) {
      e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
      OnPaintBackground(e);

      SolidBrush lightTextBrush = new SolidBrush(Color.FromArgb(175, 175, 175));
      SolidBrush darkTextBrush = new SolidBrush(Color.FromArgb(0,0,0));
      StringFormat format = new StringFormat();
      format.Alignment = StringAlignment.Center;
      format.LineAlignment = StringAlignment.Center;
      
      Rectangle containerRect = ClientRectangle;
      containerRect.X = containerRect.X + 1;
      containerRect.Y = containerRect.Y + 1;
      RectangleF fieldRect = containerRect;
      e.Graphics.DrawString(Text, Font, darkTextBrush, fieldRect, format);    

      fieldRect = ClientRectangle;
      e.Graphics.DrawString(Text, Font, lightTextBrush, fieldRect, format);    
      lightTextBrush.Dispose();
      darkTextBrush.Dispose();
      format.Dispose();
    }
    
    /// <summary>
    /// Pressed means only the left button is down with the cursor over the client area, and then
    /// the face fades from grey 109 to 79. Otherwise an enabled button fades from 70 to 49 and a
    /// disabled one from 29 to 19, top to bottom.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e) {
      int color = 0;
      int borderColor = 0;
      bool pressed = false;
      Point ourPoint = PointToClient(Control.MousePosition);

      if (MouseButtons == MouseButtons.Left) {
        if (ClientRectangle.Contains(ourPoint)) {
          color = 109;
          borderColor = 79;
          pressed = true;
        }
      }
      if (!pressed) {
        if (Enabled) {
          color = 70;
          borderColor = 49;
        } else {
          color = 29;
          borderColor = 19;
        }
      }
      
      Color fillColor = Color.FromArgb(color, color, color);
      Color centerColor = Color.FromArgb(borderColor, borderColor, borderColor);
      LinearGradientBrush fillGradient = new LinearGradientBrush(ClientRectangle, fillColor, centerColor, LinearGradientMode.Vertical);
      RectangleF fillRect = ClientRectangle;
      e.Graphics.FillRectangle(fillGradient, fillRect);
      fillGradient.Dispose();
      
      Rectangle borderRect = ClientRectangle;
      // Shrinking by one keeps DrawRectangle's extra pixel inside the control, so the right and
      // bottom border lines show.
      borderRect.Height = borderRect.Height - 1;
      borderRect.Width = borderRect.Width - 1;
      e.Graphics.DrawRectangle(Pens.Black, borderRect);
    }
        
    /// <summary>
    /// The components container is released before base disposal, which runs in finally.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        try {
          disposeComponents();
        } finally {
          base.Dispose(true);
        }
      } else {
        base.Dispose(false);
      }
    }
  }
}
