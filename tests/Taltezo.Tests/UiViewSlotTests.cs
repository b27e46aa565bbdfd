/*
 * Checks that a view placed in the main slot during Initialise is given the application context
 * before it raises ComponentInitialised, and ends up inside the host's main window.
 */
using Taltezo.Services.AppFramework;
using Taltezo.UI.Views;
using Xunit;
using ApplicationContext = Taltezo.Services.AppFramework.ApplicationContext;

namespace Taltezo.Tests
{
	[Collection("UI")]
	public class UiViewSlotTests
	{
		[Fact]
		public void ViewSetIntoTheMainSlotGetsTheApplicationContextBeforeItIsInitialised()
		{
			ComponentBase view = new ComponentBase();
			ApplicationContext contextAtInitialised = null;
			// The handler copies the context at the moment of the event, so it stays null if the
			// context is assigned only afterwards.
			view.ComponentInitialised += (s, e) => contextAtInitialised = view.AppContext;
			UiTestController app = new UiTestController { OnInitialise = context => context.MainView = view };
			using (ApplicationFilter host = new ApplicationFilter(app))
			{
				host.Start(ApplicationType.WindowedWindows);

				Assert.Same(view, host.AppContext.MainView);
				Assert.Same(host.AppContext, contextAtInitialised);
				Assert.Same(host.MainWindow, view.TopLevelControl);
			}
		}
	}
}
