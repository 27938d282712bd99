using System;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Threading;

namespace Sylania.Net
{
  /// <summary>
  /// A TCP client socket. Connecting, sending and reading run on background threads: data sent
  /// before the connection is up waits in a queue, and received bytes go to Received on the
  /// reading thread.
  /// </summary>
  public class TcpConnection
  {
    public event Action Closed;

    /// <summary>Called on the reading thread with each chunk read from the socket.</summary>
    public Action<byte[], int> Received;

    private readonly TcpClient _client = new TcpClient();
    private readonly BlockingCollection<byte[]> _outgoing = new BlockingCollection<byte[]>();
    private int _closed;

    public void Connect(string host, int port)
    {
      new Thread(() =>
      {
        try
        {
          _client.Connect(host, port);
          var stream = _client.GetStream();
          new Thread(() => ReadLoop(stream)) { IsBackground = true }.Start();
          foreach (var data in _outgoing.GetConsumingEnumerable())
          {
            stream.Write(data, 0, data.Length);
          }
        }
        catch (Exception)
        {
          Close();
        }
      }) { IsBackground = true }.Start();
    }

    public void Send(byte[] data, int offset, int count)
    {
      var copy = new byte[count];
      Buffer.BlockCopy(data, offset, copy, 0, count);
      if (_closed == 0)
      {
        _outgoing.Add(copy);
      }
    }

    /// <summary>Drops the data still waiting to be sent.</summary>
    public void Clear()
    {
      while (_outgoing.TryTake(out _))
      {
      }
    }

    public void Close()
    {
      if (Interlocked.Exchange(ref _closed, 1) == 0)
      {
        _outgoing.CompleteAdding();
        _client.Close();
        Closed?.Invoke();
      }
    }

    private void ReadLoop(NetworkStream stream)
    {
      var chunk = new byte[8192];
      try
      {
        int n;
        while ((n = stream.Read(chunk, 0, chunk.Length)) > 0)
        {
          Received?.Invoke(chunk, n);
        }
      }
      catch (Exception)
      {
      }
      Close();
    }
  }
}
