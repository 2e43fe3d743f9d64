/*
 * Tests each ActivationToolbox dialog by showing it modally, pressing its buttons by name from
 * inside the running dialog, and checking the DialogResult it closes with. Purchase buttons are
 * pointed at a marker script, and each test checks that the script ran. Message boxes are answered
 * ahead of time by MessageBoxAnswer; its recorded Message shows which confirmation text was asked,
 * or is null when none was. Expected texts come from the library's own resources, so label and
 * prompt checks follow whatever those resources hold.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using ActivationToolbox;
using Xunit;
using static Program.Tests.DialogSupport;
using static Program.Tests.TestSupport;

namespace Program.Tests
{
    public class ActivationToolboxTests
    {
        /// <summary>
        /// Looks the name up in the library's string resources, found through the assembly that
        /// holds DeactivateForm. A missing or empty entry fails the test with the name as its
        /// message, so a later equality check never compares against null.
        /// </summary>
        static string Localized(string name)
        {
            string text = new ResourceManager("ActivationToolbox.Localizable.strings", typeof(DeactivateForm).Assembly).GetString(name);
            Assert.False(string.IsNullOrEmpty(text), name);
            return text;
        }

        [Fact]
        public void DemoOnlyFormShowsDaysLeftPurchasesAndGoesOnWithTheDemo()
        {
            using (MarkingScript purchase = new MarkingScript())
            using (DemoOnlyForm dialog = new DemoOnlyForm())
            {
                // Set before showing and checked after closing, to confirm the dialog leaves the
                // caller's text alone.
                dialog._daysLeftLabel.Text = "12 days left";
                dialog.PurchaseURL = purchase.ScriptPath;
                // Read inside the dialog run, because the dialog is closed once RunDialog returns;
                // true means purchasing left it open.
                bool openAfterPurchase = false;

                DialogResult result = RunDialog(dialog, delegate
                {
                    Press(dialog, "_purchaseButton");
                    openAfterPurchase = dialog.Visible;
                    Press(dialog, "_demoButton");
                });

                AssertLaidOut(dialog);
                Assert.Equal("12 days left", dialog._daysLeftLabel.Text);
                Assert.True(purchase.Ran());
                Assert.True(openAfterPurchase);
                // Going on with the demo closes the dialog as Cancel.
                Assert.Equal(DialogResult.Cancel, result);
            }
        }

        [Fact]
        public void DemoOnlyExpiredFormPurchasesOrCancels()
        {
            using (MarkingScript purchase = new MarkingScript())
            using (DemoOnlyExpiredForm dialog = new DemoOnlyExpiredForm())
            {
                dialog.PurchaseURL = purchase.ScriptPath;
                DialogResult result = RunDialog(dialog, delegate
                {
                    Press(dialog, "_purchaseButton");
                    Press(dialog, "_cancelButton");
                });

                AssertLaidOut(dialog);
                // Purchasing ran the script without closing the dialog, so the cancel press
                // decides the result.
                Assert.True(purchase.Ran());
                Assert.Equal(DialogResult.Cancel, result);
            }
        }

        [Fact]
        public void DemoOrLicenseExpiredFormPurchasesEntersALicenseOrCancels()
        {
            using (MarkingScript purchase = new MarkingScript())
            using (DemoOrLicenseExpiredForm dialog = new DemoOrLicenseExpiredForm())
            {
                dialog.PurchaseURL = purchase.ScriptPath;
                DialogResult result = RunDialog(dialog, delegate
                {
                    Press(dialog, "_purchaseButton");
                    Press(dialog, "_licenseButton");
                });

                AssertLaidOut(dialog);
                Assert.True(purchase.Ran());
                // Entering a license closes the dialog as OK.
                Assert.Equal(DialogResult.OK, result);
            }
            // The first dialog has already closed, so a fresh one is needed to cover the cancel
            // button.
            using (DemoOrLicenseExpiredForm dialog = new DemoOrLicenseExpiredForm())
                Assert.Equal(DialogResult.Cancel, RunDialog(dialog, () => Press(dialog, "_cancelButton")));
        }

        [Fact]
        public void DeactivateFormDeactivatesOnlyWhenConfirmed()
        {
            using (DeactivateForm dialog = new DeactivateForm())
            using (MessageBoxAnswer no = new MessageBoxAnswer("No"))
            {
                bool openAfterNo = false;
                DialogResult result = RunDialog(dialog, delegate
                {
                    // Ticks the erase box through its click handler, as a user click would; the
                    // last assert checks that it stays ticked through closing.
                    Call(dialog._eraseLicenseNumberCheckBox, "OnClick", EventArgs.Empty);
                    Press(dialog, "_deactivateButton");
                    // Lets queued window messages run before Visible is read, so a close caused by
                    // the No answer would already show.
                    Application.DoEvents();
                    openAfterNo = dialog.Visible;
                    // Swaps in a "Yes" answer for the second press only.
                    using (MessageBoxAnswer confirm = new MessageBoxAnswer("Yes"))
                        Press(dialog, "_deactivateButton");
                });

                AssertLaidOut(dialog);
                Assert.Equal(Localized("Deactivation_Affects_Text"), dialog.Controls.Find("_deactivationAffectsLabel", true)[0].Text);
                // The No box recorded the confirmation text, proving that the deactivate button
                // asks before it acts.
                Assert.Equal(Localized("Deactivate_Confirm_Message"), no.Message);
                Assert.True(openAfterNo);
                Assert.Equal(DialogResult.OK, result);
                Assert.True(dialog._eraseLicenseNumberCheckBox.Checked);
            }
        }

        /// <summary>
        /// The other two buttons close with No and Cancel. A null Message shows no confirmation was
        /// asked, and the erase box stays unticked.
        /// </summary>
        [Theory]
        [InlineData("_removeProductButton", DialogResult.No)]
        [InlineData("_cancelButton", DialogResult.Cancel)]
        public void DeactivateFormClosesWithoutAskingForItsOtherButtons(string button, DialogResult expected)
        {
            using (DeactivateForm dialog = new DeactivateForm())
            using (MessageBoxAnswer answer = new MessageBoxAnswer("Yes"))
            {
                Assert.Equal(expected, RunDialog(dialog, () => Press(dialog, button)));
                Assert.Null(answer.Message);
                Assert.False(dialog._eraseLicenseNumberCheckBox.Checked);
            }
        }

        [Fact]
        public void DeactivateCompleteFormQuits()
        {
            using (DeactivateCompleteForm dialog = new DeactivateCompleteForm())
            {
                Assert.Equal(DialogResult.OK, RunDialog(dialog, () => Press(dialog, "_quitButton")));
                AssertLaidOut(dialog);
            }
        }

        [Fact]
        public void RemoveProductFormShowsTheCallersNumbersAndRemovesOnlyWhenConfirmed()
        {
            using (RemoveProductForm dialog = new RemoveProductForm())
            using (MessageBoxAnswer no = new MessageBoxAnswer("No"))
            {
                // Sample numbers filled in as a caller would; they are checked after closing to be
                // unchanged.
                dialog._installationID.Text = "1234-5678";
                dialog._licenseNumber.Text = "LN-0042";
                bool openAfterNo = false;
                string confirmed = null;
                DialogResult result = RunDialog(dialog, delegate
                {
                    Press(dialog, "_removeButton");
                    Application.DoEvents();
                    openAfterNo = dialog.Visible;
                    using (MessageBoxAnswer yes = new MessageBoxAnswer("Yes"))
                    {
                        Press(dialog, "_removeButton");
                        confirmed = yes.Message;
                    }
                });

                AssertLaidOut(dialog);
                Assert.Equal(Localized("Permanently_Remove_Text"), dialog.Controls.Find("_explanationLabel", true)[0].Text);
                Assert.Equal("1234-5678", dialog._installationID.Text);
                Assert.Equal("LN-0042", dialog._licenseNumber.Text);
                Assert.Equal(Localized("Remove_Confirm_Message"), no.Message);
                Assert.True(openAfterNo);
                // Both presses asked the same question.
                Assert.Equal(no.Message, confirmed);
                Assert.Equal(DialogResult.OK, result);
            }
        }

        [Fact]
        public void RemoveProductFormGoesBackWithoutAsking()
        {
            using (RemoveProductForm dialog = new RemoveProductForm())
            using (MessageBoxAnswer answer = new MessageBoxAnswer("Yes"))
            {
                // Back closes as Cancel, and the null Message shows no confirmation was asked.
                Assert.Equal(DialogResult.Cancel, RunDialog(dialog, () => Press(dialog, "_backButton")));
                Assert.Null(answer.Message);
            }
        }
    }
}
