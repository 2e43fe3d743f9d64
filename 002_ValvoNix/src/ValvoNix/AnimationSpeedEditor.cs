/*
 * Lets a property grid edit an AnimationSpeed value through a drop-down list. GetEditStyle asks
 * for a drop-down only when there is an instance to edit, and EditValue shows a four-row list
 * through the editor service, waits for it to close, and maps the chosen row back to an
 * AnimationSpeed. The list and service are kept in fields so the mouse-up handler can close the
 * drop-down.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;


namespace ValvoNix
{
	public class AnimationSpeedEditor : UITypeEditor
	{

		#region class variables

		public ListBox lstValues;
		public IWindowsFormsEditorService wfes;

		#endregion

		#region public methods

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.DropDown;
			}
			return base.GetEditStyle(context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context != null && context.Instance != null)
			{
				wfes = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
				// Without the editor service no drop-down can be shown, so the value comes back
				// unchanged.
				if (wfes == null)
				{
					return value;
				}

				lstValues = new ListBox();
				lstValues.BorderStyle = BorderStyle.None;
				lstValues.Items.Add("NoAnimation");
				lstValues.Items.Add("High");
				lstValues.Items.Add("Medium");
				lstValues.Items.Add("Low");
				// Row order must match the switch below; the incoming value is cast to int to
				// preselect its row.
				lstValues.SelectedIndex = (int)value;
				lstValues.MouseUp += new MouseEventHandler(lstValues_MouseUp);
				// Blocks until the drop-down closes, which the mouse-up handler triggers on a
				// click.
				wfes.DropDownControl(lstValues);

				int selIndex = lstValues.SelectedIndex;
				if (lstValues != null)
				{
					lstValues.Dispose();
				}
				lstValues = null;

				switch (selIndex)
				{
					case 0:
						return AnimationSpeed.NoAnimation;
					case 1:
						return AnimationSpeed.High;
					case 2:
						return AnimationSpeed.Medium;
					case 3:
						return AnimationSpeed.Low;
					// Any other index, such as -1 when no row is selected, falls back to High.
					default:
						return AnimationSpeed.High;
				}
			}
			return value;
		}


		#endregion

		#region private methods

		private void lstValues_MouseUp(object sender, MouseEventArgs e)
		{
			if (wfes != null)
			{
				wfes.CloseDropDown();
			}
		}

		#endregion
	}
}
