/*
 * Builds the main window: a source list with Connect and Disconnect buttons above a tab control
 * that holds the sensor, configuration, status and live data views. The buttons only raise
 * ConnectRequested and DisconnectRequested. A receiver subscribes to these and to the child views
 * exposed as properties. It updates the window through ShowStatus or Ui, which may be called from
 * other threads.
 */
using System;
using System.Windows.Forms;
using Taltezo.Apps.MRC.Controller;
using Taltezo.Apps.MRC.View.ViewEventArgs;

namespace Taltezo.Apps.MRC.View
{
    /// <summary>
    /// The main window: the choice of a sensor or a demo, and a page per job.
    /// </summary>
    public class MainForm : Form
    {
        private readonly ComboBox _source = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        private readonly Label _statusLabel = new Label { AutoSize = true, Padding = new Padding(0, 6, 0, 0) };

        public MainForm()
        {
            Text = "MRC - MRU configuration";
            Width = 1240;
            Height = 860;
            _source.Items.AddRange(new object[] { "MRU on the network", "Demo MRU 5+", "Demo MGC compass" });
            _source.SelectedIndex = 0;
            var connect = new Button { Text = "Connect", AutoSize = true };
            var disconnect = new Button { Text = "Disconnect", AutoSize = true };
            // The selected index is cast straight to DemoMode, so the item order must follow that
            // enum's values.
            connect.Click += (s, e) => Raise(ConnectRequested, new DemoModeEventArgs((DemoMode)_source.SelectedIndex));
            disconnect.Click += (s, e) => Raise(DisconnectRequested, EventArgs.Empty);
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            top.Controls.AddRange(new Control[] { _source, connect, disconnect, _statusLabel });

            var tabs = new TabControl { Dock = DockStyle.Fill };
            // Property initializers run before the constructor body, so the four views already
            // exist when they are docked into their pages here.
            AddPage(tabs, "Sensor", InfoView);
            AddPage(tabs, "Configuration", ConfigurationView);
            AddPage(tabs, "Status", StatusView);
            AddPage(tabs, "Live data", LiveDataView);
            Controls.Add(tabs);
            // The tab control is added first and the top strip last, so the strip is docked first
            // and the tabs fill the rest.
            Controls.Add(top);
        }

        public event EventHandler<DemoModeEventArgs> ConnectRequested;
        public event EventHandler DisconnectRequested;

        public InfoView InfoView { get; } = new InfoView();
        public ConfigurationView ConfigurationView { get; } = new ConfigurationView();
        public StatusView StatusView { get; } = new StatusView();
        public LiveDataView LiveDataView { get; } = new LiveDataView();

        public void ShowStatus(string text)
        {
            Ui(() => _statusLabel.Text = text);
        }

        /// <summary>Runs on the window's thread; receivers call in from theirs.</summary>
        public void Ui(Action action)
        {
            // BeginInvoke queues the action and returns at once, so a caller on another thread
            // cannot count on the change being made when Ui returns. On the window's thread the
            // action runs inline.
            if (InvokeRequired) BeginInvoke(action); else action();
        }

        private static void AddPage(TabControl tabs, string title, Control view)
        {
            var page = new TabPage(title);
            // Docking to Fill makes each view resize with its tab page.
            view.Dock = DockStyle.Fill;
            page.Controls.Add(view);
            tabs.TabPages.Add(page);
        }

        /// <summary>
        /// Both Raise overloads skip the call when no handler is subscribed.
        /// </summary>
        private void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler != null) handler(this, args);
        }

        private void Raise(EventHandler handler, EventArgs args)
        {
            if (handler != null) handler(this, args);
        }
    }
}
