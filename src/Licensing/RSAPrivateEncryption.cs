using System;
using System.Collections.Generic;
using System.Numerics;
using System.Security.Cryptography;

namespace AltaRio.Core.Licensing
{
    /// <summary>
    /// Reads text that was "encrypted" with an RSA private key (PKCS#1 v1.5 type-1 blocks), which
    /// the framework's RSA classes cannot undo with the public key alone.
    /// </summary>
    internal static class RSAPrivateEncryption
    {
        /// <summary>
        /// Raises each key-sized block to the public exponent and strips the 00 01 FF..FF 00
        /// padding. Throws CryptographicException on data the key did not make.
        /// </summary>
        public static byte[] PublicDecryption(RSACryptoServiceProvider rsa, byte[] data)
        {
            var key = rsa.ExportParameters(false);
            var size = key.Modulus.Length;
            var modulus = FromBigEndian(key.Modulus);
            var exponent = FromBigEndian(key.Exponent);

            if (data.Length == 0 || data.Length % size != 0)
                throw new CryptographicException("The data is not made of key-sized blocks.");

            var plain = new List<byte>();
            for (var offset = 0; offset < data.Length; offset += size)
            {
                var block = new byte[size];
                Array.Copy(data, offset, block, 0, size);
                var value = FromBigEndian(block);
                if (value >= modulus)
                    throw new CryptographicException("A block is larger than the key.");

                var decrypted = BigInteger.ModPow(value, exponent, modulus).ToByteArray();
                Array.Reverse(decrypted);
                var padded = new byte[size];
                var length = Math.Min(decrypted.Length, size);
                Array.Copy(decrypted, decrypted.Length - length, padded, size - length, length);

                var i = 2;
                while (i < size && padded[i] == 0xFF)
                    i++;
                if (padded[0] != 0 || padded[1] != 1 || i < 10 || i >= size || padded[i] != 0)
                    throw new CryptographicException("The block has no private-key padding.");

                for (i++; i < size; i++)
                    plain.Add(padded[i]);
            }

            return plain.ToArray();
        }

        private static BigInteger FromBigEndian(byte[] bytes)
        {
            var little = new byte[bytes.Length + 1];
            for (var i = 0; i < bytes.Length; i++)
                little[i] = bytes[bytes.Length - 1 - i];
            return new BigInteger(little);
        }
    }
}
