/*
 * A Start/Stop lifecycle with Receive, which returns bytes and is bounded by a timeout in
 * milliseconds.
 */
using System.Net.Sockets;

namespace Taltezo.Services.MRU
{
  interface IMruDataReceiver
  {
    bool Start();
    void Stop();
    byte[] Receive(uint timeoutMs);
  }
}
