/*
 * XXTEA encryption of byte arrays. Bytes are packed little-endian into uint words, and the
 * plaintext byte count is appended as an extra word so that Decrypt can restore the exact length.
 * The key is packed the same way and cut or zero-padded to four words. Decrypt returns an empty
 * array when the recovered length does not fit the data.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Briletro
{
    public static class XXTEA
    {

        private const uint Delta = 0x9e3779b9;


        public static byte[] Encrypt(byte[] data, byte[] key)
        {
            return ToByteArray(Encrypt(ToIntArray(data, true), ToKeyArray(key)), false);
        }
        public static byte[] Decrypt(byte[] data, byte[] key)
        {
            return ToByteArray(Decrypt(ToIntArray(data, false), ToKeyArray(key)), true);
        }

        private static uint[] ToKeyArray(byte[] key)
        {
            var k = ToIntArray(key, false);
            System.Array.Resize(ref k, 4);
            return k;
        }


        private static uint[] ToIntArray(byte[] data, bool includeLength)
        {
            // n is the byte count divided by 4, rounded up: 5 bytes give 2 words, plus a third
            // word holding 5 when includeLength is set.
            var n = (uint)data.Length >> 2;
            n = (((data.Length & 3) == 0) ? n : n + 1);
            uint[] result;
            if (includeLength)
            {
                result = new uint[n + 1];
                result[n] = (uint)data.Length;
            }
            else
            {
                result = new uint[n];
            }
            for (var i = 0; i < data.Length; ++i)
            {
                result[i >> 2] |= (uint)data[i] << ((i & 3) << 3);
            }
            return result;
        }

        private static byte[] ToByteArray(uint[] data, bool includeLength)
        {
            var n = (uint)(data.Length << 2);
            if (includeLength)
            {
                var m = data[data.Length - 1];
                // The stored length must need exactly the data words present besides the length
                // word: 3 words give n = 12 and allow 5 to 8 bytes. With a single word, n - 7
                // wraps below zero as a uint, so the check fails and an empty array is returned.
                if (m < n - 7 || m > n - 4)
                {
                    return new byte[0];
                }

                n = m;
            }
            var result = new byte[n];
            for (var i = 0; i < n; ++i)
            {
                result[i] = (byte)((data[i >> 2] >> ((i & 3) << 3)) & 0xff);
            }
            return result;
        }


        private static uint[] Encrypt(uint[] v, uint[] k)
        {
            var n = (uint)(v.Length - 1);
            // Because the length word is always added, fewer than two words occur only for empty
            // input, which is returned unmixed.
            if (n < 1)
            {
                return v;
            }

            var z = v[n];
            var sum = (uint)0;
            uint e;

            // The round count shrinks as the array grows: 3 words give 6 + 52 / 3 = 23 rounds.
            // Each word is mixed with its neighbours, the last wrapping around to v[0], and v is
            // changed in place.
            for (var q = 6 + 52 / (n + 1); q-- > 0;)
            {
                sum += Delta;
                e = sum >> 2 & 3;
                uint ix = 0;
                for (; ix < n; ++ix)
                {
                    var y = v[ix + 1];
                    v[ix] += MX(sum, y, z, ix, e, k);
                    z = v[ix];
                }
                var y0 = v[0];
                v[n] += MX(sum, y0, z, ix, e, k);
                z = v[n];
            }

            return v;
        }

        private static uint[] Decrypt(uint[] v, uint[] k)
        {
            var n = (uint)(v.Length - 1);
            if (n < 1)
            {
                return v;
            }

            var z = v[n];
            var y = v[0];

            var q = 6 + 52 / (n + 1);

            // sum starts at q times Delta, wrapping in 32 bits. The loop walks the words
            // backwards, subtracting the same MX terms until sum returns to 0.
            var sum = q * Delta;
            uint ix = 0;
            uint e = 0;


            for (; sum != 0; sum -= Delta)
            {
                e = sum >> 2 & 3;
                for (ix = n; ix > 0; ix--)
                {
                    z = v[ix - 1];
                    v[ix] -= MX(sum, y, z, ix, e, k);
                    y = v[ix];
                }
                z = v[n];
                v[0] -= MX(sum, y, z, ix, e, k);
                y = v[0];
            }

            return v;
        }


        private static uint MX(uint sum, uint y, uint z, uint p, uint e, uint[] k)
        {
            // The key word is picked by (p & 3) ^ e, so it varies with both word position and
            // round.
            return (z >> 5 ^ y << 2) + (y >> 3 ^ z << 4) ^ (sum ^ y) + (k[p & 3 ^ e] ^ z);
        }




    }


}
