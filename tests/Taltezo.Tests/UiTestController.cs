/*
 * Provides a recording ICaldeviaController for the UI tests, and the xUnit collection that runs
 * those tests one after another. Each member the host calls appends its name to Calls, so tests
 * can compare the sequence. The public delegates let a test set a main view during Initialise or
 * add menus during CreateMenus. The alarm panel handed to CreateAlarmManager is kept for
 * inspection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Taltezo.Services.AppFramework;
using Taltezo.Services.AppFramework.Events;
using Taltezo.UI.Controls;
using Taltezo.UI.Views;
using Xunit;
using ApplicationContext = Taltezo.Services.AppFramework.ApplicationContext;

namespace Taltezo.Tests
{
	/// <summary>
	/// An application for the framework's host that records what the host does with it. The UI
	/// tests run one at a time (WinForms under Mono).
	/// </summary>
	internal class UiTestController : ICaldeviaController
	{
		public readonly List<string> Calls = new List<string>();
		public ApplicationContext Context;
		public IAlarmView AlarmView;
		public Action<IMenuBuilder> Menus = builder => { };
		/// <summary>
		/// OnInitialise receives the Context stored by the AppContext setter, so the host must set
		/// AppContext before calling Initialise, as the host test asserts.
		/// </summary>
		public Action<ApplicationContext> OnInitialise = context => { };

		public ApplicationContext AppContext { set { Calls.Add("AppContext"); Context = value; } }
		public ISynchronizeInvoke SynchronizingObject { set { Calls.Add("SynchronizingObject"); } }
		public ApplicationInformation AppInfo { get { Calls.Add("AppInfo"); return new ApplicationInformation { ApplicationTitle = "Test" }; } }
		public int ConfigurationTimeout { get { return 0; } }
		/// <summary>
		/// ConfigurationTimeout and HeartbeatFrequency are not recorded, so they never appear in
		/// Calls.
		/// </summary>
		public int HeartbeatFrequency { get { return 10; } }

		public void Initialise(ApplicationType type) { Calls.Add("Initialise"); OnInitialise(Context); }
		public void CreateMenus(IMenuBuilder menuBuilder) { Calls.Add("CreateMenus"); Menus(menuBuilder); }
		/// <summary>
		/// The panel is stored before null is returned, so tests can reach it after Start.
		/// </summary>
		public IAlarmController CreateAlarmManager(IAlarmView topbarpanel) { Calls.Add("CreateAlarmManager"); AlarmView = topbarpanel; return null; }
		public IServerDebugManager CreateDebugManager() { Calls.Add("CreateDebugManager"); return null; }
		public void Heartbeat() { Calls.Add("Heartbeat"); }
		public void HandleKeyPress(Keys key) { }
		public void ShowHelp() { }
		public void RestartingSystem() { Calls.Add("RestartingSystem"); }
		public void ShuttingDownSystem() { Calls.Add("ShuttingDownSystem"); }
		public void Shutdown() { Calls.Add("Shutdown"); }
	}

	/// <summary>
	/// DisableParallelization keeps this collection's tests from running alongside any other
	/// collection.
	/// </summary>
	[CollectionDefinition("UI", DisableParallelization = true)]
	public class UiCollection
	{
	}
}
