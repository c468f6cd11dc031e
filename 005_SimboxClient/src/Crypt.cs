using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Simbox.Client
{
    /// <summary>
    /// Stream that encrypts or decrypts the library's data files (".cy8", hardware id files, whitelist,
    /// acknowledgement). Layout on disk: 16-byte IV, AES-CBC data, 32-byte HMAC-SHA256 over IV and data.
    /// Writing keeps the plain text until FlushFinal, which writes the whole file; reading decrypts the
    /// whole inner stream on the first Read and throws CorruptedData when the check fails. FlushFinal
    /// tells whether the data was intact. Disposing never closes the inner stream.
    /// </summary>
    internal sealed class Crypt : Stream
    {
        public enum Direction
        {
            Encrypting,
            Decrypting
        }

        private static readonly byte[] cipherKey = Derive("Simbox.Client.Crypt.Cipher");
        private static readonly byte[] macKey = Derive("Simbox.Client.Crypt.Mac");

        private readonly Stream inner;
        private readonly Direction direction;
        private MemoryStream buffer = new MemoryStream();
        private bool loaded;
        private bool intact;
        private bool written;

        public Crypt(Stream stream)
            : this(stream, Direction.Decrypting)
        {
        }

        public Crypt(Stream stream, Direction direction)
        {
            inner = stream;
            this.direction = direction;
        }

        private static byte[] Derive(string label)
        {
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(label));
            }
        }

        private void Load()
        {
            if (loaded)
                return;
            loaded = true;
            var all = new MemoryStream();
            inner.CopyTo(all);
            var data = all.ToArray();
            if (data.Length < 16 + 16 + 32)
                return;
            using (var hmac = new HMACSHA256(macKey))
            {
                var mac = hmac.ComputeHash(data, 0, data.Length - 32);
                int diff = 0;
                for (int i = 0; i < 32; i++)
                    diff |= mac[i] ^ data[data.Length - 32 + i];
                if (diff != 0)
                    return;
            }
            using (var aes = Aes.Create())
            {
                var iv = new byte[16];
                Array.Copy(data, iv, 16);
                using (var dec = aes.CreateDecryptor(cipherKey, iv))
                {
                    buffer = new MemoryStream(dec.TransformFinalBlock(data, 16, data.Length - 16 - 32));
                }
            }
            intact = true;
        }

        /// <summary>
        /// Reading: true when the data passed the integrity check. Writing: encrypts what was written
        /// and writes it to the inner stream (once).
        /// </summary>
        public bool FlushFinal()
        {
            if (direction == Direction.Decrypting)
            {
                Load();
                return intact;
            }
            if (written)
                return true;
            written = true;
            using (var aes = Aes.Create())
            {
                aes.GenerateIV();
                byte[] cipher;
                using (var enc = aes.CreateEncryptor(cipherKey, aes.IV))
                {
                    cipher = enc.TransformFinalBlock(buffer.GetBuffer(), 0, (int)buffer.Length);
                }
                using (var hmac = new HMACSHA256(macKey))
                {
                    hmac.TransformBlock(aes.IV, 0, 16, null, 0);
                    hmac.TransformFinalBlock(cipher, 0, cipher.Length);
                    inner.Write(aes.IV, 0, 16);
                    inner.Write(cipher, 0, cipher.Length);
                    inner.Write(hmac.Hash, 0, hmac.Hash.Length);
                }
            }
            inner.Flush();
            return true;
        }

        public override int Read(byte[] array, int offset, int count)
        {
            if (direction != Direction.Decrypting)
                throw new NotSupportedException();
            Load();
            if (!intact)
                throw new Return.CorruptedData();
            return buffer.Read(array, offset, count);
        }

        public override void Write(byte[] array, int offset, int count)
        {
            if (direction != Direction.Encrypting || written)
                throw new NotSupportedException();
            buffer.Write(array, offset, count);
        }

        public override bool CanRead { get { return direction == Direction.Decrypting; } }
        public override bool CanWrite { get { return direction == Direction.Encrypting; } }
        public override bool CanSeek { get { return false; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }
        public override void Flush() { }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
