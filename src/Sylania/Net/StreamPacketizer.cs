using System;
using Sylania.IO;

namespace Sylania.Net
{
  /// <summary>
  /// Splits a byte stream into packets. A subclass reads the protocol's header and body into
  /// _buffer, tracking in _length the bytes it still needs, and calls _NewPacket when a packet is
  /// whole.
  /// </summary>
  public abstract class StreamPacketizer
  {
    public const int PacketSizeMax = 64 * 1024;

    protected ByteBuffer _buffer;
    protected int _length;

    /// <summary>Receives each finished packet, read from its start; the receiver releases it.</summary>
    public Action<ByteBuffer> PacketReady;

    /// <summary>Returns the number of packets completed from the given bytes.</summary>
    public abstract int InputBytes(byte[] data, int offset, int size);

    /// <summary>Hands the packet on and leaves the packetizer ready for the next one.</summary>
    protected void _NewPacket()
    {
      var packet = _buffer;
      _buffer = null;
      _length = 0;
      if (PacketReady != null)
      {
        PacketReady(packet);
      }
      else
      {
        packet.Release();
      }
    }
  }
}
