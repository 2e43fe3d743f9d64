/*
 * Builds a demonstration window for both libraries. The constructor lays out standard controls,
 * then passes each one to a ValvoNix constructor that takes its place on the form. A slider and an
 * editable number label are wired to each other through events, and a panes view gets two
 * collapsible panes. Six buttons each build one ActivationToolbox dialog through a factory, show
 * it modally and write its result into a shared status label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ActivationToolbox;
using ValvoNix;

namespace Example
{
    // A caller of both libraries: standard controls laid out in code and molded into their ValvoNix
    // twins, and buttons that open each ActivationToolbox dialog.
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for features such as
        /// common dialogs and the clipboard.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Runs the message loop until the main form closes.
            Application.Run(new MainForm());
        }
    }

    class MainForm : Form
    {
        /// <summary>
        /// Handed to each purchase-capable dialog as its PurchaseURL.
        /// </summary>
        const string PurchaseURL = "https://www.example.com/purchase";
        /// <summary>
        /// Shared status line written by the play button and by every dialog button; its text is
        /// white so it reads on the dark background set in the constructor.
        /// </summary>
        readonly Label _result = new Label { Location = new Point(12, 304), Size = new Size(560, 20), ForeColor = Color.White };

        public MainForm()
        {
            Text = "Example";
            ClientSize = new Size(580, 330);
            BackColor = Color.FromArgb(47, 47, 47);

            Label title = Add(new Label { Text = "Player", Location = new Point(12, 12), Size = new Size(250, 20) });
            CheckBox loop = Add(new CheckBox { Text = "Loop", Location = new Point(12, 40), Size = new Size(120, 20) });
            CheckBox power = Add(new CheckBox { Text = "Off", Location = new Point(140, 40), Size = new Size(120, 20) });
            ComboBox colour = Add(new ComboBox { Location = new Point(12, 70), Size = new Size(120, 21) });
            colour.Items.AddRange(new object[] { "Red", "Green", "Blue" });
            Label volume = Add(new Label { Text = "50", Location = new Point(220, 102), Size = new Size(40, 16) });
            Button play = Add(new Button { Text = "Play", Location = new Point(12, 130), Size = new Size(80, 22) });
            Button pause = Add(new Button { Text = "Pause", Location = new Point(100, 130), Size = new Size(80, 22) });

            // The new control needs no variable. As the tests show for molded types, it joins the
            // mold's parent with the mold's location, size and text, and the mold is detached, so
            // the form keeps the replacement alive.
            new BridaTixLabel(title);
            new BridaTixCheckBox(loop);
            // With AlternateText set, the button shows "On" while checked and its own text "Off"
            // otherwise.
            new BridaTixOnOffButton(power) { AlternateText = "On" };
            new BridaTixPopUpButton(colour);
            // With NumbersOnly, an edit that does not parse as a double is discarded. With Limits,
            // a number outside the range is replaced by the nearer bound, so typing 150 leaves
            // "100" once the range below is set.
            BridaTixTextBox volumeBox = new BridaTixTextBox(volume) { NumbersOnly = true, Limits = true };
            BridaTixSlider slider = new BridaTixSlider { Location = new Point(12, 102), Size = new Size(200, 15) };
            Controls.Add(slider);
            // The box learns its minimum and maximum only through these two events, so they must
            // be attached before SetRange runs.
            slider.MinimumChanged += volumeBox.bound_MinimumChanged;
            slider.MaximumChanged += volumeBox.bound_MaximumChanged;
            // Passing true keeps the box's TextChanged quiet while the slider drives it.
            slider.ValueChanged += (sender, value) => volumeBox.SetText(((int)value).ToString(), true);
            // After an edit, the text has passed the number check, so Parse sees a number. The int
            // cast drops any fraction, so "42.9" moves the slider to 42.
            volumeBox.TextDidChange += delegate { slider.Value = (int)double.Parse(volumeBox.Text); };
            // Sets 0 to 100 on the slider and, through the handlers above, on the box.
            slider.SetRange(0, 100);
            new BridaTixGradientButton(play).Click += delegate { _result.Text = "Playing"; };
            // With Toggle, each click flips Value between 0 and 1, and "Resume" is shown while
            // Value is 1.
            new BridaTixOvalButton(pause) { Toggle = true, AltText = "Resume" };

            BridaTixCollapsiblePanesView panes = new BridaTixCollapsiblePanesView { Location = new Point(290, 12), Width = 280 };
            Controls.Add(panes);
            panes.appendPanel(Pane("Output", "Speakers"));
            panes.appendPanel(Pane("Input", "Microphone"));

            // Dialog buttons form two columns: x 12 at y 182 to 272, and x 200 (the optional last
            // argument) at y 182 and 212.
            AddDialogButton("Demo", 182, delegate
            {
                DemoOnlyForm dialog = new DemoOnlyForm { PurchaseURL = PurchaseURL };
                // The days-left label is a field of the dialog, so the caller fills it in before
                // showing it.
                dialog._daysLeftLabel.Text = "Days left in your demo period: 12";
                return dialog;
            });
            AddDialogButton("Demo expired", 212, () => new DemoOnlyExpiredForm { PurchaseURL = PurchaseURL });
            AddDialogButton("Demo or license expired", 242, () => new DemoOrLicenseExpiredForm { PurchaseURL = PurchaseURL });
            AddDialogButton("Deactivate", 272, () => new DeactivateForm());
            AddDialogButton("Deactivate complete", 182, () => new DeactivateCompleteForm(), 200);
            AddDialogButton("Remove product", 212, delegate
            {
                RemoveProductForm dialog = new RemoveProductForm();
                // Sample values written straight into the dialog's two fields; the tests expect
                // them to be shown unchanged.
                dialog._installationID.Text = "4F2A-19C7-0B3D";
                dialog._licenseNumber.Text = "LN-2048-7731";
                return dialog;
            }, 200);
            Controls.Add(_result);
        }

        /// <summary>
        /// Returns the control with its own type, so one declaration can both add the control and
        /// keep it.
        /// </summary>
        T Add<T>(T control) where T : Control
        {
            Controls.Add(control);
            return control;
        }

        /// <summary>
        /// Builds one pane: a 20-pixel header holding a title label and a disclosure triangle, with
        /// a body label at y 36 below it, in an 80-pixel-high view as wide as the panes view.
        /// </summary>
        static BridaTixCollapsibleView Pane(string title, string text)
        {
            BridaTixCollapsibleHeaderView header = new BridaTixCollapsibleHeaderView { Height = 20 };
            header.Controls.Add(new BridaTixLabel { Text = title, Location = new Point(20, 3), Size = new Size(200, 16) });
            header.Controls.Add(new BridaTixDisclosureTriangleControl { Location = new Point(6, 6) });
            BridaTixCollapsibleView view = new BridaTixCollapsibleView { Size = new Size(280, 80) };
            view.Controls.Add(header);
            view.Controls.Add(new BridaTixLabel { Text = text, Location = new Point(12, 36), Size = new Size(200, 20) });
            return view;
        }

        /// <summary>
        /// The factory runs on every click, so each showing gets a new dialog. The using disposes
        /// it afterwards, because a form closed after ShowDialog is hidden, not disposed.
        /// </summary>
        void AddDialogButton(string text, int y, Func<Form> open, int x = 12)
        {
            // The explicit colour keeps the button from taking on the form's dark background.
            Button button = Add(new Button { Text = text, Location = new Point(x, y), Size = new Size(180, 24), BackColor = SystemColors.Control });
            button.Click += delegate
            {
                using (Form dialog = open())
                {
                    // Shows the dialog owned by the main form and reports its DialogResult, for
                    // example "Deactivate: OK".
                    _result.Text = text + ": " + dialog.ShowDialog(this);
                    // Only the deactivation dialog has the erase check box, so its state is
                    // appended just for that dialog.
                    DeactivateForm deactivate = dialog as DeactivateForm;
                    if (deactivate != null)
                        _result.Text += ", erase license number: " + deactivate._eraseLicenseNumberCheckBox.Checked;
                }
            };
        }
    }
}
