/*
 * Tells the user that either the demo or the license has expired and lets them choose what to do.
 * The license button closes the dialog with DialogResult.OK, and cancel closes it with
 * DialogResult.Cancel. Purchase opens PurchaseURL through Process.Start and keeps the dialog open.
 * Whoever shows the form can tell the two closing choices apart by DialogResult.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Resources;

namespace ActivationToolbox
{
	/// <summary>
	/// Form to tell the user that either the demo period or their license has expired.
	/// </summary>
	public class DemoOrLicenseExpiredForm : Form
	{
		private System.Windows.Forms.Button _purchaseButton;
		private System.Windows.Forms.Button _cancelButton;
		/// <summary>
		/// Its OK result is what separates this choice from cancel for the code that shows the
		/// form.
		/// </summary>
		private System.Windows.Forms.Button _licenseButton;
		private GroupBox _labelsGroupBox;
		private Label _pleaseGoLabel;
		private Label _demoExpiredLabel;
		private Label _contactInfoLabel;
		private Label _haveLicenseLabel;
		private System.ComponentModel.Container components;
		private string _purchaseURL;

		public DemoOrLicenseExpiredForm()
		{
			bool initialized = false;
			try
			{
				InitializeComponent();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DemoOrLicenseExpiredForm));

			_purchaseButton = new System.Windows.Forms.Button();
			_cancelButton = new System.Windows.Forms.Button();
			_licenseButton = new System.Windows.Forms.Button();
			_labelsGroupBox = new GroupBox();
			_haveLicenseLabel = new Label();
			_demoExpiredLabel = new Label();
			_contactInfoLabel = new Label();
			_pleaseGoLabel = new Label();
			_labelsGroupBox.SuspendLayout();
			this.SuspendLayout();

			// 
			// _purchaseButton
			// 
			resources.ApplyResources(this._purchaseButton, "_purchaseButton");
			this._purchaseButton.Name = "_purchaseButton";
			this._purchaseButton.UseVisualStyleBackColor = true;
			this._purchaseButton.Click += new System.EventHandler(this._purchaseButton_Click);
			// 
			// _cancelButton
			// 
			this._cancelButton.DialogResult = DialogResult.Cancel;
			resources.ApplyResources(this._cancelButton, "_cancelButton");
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.UseVisualStyleBackColor = true;
			// 
			// _licenseButton
			// 
			this._licenseButton.DialogResult = DialogResult.OK;
			resources.ApplyResources(this._licenseButton, "_licenseButton");
			this._licenseButton.Name = "_licenseButton";
			this._licenseButton.UseVisualStyleBackColor = true;
			// 
			// _labelsGroupBox
			// 
			this._labelsGroupBox.Controls.Add(this._haveLicenseLabel);
			this._labelsGroupBox.Controls.Add(this._demoExpiredLabel);
			this._labelsGroupBox.Controls.Add(this._contactInfoLabel);
			this._labelsGroupBox.Controls.Add(this._pleaseGoLabel);
			resources.ApplyResources(this._labelsGroupBox, "_labelsGroupBox");
			this._labelsGroupBox.Name = "_labelsGroupBox";
			this._labelsGroupBox.TabStop = false;
			// 
			// _haveLicenseLabel
			// 
			resources.ApplyResources(this._haveLicenseLabel, "_haveLicenseLabel");
			this._haveLicenseLabel.Name = "_haveLicenseLabel";
			// 
			// _demoExpiredLabel
			// 
			resources.ApplyResources(this._demoExpiredLabel, "_demoExpiredLabel");
			this._demoExpiredLabel.Name = "_demoExpiredLabel";
			// 
			// _contactInfoLabel
			// 
			resources.ApplyResources(this._contactInfoLabel, "_contactInfoLabel");
			this._contactInfoLabel.Name = "_contactInfoLabel";
			// 
			// _pleaseGoLabel
			// 
			resources.ApplyResources(this._pleaseGoLabel, "_pleaseGoLabel");
			this._pleaseGoLabel.Name = "_pleaseGoLabel";
			// 
			// DemoOrLicenseExpiredForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this._labelsGroupBox);
			this.Controls.Add(this._licenseButton);
			this.Controls.Add(this._cancelButton);
			this.Controls.Add(this._purchaseButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DemoOrLicenseExpiredForm";
			this.ShowIcon = false;
			this._labelsGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void _purchaseButton_Click(object sender, System.EventArgs e)
		{
			Process.Start(PurchaseURL);
		}

		public string PurchaseURL
		{
			get
			{
				return _purchaseURL;
			}
			set
			{
				_purchaseURL = value;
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
