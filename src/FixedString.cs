using System;
using System.Reflection;
using UnityEngine.UI;

namespace Briletro
{
    /// <summary>
    /// Keeps one string instance whose characters are rewritten in place, so labels can be updated
    /// without allocating a new string.
    /// </summary>
    public class FixedString
    {
        private System.Text.StringBuilder _stringBuilder;
        private string _string;
        private char[] _buffer = new char[16];

        public FixedString(int capacity)
        {
            // The max capacity equals the capacity, so the text never outgrows _string.
            _stringBuilder =new System.Text.StringBuilder(capacity,capacity);
            // This runtime's StringBuilder keeps no string of its own, so one string of the full
            // capacity is made here and Draw copies the text into it in place.
            _string = new string('\0', capacity);
        }

        /// <summary>
        /// Filling the whole capacity with '\0' wipes characters left over from longer earlier
        /// content. The length is then reset for new appends.
        /// </summary>
        public void Clear()
        {
            _stringBuilder.Length = 0;
            for (int i = 0; i< _stringBuilder.Capacity; ++i)
            {
                _stringBuilder.Append('\0');
            }
            _stringBuilder.Length = 0;
        }

        public void Draw(Text text)
        {
            // The reference never changes, so it is cleared first to make Text register a change.
            // The cache is then invalidated to force a rebuild.
            text.text = String.Empty;
            unsafe { fixed (char* p = _string) { for (int i = 0; i < _string.Length; ++i) p[i] = i < _stringBuilder.Length ? _stringBuilder[i] : '\0'; } }
            text.text = _string;
            text.cachedTextGenerator.Invalidate();
        }

        public FixedString Append(bool value)
        {
            _stringBuilder.Append(value);
            return this;
        }

        public FixedString Append(char value)
        {
            _stringBuilder.Append(value);
            return this;
        }

        public FixedString Append(long value)
        {
            return Append(value, 0);
        }

        /// <summary>
        /// Digits are written least significant first into _buffer and then copied out in reverse.
        /// minDigit pads with leading zeros, so Append(5, 3) gives "005".
        /// </summary>
        public FixedString Append(long value,int minDigit)
        {
            long r = 0;
            long n = value < 0 ? -value : value;
            int i = 0;
            do
            {
                r = n % 10;
                n = n / 10;
                if (r < 10)
                {
                    _buffer[i++] = (char)(r + '0');
                }
                else
                {
                    _buffer[i++] = (char)(r - 10 + 'A');
                }
            }
            while (--minDigit > 0 || n > 0);
            if (value < 0)
            {
                _buffer[i++] = '-';
            }
            while(i > 0)
            {
                _stringBuilder.Append(_buffer[--i]);
            }
            return this;
        }

        /// <summary>
        /// The integer part is appended first. The fraction is rounded to 6 digits and trailing
        /// zeros are removed. For example, 2.5 gives 500000, then 5 with digit = 1, producing
        /// "2.5".
        /// </summary>
        public FixedString Append(double value)
        {
            value = Math.Round(value, 6);
            double f = value % 1;
            value = (int)value;
            Append((long)value);


            UInt32 fi = (UInt32)Math.Round((f < 0 ? -f : f) * 1000000);
            if (fi != 0)
            {
                int digit = 6;
                while (fi % 10 == 0)
                {
                    fi /= 10;
                    digit--;
                }
                Append('.');
                // digit keeps leading zeros of the fraction. For example, 0.05 gives 50000, then 5
                // with digit = 2, producing ".05".
                Append(fi,digit);
            }
            return this;
        }

        public FixedString Append(string value)
        {
            _stringBuilder.Append(value);
            return this;
        }
    }
}
