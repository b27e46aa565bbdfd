/*
 * Checks that CaldeviaApplication.ShowDialog shows a dialog owned by the host's main window and
 * centred over the application's main view. A timer started before the modal call fires inside its
 * message loop. It records the dialog's owner and bounds, then closes the dialog by setting
 * DialogResult. The test then compares those bounds with the view's screen rectangle.
 */
using System.Drawing;
using System.Windows.Forms;
using Taltezo.Services.AppFramework;
using Taltezo.UI.Forms;
using Taltezo.UI.Views;
using Xunit;

namespace Taltezo.Tests
{
	[Collection("UI")]
	public class UiDialogTests
	{
		[Fact]
		public void DialogOfAnApplicationIsShownOverTheMainViewOwnedByTheMainWindow()
		{
			ComponentBase view = new ComponentBase();
			UiTestController app = new UiTestController { OnInitialise = context => context.MainView = view };
			using (ApplicationFilter host = new ApplicationFilter(app))
			using (DialogBox dialog = new DialogBox { Size = new Size(200, 100) })
			{
				host.Start(ApplicationType.WindowedWindows);
				host.MainWindow.Show();
				Application.DoEvents();
				Form owner = null;
				Rectangle shown = Rectangle.Empty;
				Timer timer = new Timer { Interval = 200 };
				timer.Tick += (s, e) =>
				{
					timer.Stop();
					owner = dialog.Owner;
					shown = dialog.Bounds;
					dialog.DialogResult = DialogResult.OK;
				};
				timer.Start();

				Assert.Equal(DialogResult.OK, CaldeviaApplication.ShowDialog(dialog));

				Rectangle onScreen = view.RectangleToScreen(view.ClientRectangle);
				Assert.Same(host.MainWindow, owner);
				Assert.True(onScreen.Contains(shown), shown + " lies not over the main view " + onScreen);
				// The horizontal centres must agree within 10 pixels.
				Assert.InRange(shown.Left + shown.Width / 2, onScreen.Left + onScreen.Width / 2 - 10, onScreen.Left + onScreen.Width / 2 + 10);
			}
		}
	}
}
