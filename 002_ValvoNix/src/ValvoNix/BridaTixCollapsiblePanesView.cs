/*
 * Stacks child panels vertically inside a panel, placing each new one just below the current
 * lowest child with a small gap, and keeps its own Height equal to the bottom of that lowest
 * child. Children whose type is exactly BridaTixCollapsibleView register animate as their
 * animation handler. animate resizes that child step by step, shifts every sibling at or below it
 * by the same amount, then resets the container's height. Children are found by their position in
 * Controls or by name, and a click on any appended child is raised as this panel's own Click.
 * Animation runs synchronously, forcing a repaint and sleeping between steps.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace ValvoNix {
  public class BridaTixCollapsiblePanesView : Panel {
    /// <summary>
    /// Disposed with this control when non-null; no code in this class assigns it.
    /// </summary>
    private Container components;

    /// <summary>
    /// Sets the paint styles before any child is appended.
    /// </summary>
    public BridaTixCollapsiblePanesView() {
      InitializeCustomComponent();
    }
    
    // Appends a panel into our view
    public void appendPanel(Panel panel) {
      Rectangle     panelFrame = panel.Bounds;
      Point         panelLocation;
      Size          panelSize;
      
      // The first child goes to the top-left corner and the container takes its height exactly,
      // since there is no lowest pane to measure from yet.
      if (Controls.Count == 0) {
        Controls.Add(panel);
        Point panelViewLocation = new Point(0, 0);
        panel.Location = panelViewLocation;
        Height = panel.Height;
      } else {
        // Later children go below whichever child has the greatest Bottom, not necessarily the
        // last one added, plus a gap of BridaTixPainter.ONE_OVER_PREFS_PIXEL_RATIO truncated to an
        // int. Example: a lowest child at Y 0 with height 40 puts the new panel at 40 plus the
        // gap, and the container height becomes that Y plus the new panel's height.
        Rectangle bottomViewFrame;
        bottomViewFrame = bottomSubview().Bounds;
        bottomViewFrame.Y += bottomViewFrame.Height + (int) BridaTixPainter.ONE_OVER_PREFS_PIXEL_RATIO;
        panelSize = panel.Size;
        // The frame takes the new panel's size, so the container height computed from it ends at
        // the new panel's bottom edge.
        bottomViewFrame.Size = panelSize;
        Controls.Add(panel);
        panelLocation = bottomViewFrame.Location;
        panel.Location = panelLocation;
        Height = bottomViewFrame.Top + bottomViewFrame.Height;
      }
      // Runs for any BridaTixCollapsibleView, subclasses included, after the panel is parented and
      // positioned.
      if (panel is BridaTixCollapsibleView) ((BridaTixCollapsibleView) panel).RecalcFullHeight();

      // This test matches only the exact type by name, so subclasses are measured above but get no
      // animation handler from this container.
      if (panel.GetType() == Type.GetType("ValvoNix.BridaTixCollapsibleView")) {
        ((BridaTixCollapsibleView) panel).AnimationDelegate +=  new BridaTixCollapsibleView.BridaTixCollapsibleViewAnimationHandler(animate);
      }

      // Child clicks are re-raised as this panel's Click, so one handler on the container hears
      // them all.
      panel.Click += new EventHandler(subview_click);    
    }
    
    /**
     Appends a BridaTixCollapsibleView reference from a parent Form containing a single BridaTixCollapsibleView
     (gotten from the Visual Studio form designer)
    */
    public Panel appendCollapsibleViewFromForm(Form form, bool isCollapsible) {
      Control.ControlCollection formControls = form.Controls;
      Panel panel = null;
      if (formControls.Count == 1) {
        Control control = formControls[0];
        if (control.GetType() == Type.GetType("ValvoNix.BridaTixCollapsibleView")) {
          ((BridaTixCollapsibleView) control).IsCollapsible = isCollapsible;          
          appendPanel((BridaTixCollapsibleView) control);
          panel = (Panel) control;
        }
      }
      return panel;      
    }
    
    /// <summary>
    /// Same as the two-argument form with isCollapsible set to true.
    /// </summary>
    public Panel appendCollapsibleViewFromForm(Form form) {
      return appendCollapsibleViewFromForm(form, true);
    }
    
    /**
      Expands a BridaTixCollapsibleView that you 
      reference by it's index into our C# Control collection
    */
    public void expandAndScrollIntoViewPaneAtIndex(int index) {
        Control.ControlCollection controlCollection = Controls;
        if (index >= 0 && index < controlCollection.Count) {
          BridaTixCollapsibleView view = controlCollection[index] as BridaTixCollapsibleView;
          if (view != null) {            
            if (!view.Expanded) view.Expanded = true;
          }    
        }
    }
    
    /**
      Toggles a BridaTixCollapsibleView 
      state that you reference by it's 
      index into our C# Control collection
    */
    public void togglePaneAtIndex(int index) {
        Control.ControlCollection controlCollection = Controls;
        if (index >= 0 && index < controlCollection.Count) {
          BridaTixCollapsibleView view = controlCollection[index] as BridaTixCollapsibleView;
          if (view != null) {
            view.toggleState();
          }    
        }
    }

    /**
      The Animation delegate for the Collapsible views
    */
    public bool animate(Object sender, BridaTixCollapsibleView.BridaTixCollapsibleViewEventArgs e) {
      bool                  collapsing = (!e.ViewExpanded);
      Control               bottomView;
      Rectangle             animationRect = e.NewFrame;

      if (collapsing) {
        collapseView((BridaTixCollapsibleView) sender, animationRect);
      } else {
        expandView((BridaTixCollapsibleView) sender, animationRect);
      }

      // Reset the final height of the PanesView to accomodate our change
      bottomView = bottomSubview();
      Point bottomViewLocation = bottomView.Location;
      Height = bottomView.Height + bottomViewLocation.Y;
      return true;
    } // animate

    
    /**
      Returns a the appropriate BridaTixCollapsibleView object indexed 
      by the display position (where index 0 is the top BridaTixCollapsibleView)
    */
    public Panel collapsibleViewAtIndex(int index) {
        if (index >= 0 && index <= numberOfPanes - 1) {
          return (Panel) Controls[index];
        }                       
        return null;
    }

    /**
      Returns a the first appropriate BridaTixCollapsibleView object indexed 
      by name
    */
    public Panel collapsibleViewWithName(string inName) {
      int                         numViews = numberOfPanes;
      BridaTixCollapsibleView        view;
      Panel                       returnView = null;
      
      for(int i = 0; i < numViews; ++i) {
       view = collapsibleViewAtIndex(i) as BridaTixCollapsibleView;
       if (view != null && view.Name.Equals(inName)) {
        returnView = view;
         break;
       }
      }       
      return returnView;
    }    
    
    /**
       Property to return the nubmer of views being displayed by the area
    */
    public int numberOfPanes {
      get { return Controls.Count; }
    }

    private void InitializeComponent() {}
    
    private void disposeComponents() {
      if (components != null) components.Dispose();
    }

    /// <summary>
    /// An empty override that does not call base, so wheel movement over this panel raises no
    /// MouseWheel handlers.
    /// </summary>
    protected override void OnMouseWheel(MouseEventArgs e) {}
    
    /// <summary>
    /// Picks the child with the greatest Bottom. On a tie the earlier child in Controls wins
    /// because the test is strictly greater. Returns null when there are no children or every
    /// Bottom is zero or less.
    /// </summary>
    private Control bottomSubview() {
      int                             i;
      Control                         thisPane;
      int                             count;
      float                           lowestBottom = 0;
      Control                         lowestBottomPane = null;
      Control.ControlCollection       controls = Controls;
      count = controls.Count;

      for (i = 0; i < count; ++i) { 
        thisPane = controls[i];
        if (thisPane.Bottom > lowestBottom) {
          lowestBottomPane = thisPane;
          lowestBottom = thisPane.Bottom;
        }
      }  
      return lowestBottomPane;    
    }
    
    /// <summary>
    /// Shrinks the pane to newFrame's height. Siblings whose top is at or below the pane's top move
    /// up by the same amount, so no gap opens in the stack.
    /// </summary>
    private void collapseView(BridaTixCollapsibleView view, Rectangle newFrame) {
      int newViewHeight = newFrame.Height;
      Control.ControlCollection controls = Controls;
      int count = controls.Count;
      // With NoAnimation, the height and the siblings change in one jump.
      if (view.ExpandAnimationSpeed == AnimationSpeed.NoAnimation) {
        int heightChange = view.Height - newViewHeight;
        view.Height = newViewHeight;
        for (int index = 0; index < count; ++index) {
          Control view2 = controls[index];
          if (view2 != view && view2.Location.Y >= view.Location.Y) {
            view2.Location = new Point(view2.Location.X, view2.Location.Y - heightChange);
          }
        }
      } else {
        // Shrinks in steps of 24 pixels and trims the last step so it lands exactly on the target.
        // Example: going from 100 to 30 gives 76, then 52, then 22 more to reach 30. If the target
        // is not smaller than the current height, the loop does nothing.
        while (view.Height > newViewHeight) {
          int pixelDecrement;
          if (view.Height - 24 < newViewHeight) {
            pixelDecrement = view.Height - newViewHeight;
          } else {
            pixelDecrement = 24;
          }
          view.Height -= pixelDecrement;
          for (int index = 0; index < count; ++index) {
            Control view2 = controls[index];
            if (view2 != view && view2.Location.Y >= view.Location.Y) {
              view2.Location = new Point(view2.Location.X, view2.Location.Y - pixelDecrement);
            }
          }
          // Invalidate plus Update repaints at once, because the loop keeps the thread busy and
          // queued paints would not run until it ends; Sleep sets the pace.
          this.Invalidate();
          this.Update();
          Thread.Sleep(view.AnimationStepDelay);
        }
      }
    }
    
    /// <summary>
    /// Moves the pane to newFrame's height in either direction and shifts each sibling at or below
    /// it by every step's delta.
    /// </summary>
    private void expandView(BridaTixCollapsibleView view, Rectangle newFrame) {
      int newViewHeight = newFrame.Height;
      Control.ControlCollection controls = Controls;
      int count = controls.Count;
      // The step sign follows the direction: +24 when growing and -24 when shrinking.
      int pixelAdjustment = (newViewHeight < view.Height) ? -24 : 24;
      if (view.ExpandAnimationSpeed == AnimationSpeed.NoAnimation) {
        int heightChange = newViewHeight - view.Height;
        view.Height = newViewHeight;
        for (int index = 0; index < count; ++index) {
          Control view2 = controls[index];
          if (view2 != view && view2.Location.Y >= view.Location.Y) {
            view2.Location = new Point(view2.Location.X, view2.Location.Y + heightChange);
          }
        }
      } else {
        while (view.Height != newViewHeight) {
          int delta;
          // Each branch clamps the step to the remaining difference so the loop ends exactly on
          // the target. Example: going from 30 to 100 steps by +24, +24, then +22, giving 54, 78
          // and 100.
          if (pixelAdjustment < 0) {
            if (newViewHeight - view.Height > pixelAdjustment) {
              delta = newViewHeight - view.Height;
            } else {
              delta = pixelAdjustment;
            }
          } else if (newViewHeight - view.Height < pixelAdjustment) {
            delta = newViewHeight - view.Height;
          } else {
            delta = pixelAdjustment;
          }
          view.Height += delta;
          for (int index = 0; index < count; ++index) {
            Control paneView = controls[index];
            if (paneView != view && paneView.Location.Y >= view.Location.Y) {
              paneView.Location = new Point(paneView.Location.X, paneView.Location.Y + delta);
            }
          }
          this.Invalidate();
          this.Update();
          Thread.Sleep(view.AnimationStepDelay);
        }
      }
    }

    private void subview_click(object sender, EventArgs e) {
      OnClick(e);
    }
    
    /// <summary>
    /// Double buffering, with all painting done in WM_PAINT, keeps the step-by-step resizes from
    /// flickering.
    /// </summary>
    private void InitializeCustomComponent() {
      SetStyle(ControlStyles.DoubleBuffer, true);
      SetStyle(ControlStyles.UserPaint, true);
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);
    }
    
    /// <summary>
    /// When disposing is true, the components container is released first and base disposal runs
    /// even if that throws; the finalizer path only calls base.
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
