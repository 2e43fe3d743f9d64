/*
 * Wraps a list box so a host can size it to its contents. Insert, RemoveAt and Clear change the
 * items and keep _listHeight at ItemHeight times the rows that went through them. Each of these
 * calls raises ListHeightChanged immediately, with no batching. Items added directly through Items
 * leave the height unchanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ValvoNix
{
    /// <summary>
    /// Summary description for BridaTixAutoSizeListView.
    /// </summary>
    public class BridaTixAutoSizeListView : ListBox
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public BridaTixAutoSizeListView()
        {
            // Required for Windows.Forms Class Composition Designer support
            InitializeCustomComponent();
        }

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
            // set default values
            //
            _listHeight = 0;

            HorizontalScrollbar = false;

        }

        public event EventHandler ListHeightChanged;
        //
        // Non-virtual methods
        //

        #region Properties
        public int Count
        {
            get { return Items.Count; }
        }

        /// <summary>
        /// Height in pixels of the rows counted by Insert and RemoveAt; there is no scroll position
        /// in it.
        /// </summary>
        public int ListHeight
        {
            get { return _listHeight; }
        }
        #endregion

        public void Clear()
        {
            Items.Clear();
            _listHeight = 0;
            OnListHeightChanged(new EventArgs());
        }

        /// <summary>
        /// Example: ItemHeight 13 and two items give 26, and inserting a third gives 39. A bad
        /// index makes Items.Insert throw before the height changes.
        /// </summary>
        public void Insert(int index, string value)
        {
            Items.Insert(index, value);
            _listHeight = ItemHeight + _listHeight;
            OnListHeightChanged(new EventArgs()); 
        }

        /// <summary>
        /// Items.RemoveAt throws on a bad index before the height is lowered, so a failed call
        /// leaves the items and the height still matching.
        /// </summary>
        public void RemoveAt(int index)
        {
            Items.RemoveAt(index);
            _listHeight = _listHeight - ItemHeight;
            OnListHeightChanged(new EventArgs());
        }

        #region RaiseEvents
        protected void OnListHeightChanged(EventArgs e)
        {
            // The event is raised only when at least one handler is attached.
            if (ListHeightChanged != null) 
                ListHeightChanged(this, e);
        }
        #endregion
        #region Fields
        private int _listHeight;
        #endregion

    }
}
