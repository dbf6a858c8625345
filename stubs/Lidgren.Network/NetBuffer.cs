// Stand-in for the Lidgren networking library: NetBuffer and the outgoing/incoming messages built on it (byte-level I/O).
using System;
using System.Text;

namespace Lidgren.Network
{
    /// <summary>
    /// A growable byte buffer with a read position. Strings are a 7-bit variable-length byte count
    /// followed by UTF-8 bytes. Reading past the end throws.
    /// </summary>
    public class NetBuffer
    {
        private byte[] _data;
        private int _length;
        private int _position;

        internal NetBuffer(byte[] data, int length)
        {
            _data = data ?? new byte[16];
            _length = length;
        }

        /// <summary>The underlying array; it may be longer than LengthBytes.</summary>
        public byte[] Data { get { return _data; } }

        public int LengthBytes { get { return _length; } }

        public int PositionInBytes { get { return _position; } }

        public void Write(byte value)
        {
            Reserve(1);
            _data[_length++] = value;
        }

        /// <summary>Raw bytes, no length prefix.</summary>
        public void Write(byte[] source)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            Write(source, 0, source.Length);
        }

        public void Write(byte[] source, int offset, int count)
        {
            Reserve(count);
            Buffer.BlockCopy(source, offset, _data, _length, count);
            _length += count;
        }

        public void Write(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            uint n = (uint)bytes.Length;
            while (n >= 0x80)
            {
                Write((byte)(n | 0x80));
                n >>= 7;
            }
            Write((byte)n);
            Write(bytes);
        }

        public byte ReadByte()
        {
            Need(1);
            return _data[_position++];
        }

        public byte[] ReadBytes(int count)
        {
            var result = new byte[count];
            ReadBytes(result, 0, count);
            return result;
        }

        public void ReadBytes(byte[] into, int offset, int count)
        {
            Need(count);
            Buffer.BlockCopy(_data, _position, into, offset, count);
            _position += count;
        }

        public string ReadString()
        {
            int count = 0;
            for (int shift = 0; ; shift += 7)
            {
                if (shift > 28) throw new FormatException("Bad string length in message");
                byte b = ReadByte();
                count |= (b & 0x7F) << shift;
                if (b < 0x80) break;
            }
            Need(count);
            string s = Encoding.UTF8.GetString(_data, _position, count);
            _position += count;
            return s;
        }

        /// <summary>Replaces the content (after encryption or decryption) and rewinds.</summary>
        internal void SetContent(byte[] data, int length)
        {
            _data = data;
            _length = length;
            _position = 0;
        }

        private void Reserve(int extra)
        {
            if (extra < 0) throw new ArgumentOutOfRangeException(nameof(extra));
            if (_length + extra <= _data.Length) return;
            Array.Resize(ref _data, Math.Max(_length + extra, _data.Length * 2));
        }

        private void Need(int count)
        {
            if (count < 0 || _position + count > _length)
                throw new IndexOutOfRangeException("Read of " + count + " bytes at " + _position + " passes the end of a " + _length + "-byte message");
        }
    }

    /// <summary>A message being built for sending; created by NetPeer.CreateMessage.</summary>
    public sealed class NetOutgoingMessage : NetBuffer
    {
        internal NetOutgoingMessage() : base(null, 0)
        {
        }

        /// <summary>Encrypts the whole content in place; false if there was nothing usable.</summary>
        public bool Encrypt(NetXtea encryption)
        {
            if (encryption == null) return false;
            byte[] sealedBytes = encryption.Seal(Data, LengthBytes);
            SetContent(sealedBytes, sealedBytes.Length);
            return true;
        }
    }

    /// <summary>A message handed out by NetPeer.ReadMessage.</summary>
    public sealed class NetIncomingMessage : NetBuffer
    {
        internal NetIncomingMessage(NetIncomingMessageType type, NetConnection sender, NetDeliveryMethod method, int channel, byte[] data, int length)
            : base(data, length)
        {
            MessageType = type;
            SenderConnection = sender;
            DeliveryMethod = method;
            SequenceChannel = channel;
        }

        public NetIncomingMessageType MessageType { get; }

        public NetConnection SenderConnection { get; }

        public NetDeliveryMethod DeliveryMethod { get; }

        public int SequenceChannel { get; }

        /// <summary>
        /// Decrypts the whole content in place and rewinds; LengthBytes becomes the plaintext length.
        /// Returns false, leaving the message untouched, if the content is not a sealed message.
        /// </summary>
        public bool Decrypt(NetXtea encryption)
        {
            if (encryption == null) return false;
            int plainLength;
            byte[] plain = encryption.Open(Data, LengthBytes, out plainLength);
            if (plain == null) return false;
            SetContent(plain, plainLength);
            return true;
        }
    }
}
