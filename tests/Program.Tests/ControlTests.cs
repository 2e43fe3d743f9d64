/*
 * Tests the ValvoNix controls one at a time. Most are built from a standard control already on a
 * shown form, and the checks confirm that the replacement took over the mold's place and
 * properties, reacts to simulated clicks and mouse events, and paints. Painting is checked by
 * drawing the control to a bitmap, then either looking for expected colours or comparing two
 * drawings pixel by pixel. Where a drawing has no assertion, only an exception while painting
 * would fail the test. The pop-up button tests cover its menu-backed item list, selection and
 * tags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ValvoNix;
using Xunit;
using static Program.Tests.DialogSupport;
using static Program.Tests.TestSupport;

namespace Program.Tests
{
    public class ControlTests
    {
        /// <summary>
        /// One shared font object, so molded controls can be checked to reuse the mold's Font
        /// instance itself.
        /// </summary>
        static readonly Font BigFont = new Font(FontFamily.GenericSansSerif, 14);

        /// <summary>
        /// A molded control replaces its mold: it joins the form, the mold is detached, and
        /// location, size and text are copied.
        /// </summary>
        static void AssertMolded(Control mold, Control molded, Form form)
        {
            Assert.Same(form, molded.Parent);
            Assert.Null(mold.Parent);
            Assert.Equal(mold.Location, molded.Location);
            Assert.Equal(mold.Size, molded.Size);
            Assert.Equal(mold.Text, molded.Text);
        }

        [Fact]
        public void LabelMoldsAndPaintsItsTextWithAShadow()
        {
            Label mold = new Label { Name = "title", Text = "Volume", Location = new Point(5, 6), Size = new Size(120, 30), Font = BigFont };
            using (Form form = ShownForm(mold))
            {
                BridaTixLabel label = new BridaTixLabel(mold);
                AssertMolded(mold, label, form);
                Assert.Same(BigFont, label.Font);

                // Enabled, the drawing holds both the 175,175,175 text colour and black. Disabled,
                // 36,36,36 appears and the enabled text colour is gone.
                Bitmap enabled = Draw(label);
                Assert.True(HasPixel(enabled, Color.FromArgb(175, 175, 175)));
                Assert.True(HasPixel(enabled, Color.Black));
                label.Enabled = false;
                Bitmap disabled = Draw(label);
                Assert.True(HasPixel(disabled, Color.FromArgb(36, 36, 36)));
                Assert.False(HasPixel(disabled, Color.FromArgb(175, 175, 175)));
            }
        }

        [Fact]
        public void LabelResizesToTheHeightItsTextNeeds()
        {
            // A height of 5 is too small for one line, so ResizeToWidth must grow the label.
            Label mold = new Label { Text = "a few words that wrap onto several lines", Size = new Size(400, 5) };
            using (Form form = ShownForm(mold))
            {
                BridaTixLabel label = new BridaTixLabel(mold);
                label.ResizeToWidth();
                int oneLine = label.Height;
                Assert.True(oneLine > 5);
                // At 60 pixels wide the same text wraps, and the test expects at least three times
                // the one-line height.
                label.Width = 60;
                label.ResizeToWidth();
                Assert.True(label.Height >= 3 * oneLine);
            }
        }

        [Fact]
        public void HeaderViewTitleIsItsLabelsText()
        {
            BridaTixHeaderView header = new BridaTixHeaderView();
            // Without a label child, Title is empty rather than null.
            Assert.Equal(string.Empty, header.Title);
            BridaTixLabel label = new BridaTixLabel { Text = "Options" };
            header.Controls.Add(label);
            Assert.Equal("Options", header.Title);
            // Setting the header's Text passes through to its label, so Title follows.
            header.Text = "Effects";
            Assert.Equal("Effects", label.Text);
            Assert.Equal("Effects", header.Title);
            // Drawn only to exercise painting on a shown form.
            using (Form form = ShownForm(header))
                Draw(header);
        }

        [Fact]
        public void CheckBoxMoldsTogglesOnClickAndPaintsInItsColours()
        {
            CheckBox mold = new CheckBox { Name = "loop", Text = "Loop", Location = new Point(3, 4), Size = new Size(120, 24), Font = BigFont };
            using (Form form = ShownForm(mold))
            {
                BridaTixCheckBox box = new BridaTixCheckBox(mold);
                AssertMolded(mold, box, form);
                // The mold's Name is copied too.
                Assert.Equal("loop", box.Name);

                // Each click flips Checked.
                Call(box, "OnClick", EventArgs.Empty);
                Assert.True(box.Checked);
                Call(box, "OnClick", EventArgs.Empty);
                Assert.False(box.Checked);

                Bitmap before = Draw(box);
                // Colours take four components in the order red, green, blue, alpha, as the check
                // that 0,0,255,255 paints Color.Blue shows. Pixel 118,2 lies near the top right of
                // the 120-wide box.
                box.SetBackColor(0, 0, 255, 255);
                box.SetForeColor(255, 0, 0, 255);
                box.SetEnabledTextColor(0, 255, 0, 255);
                box.Checked = true;
                Bitmap after = Draw(box);
                // Checking and recolouring changes a pixel near the left edge.
                Assert.NotEqual(before.GetPixel(7, 12), after.GetPixel(7, 12));
                Assert.Equal(Color.Blue.ToArgb(), after.GetPixel(118, 2).ToArgb());
                // Lime is the enabled text colour 0,255,0 set above.
                Assert.True(HasPixel(after, Color.Lime));

                box.Enabled = false;
                box.SetDisabledTextColor(255, 255, 0, 255);
                // Once disabled, the text is drawn in the disabled colour, here yellow.
                Assert.True(HasPixel(Draw(box), Color.Yellow));
            }
        }

        [Fact]
        public void RadioButtonUnchecksItsSiblingsAndMoldsFromAnother()
        {
            BridaTixRadioButton first = new BridaTixRadioButton { Text = "Mono", Location = new Point(0, 0), Size = new Size(100, 20) };
            // The first button is built directly, while the second is molded from another radio
            // button rather than a standard one.
            BridaTixRadioButton mold = new BridaTixRadioButton { Name = "stereo", Text = "Stereo", Location = new Point(0, 30), Size = new Size(100, 20) };
            using (Form form = ShownForm(first, mold))
            {
                BridaTixRadioButton second = new BridaTixRadioButton(mold);
                AssertMolded(mold, second, form);

                Call(first, "OnClick", EventArgs.Empty);
                Assert.True(first.Checked);
                // Checking one radio button unchecks its checked sibling on the same parent.
                Call(second, "OnClick", EventArgs.Empty);
                Assert.True(second.Checked);
                Assert.False(first.Checked);

                Bitmap on = Draw(second);
                second.Enabled = false;
                // Disabling changes the drawing.
                Assert.False(SamePixels(on, Draw(second)));
            }
        }

        [Fact]
        public void OnOffButtonTogglesOnMouseUpInsideOnly()
        {
            CheckBox mold = new CheckBox { Name = "power", Text = "Power", Location = new Point(2, 2), Size = new Size(100, 20) };
            using (Form form = ShownForm(mold))
            {
                BridaTixOnOffButton button = new BridaTixOnOffButton(mold);
                AssertMolded(mold, button, form);

                // Mouse down inside marks the button Selected, and the Draw in between paints that
                // pressed state.
                Call(button, "OnMouseDown", Mouse(MouseButtons.Left, 5, 5));
                Assert.True(button.Selected);
                Draw(button);
                // Release inside toggles Checked and clears Selected.
                Call(button, "OnMouseUp", Mouse(MouseButtons.Left, 5, 5));
                Assert.True(button.Checked);
                Assert.False(button.Selected);

                Call(button, "OnMouseDown", Mouse(MouseButtons.Left, 5, 5));
                // x 150 lies outside the 100-wide button, so this release leaves the button
                // checked.
                Call(button, "OnMouseUp", Mouse(MouseButtons.Left, 150, 5));
                Assert.True(button.Checked);

                // A disabled button ignores the same press and release.
                button.Enabled = false;
                Call(button, "OnMouseDown", Mouse(MouseButtons.Left, 5, 5));
                Call(button, "OnMouseUp", Mouse(MouseButtons.Left, 5, 5));
                Assert.True(button.Checked);
                Draw(button);
            }
        }

        [Fact]
        public void OnOffButtonShowsItsAlternateTextWhileChecked()
        {
            BridaTixOnOffButton withAlternate = new BridaTixOnOffButton { Text = "Off", AlternateText = "On", Size = new Size(100, 20), Font = BigFont };
            BridaTixOnOffButton plain = new BridaTixOnOffButton { Text = "Off", Location = new Point(0, 30), Size = new Size(100, 20), Font = BigFont };
            using (Form form = ShownForm(withAlternate, plain))
            {
                // Unchecked, both buttons show "Off". Checked, the alternate draws "On". Once the
                // plain button's text is "On", the drawings match again, so the alternate text is
                // the only difference.
                Assert.True(SamePixels(Draw(plain), Draw(withAlternate)));
                withAlternate.Checked = true;
                plain.Checked = true;
                Assert.False(SamePixels(Draw(plain), Draw(withAlternate)));
                plain.Text = "On";
                Assert.True(SamePixels(Draw(plain), Draw(withAlternate)));
            }
        }

        [Fact]
        public void OvalButtonMoldsClicksAndTogglesItsValue()
        {
            Button mold = new Button { Name = "play", Text = "Play", Location = new Point(4, 4), Size = new Size(80, 22), DialogResult = DialogResult.Retry, Font = BigFont };
            using (Form form = ShownForm(mold))
            {
                BridaTixOvalButton button = new BridaTixOvalButton(mold);
                AssertMolded(mold, button, form);
                // The mold's DialogResult is copied.
                Assert.Equal(DialogResult.Retry, button.DialogResult);
                int clicks = 0;
                button.Click += delegate { clicks++; };
                MouseClick(button);
                Assert.Equal(1, clicks);
                // Without Toggle, a click leaves Value at 0.
                Assert.Equal(0, button.Value);

                // With Toggle, each click flips Value from 0 to 1 and back. Click is raised on all
                // three clicks.
                button.Toggle = true;
                MouseClick(button);
                Assert.Equal(1, button.Value);
                MouseClick(button);
                Assert.Equal(0, button.Value);
                Assert.Equal(3, clicks);
            }
        }

        [Fact]
        public void OvalButtonShowsItsAltTextWhileValueIsOne()
        {
            BridaTixOvalButton withAlt = new BridaTixOvalButton { Text = "Play", AltText = "Stop", Toggle = true, Size = new Size(80, 22), Font = BigFont };
            BridaTixOvalButton plain = new BridaTixOvalButton { Text = "Play", Toggle = true, Location = new Point(0, 30), Size = new Size(80, 22), Font = BigFont };
            using (Form form = ShownForm(withAlt, plain))
            {
                // Same check as the on-off button, keyed on Value 1 instead of Checked.
                Assert.True(SamePixels(Draw(plain), Draw(withAlt)));
                withAlt.Value = 1;
                plain.Value = 1;
                Assert.False(SamePixels(Draw(plain), Draw(withAlt)));
                plain.Text = "Stop";
                Assert.True(SamePixels(Draw(plain), Draw(withAlt)));
            }
        }

        [Fact]
        public void GradientButtonClosesItsDialogWithTheMoldedResult()
        {
            Button mold = new Button { Name = "ok", Text = "OK", Location = new Point(10, 10), Size = new Size(75, 23), DialogResult = DialogResult.OK, TabIndex = 3 };
            // The dialog is not shown beforehand; RunDialog shows it, and the click inside closes
            // it.
            using (Form dialog = new Form())
            {
                dialog.Controls.Add(mold);
                BridaTixGradientButton button = new BridaTixGradientButton(mold);
                // Clicking the molded button closes the dialog with the mold's DialogResult, OK.
                Assert.Equal(DialogResult.OK, RunDialog(dialog, delegate { Draw(button); button.PerformClick(); }));
                // After closing, the button still belongs to the dialog with the mold's bounds and
                // text, and TabIndex was copied as well.
                AssertMolded(mold, button, dialog);
                Assert.Equal(3, button.TabIndex);
            }
        }

        [Fact]
        public void TextOnlyButtonMoldsAndClicks()
        {
            Button mold = new Button { Name = "more", Text = "More...", Location = new Point(3, 3), Size = new Size(70, 20) };
            using (Form form = ShownForm(mold))
            {
                BridaTixTextOnlyButton button = new BridaTixTextOnlyButton(mold);
                AssertMolded(mold, button, form);
                int clicks = 0;
                button.Click += delegate { clicks++; };
                button.PerformClick();
                Assert.Equal(1, clicks);
                Draw(button);
            }
        }

        /// <summary>
        /// Shared set-up: a combo box with three items is molded into a pop-up button that takes
        /// its bounds and items.
        /// </summary>
        static BridaTixPopUpButton MoldedPopUp(Form form)
        {
            ComboBox mold = new ComboBox { Location = new Point(8, 8), Size = new Size(120, 21) };
            mold.Items.AddRange(new object[] { "Red", "Green", "Blue" });
            form.Controls.Add(mold);
            BridaTixPopUpButton button = new BridaTixPopUpButton(mold);
            Assert.Same(form, button.Parent);
            Assert.Null(mold.Parent);
            Assert.Equal(mold.Bounds, button.Bounds);
            return button;
        }

        [Fact]
        public void PopUpButtonChoosingAMenuItemSelectsChecksAndClicks()
        {
            using (Form form = ShownForm())
            {
                BridaTixPopUpButton button = MoldedPopUp(form);
                Assert.Equal(3, button.Count);
                // The first item starts selected.
                Assert.Equal(0, button.SelectedIndex);
                Assert.Equal("Red", button.SelectedItemText);
                Draw(button);

                int clicks = 0;
                button.Click += delegate { clicks++; };
                // Choosing the third menu item selects it, moves the check mark there from item 0,
                // and raises the button's Click once.
                button.ContextMenu.MenuItems[2].PerformClick();
                Assert.Equal(2, button.SelectedIndex);
                Assert.Equal("Blue", button.SelectedItemText);
                Assert.Same(button.ContextMenu.MenuItems[2], button.SelectedItem);
                Assert.True(button.ContextMenu.MenuItems[2].Checked);
                Assert.False(button.ContextMenu.MenuItems[0].Checked);
                Assert.Equal(1, clicks);

                button.Enabled = false;
                Draw(button);
            }
        }

        [Fact]
        public void PopUpButtonAddsInsertsRemovesAndClears()
        {
            using (Form form = ShownForm())
            {
                BridaTixPopUpButton button = MoldedPopUp(form);
                // After Add and Insert, the list reads Black, Red, Green, Blue, Cyan.
                button.Add("Cyan");
                button.Insert(0, "Black");
                Assert.Equal(5, button.Count);
                Assert.Equal("Black", button.ContextMenu.MenuItems[0].Text);
                Assert.Equal("Cyan", button.ContextMenu.MenuItems[4].Text);
                // Removing Black leaves Red selected.
                button.RemoveAt(0);
                Assert.Equal(4, button.Count);
                Assert.Equal("Red", button.SelectedItemText);
                button.SelectedIndex = 3;
                Assert.Equal("Cyan", button.SelectedItemText);
                Assert.False(button.ContextMenu.MenuItems[0].Checked);
                // Removing the selected last item, Cyan, selects the new last item, Blue, and
                // checks it.
                button.RemoveAt(3);
                Assert.Equal("Blue", button.SelectedItemText);
                Assert.True(button.ContextMenu.MenuItems[2].Checked);
                // After Clear, SelectedItem and its text are null, and the next Add selects its
                // item.
                button.Clear();
                Assert.Equal(0, button.Count);
                Assert.Null(button.SelectedItem);
                Assert.Null(button.SelectedItemText);
                button.Add("White");
                Assert.Equal("White", button.SelectedItemText);
                Draw(button);
            }
        }

        [Fact]
        public void PopUpButtonMadeWithoutAMoldTakesItemsAndPaints()
        {
            // Without a mold, the button starts empty and the first Add selects its item.
            BridaTixPopUpButton button = new BridaTixPopUpButton { Size = new Size(120, 21) };
            using (Form form = ShownForm(button))
            {
                button.Add("Red");
                Assert.Equal(1, button.Count);
                Assert.Equal("Red", button.SelectedItemText);
                Draw(button);
            }
        }

        [Fact]
        public void PopUpButtonFindsAndSelectsItemsByTag()
        {
            using (Form form = ShownForm())
            {
                BridaTixPopUpButton button = MoldedPopUp(form);
                // Tags start at 0.
                Assert.Equal(0, button.GetItemTag(0));
                button.SetItemTag(0, 10);
                button.SetItemTag(1, 20);
                button.SetItemTag(2, 30);
                button.SetItemTag(3, 40);
                Assert.Equal(20, button.GetItemTag(1));
                // Reads past the list, at 3 or at -1, give 0 without an exception, and the tag set
                // at 3 is not kept.
                Assert.Equal(0, button.GetItemTag(3));
                Assert.Equal(0, button.GetItemTag(-1));
                // Search returns the index of the item carrying the tag.
                Assert.Equal(2, button.IndexOfItemWithTag(30));

                // SelectItemWithTag returns the index it selected. An unknown tag returns -1 and
                // leaves the selection at 1.
                Assert.Equal(1, button.SelectItemWithTag(20));
                Assert.Equal("Green", button.SelectedItemText);
                Assert.Equal(-1, button.SelectItemWithTag(99));
                Assert.Equal(1, button.SelectedIndex);
            }
        }

        [Fact]
        public void ViewTakesOverAPanelsChildren()
        {
            Button play = new Button { Text = "Play" };
            Label name = new Label { Text = "Name", Location = new Point(0, 30) };
            Panel mold = new Panel { Location = new Point(6, 7), Size = new Size(150, 80), BackColor = Color.DarkGray };
            mold.Controls.Add(play);
            mold.Controls.Add(name);
            using (Form form = ShownForm(mold))
            {
                // The view takes the panel's place, bounds and background and moves its children
                // over at their old positions, leaving the panel empty.
                BridaTixView view = new BridaTixView(mold);
                Assert.Same(form, view.Parent);
                Assert.Null(mold.Parent);
                Assert.Equal(mold.Bounds, view.Bounds);
                Assert.Equal(Color.DarkGray, view.BackColor);
                Assert.Empty(mold.Controls);
                Assert.Same(view, play.Parent);
                Assert.Same(view, name.Parent);
                Assert.Equal(new Point(0, 30), name.Location);
                Draw(view);
            }
        }

        [Fact]
        public void ImageViewShowsAnImage()
        {
            // A 12 by 12 bitmap filled with one colour, so the centre pixel of the drawn view must
            // be that colour.
            Bitmap image = new Bitmap(12, 12);
            using (Graphics g = Graphics.FromImage(image))
                g.Clear(Color.OrangeRed);
            BridaTixImageView view = new BridaTixImageView { Image = image, Size = new Size(12, 12) };
            using (Form form = ShownForm(view))
                Assert.Equal(Color.OrangeRed.ToArgb(), Draw(view).GetPixel(6, 6).ToArgb());
        }
    }
}
