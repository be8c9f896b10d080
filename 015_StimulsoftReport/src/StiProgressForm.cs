using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report
{
	/// <summary>
	/// The small window of StiProgressInformation: the text of the step, its progress bar (running as a marquee
	/// where the number of steps is not known) and Cancel, which marks the progress as broken.
	/// </summary>
	internal class StiProgressForm : Form
	{
		#region Fields
		internal MarqueeProgressBar progressBar;
		internal Button btCancel;
		private Label labelText;
		#endregion

		#region Properties
		/// <summary>
		/// Gets whether the user pressed Cancel.
		/// </summary>
		public bool IsBreaked { get; private set; }

		public string ProgressText
		{
			get { return labelText.Text; }
			set { labelText.Text = value; }
		}
		#endregion

		#region Methods
		private void BtCancel_Click(object sender, EventArgs e)
		{
			IsBreaked = true;
		}
		#endregion

		#region class MarqueeProgressBar
		/// <summary>
		/// A progress bar that runs as a marquee between StartMarquee and StopMarquee.
		/// </summary>
		internal class MarqueeProgressBar : ProgressBar
		{
			public void StartMarquee()
			{
				Style = ProgressBarStyle.Marquee;
			}

			public void StopMarquee()
			{
				Style = ProgressBarStyle.Blocks;
			}
		}
		#endregion

		public StiProgressForm()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			MinimizeBox = false;
			MaximizeBox = false;
			ControlBox = false;
			ClientSize = new Size(360, 100);

			labelText = new Label { Location = new Point(12, 10), Size = new Size(336, 20), AutoEllipsis = true };
			progressBar = new MarqueeProgressBar { Location = new Point(12, 36), Size = new Size(336, 20) };
			btCancel = new Button { Text = Loc.Get("Buttons", "Cancel"), Location = new Point(273, 66), Size = new Size(75, 24) };
			btCancel.Click += BtCancel_Click;
			CancelButton = btCancel;

			Controls.AddRange(new Control[] { labelText, progressBar, btCancel });
		}
	}
}
