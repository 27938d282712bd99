/*
 * Splits an incoming TCP byte stream into chat packets laid out as ChatSessionManager.Send writes
 * them. It works in three states: the 2-byte head of version and flags, then fixed fields whose
 * size depends on the sync flag, then the body. _length holds the bytes still awaited in the
 * current state. Each call takes what fits the current state, recurses on the remaining bytes, and
 * returns the number of complete packets. Each packet goes to _NewPacket with the reader index
 * reset, so the handler sees it from its first byte.
 */
using UnityEngine;
using Sylania;
using Sylania.IO;
using Sylania.Net;

namespace MonoScript.ChatNetwork
{
    class ChatStreamPacketizer : StreamPacketizer
    {
        public const int ChatHeadSize = 1 + 1;//1(nVersion) +1(maskBits)
        /// <summary>
        /// 0 while reading the head, 1 while reading the fixed fields, 2 while reading the body.
        /// </summary>
        int readProtolState = 0;
        bool _hasSyn = false;
        int _synSeq;
        public override int InputBytes(byte[] data, int offset, int size)
        {
            if (size > 0)
            {
                // A missing buffer means a fresh packet, so the state and sync flag are reset with
                // it.
                if (null == _buffer)
                {
                    _buffer = ByteBufferPooledAllocator.Default.Alloc(PacketSizeMax);
                    readProtolState = 0;
                    _hasSyn = false;
                }
                // _length is not yet set, so the head is still incomplete.
                if (_length <= 0)
                {
                    // Head bytes still missing: if 1 byte came in an earlier call, leftReader is
                    // 1.
                    int leftReader = ChatHeadSize - _buffer.writerIndex;
                    if (size < leftReader)
                    {
                        _buffer.WriteBytes(data, offset, size);
                        return 0;
                    }
                    _buffer.WriteBytes(data, offset, leftReader);
                    // Reading the head moves the reader index past it, so the later reads of the
                    // fixed fields start at the right byte.
                    var nVersion = _buffer.ReadSByte();
                    var maskBits = _buffer.ReadSByte();
                    _hasSyn = PackProtocol.decodeHasSynSeq(maskBits);
                    if(_hasSyn)
                    {
                        // With a sync sequence: 4 for the sequence, 1 for the command and 4 for
                        // the length, 9 in all; without it, 5.
                        _length = 4 + 1 + 4;
                    }
                    else
                    {
                        _length = 1 + 4;
                    }
                    readProtolState = 1;
                    int leftSize = size - leftReader;
                    offset += leftReader;
                    return InputBytes(data, offset, leftSize);
                }

                int remainSize = _length;
                // Too few bytes to finish this state: store them and reduce _length by the same
                // amount.
                if (size < remainSize)
                {
                    _length -= size;
                    _buffer.WriteBytes(data, offset, size);
                    return 0;
                }
                else
                {
                    if (readProtolState == 1)
                    {
                        _buffer.WriteBytes(data, offset, remainSize);
                        //读 synseq
                        if (_hasSyn)
                        {
                            _synSeq = _buffer.ReadInt32();
                        }
                        var cmd = _buffer.ReadSByte();
                        var protolLength = _buffer.ReadInt32();
                        // The body must fit in the buffer's remaining space: after a 9-byte fixed
                        // part the writer index is 11, so the limit is PacketSizeMax minus 11.
                        if (protolLength < 0 || protolLength > PacketSizeMax - _buffer.writerIndex)
                        {
                            throw new System.IO.InvalidDataException("chat packet length out of range: " + protolLength);
                        }

                        int leftSize = size - remainSize;
                        offset += remainSize;
                        _length = protolLength;
                        readProtolState = 2;
                        if (_length == 0)
                        {
                            // An empty body finishes the packet here: with _length 0 the next
                            // call would read a new head.
                            _buffer.readerIndex = 0;
                            _NewPacket();
                            return 1 + InputBytes(data, offset, leftSize);
                        }
                        return InputBytes(data, offset, leftSize);
                    }
                    else if (readProtolState == 2)
                    {
                        // The whole body is now in the buffer; the reader index goes back to 0
                        // before the packet is handed on.
                        _buffer.readerIndex = 0;
                        _buffer.WriteBytes(data, offset, remainSize);
                        _NewPacket();

                        int leftSize = size - remainSize;
                        offset += remainSize;
                        // Counts this packet and keeps parsing the bytes that follow it in the
                        // same chunk.
                        return 1 + InputBytes(data, offset, leftSize);
                    }
                }
            }
            // Reached when size is 0, which ends the recursion.
            return 0;
        }
    }
}
