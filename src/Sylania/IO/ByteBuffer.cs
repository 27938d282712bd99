using System;

namespace Sylania.IO
{
  /// <summary>
  /// A growable byte buffer with separate reader and writer indexes. Multi-byte values are in
  /// network order (big-endian).
  /// </summary>
  public class ByteBuffer
  {
    internal byte[] _array;
    private readonly ByteBufferPooledAllocator _allocator;

    internal ByteBuffer(ByteBufferPooledAllocator allocator, int capacity)
    {
      _allocator = allocator;
      _array = new byte[Math.Max(capacity, 16)];
    }

    public int readerIndex { get; set; }

    public int writerIndex { get; private set; }

    public void WriteByte(byte value)
    {
      Ensure(1);
      _array[writerIndex++] = value;
    }

    public void WriteInt32(int value)
    {
      Ensure(4);
      _array[writerIndex++] = (byte)(value >> 24);
      _array[writerIndex++] = (byte)(value >> 16);
      _array[writerIndex++] = (byte)(value >> 8);
      _array[writerIndex++] = (byte)value;
    }

    public void WriteBytes(byte[] src)
    {
      WriteBytes(src, 0, src.Length);
    }

    public void WriteBytes(byte[] src, int offset, int count)
    {
      Ensure(count);
      Buffer.BlockCopy(src, offset, _array, writerIndex, count);
      writerIndex += count;
    }

    /// <summary>Throws when fewer bytes than asked are left to read.</summary>
    public sbyte ReadSByte()
    {
      Need(1);
      return (sbyte)_array[readerIndex++];
    }

    public int ReadInt32()
    {
      Need(4);
      int value = (_array[readerIndex] << 24) | (_array[readerIndex + 1] << 16) | (_array[readerIndex + 2] << 8) | _array[readerIndex + 3];
      readerIndex += 4;
      return value;
    }

    /// <summary>Gives the buffer back to its pool; it must not be used afterwards.</summary>
    public void Release()
    {
      readerIndex = 0;
      writerIndex = 0;
      _allocator.Return(this);
    }

    private void Ensure(int count)
    {
      if (writerIndex + count > _array.Length)
      {
        Array.Resize(ref _array, Math.Max(_array.Length * 2, writerIndex + count));
      }
    }

    private void Need(int count)
    {
      if (readerIndex + count > writerIndex)
      {
        throw new IndexOutOfRangeException("read past the written bytes");
      }
    }
  }
}
