/*
 * Checks which DialogResult CaldeviaMessageBox.Show returns for each way of closing the box.
 * ShowAndPress starts a timer before the modal Show. The timer polls the open forms until the box
 * appears, then clicks the named button, which ends Show.
 */
using System.Linq;
using System.Windows.Forms;
using Taltezo.UI.Forms;
using Xunit;

namespace Taltezo.Tests
{
	[Collection("UI")]
	public class UiMessageBoxTests
	{
		private static DialogResult ShowAndPress(MessageButtons buttons, string press)
		{
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) =>
			{
				CaldeviaMessageBox box = Application.OpenForms.OfType<CaldeviaMessageBox>().FirstOrDefault();
				// Until the box is open the tick does nothing and the timer keeps running.
				if (box != null)
				{
					timer.Stop();
					((Button)box.Controls.Find(press, true)[0]).PerformClick();
				}
			};
			timer.Start();
			return CaldeviaMessageBox.Show("Delete the point?", "Question", buttons, MessageIcons.Question);
		}

		[Fact]
		public void MessageBoxReturnsTheButtonPressed()
		{
			Assert.Equal(DialogResult.No, ShowAndPress(MessageButtons.YesNo, "No"));
			Assert.Equal(DialogResult.Yes, ShowAndPress(MessageButtons.YesNoCancel, "Yes"));
		}

		[Fact]
		public void ClosingTheMessageBoxAnswersCancel()
		{
			Assert.Equal(DialogResult.Cancel, ShowAndPress(MessageButtons.OK, "cbClose"));
		}
	}
}
