/*
 * Drives both ISerialPort classes over the two linked ends of a PtyPair: each test opens one end
 * as writer and the other as reader, checks what arrives, then closes both. SerialPortNet waits
 * for a line through its ReadTimeout, while SerialPortNative is read only after WaitFor has seen
 * the bytes in its buffer. The native tests also cover the counts a Session keeps, Dispose, line
 * settings read back through stty, a failing open, sub-range writes, partial lines and partial
 * reads.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using Xunit;

namespace RS232.Tests
{
    /// <summary>Both port classes over a socat pty pair, as the library example uses them.</summary>
    public class SerialPortTests
    {
        /// <summary>SerialPortNative's ReadLine does not wait: first wait until the bytes are in.</summary>
        private static void WaitFor(ISerialPort port, int bytes)
        {
            // Polls BytesToRead for up to 20 000 ms; on timeout SpinUntil returns false and the
            // assertion fails with the message.
            Assert.True(SpinWait.SpinUntil(() => port.BytesToRead >= bytes, 20000), "bytes did not arrive");
        }

        [Fact]
        public void SerialPortNet_opens_writes_reads_closes_and_keeps_its_settings()
        {
            using (var pair = new PtyPair())
            {
                ISerialPort a = new SerialPortNet { PortName = pair.A }, b = new SerialPortNet { PortName = pair.B };
                // Only a is given these settings, before Open; b keeps its defaults and must still
                // read the line.
                a.BaudRate = 19200; a.Parity = Parity.Even; a.DataBits = 7; a.StopBits = StopBits.Two;
                a.Open();
                b.Open();
                // Gives b's ReadLine up to 20 s to see the line end.
                b.ReadTimeout = 20000;
                a.WriteLine("over the framework port");
                Assert.Equal("over the framework port", b.ReadLine());
                // The settings are read back after Open and a write, so the port must have kept
                // them.
                Assert.Equal(new object[] { 19200, Parity.Even, 7, StopBits.Two }, new object[] { a.BaudRate, a.Parity, a.DataBits, a.StopBits });
                a.Close();
                b.Close();
                Assert.False(a.IsOpen || b.IsOpen);
            }
        }

        [Fact]
        public void SerialPortNative_opens_writes_reads_closes_and_counts()
        {
            using (var pair = new PtyPair())
            {
                // Only a carries a SerialStatistics session, whose Opened, Closed and BytesWrite
                // counts are checked at the end.
                var a = new SerialPortNative(pair.A) { Session = new SerialStatistics() };
                var b = new SerialPortNative(pair.B);
                int events = 0;
                // The event may come on another thread, hence Interlocked here and Volatile.Read
                // in the wait below.
                b.DataReceived += (s, e) => Interlocked.Increment(ref events);
                a.Open();
                b.Open();
                Assert.True(a.IsOpen && b.IsOpen);
                a.WriteLine("over the native port");
                // 22 is the 20 characters of the text plus the "\r\n" that WriteLine appends.
                WaitFor(b, 22);
                Assert.Equal("over the native port", b.ReadLine());
                Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref events) > 0, 20000));   // raised just after the bytes are in
                a.Close();
                b.Close();
                Assert.False(a.IsOpen || b.IsOpen);
                // One open, one close and 22 bytes written by a.
                Assert.Equal(new long[] { 1, 1, "over the native port\r\n".Length },
                    new long[] { a.Session.Opened, a.Session.Closed, a.Session.BytesWrite });
            }
        }

        [Fact]
        public void SerialPortNative_Dispose_closes_the_port()
        {
            using (var pair = new PtyPair())
            {
                var a = new SerialPortNative(pair.A);
                // Only Open is inside the using; leaving it calls Dispose, which must close the
                // port.
                using (a)
                    a.Open();
                Assert.False(a.IsOpen);
            }
        }

        [Fact]
        public void SerialPortNative_settings_read_back_and_reach_the_line()
        {
            using (var pair = new PtyPair())
            {
                var a = new SerialPortNative(pair.A, 19200, Parity.Even, 7, StopBits.Two);
                a.Open();
                try
                {
                    Assert.Equal(new object[] { 19200, Parity.Even, 7, StopBits.Two }, new object[] { a.BaudRate, a.Parity, a.DataBits, a.StopBits });
                    // Stty gives the line settings of end A as the system reports them.
                    string stty = PtyPair.Stty(pair.A);
                    Assert.Contains("speed 19200 baud", stty);
                    Assert.Contains(" cstopb ", stty);   // a pty keeps cs8 and no parity whatever is set
                }
                finally
                {
                    a.Close();
                }
                a.BaudRate = 12345;   // a rate outside the line speeds falls back to 9600
                Assert.Equal(9600, a.BaudRate);
            }
        }

        [Fact]
        public void SerialPortNative_throws_when_the_native_open_or_send_fails()
        {
            // A GUID-named device path, so the native open must fail.
            var missing = new SerialPortNative("/tmp/rs232-no-such-port-" + Guid.NewGuid().ToString("N"));
            Assert.Throws<IOException>(() => missing.Open());
            Assert.False(missing.IsOpen);
            // After the failed open the port is still closed, so Write throws before anything is
            // sent.
            Assert.Throws<InvalidOperationException>(() => missing.Write("not sent"));   // the port is not open
        }

        [Fact]
        public void SerialPortNative_Write_of_a_sub_range_sends_it_and_leaves_the_callers_array_as_it_was()
        {
            using (var pair = new PtyPair())
            {
                var a = new SerialPortNative(pair.A);
                var b = new SerialPortNative(pair.B);
                a.Open();
                b.Open();
                // From "xxabcx", offset 2 with count 3 selects "abc"; the second check below shows
                // Write left the source array unchanged.
                byte[] bytes = Encoding.ASCII.GetBytes("xxabcx"), got = new byte[3];
                a.Write(bytes, 2, 3);
                WaitFor(b, 3);
                b.Read(got, 0, 3);
                Assert.Equal("abc", Encoding.ASCII.GetString(got));
                Assert.Equal("xxabcx", Encoding.ASCII.GetString(bytes));
                a.Close();
                b.Close();
            }
        }

        [Fact]
        public void SerialPortNative_ReadLine_waits_for_the_carriage_return_and_skips_the_last_line_end()
        {
            using (var pair = new PtyPair())
            {
                var a = new SerialPortNative(pair.A);
                var b = new SerialPortNative(pair.B);
                a.Open();
                b.Open();
                a.Write("ab");
                WaitFor(b, 2);
                // Only "ab" is in, with no carriage return: ReadLine gives null at once and keeps
                // the two bytes.
                Assert.Null(b.ReadLine());
                // 7 more bytes make 9 in all; the first ReadLine joins the held "ab" with "c", and
                // the next gives "de" without the trailing line end.
                a.Write("c\r\nde\r\n");
                WaitFor(b, 9);
                Assert.Equal("abc", b.ReadLine());
                Assert.Equal("de", b.ReadLine());
                a.Close();
                b.Close();
            }
        }

        [Fact]
        public void SerialPortNative_ReadLine_ends_a_one_character_line_at_its_carriage_return()
        {
            using (var pair = new PtyPair())
            {
                var a = new SerialPortNative(pair.A);
                var b = new SerialPortNative(pair.B);
                a.Open();
                b.Open();
                // 7 bytes: "x", CR, LF, "yz", CR, LF.
                a.Write("x\r\nyz\r\n");
                WaitFor(b, 7);
                Assert.Equal("x", b.ReadLine());
                Assert.Equal("yz", b.ReadLine());
                a.Close();
                b.Close();
            }
        }

        [Fact]
        public void SerialPortNative_Read_chars_takes_at_most_the_buffered_bytes_and_keeps_the_rest()
        {
            using (var pair = new PtyPair())
            {
                var a = new SerialPortNative(pair.A);
                var b = new SerialPortNative(pair.B);
                a.Open();
                b.Open();
                a.Write("abcdef");
                WaitFor(b, 6);
                char[] chars = new char[4];
                // Asks for 4 chars out of 6 buffered bytes: 4 come back and 2 stay.
                Assert.Equal(4, b.Read(chars, 0, 4));
                Assert.Equal("abcd", new string(chars));
                Assert.Equal(2, b.BytesToRead);
                // Asks for 4 again, but only the 2 left are returned; chars[2] and chars[3] still
                // hold the first read's "cd".
                Assert.Equal(2, b.Read(chars, 0, 4));
                Assert.Equal("ef", new string(chars, 0, 2));
                a.Close();
                b.Close();
            }
        }
    }
}
