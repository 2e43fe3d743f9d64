/*
 * Shows demo-period information with two buttons. The purchase button opens PurchaseURL through
 * Process.Start and leaves the dialog open, and the demo button closes it with
 * DialogResult.Cancel. The days-left label is public so its text can be set before the form is
 * shown; nothing in this class fills it in.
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
	/// Form to tell the user about the demo period, including how much time is left.
	/// </summary>
	public class DemoOnlyForm : Form
	{
		private System.Windows.Forms.Button _purchaseButton;
		private System.Windows.Forms.Button _demoButton;
		private GroupBox _labelsGroupBox;
		private Label _contactInfoLabel;
		private Label _pleaseGoLabel;
		/// <summary>
		/// Public because its text is set from outside this class; its initial text comes from
		/// resources.
		/// </summary>
		public Label _daysLeftLabel;
		private Label _thankyouLabel;
		private System.ComponentModel.Container components;
		private string _purchaseURL;

		public DemoOnlyForm()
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DemoOnlyForm));
			
			_purchaseButton = new System.Windows.Forms.Button();
			_demoButton = new System.Windows.Forms.Button();
			_labelsGroupBox = new GroupBox();
			_daysLeftLabel = new Label();
			_thankyouLabel = new Label();
			_pleaseGoLabel = new Label();
			_contactInfoLabel = new Label();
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
			// _demoButton
			// 
			this._demoButton.DialogResult = DialogResult.Cancel;
			resources.ApplyResources(this._demoButton, "_demoButton");
			this._demoButton.Name = "_demoButton";
			this._demoButton.UseVisualStyleBackColor = true;
			// 
			// _labelsGroupBox
			// 
			this._labelsGroupBox.Controls.Add(this._daysLeftLabel);
			this._labelsGroupBox.Controls.Add(this._thankyouLabel);
			this._labelsGroupBox.Controls.Add(this._pleaseGoLabel);
			this._labelsGroupBox.Controls.Add(this._contactInfoLabel);
			resources.ApplyResources(this._labelsGroupBox, "_labelsGroupBox");
			this._labelsGroupBox.Name = "_labelsGroupBox";
			this._labelsGroupBox.TabStop = false;
			// 
			// _daysLeftLabel
			// 
			resources.ApplyResources(this._daysLeftLabel, "_daysLeftLabel");
			this._daysLeftLabel.Name = "_daysLeftLabel";
			// 
			// _thankyouLabel
			// 
			resources.ApplyResources(this._thankyouLabel, "_thankyouLabel");
			this._thankyouLabel.Name = "_thankyouLabel";
			// 
			// _pleaseGoLabel
			// 
			resources.ApplyResources(this._pleaseGoLabel, "_pleaseGoLabel");
			this._pleaseGoLabel.Name = "_pleaseGoLabel";
			// 
			// _contactInfoLabel
			// 
			resources.ApplyResources(this._contactInfoLabel, "_contactInfoLabel");
			this._contactInfoLabel.Name = "_contactInfoLabel";
			// 
			// DemoOnlyForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this._labelsGroupBox);
			this.Controls.Add(this._demoButton);
			this.Controls.Add(this._purchaseButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DemoOnlyForm";
			this.ShowIcon = false;
			this._labelsGroupBox.ResumeLayout(false);
			this._labelsGroupBox.PerformLayout();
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
