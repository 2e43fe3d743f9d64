/*
 * Tests the click-to-edit text box built from a label on a shown form. Each test gets a fresh form
 * holding the label and a second button. An edit is started by a simulated mouse down or focus and
 * typed straight into the editor. Moving focus to the button ends the edit by running the editor's
 * lost-focus handler. Counters record the TextDidChange and TextDidEndEditing events each edit
 * raised.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ValvoNix;
using Xunit;
using static Program.Tests.TestSupport;

namespace Program.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the constructor and Dispose give every test
    /// its own form and counters.
    /// </summary>
    public class BridaTixTextBoxTests : IDisposable
    {
        readonly Label _label = new Label { Name = "value", Text = "5", Location = new Point(10, 10) };
        readonly Button _other = new Button { Location = new Point(10, 60) };
        readonly Form _form;
        readonly BridaTixTextBox _box;
        int _changed, _ended;

        public BridaTixTextBoxTests()
        {
            // The label must already be on a form so the box can take its place.
            _form = ShownForm(_label, _other);
            _box = new BridaTixTextBox(_label);
            _box.TextDidChange += delegate { _changed++; };
            _box.TextDidEndEditing += delegate { _ended++; };
        }

        public void Dispose()
        {
            _form.Dispose();
        }

        // a click on the label starts an edit
        void Click()
        {
            Call(_box, "OnMouseDown", Mouse(MouseButtons.Left, 2, 2));
        }

        // types into the editor, then moves the focus away from it
        void Edit(string text)
        {
            _box.Editor.Text = text;
            // Taking focus away makes the editor lose focus, and that handler accepts, clamps or
            // refuses the typed text.
            _other.Focus();
            // Pumps the queued focus messages so the lost-focus handler has run before the
            // asserts.
            Application.DoEvents();
        }

        [Fact]
        public void EditEndsWhenEditorLosesFocus()
        {
            Click();
            Application.DoEvents();
            Assert.False(_box.Visible);
            Assert.True(_box.Editor.Visible);
            Assert.Equal("5", _box.Editor.Text);
            // The editor appears where the label was.
            Assert.Equal(_box.Location.X, _box.Editor.Location.X);

            Edit("7");

            Assert.True(_box.Visible);
            Assert.False(_box.Editor.Visible);
            Assert.Equal("7", _box.Text);
            Assert.Equal(1, _changed);
            Assert.Equal(1, _ended);
        }

        [Fact]
        public void FocusStartsAnEditAndUnchangedTextRaisesNoChange()
        {
            Call(_box, "OnGotFocus", EventArgs.Empty);
            Application.DoEvents();
            Assert.True(_box.Editor.Visible);

            Edit("5");

            Assert.Equal("5", _box.Text);
            // Accepting the same text raises no change, but an end-of-editing event is raised for
            // every finished edit.
            Assert.Equal(0, _changed);
            Assert.Equal(1, _ended);
        }

        [Fact]
        public void NumbersOnlyRefusesTextThatIsNotANumber()
        {
            _box.NumbersOnly = true;
            Click();
            // "five" fails double.TryParse, so the edit is discarded and the box keeps "5". The
            // abort flag is then cleared, so "65" is accepted next.
            Edit("five");
            Assert.Equal("5", _box.Text);
            Assert.Equal(0, _changed);
            Assert.Equal(1, _ended);

            Click();
            Edit("65");
            Assert.Equal("65", _box.Text);
            Assert.Equal(1, _changed);
        }

        [Fact]
        public void LimitsFollowABoundSliderAndClampTheEdit()
        {
            BridaTixSlider slider = new BridaTixSlider();
            slider.MinimumChanged += _box.bound_MinimumChanged;
            slider.MaximumChanged += _box.bound_MaximumChanged;
            // The box takes 2 and 9 from the slider's events.
            slider.SetRange(2, 9);
            Assert.Equal(2, _box.Minimum);
            Assert.Equal(9, _box.Maximum);
            _box.Limits = true;

            Click();
            // 12 is above 9, so "9" is kept; below, -3 is under 2 and becomes "2".
            Edit("12");
            Assert.Equal("9", _box.Text);

            Click();
            Edit("-3");
            Assert.Equal("2", _box.Text);

            Click();
            Edit("4");
            Assert.Equal("4", _box.Text);
            // Each edit result (9, 2 and 4) differs from the text before it, so all three raised a
            // change.
            Assert.Equal(3, _changed);
        }

        [Fact]
        public void AbortEditingDiscardsTheEditOnce()
        {
            // The call during the edit discards "8". The next edit is kept because the flag is
            // reset when an edit ends.
            _box.abortEditing();
            Click();
            _box.abortEditing();
            Edit("8");
            Assert.Equal("5", _box.Text);
            Assert.Equal(0, _changed);
            Assert.Equal(1, _ended);

            Click();
            Edit("8");
            Assert.Equal("8", _box.Text);
        }

        [Fact]
        public void SetTextCanKeepTextChangedQuiet()
        {
            int textChanged = 0;
            _box.TextChanged += delegate { textChanged++; };
            // true suppresses TextChanged; false raises it.
            _box.SetText("1", true);
            Assert.Equal("1", _box.Text);
            Assert.Equal(0, textChanged);
            _box.SetText("2", false);
            Assert.Equal(1, textChanged);
        }
    }
}
