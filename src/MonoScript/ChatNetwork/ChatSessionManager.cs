/*
 * A TCP session manager that frames chat messages with its own header and splits incoming bytes
 * with ChatStreamPacketizer. Send writes, in order, a version byte, a flag byte built with
 * PackProtocol, an optional 4-byte session id, a command byte, a 4-byte body length and the body.
 * It writes them into a pooled buffer, passes the buffer to the base Send, and releases it in
 * finally even if writing throws.
 */
using UnityEngine;
using Sylania.Net;
using Sylania.IO;

namespace MonoScript.ChatNetwork
{
    public class ChatSessionManager : TcpSessionManager
    {
        public int maskByte = 0;
        public byte version = 0x01;//协议版本好
        /// <summary>
        /// 初始化
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        protected override StreamPacketizer createStreamPacketizer()
        {
            return new ChatStreamPacketizer();
        }

        #region send
        //为了节省假包，自己进行编码
        public void Send(int nCmd,byte[] msg,int session_id = 0)
        {
            ByteBuffer buffer = ByteBufferPooledAllocator.Default.Alloc(1024);
            try
            {
                bool isCompressed = true;
                bool bCompressed4Byte = true;
                bool isEncrypted = true;

                // The session id is written only when positive; the has-sync flag tells the reader
                // whether those 4 bytes are there.
                bool bHasSynSeq = session_id > 0;
                // Flags are ORed onto the version byte: version 0x01 with all four flags gives
                // 0xF1, and without a session id gives 0xD1.
                byte maskByte = PackProtocol.encodeEncrypt(version, isEncrypted);
                maskByte = PackProtocol.encodeCompress(maskByte, isCompressed);
                maskByte = PackProtocol.encodeHasSynSeq(maskByte, bHasSynSeq);
                maskByte = PackProtocol.encode4ByteLength(maskByte, bCompressed4Byte);
                byte nAddParamToCmd = 0;
                // The cast keeps only the low 8 bits of nCmd, so 0x1234 is sent as 0x34.
                if (nCmd != 0)
                {
                    nAddParamToCmd = (byte)(nAddParamToCmd | nCmd);
                }
               
                buffer.WriteByte(version);
                buffer.WriteByte(maskByte);
                if (bHasSynSeq)
                {
                    buffer.WriteInt32(session_id);
                }
                buffer.WriteByte(nAddParamToCmd);
                int nLength = msg.Length;
                buffer.WriteInt32(nLength);
                buffer.WriteBytes(msg);

                Send(buffer);
            }
            finally
            {
                if(buffer!=null)
                {
                    buffer.Release();
                }
            }
        }
        #endregion
    }
}
