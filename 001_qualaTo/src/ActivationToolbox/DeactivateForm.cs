/*
 * Asks the user how to deactivate. Three buttons close the dialog with OK, No or Cancel, and a
 * public check box lets the caller read whether the license number should be erased. The
 * constructor builds the controls from resources, then replaces the affects-label text with a
 * string from the ActivationToolbox.Localizable.strings resources. When the dialog closes with OK,
 * the FormClosing handler asks for confirmation and keeps the form open if the user answers No.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.ComponentModel;
using Microsoft.VisualC;
using System.Runtime.CompilerServices;

namespace ActivationToolbox
{
    /// <summary>
    /// Form for deactivating a product
    /// </summary>
    public class DeactivateForm : Form
    {
        private GroupBox _labelsGroupBox;
        private Label label2;
        private Label label1;
        private Button _removeProductButton;
        private Button _cancelButton;
        private Button _deactivateButton;
        /// <summary>
        /// Public so the code that shows the dialog can read Checked after it closes; this form
        /// never reads it.
        /// </summary>
        public CheckBox _eraseLicenseNumberCheckBox;
        private Label _deactivationAffectsLabel;
        private Label label5;
        private Label label4;
        private System.ComponentModel.Container components;

        public DeactivateForm()
        {
            bool initialized = false;
            try
            {
                InitializeComponent();

                Assembly asm = Assembly.GetExecutingAssembly();
                // Looked up by base name in the executing assembly; GetString returns the text for
                // the current UI culture.
                ResourceManager resManager = new ResourceManager("ActivationToolbox.Localizable.strings", asm);
                
                // Set the text
                _deactivationAffectsLabel.Text = resManager.GetString("Deactivation_Affects_Text");
                initialized = true;
            }
            finally
            {
                if (!initialized)
                    base.Dispose(true);
            }
        }

            private void InitializeComponent()
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeactivateForm));

                _labelsGroupBox = new GroupBox();
                label5 = new Label();
                label4 = new Label();
                _eraseLicenseNumberCheckBox = new CheckBox();
                _deactivationAffectsLabel = new Label();
                label2 = new Label();
                label1 = new Label();
                _removeProductButton = new Button();
                _cancelButton = new Button();
                _deactivateButton = new Button();
                _labelsGroupBox.SuspendLayout();
                this.SuspendLayout();

            // 
            // _labelsGroupBox
            // 
            this._labelsGroupBox.Controls.Add(this.label5);
            this._labelsGroupBox.Controls.Add(this.label4);
            this._labelsGroupBox.Controls.Add(this._eraseLicenseNumberCheckBox);
            this._labelsGroupBox.Controls.Add(this._deactivationAffectsLabel);
            this._labelsGroupBox.Controls.Add(this.label2);
            this._labelsGroupBox.Controls.Add(this.label1);
            resources.ApplyResources(this._labelsGroupBox, "_labelsGroupBox");
            this._labelsGroupBox.Name = "_labelsGroupBox";
            this._labelsGroupBox.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // _eraseLicenseNumberCheckBox
            // 
            resources.ApplyResources(this._eraseLicenseNumberCheckBox, "_eraseLicenseNumberCheckBox");
            this._eraseLicenseNumberCheckBox.Name = "_eraseLicenseNumberCheckBox";
            this._eraseLicenseNumberCheckBox.UseVisualStyleBackColor = true;
            // 
            // _deactivationAffectsLabel
            // 
            resources.ApplyResources(this._deactivationAffectsLabel, "_deactivationAffectsLabel");
            this._deactivationAffectsLabel.Name = "_deactivationAffectsLabel";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _removeProductButton
            // 
            this._removeProductButton.DialogResult = DialogResult.No;
            resources.ApplyResources(this._removeProductButton, "_removeProductButton");
            this._removeProductButton.Name = "_removeProductButton";
            this._removeProductButton.UseVisualStyleBackColor = true;
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _deactivateButton
            // 
            this._deactivateButton.DialogResult = DialogResult.OK;
            resources.ApplyResources(this._deactivateButton, "_deactivateButton");
            this._deactivateButton.Name = "_deactivateButton";
            this._deactivateButton.UseVisualStyleBackColor = true;
            // 
            // DeactivateForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._deactivateButton);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._removeProductButton);
            this.Controls.Add(this._labelsGroupBox);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeactivateForm";
            this.ShowIcon = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DeactivateForm_FormClosing);
            this._labelsGroupBox.ResumeLayout(false);
            this._labelsGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        // Confirm deactivation
        private void DeactivateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the deactivate button sets OK, so closing with No or Cancel skips the
            // confirmation prompt.
            if (DialogResult == DialogResult.OK)
            {
                Assembly asm = Assembly.GetExecutingAssembly();
                ResourceManager resManager = new ResourceManager("ActivationToolbox.Localizable.strings", asm);

                if (MessageBox.Show(this, resManager.GetString("Deactivate_Confirm_Message"), "", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    // Keeps the dialog open so the user can pick another button.
                    e.Cancel = true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
                base.Dispose(disposing);
        }
    }
}
