using System;
using System.Windows.Forms;

namespace ValvoNix
{
	public partial class BridaTixTextBox
	{
		#region controllers
		// ends the edit: the label shows again, with the edited text unless the edit was aborted
		// or refused
		private void Editor_LostFocus(object sender, EventArgs e)
		{
			string newText = this._editor.Text;
			double number;
			bool isNumber = double.TryParse(newText, out number);
			// Non-numeric input aborts the edit only when NumbersOnly is set. With Limits set, a
			// number is clamped; for example, with minimum 0 and maximum 10, "12" becomes "10".
			if (this._numbersOnly && !isNumber)
				this._aborting = true;
			else if (this._hasLimits && isNumber && number < this._minimum)
				newText = this._minimum.ToString();
			else if (this._hasLimits && isNumber && number > this._maximum)
				newText = this._maximum.ToString();

			this._editor.Visible = false;
			Visible = true;
			// TextDidChange fires only for a real change. TextDidEndEditing fires even after an
			// abort.
			if (!this._aborting && newText != this.Text)
			{
				this.Text = newText;
				this.OnTextDidChange(e);
			}
			this._aborting = false;
			this.OnTextDidEndEditing(e);
		}
		#endregion
	}
}
