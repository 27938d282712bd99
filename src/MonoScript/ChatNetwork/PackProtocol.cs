/*
 * Encodes and decodes the flag bits in the second byte of the chat header: bit 7 for encrypted,
 * bit 6 for compressed, bit 5 for a sync sequence and bit 4 for a 4-byte length. Each encode
 * returns its input with one bit set or cleared and the others unchanged, so calls can be chained.
 * Each decode tests one bit of a signed byte as read from the stream.
 */
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

namespace MonoScript.ChatNetwork
{
    public class PackProtocol
    {
        //压缩长度位表示掩码
        public static byte FIRST_BYTE_MASK_ENCRYPT= (1<<7);

        public static byte FIRST_BYTE_MASK_COMPRESS = (1 << 6);
        
        public static byte FIRST_BYTE_MASK_HAS_SYNSEQ = (1 << 5);

        public  static byte FIRST_BYTE_MASK_4_BYTE_LENGTH = (1 << 4);

        /// <summary>
        /// Every bit except bit 7, so ANDing with it clears only the encrypt flag.
        /// </summary>
        public static byte MASK = unchecked((byte)~(1 << 7));

        public static byte encodeEncrypt(byte bs,bool isEncrypt)
        {
            if(isEncrypt)
            {
                return (byte)(bs| FIRST_BYTE_MASK_ENCRYPT);
            }
            else
            {
                return (byte)(bs & MASK);
            }
        }

        public static bool decodeCompress(sbyte version)
        {
            // The sbyte is sign-extended to int, which leaves bit 6 as it was: 0xF1 read as -15
            // still gives -15 & 64 = 64, so the result is true.
            return ((FIRST_BYTE_MASK_COMPRESS & version) == 0 ? false : true);
        }
        public static byte encodeCompress(byte bs,bool isCompress)
        {
            if(isCompress)
            {
                return (byte)(bs|FIRST_BYTE_MASK_COMPRESS);
            }
            else
            {
                // ~ promotes the mask to int; casting back to byte keeps the low 8 bits, so only
                // bit 6 is cleared.
                return (byte)(bs&~FIRST_BYTE_MASK_COMPRESS);
            }
        }

        public static bool decodeHasSynSeq(sbyte maskByte)
        {
            return ((FIRST_BYTE_MASK_HAS_SYNSEQ & maskByte) == 0 ? false : true);
        }

        public static byte encodeHasSynSeq(byte bs, bool hasSynSeq)
        {
            if (hasSynSeq)
            {
                return (byte)(bs | FIRST_BYTE_MASK_HAS_SYNSEQ);
            }
            else
            {
                return (byte)(bs & ~FIRST_BYTE_MASK_HAS_SYNSEQ);
            }
        }

        public static bool decode4ByteLength(sbyte version)
        {
            return ((FIRST_BYTE_MASK_4_BYTE_LENGTH & version) == 0 ? false : true);
        }

        public static byte encode4ByteLength(byte bs, bool is4ByteLength)
        {
            if (is4ByteLength)
            {
                return (byte)(bs | FIRST_BYTE_MASK_4_BYTE_LENGTH);
            }
            else
            {
                return (byte)(bs & ~FIRST_BYTE_MASK_4_BYTE_LENGTH);
            }
        }
    }
}
