using System.Collections.Generic;

namespace Sylania.IO
{
  /// <summary>
  /// Hands out byte buffers and takes released ones back for reuse. Safe to use from any thread.
  /// </summary>
  public class ByteBufferPooledAllocator
  {
    public static readonly ByteBufferPooledAllocator Default = new ByteBufferPooledAllocator();

    private readonly Stack<ByteBuffer> _pool = new Stack<ByteBuffer>();

    public ByteBuffer Alloc(int capacity)
    {
      lock (_pool)
      {
        if (_pool.Count > 0)
        {
          return _pool.Pop();
        }
      }
      return new ByteBuffer(this, capacity);
    }

    internal void Return(ByteBuffer buffer)
    {
      lock (_pool)
      {
        _pool.Push(buffer);
      }
    }
  }
}
