/*
 * Keeps a running pixel height for a tree view whose scrolling is turned off, so a host can size
 * the control to fit its visible rows. Adds, inserts, removes, expands and collapses all move
 * _listHeight by ItemHeight for each row that appears or disappears, then call
 * CallListHeightChanged. That call raises ListHeightChanged only when no BeginUpdate is
 * outstanding, and EndUpdate reports once when a batch closes. Nodes added straight through a
 * Nodes collection bypass the counter, so callers use the methods here to keep the height in step
 * with the tree.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValvoNix
{
/// <summary>
/// Summary description for BridaTixAutoSizeHierListView.
/// </summary>
public class BridaTixAutoSizeHierListView : TreeView
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public BridaTixAutoSizeHierListView()
        {
            // Required for Windows.Forms Class Composition Designer support
            InitializeCustomComponent();
        }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // The container is released only when disposing is true; the finally makes sure
        // base.Dispose still runs if that throws.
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

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
    }
    #endregion

    private void InitializeCustomComponent()
    {
        //
        // setup event handlers
        //
        MouseDown += 
            new MouseEventHandler(this.HandleMouseDownEvent);

        //
        // set default values
        //
        _listHeight = 0;
        _updating = 0;

        // With scrolling off there are no scroll bars, so rows past the bottom are cut off unless
        // the host grows the control to ListHeight.
        Scrollable = false;
    }

    public event EventHandler ListHeightChanged;

    /// <summary>
    /// Resets the height to zero outright instead of subtracting row by row, then reports it.
    /// </summary>
    public void Clear()
    {
        Nodes.Clear();
        _listHeight = 0;
        CallListHeightChanged();
    }

    //
    // Non-virtual methods
    //
    public int NumberOfNodesInNode(TreeNode node)
    {
        // A null node stands for the tree itself, so the root collection is used; the methods
        // below follow the same convention.
        if (node == null) {
            return Nodes.Count;
        } else {
            return node.Nodes.Count;
        }
    }

    public int IndexOfNodeInNode(TreeNode node, TreeNode parent)
    {
        if (parent == null) {
            return Nodes.IndexOf(node);
        } else {
            return parent.Nodes.IndexOf(node);
        }
    }

    public TreeNode NodeAtIndexOfNode(int index, TreeNode node)
    {
        if (node == null) {
            return Nodes[index];
        } else {
            return node.Nodes[index];
        }
    }

    /// <summary>
    /// A root node is always visible and adds one row; a child adds a row only if its parent is
    /// expanded. Example: ItemHeight 16 and a height of 32 become 48 after adding a root.
    /// </summary>
    public void AddNodeToNode(TreeNode child, TreeNode parent)
    {
        if (parent == null) {
            Nodes.Add(child);
            _listHeight = ItemHeight + _listHeight;
            CallListHeightChanged();
        } else {
            parent.Nodes.Add(child);
            // Only the direct parent's expansion is checked.
            if (parent.IsExpanded) {
                _listHeight = ItemHeight + _listHeight; 
                CallListHeightChanged();               
            }
        }
    }

    public void InsertAtIndexNodeToNode(int index, TreeNode node, TreeNode parent)
    {
        if (parent == null) {
            Nodes.Insert(index, node);
            _listHeight = ItemHeight + _listHeight;
            CallListHeightChanged(); 
        } else {
            parent.Nodes.Insert(index, node);
            if (parent.IsExpanded) {
                _listHeight = ItemHeight + _listHeight;
                CallListHeightChanged();
            }
        }
    }

    public void RemoveAtIndexFromNode(int index, TreeNode node)
    {
        if (node == null) {
            // An out-of-range index is ignored instead of throwing.
            if (0 <= index && index < Nodes.Count ) {
                TreeNode aNode = NodeAtIndexOfNode(index, null);
                // Read before removal: an expanded root takes its direct children's rows with it.
                // Example: ItemHeight 16 and three children remove 48 and then 16, 64 in all.
                if (aNode.IsExpanded) {
                    _listHeight = _listHeight - (aNode.Nodes.Count * ItemHeight);
                }
                Nodes.RemoveAt(index);
                _listHeight = _listHeight - ItemHeight;
                CallListHeightChanged();
            }
        } else {
            if (0 <= index && index < node.Nodes.Count ) {
                node.Nodes.RemoveAt(index);
                // A child of a collapsed parent was not visible, so the height stays and no event
                // is raised.
                if (node.IsExpanded) {
                    _listHeight = _listHeight - ItemHeight;
                    CallListHeightChanged();
                }
            }
        }
    }

    public void RemoveNodeFromNode(TreeNode node, TreeNode parent)
    {
        if (parent == null) {
            if (Nodes.Contains(node)) {
                Nodes.Remove(node);
                _listHeight = _listHeight - ItemHeight;   
                // For an expanded root, its direct children's rows are subtracted as well,
                // ItemHeight each.
                if (node.IsExpanded) {
                    _listHeight = _listHeight - (node.Nodes.Count * ItemHeight);
                }
                CallListHeightChanged();
            }
        } else {
            if (parent.Nodes.Contains(node)) {
                parent.Nodes.Remove(node);                
                if (parent.IsExpanded) {
                    _listHeight = _listHeight - ItemHeight;
                    CallListHeightChanged();
                }
            }
        }
    }


    /// <summary>
    /// This hides the base method rather than overriding it, so a call made through a plain
    /// TreeView reference skips the counter.
    /// </summary>
    public new void BeginUpdate()
    {
        // The counter allows nesting: two BeginUpdate calls and one EndUpdate leave it at 1, and
        // no event is raised yet.
        _updating = _updating + 1;
        base.BeginUpdate();
    }

    public new void EndUpdate()
    {
        base.EndUpdate();
        // The counter is lowered before reporting, so the last EndUpdate of a batch raises one
        // event covering every change made inside it.
        _updating = _updating - 1;
        CallListHeightChanged();
    }

    protected void CallListHeightChanged()
    {
        // Changes made during an update still alter _listHeight; only the event waits.
        if (_updating <= 0) {
            OnListHeightChanged(new EventArgs());
        }
    }

    protected override void OnAfterCollapse(TreeViewEventArgs e)
    {
        base.OnAfterCollapse(e);
        TreeNode node = e.Node;

        // Each direct child of the collapsed node removes one row; deeper expanded descendants are
        // not counted. Example: 5 children at ItemHeight 16 take off 80.
        _listHeight = _listHeight - node.Nodes.Count * ItemHeight;
        CallListHeightChanged();
    }

    protected override void OnAfterExpand(TreeViewEventArgs e)
    {
        base.OnAfterExpand(e);
        TreeNode node = e.Node;
        
        // Mirrors OnAfterCollapse, so expanding and then collapsing the same node returns the
        // height to where it was.
        _listHeight = node.Nodes.Count * ItemHeight + _listHeight;
        CallListHeightChanged();
    }

    #region Properties
    public int ListHeight
    {
        get { return _listHeight; }
    }
    #endregion

    #region Event Handlers
    protected virtual void HandleMouseDownEvent(object sender, MouseEventArgs e)
    {
        if (MouseButtons.Right == e.Button) {
            // A right click moves the selection to the node under the pointer; over empty space
            // GetNodeAt gives null, which clears the selection.
            SelectedNode = GetNodeAt(e.Location);
        }

    }
    #endregion

    #region RaiseEvents
    protected void OnListHeightChanged(EventArgs e)
    {
        if (ListHeightChanged != null) 
            ListHeightChanged(this, e);
    }
    #endregion

    #region Fields
    private int _listHeight;
    /// <summary>
    /// BeginUpdate nesting depth; zero or below means events are raised at once.
    /// </summary>
    private int _updating;
    #endregion
}
}
