using System;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics;
using System.Threading;

namespace Taltezo.HmiLib.ICD.Commands
{
	/// <summary>
	/// Describes the current state of a connect attempt to the navigation engine
	/// </summary>
	public class ICDConnectState : IDisposable
	{
		#region Private Members

		private Socket _workSocket;
		private bool _disposed;
		private bool _initialized;
		private IPAddress _localInterface;
		private IPAddress _remoteInterface;
		private int _port;
		#endregion

#region Thread Connection State

		/// <summary>
		/// Handle the thread variables for a connect attempt.
		/// </summary>
		private class ThreadConnectionState
		{
			private Socket _socket;
			private ManualResetEvent _timeoutObject = new ManualResetEvent(false);

			/// <summary>
			/// Initializes a new instance of the <see cref="ThreadConnectionState"/> class.
			/// </summary>
			/// <param name="socket">The socket.</param>
			public ThreadConnectionState(Socket socket)
			{
				_socket = socket;
			}

			/// <summary>
			/// Gets the work socket.
			/// </summary>
			/// <value>The work socket.</value>
			public Socket WorkSocket
			{
				get
				{
					return _socket;
				}
			}

			/// <summary>
			/// Gets the reset event.
			/// </summary>
			/// <value>The reset event.</value>
			public ManualResetEvent ResetEvent
			{
				get
				{
					return _timeoutObject;
				}
			}

			/// <summary>
			/// Gets or sets a value indicating whether the connect was succesful.
			/// </summary>
			/// <value><c>true</c> if success; otherwise, <c>false</c>.</value>
			public bool Success
			{
				get;
				set;
			}

			/// <summary>
			/// Gets a value indicating whether this connect attempt was aborted.
			/// </summary>
			/// <value><c>true</c> if aborted; otherwise, <c>false</c>.</value>
			public bool Aborted
			{
				get;
				private set;
			}

			/// <summary>
			/// Aborts the connect if it is in progress.
			/// </summary>
			public void AbortConnect()
			{
				Aborted = true;
			}

			/// <summary>
			/// Reset the state for the first time or prepare for a new attempt.
			/// </summary>
			public void Reset()
			{
				Aborted = false;
				ResetEvent.Reset();
			}
		}
#endregion

		#region .ctor and .dtor
		/// <summary>
		/// Initializes a new instance of the <see cref="ICDConnectState"/> class.
		/// </summary>
		public ICDConnectState(string server, int port)
			: this(IPAddress.Any, server, port)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ICDConnectState"/> class.
		/// </summary>
		public ICDConnectState(IPAddress localInterface, string server, int port)
			: this(localInterface, server, port, 1)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ICDConnectState"/> class.
		/// </summary>
		/// <param name="server">The remote server to connect to (given as an IP).</param>
		/// <param name="port">The port to connect on.</param>
		public ICDConnectState(IPAddress localInterface, string server, int port, int attempts)
		{
			// The constructor does not report failure by throwing. A bad address or a failed
			// connect shows up only as Initialized being false.
			_initialized = IntializeSocket(localInterface, server, port, attempts);
		}

		/// <summary>
		/// Finalizes an instance of the <see cref="ICDConnectState"/> class.
		/// </summary>
		~ICDConnectState()
		{
			Dispose(false);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Gets a value indicating whether this <see cref="ICDConnectState"/> is initialized.
		/// </summary>
		/// <value><c>true</c> if initialized; otherwise, <c>false</c>.</value>
		public bool Initialized
		{
			get { return _initialized; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance is connected.
		/// </summary>
		/// <value><c>true</c> if connected; otherwise, <c>false</c>.</value>
		public bool Connected
		{
			// _workSocket stays null when the server text is empty or not an IP address, so check
			// Initialized before reading this.
			get { return _workSocket.Connected; }
		}

		/// <summary>
		/// Gets the work socket.
		/// </summary>
		/// <value>The work socket.</value>
		public Socket WorkSocket
		{
			get { return _workSocket; }
		}

		private bool IntializeSocket(IPAddress localInterface, string server, int port, int attempts)
		{
			bool validServer = false;
			IPAddress serverIp = null;
			if (!string.IsNullOrEmpty(server))
			{
				if (string.Equals(server, "0.0.0.0", StringComparison.OrdinalIgnoreCase))
				{
					serverIp = IPAddress.Loopback;
					validServer = true;
				}
				else
				{
					validServer = IPAddress.TryParse(server, out serverIp);
				}
			}
			return validServer && IntializeSocket(localInterface, serverIp, port, attempts);
		}

		private bool IntializeSocket(IPAddress localInterface, IPAddress remoteInterface, int port, int attempts)
		{
			int currentAttempt = 0;
			bool successfullConnect = false;
			// With attempts of zero or less, no socket is created and the result is false.
			while ((currentAttempt < attempts) && !successfullConnect)
			{
				//trying to connect, whoho!
				_workSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				successfullConnect = ConnectSocket(_workSocket, localInterface, remoteInterface, port);
				currentAttempt++;
				//Sleep a bit before trying again to avoid massive ammounts of load..
				if (!successfullConnect && (currentAttempt < attempts))
				{
					// There is a pause only between attempts. The worst case is attempts × 2000 ms
					// plus (attempts − 1) × 500 ms, so 3 attempts take about 7 s.
					Thread.Sleep(500);
				}
			}
			return successfullConnect;
		}

		private bool ConnectSocket(Socket socket, IPAddress localInterface, IPAddress remoteInterface, int port)
		{
			bool socketStatus = false;
			// The endpoint is stored so ForceReconnect can repeat the connection without its
			// arguments.
			_localInterface = localInterface;
			_remoteInterface = remoteInterface;
			_port = port;
			try
			{
				IPEndPoint remoteEP = new IPEndPoint(_remoteInterface, _port);
				// Port 0 lets the OS choose the local port. IPAddress.Any binds to every
				// interface.
				socket.Bind(new IPEndPoint(localInterface, 0));
				socketStatus = (Connect(socket, remoteEP, 2000) && socket.Connected);
			}
			catch (SocketException socketException)
			{
				Trace.WriteLine("Connect failed: " + socketException.Message, "ICDConnectState.ConnectSocket");
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Connect failed: " + ex.Message, "ICDConnectState.ConnectSocket");
			}
			return socketStatus;
		}

		/// <summary>
		/// Forces the client to re-connect to the host
		/// </summary>
		/// <returns>True if a new connection is estableshed, otherwise false</returns>
		public bool ForceReconnect(int attempts)
		{
			// When no socket was ever created, nothing is retried and the current state (false) is
			// returned.
			if (_workSocket != null)
			{
				//Close the current connection:
				try
				{
					// Shutdown throws on a socket that is not connected. Those exceptions are
					// ignored so the reconnect still runs.
					_workSocket.Shutdown(SocketShutdown.Both);
					_workSocket.Close();
				}
				catch (SocketException)
				{ }
				catch (ObjectDisposedException)
				{ }

				//Then re-connect:
				_initialized = IntializeSocket(_localInterface, _remoteInterface, _port, attempts);
			}
			return _initialized;
		}

		//Method for connecting using a timeout
		private static bool Connect(Socket socket, IPEndPoint remoteEndPoint, int timeoutMSec)
		{
			bool success = false;
			ThreadConnectionState state = new ThreadConnectionState(socket);
			// Reset clears Aborted and the event before BeginConnect, so only this attempt's
			// callback can release the wait.
			state.Reset();
			string host = Convert.ToString(remoteEndPoint.Address);
			int port = remoteEndPoint.Port;
			try
			{
				socket.BeginConnect(host, port, CallBackMethod, state);
				if (state.ResetEvent.WaitOne(timeoutMSec, false))
				{
					success = state.Success;
				}
				else
				{
					// Aborted is set before Close so that a callback arriving late skips
					// EndConnect and reports failure.
					state.AbortConnect();
					socket.Close();
				}
			}
			catch (SocketException )
			{ }
			catch (NotSupportedException )
			{ }
			catch (ObjectDisposedException )
			{ }
			catch (InvalidOperationException)
			{ }
			return success;
		}

		private static void CallBackMethod(IAsyncResult asyncresult)
		{
			ThreadConnectionState state = asyncresult.AsyncState as ThreadConnectionState;
			try
			{
				// Success starts as false, so every path other than a completed EndConnect reports
				// failure.
				state.Success = false;
				Socket workSocket = state.WorkSocket;
				if (!state.Aborted && workSocket != null)
				{
					workSocket.EndConnect(asyncresult);
					state.Success = workSocket.Connected;
				}
			}
			catch (SocketException)
			{
				state.Success = false;
			}
			catch (ObjectDisposedException)
			{
				state.Success = false;
			}
			finally
			{
				// The event is signalled on every path, so the thread waiting in Connect is always
				// released.
				state.ResetEvent.Set();
			}
		}
		#endregion

		#region IDisposable implementation
		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The finalizer path does nothing with the socket. Only an explicit Dispose closes it, and
		/// only when initialized. Close errors are ignored.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
				{
					try
					{
						if (_initialized)
						{
							_workSocket.Shutdown(SocketShutdown.Both);
							_workSocket.Close();
						}
					}
					catch (Exception)
					{ }
				}
				_disposed = true;
			}
		}
		#endregion
	}
}
