/*
 * Drives the chat network session and the game logger against a real loopback TCP listener.
 * Connect builds a ChatSessionManager whose handler copies each received packet's bytes into a
 * list, connects it to the listener and returns the accepted server-side stream. Tests then write
 * hand-built frames into that stream or read the sent frames back byte for byte.
 * RecordingLogHandler takes the place of Unity's log handler to capture what gets logged, and
 * Dispose puts the saved handler back and stops the listener. Waits and reads have five-second
 * limits or use Until polling, so a broken session fails a test instead of hanging it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MonoScript.ChatNetwork;
using Sylania.Diagnostics;
using Sylania.Game;
using Sylania.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Keeps every line the engine logs.</summary>
    public class RecordingLogHandler : ILogHandler
    {
        /// <summary>
        /// LogFormat and Has lock on this list itself. Entries keep their arrival order, which the
        /// tests index into.
        /// </summary>
        public readonly List<(LogType type, string text)> lines = new List<(LogType, string)>();

        public void LogFormat(LogType logType, UnityEngine.Object context, string format, params object[] args)
        {
            lock (lines)
            {
                // The format is expanded here, so each record holds finished text. With the format
                // "{0}" and one argument, the text is that argument's string form.
                lines.Add((logType, string.Format(format, args)));
            }
        }

        public void LogException(Exception exception, UnityEngine.Object context)
        {
            // This path records under LogType.Exception. The logger test expects its exception
            // line with type Error, so that line can only have reached this handler through
            // LogFormat.
            LogFormat(LogType.Exception, context, "{0}", exception.Message);
        }

        public bool Has(string part)
        {
            lock (lines)
            {
                return lines.Any(l => l.text.Contains(part));
            }
        }
    }

    public class ChatTests : EngineTest
    {
        /// <summary>
        /// Port 0 lets the system pick a free port. Port reads the chosen port back from
        /// LocalEndpoint once the constructor has called Start.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// Read when the test object is built, before any test swaps in a RecordingLogHandler, so
        /// Dispose can restore the engine's own handler.
        /// </summary>
        private readonly ILogHandler _handler = UnityEngine.Debug.unityLogger.logHandler;

        public ChatTests()
        {
            _listener.Start();
        }

        public override void Dispose()
        {
            base.Dispose();
            _listener.Stop();
            UnityEngine.Debug.unityLogger.logHandler = _handler;
        }

        private int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        /// <summary>The next connection to the listener, read with a time limit.</summary>
        private TcpClient Accept()
        {
            var accept = _listener.AcceptTcpClientAsync();
            // Fails the test after five seconds instead of blocking when the code under test never
            // connects.
            Assert.True(accept.Wait(5000), "no connection");
            // Later reads on this stream, such as ReadExactly and the logger test's StreamReader,
            // throw after five seconds instead of waiting forever.
            accept.Result.GetStream().ReadTimeout = 5000;
            return accept.Result;
        }

        private (ChatSessionManager, NetworkStream) Connect(List<byte[]> packets)
        {
            var session = new GameObject("chat").AddComponent<ChatSessionManager>();
            // Drains the packet from readerIndex up to writerIndex, so the recorded bytes are
            // whatever the packet still holds unread when it is raised. The receive test expects
            // these bytes to equal each whole frame, header included.
            session.PacketReceived += p =>
            {
                var bytes = new List<byte>();
                while (p.readerIndex < p.writerIndex)
                {
                    bytes.Add((byte)p.ReadSByte());
                }
                packets.Add(bytes.ToArray());
            };
            // The session connects first. Accept then picks up that connection.
            session.Connect("127.0.0.1", Port);
            var client = Accept();
            // Turns off Nagle coalescing on the server side, so the single-byte writes in the
            // receive test go out as separate small segments.
            client.NoDelay = true;
            return (session, client.GetStream());
        }

        private static byte[] ReadExactly(NetworkStream stream, int count)
        {
            var buf = new byte[count];
            stream.ReadExactly(buf, 0, count);
            return buf;
        }

        /// <summary>
        /// Builds a frame in the wire layout the tests expect: a head, the command byte, a
        /// four-byte big-endian body length with only its low two bytes filled, and the body. For
        /// example, Frame(1, {10, 11}, 5) gives {1, 0xF1, 0, 0, 0, 5, 1, 0, 0, 0, 2, 10, 11}, and
        /// Frame(2, {}) gives {1, 0x51, 2, 0, 0, 0, 0}.
        /// </summary>
        private static byte[] Frame(int cmd, byte[] body, int session = 0)
        {
            // Only a positive session selects the longer head, and only the session's low byte is
            // written, after three zero bytes.
            var head = session > 0 ? new byte[] { 1, 0xF1, 0, 0, 0, (byte)session } : new byte[] { 1, 0x51 };
            // The command and both length bytes are cast to byte, so only their low bits survive.
            // A 300-byte body gets length bytes 1 and 44, and this helper cannot express a length
            // of 65536 or more.
            return head.Concat(new byte[] { (byte)cmd, 0, 0, (byte)(body.Length >> 8), (byte)body.Length }).Concat(body).ToArray();
        }

        [Fact]
        public void SendPutsTheFrameOnTheWire()
        {
            var (session, stream) = Connect(new List<byte[]>());
            session.Send(7, new byte[] { 9, 8, 7 }, 0x01020304);
            // The sequence 0x01020304 appears big-endian right after the two head bytes, followed
            // by command 7 and the four-byte length 0, 0, 0, 3.
            Assert.Equal(new byte[] { 1, 0xF1, 1, 2, 3, 4, 7, 0, 0, 0, 3, 9, 8, 7 }, ReadExactly(stream, 14));
            // Command 300 is expected on the wire as 44, its low byte (300 - 256).
            session.Send(300, new byte[] { 5 });
            // Without a session the frame stays encrypted, with no sequence.
            Assert.Equal(new byte[] { 1, 0xD1, 44, 0, 0, 0, 1, 5 }, ReadExactly(stream, 8));
        }

        [Fact]
        public void ReceiveSplitsTheStreamIntoPackets()
        {
            var packets = new List<byte[]>();
            var (session, stream) = Connect(packets);
            // A frame with a session, one with an empty body, and a 300-byte body whose length
            // needs both low length bytes (1, 44).
            var frames = new[] { Frame(1, new byte[] { 10, 11 }, 5), Frame(2, new byte[0]), Frame(3, Enumerable.Range(0, 300).Select(i => (byte)i).ToArray()) };
            // The stream is fed three ways: the first frame in one write, the next two a byte at a
            // time with pauses so the receiver sees many partial reads, then all three again in
            // one write so a single read can carry several frames. Six packets in this order are
            // expected.
            stream.Write(frames[0]);
            foreach (var b in frames[1].Concat(frames[2]))
            {
                stream.WriteByte(b);
                Thread.Sleep(1);
            }
            stream.Write(frames.SelectMany(f => f).ToArray());
            Assert.True(Until(() => packets.Count == 6));
            Assert.Equal(frames.Concat(frames), packets);
        }

        [Fact]
        public void ALengthOutOfRangeRaisesThePacketizersError()
        {
            var log = new RecordingLogHandler();
            UnityEngine.Debug.unityLogger.logHandler = log;
            var packets = new List<byte[]>();
            var (session, stream) = Connect(packets);
            // Head, command 2, then length bytes 0, 1, 0, 0, which read as a four-byte big-endian
            // value give 65536. The test expects that number in the error and no packet delivered.
            stream.Write(new byte[] { 1, 0x51, 2, 0, 1, 0, 0 });
            Assert.True(Until(() => log.Has("chat packet length out of range: 65536")));
            Assert.Empty(packets);
        }

        [Fact]
        public void GameLoggerFiltersFormatsAndSendsToTheRemote()
        {
            var log = new RecordingLogHandler();
            UnityEngine.Debug.unityLogger.logHandler = log;
            var logger = new GameObject("log").AddComponent<GameLogger>();
            logger.SetLevel(ELogLevel.WARN);
            logger.SetRemote("127.0.0.1", Port);
            // SetRemote makes the logger connect to this listener, and Accept hands back that
            // connection, whose lines are read below.
            var remote = new StreamReader(Accept().GetStream());

            // At level WARN the test expects the Log and Info calls to be dropped, braces in a
            // warning to stay literal, a null message to be written as null and the exception to
            // come out as an Error line.
            UnityEngine.Debug.Log("dropped");
            UnityEngine.Debug.LogWarning("keep {braces}");
            logger.Info("net", "chat", "dropped too");
            logger.Error("net", "chat", "lost {0}", 3);
            logger.Fatal("net", "chat", (object)null);
            logger.LogException(new Exception("boom"), null);

            Assert.Equal(new[] { LogType.Warning, LogType.Error, LogType.Error, LogType.Error }, log.lines.Select(l => l.type));
            // Each console line begins with a bracketed time and then a bracketed source. Messages
            // from UnityEngine.Debug and the exception show Unity/Debug; the logger's own calls
            // show their two names joined by a slash.
            Assert.Matches(@"^\[.+\]\[Unity/Debug\] keep \{braces\}$", log.lines[0].text);
            Assert.EndsWith("][net/chat] lost 3", log.lines[1].text);
            Assert.EndsWith("][net/chat] null", log.lines[2].text);
            Assert.EndsWith("][Unity/Debug] System.Exception: boom", log.lines[3].text);
            // The remote line reads the clock apart from the console line: what follows the time is the same.
            string AfterTime(string line) => line.Substring(line.IndexOf(']') + 1);
            // Reads one remote line per console line. AfterTime cuts at the first ']', so
            // "[t][net/chat] lost 3" becomes "[net/chat] lost 3".
            var sent = Enumerable.Range(0, 4).Select(_ => AfterTime(remote.ReadLine())).ToArray();
            Assert.Equal(log.lines.Select(l => AfterTime(l.text)), sent);

            // Once the logger is destroyed, the test expects Debug.Log to reach the handler as
            // bare text, with no level filter and no time or source prefix.
            UnityEngine.Object.DestroyImmediate(logger);
            UnityEngine.Debug.Log("after");
            Assert.Equal("after", log.lines[4].text);
        }
    }
}
