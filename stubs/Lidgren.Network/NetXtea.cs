// Stand-in for the Lidgren networking library: NetXtea, the XTEA block cipher (64-bit blocks, 128-bit key, 32 cycles) applied to whole messages.
using System;
using System.Buffers.Binary;
using System.Security.Cryptography;
using System.Text;

namespace Lidgren.Network
{
    /// <summary>
    /// XTEA as published by Needham and Wheeler. The 128-bit key is the first 16 bytes of SHA-256 of the
    /// UTF-8 key string. A message is sealed as its content zero-padded to whole 8-byte blocks, each block
    /// enciphered on its own, followed by the plaintext length as a plain little-endian uint32.
    /// </summary>
    public sealed class NetXtea
    {
        private const uint Delta = 0x9E3779B9;
        private const int Cycles = 32;
        private const int BlockSize = 8;
        private readonly uint[] _key = new uint[4];

        public NetXtea(string key)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(key));
            for (int i = 0; i < 4; i++)
                _key[i] = BinaryPrimitives.ReadUInt32BigEndian(hash.AsSpan(i * 4));
        }

        internal byte[] Seal(byte[] data, int length)
        {
            int padded = (length + BlockSize - 1) / BlockSize * BlockSize;
            var result = new byte[padded + 4];
            Buffer.BlockCopy(data, 0, result, 0, length);
            for (int i = 0; i < padded; i += BlockSize)
                EncryptBlock(result, i);
            BinaryPrimitives.WriteUInt32LittleEndian(result.AsSpan(padded), (uint)length);
            return result;
        }

        /// <summary>Null if data is not a sealed message of a plausible length.</summary>
        internal byte[] Open(byte[] data, int length, out int plainLength)
        {
            plainLength = 0;
            int padded = length - 4;
            if (padded < 0 || padded % BlockSize != 0) return null;
            uint stated = BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(padded));
            if (stated > padded || stated + BlockSize <= padded) return null;
            var result = new byte[padded];
            Buffer.BlockCopy(data, 0, result, 0, padded);
            for (int i = 0; i < padded; i += BlockSize)
                DecryptBlock(result, i);
            plainLength = (int)stated;
            return result;
        }

        internal void EncryptBlock(byte[] block, int offset)
        {
            uint v0 = BinaryPrimitives.ReadUInt32BigEndian(block.AsSpan(offset));
            uint v1 = BinaryPrimitives.ReadUInt32BigEndian(block.AsSpan(offset + 4));
            uint sum = 0;
            for (int i = 0; i < Cycles; i++)
            {
                v0 += (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + _key[sum & 3]);
                sum += Delta;
                v1 += (((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + _key[(sum >> 11) & 3]);
            }
            BinaryPrimitives.WriteUInt32BigEndian(block.AsSpan(offset), v0);
            BinaryPrimitives.WriteUInt32BigEndian(block.AsSpan(offset + 4), v1);
        }

        internal void DecryptBlock(byte[] block, int offset)
        {
            uint v0 = BinaryPrimitives.ReadUInt32BigEndian(block.AsSpan(offset));
            uint v1 = BinaryPrimitives.ReadUInt32BigEndian(block.AsSpan(offset + 4));
            uint sum = unchecked(Delta * Cycles);
            for (int i = 0; i < Cycles; i++)
            {
                v1 -= (((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + _key[(sum >> 11) & 3]);
                sum -= Delta;
                v0 -= (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + _key[sum & 3]);
            }
            BinaryPrimitives.WriteUInt32BigEndian(block.AsSpan(offset), v0);
            BinaryPrimitives.WriteUInt32BigEndian(block.AsSpan(offset + 4), v1);
        }
    }
}
