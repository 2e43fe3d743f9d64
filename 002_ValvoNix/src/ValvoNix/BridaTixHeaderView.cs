/*
 * A header panel whose title text lives in a BridaTixLabel child rather than in the panel itself.
 * The panel is double-buffered and paints its background through a painter object hooked to the
 * Paint event. When a label is added to its Controls it remembers that label, and Text and Title
 * both read and write the label's text, so they only take effect once the label is in place.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValvoNix
{
/// <summary>
/// Summary description for BridaTixHeaderView.
/// </summary>
public class BridaTixHeaderView : Panel
{   
    protected System.ComponentModel.Container components = null;
 
    protected HighlightState _highlightState;
    protected bool _mouseDown;

    protected BridaTixLabel _label;
    
    public BridaTixHeaderView()
        {
            try
                {
                    //
                    // Instruct the class to use the buffer thingy.
                    // 
                    SetStyle(ControlStyles.DoubleBuffer, true);
                    SetStyle(ControlStyles.UserPaint, true);
                    SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                    
                    _highlightState = HighlightState.HighlightOff;
                    _mouseDown = false;

                    _label = null;

                    //
                    // Create a background painter.
                    //
                    BridaTixFillRectPainter backgroundPainter = new BridaTixFillRectPainter(Color.FromArgb(47, 47, 47));
                    // The painter's draw method is attached as a Paint handler and runs on every
                    // repaint.
                    Paint += new PaintEventHandler(backgroundPainter.draw);
     
                    // Watching for added controls is how the header finds its label.
                    ControlAdded += new ControlEventHandler(controlAdded);
                }
            catch
                {
                    Dispose(true);
                    throw;
                }
        }

    public override string Text 
	{
        get { 
            // Routes Text through Title, so the panel stores no text of its own and Text always
            // reflects the label.
            return Title; 
        }
        set { 
            Title = value; 
        }
	}

    #region Properties
    [Description("Gets or sets the title of the CollapsibleHeaderView.")]
        public string Title
        {
            get {
                // With no label yet, reads give an empty string and writes are dropped.
                if (_label != null)
                    return _label.Text;
                return string.Empty; 
            }
            set {
                if (_label != null)
                    _label.Text = value;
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

    #region Paint
    protected override void OnPaint(PaintEventArgs e)
        {
            // Calling the base class OnPaint
            base.OnPaint(e);
        }
    #endregion 

    #region Event Handlers
    protected virtual void controlAdded(object sender, ControlEventArgs e)
        {
            // The runtime type must match exactly, so a class derived from BridaTixLabel is not
            // picked up; if several labels are added, the last one becomes the title.
            if (e.Control.GetType() == Type.GetType("ValvoNix.BridaTixLabel")) {
                _label = (BridaTixLabel)e.Control;
            }
        }
    #endregion

    public enum HighlightState 
        { 
            HighlightOff, 
                HighlightOn,
                HighlightRollover
                }

    protected void InitializeComponent()
    {
    }
}
}
