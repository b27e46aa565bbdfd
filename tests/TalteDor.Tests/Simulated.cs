/*
 * Sets up the simulated receiver shared by the UI and transport tests, with helpers to wait, drive
 * windows and reach non-public members. xUnit builds one SimulatedReceiver for the "receiver"
 * collection. The assembly attribute runs tests one at a time because they share that receiver,
 * the GPSDatabase singleton and the connection cached in Screen.
 */
using System;
using System.Threading;
using SimReceiver;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalteDor.Tests
{
    /// <summary>One simulated receiver on free ports of this machine, shared by the tests; the PCAN stand-in is pointed at it.</summary>
    public class SimulatedReceiver : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose free ports; CanPort and TextPort report the ones actually
        /// bound.
        /// </summary>
        public readonly Server Server = new Server(0, 0);

        public SimulatedReceiver()
        {
            // Set process-wide as soon as the fixture is built, which xUnit does before the first
            // test of the collection.
            Environment.SetEnvironmentVariable("TALTEDOR_SIM_CAN_PORT", Server.CanPort.ToString());
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    [CollectionDefinition("receiver")]
    public class ReceiverCollection : ICollectionFixture<SimulatedReceiver> { }

    public static class Wait
    {
        /// <summary>
        /// Polls every 100 ms and checks once more after the deadline, so a condition met during
        /// the last sleep still counts; 10 seconds gives about 100 checks.
        /// </summary>
        public static bool For(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                if (condition()) return true;
                Thread.Sleep(100);
            }
            return condition();
        }
    }
}

namespace TalteDor.Tests
{
    using System.Reflection;
    using System.Windows.Forms;
    using CommonCode;

    public static class Screen
    {
        private static SerialConnection tcp;

        /// <summary>The program's TCP/IP connection to the simulated receiver, opened once, with the settings read again.</summary>
        public static SerialConnection Connection(SimulatedReceiver sim)
        {
            // A new connection is made only when none exists yet or the last one was closed.
            if (tcp == null || !tcp.Stream.IsOpen)
            {
                var factory = new SocketFactory();
                factory.SetConnection("127.0.0.1", sim.Server.TextPort.ToString());
                tcp = factory.GetSerialConnection();
                bool connected = false;
                tcp.Stream.Connected += (s, e) => connected = true;
                tcp.Stream.Open();
                Assert.True(Wait.For(() => connected, 15));
                tcp.Configurator.SetupRequiredMessages(false);
            }
            else
            {
                tcp.Configurator.ReQueryReceiverSettings();
                System.Threading.Thread.Sleep(300);
            }
            // Both paths end here, waiting up to 10 s until the shared database holds a serial
            // number and a latitude above 50.
            Assert.True(Wait.For(() => GPSDatabase.Instance.SerialNumber != 0 && GPSDatabase.Instance.Latitude > 50, 10));
            return tcp;
        }

        /// <summary>Shows a screen in a window and lets its timers run for the given time.</summary>
        public static Form Show(Control screen, double seconds)
        {
            var form = new Form { ClientSize = new System.Drawing.Size(800, 600) };
            screen.Dock = DockStyle.Fill;
            form.Controls.Add(screen);
            form.Show();
            Pump(seconds);
            return form;
        }

        public static void Pump(double seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>A control of a view, as its designer holds it.</summary>
        public static T Get<T>(object view, string name)
        {
            // Walks up the base types because a DeclaredOnly lookup on the runtime type misses
            // private fields declared by a base class; a field of another type than T makes the
            // cast throw.
            for (Type t = view.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (f != null) return (T)f.GetValue(view);
            }
            throw new MissingFieldException(name);
        }

        public static void Call(object target, string method, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                // Looking up by name alone throws when one type declares overloads of that name.
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (m != null) { m.Invoke(target, args); return; }
            }
            throw new MissingMethodException(method);
        }

        /// <summary>Clicks a button as the user would.</summary>
        public static void Click(Control button)
        {
            // OnClick is protected, so it is called through reflection; it raises Click without
            // any mouse input.
            Call(button, "OnClick", EventArgs.Empty);
        }
    }
}
