/*
 * Shows a fixed-size dialog whose texts and layout come from the form's resources, and whose only
 * button closes it with DialogResult.OK. The constructor builds the controls and disposes the form
 * if building throws.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ActivationToolbox
{
	/// <summary>
	/// Form to tell the user that the product was deactivated
	/// </summary>
	public class DeactivateCompleteForm : Form
	{
		private Button _quitButton;
		private GroupBox _labelsGroupBox;
		private Label _explanationLabel;
		private Label _deactivateCompleteLabel;
		private System.ComponentModel.Container components;

		public DeactivateCompleteForm()
		{
			bool initialized = false;
			try
			{
				InitializeComponent();
				initialized = true;
			}
			finally
			{
				// Reached only when InitializeComponent threw, and the exception still propagates
				// after disposal.
				if (!initialized)
					base.Dispose(true);
			}
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeactivateCompleteForm));

			_quitButton = new Button();
			_labelsGroupBox = new GroupBox();
			_explanationLabel = new Label();
			_deactivateCompleteLabel = new Label();
			_labelsGroupBox.SuspendLayout();
			this.SuspendLayout();

			// 
			// _quitButton
			// 
			this._quitButton.DialogResult = DialogResult.OK;
			resources.ApplyResources(this._quitButton, "_quitButton");
			this._quitButton.Name = "_quitButton";
			this._quitButton.UseVisualStyleBackColor = true;
			// 
			// _labelsGroupBox
			// 
			this._labelsGroupBox.Controls.Add(this._explanationLabel);
			this._labelsGroupBox.Controls.Add(this._deactivateCompleteLabel);
			resources.ApplyResources(this._labelsGroupBox, "_labelsGroupBox");
			this._labelsGroupBox.Name = "_labelsGroupBox";
			this._labelsGroupBox.TabStop = false;
			// 
			// _explanationLabel
			// 
			resources.ApplyResources(this._explanationLabel, "_explanationLabel");
			this._explanationLabel.Name = "_explanationLabel";
			// 
			// _deactivateCompleteLabel
			// 
			resources.ApplyResources(this._deactivateCompleteLabel, "_deactivateCompleteLabel");
			this._deactivateCompleteLabel.Name = "_deactivateCompleteLabel";
			// 
			// DeactivateCompleteForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this._labelsGroupBox);
			this.Controls.Add(this._quitButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DeactivateCompleteForm";
			this.ShowIcon = false;
			this._labelsGroupBox.ResumeLayout(false);
			this._labelsGroupBox.PerformLayout();
			this.ResumeLayout(false);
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
