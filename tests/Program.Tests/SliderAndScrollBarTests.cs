using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ValvoNix;
using Xunit;
using static Program.Tests.TestSupport;

namespace Program.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with a fresh slider (0..100,
    /// value 50) and an empty _values.
    /// </summary>
    public class SliderAndScrollBarTests
    {
        readonly BridaTixSlider _slider = new BridaTixSlider();
        readonly List<double> _values = new List<double>();

        public SliderAndScrollBarTests()
        {
            // Records every ValueChanged, including those where clamping left the value unchanged.
            _slider.ValueChanged += (sender, value) => _values.Add(value);
        }

        [Fact]
        public void SliderKeepsItsValueWithinItsRange()
        {
            // NaN means the event was never raised.
            double minimum = double.NaN, maximum = double.NaN;
            _slider.MinimumChanged += (sender, value) => minimum = value;
            _slider.MaximumChanged += (sender, value) => maximum = value;

            // Out-of-range values are clamped, not refused: 150 gives 100 and -5 gives 0.
            _slider.Value = 150;
            Assert.Equal(100, _slider.Value);
            _slider.Value = -5;
            Assert.Equal(0, _slider.Value);
            Assert.Equal(new double[] { 100, 0 }, _values);

            _slider.Value = 40;
            // Raising Minimum above Value drags Value up. Lowering Maximum under Minimum drags
            // Minimum and Value down with it. Raising Minimum over Maximum pushes Maximum up.
            _slider.Minimum = 60;
            Assert.Equal(60, _slider.Value);
            Assert.Equal(60, minimum);
            _slider.Maximum = 30;
            Assert.Equal(30, _slider.Minimum);
            Assert.Equal(30, _slider.Value);
            Assert.Equal(30, minimum);
            Assert.Equal(30, maximum);
            _slider.Minimum = 50;
            Assert.Equal(50, _slider.Maximum);
            Assert.Equal(50, maximum);
        }

        [Fact]
        public void SliderSetRangeWithMinimumAboveMaximumCollapsesToTheMaximum()
        {
            double minimum = double.NaN, maximum = double.NaN;
            _slider.MinimumChanged += (sender, value) => minimum = value;
            _slider.MaximumChanged += (sender, value) => maximum = value;
            _slider.SetRange(10, 20);
            Assert.Equal(20, _slider.Value);
            Assert.Equal(10, minimum);
            // With a minimum of 80 above a maximum of 40, both ends become 40.
            _slider.SetRange(80, 40);
            Assert.Equal(40, _slider.Minimum);
            Assert.Equal(40, _slider.Maximum);
            Assert.Equal(40, _slider.Value);
            Assert.Equal(40, minimum);
            Assert.Equal(40, maximum);
        }

        [Fact]
        public void SliderIncrementsAndDecrementsUpToItsEnds()
        {
            // From 50, +30 gives 80. Further steps stop at 100 and at 0 but still raise
            // ValueChanged, so 100 and 0 each appear twice.
            _slider.Increment(30);
            Assert.Equal(80, _slider.Value);
            _slider.Increment(30);
            _slider.Increment(1);
            Assert.Equal(100, _slider.Value);
            _slider.Decrement(130);
            _slider.Decrement(1);
            Assert.Equal(0, _slider.Value);
            Assert.Equal(new double[] { 80, 100, 100, 0, 0 }, _values);
        }

        [Fact]
        public void SliderMovesWithArrowAndPageKeys()
        {
            using (Form form = ShownForm(_slider))
            {
                // ProcessCmdKey is protected, so it is reached by reflection with a WM_KEYDOWN
                // (0x100) message; it returns whether the key was handled.
                Func<Keys, bool> press = key =>
                    (bool)Call(_slider, "ProcessCmdKey", Message.Create(_slider.Handle, 0x100, (IntPtr)key, IntPtr.Zero), key);
                Assert.True(press(Keys.Right));
                Assert.True(press(Keys.Up));
                // Arrows move by 1 (50 → 51 → 52, then 51). PageUp moves by the default
                // LargeChange of 2 (51 → 53). After LargeChange = 10, PageDown and Down give 53 −
                // 10 − 1 = 42.
                Assert.Equal(52, _slider.Value);
                press(Keys.Left);
                Assert.Equal(51, _slider.Value);
                press(Keys.PageUp);
                Assert.Equal(53, _slider.Value);
                _slider.LargeChange = 10;
                press(Keys.PageDown);
                press(Keys.Down);
                Assert.Equal(42, _slider.Value);
                // End sets 0 and Home sets 100 here, each raising ValueChanged.
                press(Keys.End);
                Assert.Equal(0, _slider.Value);
                Assert.Equal(0, _values[_values.Count - 1]);
                press(Keys.Home);
                Assert.Equal(100, _slider.Value);
                Assert.Equal(100, _values[_values.Count - 1]);
                // Unhandled keys return false.
                Assert.False(press(Keys.A));
            }
        }

        [Fact]
        public void SliderJumpsOnATrackClickAndFollowsADraggedKnob()
        {
            int scrolls = 0;
            _slider.Scroll += delegate { scrolls++; };
            using (Form form = ShownForm(_slider))
            {
                Draw(_slider);
                // A click on the track jumps straight to that spot and raises Scroll.
                MouseClick(_slider, 99, 7);
                Assert.Equal(100, _slider.Value);
                MouseClick(_slider, 1, 7);
                Assert.Equal(0, _slider.Value);
                Assert.Equal(2, scrolls);

                // Pressing at x = 5 does not move the value. Dragging to 50 moves it, and moves
                // after the release do nothing.
                Call(_slider, "OnMouseDown", Mouse(MouseButtons.Left, 5, 7));
                Assert.Equal(0, _slider.Value);
                Call(_slider, "OnMouseMove", Mouse(MouseButtons.Left, 50, 7));
                Assert.Equal(51, _slider.Value);
                Call(_slider, "OnMouseUp", Mouse(MouseButtons.Left, 50, 7));
                Call(_slider, "OnMouseMove", Mouse(MouseButtons.None, 90, 7));
                Assert.Equal(51, _slider.Value);
                Assert.Equal(3, scrolls);
                // ValueChanged carries the exact double from the drag, 51.061798095703125, not a
                // rounded number.
                Assert.Equal(new double[] { 100, 0, 51.061798095703125 }, _values);

                _slider.Enabled = false;
                Draw(_slider);
            }
        }

        [Fact]
        public void VerticalScrollBarKeepsItsValueWithinItsRange()
        {
            // Out-of-range values are clamped rather than refused, giving four changes: 100, 0,
            // 70, 60. Minimum 90, above Maximum 60, is held at 60.
            BridaTixVScrollBar bar = new BridaTixVScrollBar { Height = 100 };
            int changes = 0;
            bar.ValueChanged += delegate { changes++; };
            bar.Value = 120;
            Assert.Equal(100, bar.Value);
            bar.Value = -1;
            Assert.Equal(0, bar.Value);
            bar.Value = 70;
            bar.Maximum = 60;
            Assert.Equal(60, bar.Value);
            bar.Minimum = 90;
            Assert.Equal(60, bar.Minimum);
            Assert.Equal(4, changes);
            Assert.Throws<ArgumentOutOfRangeException>(() => bar.SmallChange = -1);
            Assert.Throws<ArgumentOutOfRangeException>(() => bar.LargeChange = -1);
        }

        [Fact]
        public void VerticalScrollBarPagesOnAClickBesideItsThumb()
        {
            BridaTixVScrollBar bar = new BridaTixVScrollBar { Height = 100 };
            int changes = 0;
            bar.ValueChanged += delegate { changes++; };
            using (Form form = ShownForm(bar))
            {
                Draw(bar);
                // A click below the thumb moves Value from 0 to 50, putting the thumb at 31 of its
                // 62-pixel travel; a click above it goes back to 0.
                MouseClick(bar, 7, 80);
                Assert.Equal(50, bar.Value);
                Assert.Equal(31, bar.ThumbPosition);
                MouseClick(bar, 7, 10);
                Assert.Equal(0, bar.Value);
                Assert.Equal(2, changes);
            }
        }

        [Fact]
        public void VerticalScrollBarThumbPositionMapsToValue()
        {
            BridaTixVScrollBar bar = new BridaTixVScrollBar { Height = 100 };
            // Over 0..100 the thumb travels 0..62: 31 maps to 50, 500 clamps to 62 (Value 100),
            // and -4 to 0.
            bar.ThumbPosition = 31;
            Assert.Equal(50, bar.Value);
            bar.ThumbPosition = 500;
            Assert.Equal(62, bar.ThumbPosition);
            Assert.Equal(100, bar.Value);
            bar.ThumbPosition = -4;
            Assert.Equal(0, bar.Value);

            // Raising Minimum to 20 clamps Value to 20, putting the thumb at 0. Over 20..100 the
            // travel is 64, so 32 gives 20 + 80 × 32 / 64 = 60.
            bar.Minimum = 20;
            Assert.Equal(0, bar.ThumbPosition);
            bar.ThumbPosition = 32;
            Assert.Equal(60, bar.Value);
            bar.ThumbPosition = 64;
            Assert.Equal(100, bar.Value);
        }

        [Fact]
        public void VerticalScrollBarTakesAZeroLargeChange()
        {
            // A zero LargeChange must still paint and map: thumb 47 gives 50.
            BridaTixVScrollBar bar = new BridaTixVScrollBar { Height = 100, LargeChange = 0 };
            using (Form form = ShownForm(bar))
                Draw(bar);
            bar.ThumbPosition = 47;
            Assert.Equal(50, bar.Value);
        }

        [Fact]
        public void HorizontalScrollBarRefusesValuesOutOfRange()
        {
            // This bar refuses instead of clamping: Minimum over Maximum, Maximum under Minimum
            // and values outside 10..50 all throw.
            BridaTixHScrollBar bar = new BridaTixHScrollBar();
            bar.Minimum = 10;
            bar.Maximum = 50;
            Assert.Throws<ArgumentOutOfRangeException>(() => bar.Minimum = 51);
            Assert.Throws<ArgumentOutOfRangeException>(() => bar.Maximum = 9);
            Assert.Throws<ArgumentOutOfRangeException>(() => bar.Value = 9);
            Assert.Throws<ArgumentOutOfRangeException>(() => bar.Value = 51);
            Assert.Throws<ArgumentOutOfRangeException>(() => bar.SmallChange = -1);
            Assert.Throws<ArgumentOutOfRangeException>(() => bar.LargeChange = -1);
            bar.Value = 50;
            Assert.Equal(50, bar.Value);
        }

        [Fact]
        public void HorizontalScrollBarPagesOnAClickBesideItsThumbAndMapsItsThumb()
        {
            BridaTixHScrollBar bar = new BridaTixHScrollBar { Width = 100 };
            int changes = 0;
            bar.ValueChanged += delegate { changes++; };
            using (Form form = ShownForm(bar))
            {
                Draw(bar);
                // At width 100, a click right of the thumb moves 0 → 10 and a click left of it
                // goes back to 0; ThumbPosition 200 clamps to Value 100.
                MouseClick(bar, 50, 7);
                Assert.Equal(10, bar.Value);
                MouseClick(bar, 5, 7);
                Assert.Equal(0, bar.Value);
                bar.ThumbPosition = 200;
                Assert.Equal(100, bar.Value);
                Assert.Equal(3, changes);
            }
        }

        [Fact]
        public void HorizontalScrollBarKeepsItsValueAndThumbWithinAMovedRange()
        {
            BridaTixHScrollBar bar = new BridaTixHScrollBar { Width = 100 };
            // Raising Minimum pulls Value up to 20. Over 20..100, Value 60 puts the thumb at 41
            // and thumb 82 gives 100; lowering Maximum to 50 pulls Value down.
            bar.Minimum = 20;
            Assert.Equal(20, bar.Value);
            bar.Value = 60;
            Assert.Equal(41, bar.ThumbPosition);
            bar.ThumbPosition = 82;
            Assert.Equal(100, bar.Value);
            bar.Maximum = 50;
            Assert.Equal(50, bar.Value);
        }
    }
}
