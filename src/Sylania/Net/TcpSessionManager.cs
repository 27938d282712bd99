using System;
using System.Collections.Concurrent;
using Sylania.IO;
using UnityEngine;

namespace Sylania.Net
{
  /// <summary>
  /// A session with a TCP server: the bytes read from the socket go through the subclass's
  /// packetizer, and each packet reaches PacketReceived on the main thread, in order.
  /// </summary>
  public abstract class TcpSessionManager : MonoBehaviour
  {
    /// <summary>Raised on the main thread with each packet, read from its start; released afterwards.</summary>
    public event Action<ByteBuffer> PacketReceived;

    private readonly ConcurrentQueue<ByteBuffer> _packets = new ConcurrentQueue<ByteBuffer>();
    private TcpConnection _connection;

    protected abstract StreamPacketizer createStreamPacketizer();

    protected virtual void OnInitialize()
    {
    }

    private void Awake()
    {
      OnInitialize();
    }

    public void Connect(string host, int port)
    {
      Close();
      var packetizer = createStreamPacketizer();
      packetizer.PacketReady = _packets.Enqueue;
      _connection = new TcpConnection();
      _connection.Received = (data, size) =>
      {
        try
        {
          packetizer.InputBytes(data, 0, size);
        }
        catch (Exception e)
        {
          Debug.LogError(e);
          _connection.Close();
        }
      };
      _connection.Connect(host, port);
    }

    /// <summary>Sends the buffer's unread bytes; the caller still owns the buffer.</summary>
    public void Send(ByteBuffer buffer)
    {
      _connection.Send(buffer._array, buffer.readerIndex, buffer.writerIndex - buffer.readerIndex);
    }

    public void Close()
    {
      if (_connection != null)
      {
        _connection.Close();
        _connection = null;
      }
    }

    private void Update()
    {
      while (_packets.TryDequeue(out var packet))
      {
        try
        {
          PacketReceived?.Invoke(packet);
        }
        finally
        {
          packet.Release();
        }
      }
    }

    private void OnDestroy()
    {
      Close();
    }
  }
}
