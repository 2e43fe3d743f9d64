/*
 * A dialog that asks the user to confirm removing a product. It shows an installation ID and a
 * license number, a localized explanation, and Remove and Back buttons that set the OK and Cancel
 * dialog results. On closing with OK, a Yes/No message box asks again, and answering No cancels
 * the close.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.Resources;

namespace ActivationToolbox
{
	/// <summary>
	/// Summary description for RemoveProductForm.
	/// </summary>
	public class RemoveProductForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox _labelsGroupBox;
		private System.Windows.Forms.Label _removeProductLabel;
		private System.Windows.Forms.Label _explanationLabel;
		private System.Windows.Forms.Label _warningLabel;
		private System.Windows.Forms.Label _installationIDLabel;
		/// <summary>
		/// Public, as is _licenseNumber, so other code can set the displayed values.
		/// </summary>
		public System.Windows.Forms.Label _installationID;
		private System.Windows.Forms.Label _licenseNumberLabel;
		public System.Windows.Forms.Label _licenseNumber;
		private System.Windows.Forms.Button _removeButton;
		private System.Windows.Forms.Button _backButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RemoveProductForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Assembly assem = Assembly.GetExecutingAssembly();
			ResourceManager rm = new ResourceManager("ActivationToolbox.Localizable.strings", assem);
			// This replaces the text ApplyResources gave this label, so it must come after
			// InitializeComponent.
			_explanationLabel.Text = rm.GetString("Permanently_Remove_Text");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoveProductForm));
            this._labelsGroupBox = new System.Windows.Forms.GroupBox();
            this._warningLabel = new System.Windows.Forms.Label();
            this._explanationLabel = new System.Windows.Forms.Label();
            this._removeProductLabel = new System.Windows.Forms.Label();
            this._installationIDLabel = new System.Windows.Forms.Label();
            this._installationID = new System.Windows.Forms.Label();
            this._licenseNumberLabel = new System.Windows.Forms.Label();
            this._licenseNumber = new System.Windows.Forms.Label();
            this._removeButton = new System.Windows.Forms.Button();
            this._backButton = new System.Windows.Forms.Button();
            this._labelsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _labelsGroupBox
            // 
            this._labelsGroupBox.Controls.Add(this._warningLabel);
            this._labelsGroupBox.Controls.Add(this._explanationLabel);
            this._labelsGroupBox.Controls.Add(this._removeProductLabel);
            resources.ApplyResources(this._labelsGroupBox, "_labelsGroupBox");
            this._labelsGroupBox.Name = "_labelsGroupBox";
            this._labelsGroupBox.TabStop = false;
            // 
            // _warningLabel
            // 
            resources.ApplyResources(this._warningLabel, "_warningLabel");
            this._warningLabel.Name = "_warningLabel";
            // 
            // _explanationLabel
            // 
            resources.ApplyResources(this._explanationLabel, "_explanationLabel");
            this._explanationLabel.Name = "_explanationLabel";
            // 
            // _removeProductLabel
            // 
            resources.ApplyResources(this._removeProductLabel, "_removeProductLabel");
            this._removeProductLabel.Name = "_removeProductLabel";
            // 
            // _installationIDLabel
            // 
            resources.ApplyResources(this._installationIDLabel, "_installationIDLabel");
            this._installationIDLabel.Name = "_installationIDLabel";
            // 
            // _installationID
            // 
            resources.ApplyResources(this._installationID, "_installationID");
            this._installationID.Name = "_installationID";
            // 
            // _licenseNumberLabel
            // 
            resources.ApplyResources(this._licenseNumberLabel, "_licenseNumberLabel");
            this._licenseNumberLabel.Name = "_licenseNumberLabel";
            // 
            // _licenseNumber
            // 
            resources.ApplyResources(this._licenseNumber, "_licenseNumber");
            this._licenseNumber.Name = "_licenseNumber";
            // 
            // _removeButton
            // 
            this._removeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this._removeButton, "_removeButton");
            this._removeButton.Name = "_removeButton";
            this._removeButton.UseVisualStyleBackColor = true;
            // 
            // _backButton
            // 
            this._backButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._backButton, "_backButton");
            this._backButton.Name = "_backButton";
            this._backButton.UseVisualStyleBackColor = true;
            // 
            // RemoveProductForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._backButton);
            this.Controls.Add(this._removeButton);
            this.Controls.Add(this._licenseNumber);
            this.Controls.Add(this._licenseNumberLabel);
            this.Controls.Add(this._installationID);
            this.Controls.Add(this._installationIDLabel);
            this.Controls.Add(this._labelsGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemoveProductForm";
            this.ShowIcon = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RemoveProductForm_FormClosing);
            this._labelsGroupBox.ResumeLayout(false);
            this._labelsGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

		private void RemoveProductForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Only the Remove button's OK result is confirmed; any other result closes without
			// asking.
			if(DialogResult == DialogResult.OK)
			{
				Assembly assem = Assembly.GetExecutingAssembly();
				ResourceManager rm = new ResourceManager("ActivationToolbox.Localizable.strings", assem);
				// Answering No sets e.Cancel, so the dialog stays open.
				if(MessageBox.Show(this, rm.GetString("Remove_Confirm_Message"),
					"", MessageBoxButtons.YesNo) == DialogResult.No)
					e.Cancel = true;
			}
		}
	}
}
