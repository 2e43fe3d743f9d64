namespace ValvoNix
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Resources;
    using System.Reflection;

    // <summary>
    // A drop down menu button that supports Skinable
    // </summary>
    public class BridaTixPopUpButton : System.Windows.Forms.UserControl
    {
        private Container components = null;

        /// <summary>
        /// index of current select item
        /// </summary>
        private int _currentIndex;

        /// <summary>
        /// arrow to show drop down state
        /// </summary>
        private Image _arrowImage;

        /// <summary>
        /// disabled arrow to show drop down state
        /// </summary>
        private Image _disabledArrowImage;

        /// <summary>
        /// The combo box is replaced first, then the arrow images are loaded. OnPaint reads
        /// _arrowImage.Size, so the arrow resource must be present in the
        /// ValvoNix.BridaTixPopUpButton resources.
        /// </summary>
        public BridaTixPopUpButton(ComboBox comboBox)
        {
            try
            {
                // Set Mouse, Paint Enabled
                SetStyle(ControlStyles.UserMouse | ControlStyles.UserPaint, true);

                InitializeCustomComponent(comboBox);

                // get resource image manager
                Assembly oneAssembly = Assembly.GetExecutingAssembly();
                ResourceManager rm = new ResourceManager("ValvoNix.BridaTixPopUpButton",
                    oneAssembly);
                _arrowImage = (Image)rm.GetObject("BridaTixPopupArrowDownDark");
                _disabledArrowImage = (Image)rm.GetObject("BridaTixPopupArrowDisabled");
            }
            catch (Exception)
            {
                Dispose();
                throw;
            }

        }

        public BridaTixPopUpButton()
        {
            try
            {
                // Set Mouse, Paint Enabled
                SetStyle(ControlStyles.UserMouse | ControlStyles.UserPaint, true);

                // Every item method goes through ContextMenu, so an empty menu is created even
                // when there is no combo box to copy.
                this.ContextMenu = new ContextMenu();
                ResourceManager rm = new ResourceManager("ValvoNix.BridaTixPopUpButton", Assembly.GetExecutingAssembly());
                _arrowImage = (Image)rm.GetObject("BridaTixPopupArrowDownDark");
                _disabledArrowImage = (Image)rm.GetObject("BridaTixPopupArrowDisabled");
            }
            catch (Exception)
            {
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// clear item values
        /// </summary>
        public void Clear()
        {
            ContextMenu.MenuItems.Clear();
            // SelectedIndex 0 is stored even when the menu is now empty. The setter's bounds check
            // then leaves nothing checked, and SelectedItem returns null.
            SelectedIndex = 0;
        }

        /// <summary>
        /// add a new item to item list
        /// </summary>
        /// <param name="item">item text associated with item menu</param>
        public void Add(String item)
        {
            EventHandler eventClick = new EventHandler(menuClick);
            // Every item routes its click through menuClick, which is the only place a selection
            // raises Click.
            ContextMenu.MenuItems.Add(item, eventClick);
        }

        /// <summary>
        /// insert a new item at specified position
        /// </summary>
        /// <param name="index">index to new item</param>
        /// <param name="itemText">text associate with this item menu</param>
        public void Insert(int index, String itemText)
        {
            EventHandler eventClick = new EventHandler(menuClick);
            MenuItem item = new MenuItem(itemText, eventClick);
            ContextMenu.MenuItems.Add(index, item);
        }

        /// <summary>
        /// remove a item at speified index
        /// </summary>
        /// <param name="index">index to remove item</param>
        public void RemoveAt(int index)
        {
            ContextMenu.MenuItems.RemoveAt(index);
            // A selection past the new end is clamped to the last item, or to 0 when empty. For
            // example, with 3 items and index 2 selected, RemoveAt(0) leaves Count 2 and selects
            // index 1.
            if (_currentIndex >= Count)
                SelectedIndex = Math.Max(Count - 1, 0);
        }

        /// <summary>
        /// An index outside 0..Count-1 is ignored without error.
        /// </summary>
        public void SetItemTag(int index, int tag)
        {
            if (index < 0 || index >= Count)
                return;

            MenuItem mItem = ContextMenu.MenuItems[index];
            if (mItem != null)
                mItem.Tag = tag;
        }

        /// <summary>
        /// Returns 0 for an out-of-range index, a null item or an untagged item, so these cannot be
        /// told apart from a real tag of 0. A stored Tag must be a boxed int, or the cast throws.
        /// </summary>
        public int GetItemTag(int index)
        {
            if (index < 0 || index >= Count)
                return 0;

            MenuItem mItem = ContextMenu.MenuItems[index];
            if (mItem == null || mItem.Tag == null)
                return 0;

            return (int)mItem.Tag;
        }

        /// <summary>
        /// Returns -1 and keeps the selection when no item matches. Click is not raised either way.
        /// </summary>
        public int SelectItemWithTag(int tag)
        {
            int index = IndexOfItemWithTag(tag);

            if (index >= 0)
                SelectedIndex = index;

            return index;
        }

        /// <summary>
        /// The first match wins. Untagged items count as tag 0, so searching for 0 finds the first
        /// untagged item.
        /// </summary>
        public int IndexOfItemWithTag(int tag)
        {
            for (int i = 0; i < Count; i++)
            {
                MenuItem mItem = ContextMenu.MenuItems[i];
                if (mItem == null)
                    return 0;

                int itemTag = 0;
                if (mItem.Tag != null)
                    itemTag = (int)mItem.Tag;
                if (itemTag == tag)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// set the selection
        /// </summary>
        /// <remarks>
        /// setting value to SelectedIndex does not fire click signal,
        /// setting value in this way allows different value display
        /// while the event handler better keep only one
        /// </remarks>
        /// <value>item position with value to display in text area</value>
        public int SelectedIndex
        {
            set
            {
                // check whether new selected text is valid
                // adjust the check state of current selected item
                if (_currentIndex >= 0 && _currentIndex < this.Count)
                    ContextMenu.MenuItems[_currentIndex].Checked = false;

                // The value is stored even when out of range. Only an index inside 0..Count-1 gets
                // a check mark.
                _currentIndex = value;
                if (Count > 0 && _currentIndex >= 0 && _currentIndex < this.Count)
                    ContextMenu.MenuItems[_currentIndex].Checked = true;

                Invalidate();
            }

            get
            {
                return _currentIndex;
            }
        }

        /// <summary>
        /// return the current selected MenuItem object
        /// </summary>
        /// <value>current selected MenuItem object</value>
        public object SelectedItem
        {
            get
            {
                if (Count > 0)
                    return ContextMenu.MenuItems[_currentIndex];
                else
                    return null;
            }
        }

        /// <summary>
        /// total number of menu items
        /// </summary>
        /// <value>a non nagitave value as total of items</value>
        public int Count
        {
            get
            {
                return ContextMenu.MenuItems.Count;
            }
        }

        /// <summary>
        /// text of currently selected item
        /// </summary>
        /// <remarks>if none of item selected, return null.</remarks>
        /// <value>an instance of String containing the text of currently selected item</value>
        public string SelectedItemText
        {
            get
            {
                MenuItem item = (MenuItem)SelectedItem;
                if (item != null)
                    return item.Text;
                else
                    return null;
            }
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

        /// <summary>
        /// display popup menu
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Any mouse button opens the menu at client point (1,1). base is not called, so the
            // MouseDown event is not raised.
            ContextMenu.Show(this, new Point(1, 1));
        }

        /// <summary>
        /// This override is left empty and does not call base, so the MouseClick event is not
        /// raised. Selection is reported only through Click from menuClick.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
        }

        /// <summary>
        /// display text in the middle and special image at right
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The designer has no menu items, so only an outline is drawn there.
            if (DesignMode)
            {
                e.Graphics.DrawRectangle(Pens.Blue, this.ClientRectangle);
                return;
            }

            String str = null;
            if (Count > 0)
                str = ContextMenu.MenuItems[_currentIndex].Text;

            SolidBrush textBrush = new SolidBrush(Color.FromArgb(175, 175, 175));
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Near; 
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.FormatFlags = StringFormatFlags.NoWrap;

            // get text rect
            SizeF size = this.ClientRectangle.Size;
            // The text is measured on a single line (NoWrap) within the client size. 1 is added so
            // the truncated width does not cut off the last glyph.
            if (str != null)
                size = e.Graphics.MeasureString(str, this.Font, size, sf);
            Rectangle textRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y,
                (int)size.Width + 1, ClientRectangle.Height);

            // get image rect
            Size imageSize = _arrowImage.Size;
            // The text, a 5px gap and the arrow must fit in the width. With width 100, arrow 10
            // and measured text 95, the text width is 96; 111 is more than 100, so it shrinks to
            // 85 and ellipsis trimming shortens it. The arrow then sits at X 90.
            if (imageSize.Width + textRect.Width + 5 > ClientRectangle.Width)
                textRect.Width = ClientRectangle.Width - imageSize.Width - 5;

            Rectangle imageRect = new Rectangle();
            imageRect.Width = _arrowImage.Size.Width;
            imageRect.Height = _arrowImage.Size.Height;

            imageRect.X = this.ClientRectangle.X + textRect.Width + 5;
            // The arrow is centered vertically on the control height. Integer division drops half
            // pixels.
            imageRect.Y = this.ClientRectangle.Y +
                          (this.Size.Height - imageRect.Height) / 2;

            if (this.Enabled == true)
                e.Graphics.DrawImage(_arrowImage, imageRect);
            else
                e.Graphics.DrawImage(_disabledArrowImage, imageRect);

            if (str != null)
            {
                // When enabled, a black shadow is drawn 1px down and right, then gray text on top.
                // When disabled, a single darker pass is drawn with no shadow.
                if (this.Enabled == true)
                {
                    Color foreColor = Color.FromArgb(0, 0, 0);
                    textRect.X++;
                    textRect.Y++;
                    using (SolidBrush brush = new SolidBrush(foreColor))
                        e.Graphics.DrawString(str, this.Font, brush,
                            textRect, sf);

                    textRect.X--;
                    textRect.Y--;
                    e.Graphics.DrawString(str, this.Font, textBrush,
                        textRect, sf);
                }
                else
                {
                    Color foreColor = Color.FromArgb(36, 36, 36);
                    using (SolidBrush brush = new SolidBrush(foreColor))
                        e.Graphics.DrawString(str, this.Font, brush,
                            textRect, sf);
                }
            }
            textBrush.Dispose();
            sf.Dispose();
        }

        /// <summary>
        /// paint background with color
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The parent's BackColor is used instead of this control's own Transparent BackColor,
            // so a Parent is required.
            SolidBrush backBrush = new SolidBrush(this.Parent.BackColor);
            e.Graphics.FillRectangle(backBrush, this.ClientRectangle);
            backBrush.Dispose();
        }

        /// <summary>
        /// process item select message
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArg</param>
        private void menuClick(Object sender, EventArgs e)
        {
            // uncheck current selection
            this.ContextMenu.MenuItems[_currentIndex].Checked = false;

            // check new selection
            MenuItem item = (MenuItem)sender;
            // The SelectedIndex setter already moves the check mark and invalidates. OnClick is
            // raised afterwards, so Click handlers read the new SelectedIndex.
            this.SelectedIndex = this.ContextMenu.MenuItems.IndexOf(item);
            item.Checked = true;
            Invalidate();

            // fire parent for selected index change
            OnClick(e);
        }

        /// <summary>
        /// initialize this component based on the one passed in
        /// </summary>
        private void InitializeCustomComponent(ComboBox comboBox)
        {
            // remove the given comboBox and add self
            Control parent = comboBox.Parent;

            // Parent is read before anything else, but the swap is done last, after the menu is
            // filled. A failure in between leaves the combo box in its parent.
            this.Location = comboBox.Location;
            this.Size = comboBox.Size;
            this.Font = comboBox.Font;

            // set up color
            this.ForeColor = Color.FromArgb(175, 175, 175);
            this.BackColor = Color.Transparent;

            // Initialize Context Menu
            EventHandler eventClick = new EventHandler(menuClick);
            this.ContextMenu = new ContextMenu();

            // set text in the list
            int itemNumber = comboBox.Items.Count;
            for (int i = 0; i < itemNumber; i ++)
            {
                // Every combo box item must be a String, or the cast throws.
                String itemText = (String)comboBox.Items[i];
                this.ContextMenu.MenuItems.Add(itemText, eventClick);
            }
            // With an empty combo box the index is 0 but nothing is checked, and the text area
            // stays blank.
            SelectedIndex = 0;

            // move new control to its proper position
            parent.Controls.Remove(comboBox);
            parent.Controls.Add(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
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
