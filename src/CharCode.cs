/*
 * Static helpers for character and string work, mostly aimed at Japanese text and emoji.
 * Classification methods take an int so they can test both single UTF-16 units and full code
 * points built by GetSurrogatePair. Kana conversions rely on fixed Unicode code-point offsets
 * rather than lookup tables. GetLengthByte defines a display width: 1 for halfwidth characters and
 * for each surrogate half, 0 for variation selectors, and 2 otherwise. GetStringLengthByte and
 * GetLeftByteString add up that width. RemoveEmoji combines the surrogate helpers with IsEmoji and
 * IsVariationSelector.
 */
using System;

namespace Briletro
{
    public static class CharCode
    {
        /// <summary>
        /// Char.ToLower and Char.ToUpper without a culture argument follow the current culture, so
        /// results can differ between locales, for example for 'I' under Turkish casing.
        /// </summary>
        public static char ToLower(char c)
        {
            return Char.ToLower(c);
        }

        public static char ToUpper(char c)
        {
            return Char.ToUpper(c);
        }

        public static bool IsLower(char c)
        {
            return Char.IsLower(c);
        }

        public static bool IsUpper(char c)
        {
            return Char.IsUpper(c);
        }

        /// <summary>
        /// True for ASCII (0x00–0x7F) and for the halfwidth katakana and punctuation range
        /// 0xFF61–0xFF9F; the lower bound there is exclusive, so 0xFF60 is not counted.
        /// </summary>
        public static bool IsHankaku(int c)
        {
            return (c >= 0 && c <= 0x7F) || (c > 0xFF60 && c <= 0xFF9F);
        }

        public static bool IsHighSurrogate(int c)
        {
            return (0xD800 <= c && c <= 0xDBFF);
        }

        public static bool IsLowSurrogate(int c)
        {
            return (0xDC00 <= c && c <= 0xDFFF);
        }

        /// <summary>
        /// Combines the UTF-16 pair at index and index+1 into one code point. index+1 must be
        /// inside the string. For example, 0xD83D followed by 0xDE00 gives ((0x3D &lt;&lt; 10) |
        /// 0x200) + 0x10000 = 0x1F600.
        /// </summary>
        public static int GetSurrogatePair(string s, int index)
        {
            int h = s[index];
            int l = s[index + 1];
            return (((h & 0x3FF) << 10) | (l & 0x3FF)) + 0x10000;
        }

        /// <summary>
        /// This and GetLowSurrogate reverse GetSurrogatePair for code points of 0x10000 and above.
        /// For 0x1F600, subtracting 0x10000 leaves 0xF600; shifting right by 10 gives 0x3D, so the
        /// high half is 0xD83D, and masking with 0x3FF gives 0x200, so the low half is 0xDE00.
        /// </summary>
        public static char GetHighSurrogate(int c)
        {
            char h = (char)((c - 0x10000) >> 10);
            return (char)(h + 0xD800);
        }

        public static char GetLowSurrogate(int c)
        {
            char l = (char)((c - 0x10000) &0x3FF);
            return (char)(l + 0xDC00);
        }

        /// <summary>
        /// Char.ConvertFromUtf32 throws for surrogate code points and for values above 0x10FFFF,
        /// which is why RemoveEmoji replaces unpaired halves before calling it.
        /// </summary>
        public static string ConvertFromUtf32(int c)
        {
            return Char.ConvertFromUtf32(c);
        }

        /// <summary>
        /// Covers the Mongolian free variation selectors, the basic selectors U+FE00–FE0F, and the
        /// supplementary selectors U+E0100–E01EF. The supplementary range can only match a full
        /// code point, not a single UTF-16 unit.
        /// </summary>
        public static bool IsVariationSelector(int c)
        {
            if (0x180B <= c && c <= 0x180D)
                return true;

            if (0xFE00 <= c && c <= 0xFE0F)
                return true;

            if (0xE0100 <= c && c <= 0xE01EF)
                return true;

            return false;
        }

        public static bool IsCombiningCharacter(int c)
        {
            if (c == 0x3099) // HIRAGANA-KATAKANA COMBINING VOICED SOUND MARK.
                return true;

            if (c == 0x309A) // HIRAGANA-KATAKANA COMBINING SEMI-VOICED SOUND MARK.
                return true;

            return false;
        }

        /// <summary>
        /// Only unaccented Latin letters match, in ASCII and in the fullwidth forms block; letters
        /// such as 'é' return false.
        /// </summary>
        public static bool IsAlphabet(int c)
        {
            if (0x61 <= c && c <= 0x7A) // LOWER CASE a-z
                return true;

            if (0x41 <= c && c <= 0x5A) // UPPER CASE A-Z
                return true;

            if (0xFF41 <= c && c <= 0xFF5A) // FULL WIDTH LOWER CASE a-z
                return true;

            if (0xFF21 <= c && c <= 0xFF3A) // FULL WIDTH UPPER CASE A-Z
                return true;

            return false;
        }

        /// <summary>
        /// Each listed large kana sits one code point after its small form, so decrementing gives
        /// the small form; for example, 'あ' U+3042 becomes 'ぁ' U+3041. Any other character is
        /// returned unchanged. JapaneseToUpper below reverses this for the same twenty pairs.
        /// </summary>
        public static char JapaneseToLower(char c)
        {
            switch (c)
            {
                case 'あ':
                case 'い':
                case 'う':
                case 'え':
                case 'お':
                case 'ア':
                case 'イ':
                case 'ウ':
                case 'エ':
                case 'オ':
                case 'や':
                case 'ゆ':
                case 'よ':
                case 'ヤ':
                case 'ユ':
                case 'ヨ':
                case 'つ':
                case 'わ':
                case 'ツ':
                case 'ワ':
                    c--;
                    break;
            }
            return c;
        }

        public static char JapaneseToUpper(char c)
        {
            switch (c)
            {
                case 'ぁ':
                case 'ぃ':
                case 'ぅ':
                case 'ぇ':
                case 'ぉ':
                case 'ァ':
                case 'ィ':
                case 'ゥ':
                case 'ェ':
                case 'ォ':
                case 'ゃ':
                case 'ゅ':
                case 'ょ':
                case 'ャ':
                case 'ュ':
                case 'ョ':
                case 'っ':
                case 'ゎ':
                case 'ッ':
                case 'ヮ':
                    c++;
                    break;
            }
            return c;
        }

        /// <summary>
        /// True only for the precomposed dakuten forms of the ka, sa, ta and ha rows in both
        /// hiragana and katakana. A base kana followed by a separate U+3099 mark is not detected
        /// here.
        /// </summary>
        public static bool IsVoicedConsonant(char c)
        {
            switch (c)
            {
                case 'が':
                case 'ぎ':
                case 'ぐ':
                case 'げ':
                case 'ご':
                case 'ざ':
                case 'じ':
                case 'ず':
                case 'ぜ':
                case 'ぞ':
                case 'だ':
                case 'ぢ':
                case 'づ':
                case 'で':
                case 'ど':
                case 'ガ':
                case 'ギ':
                case 'グ':
                case 'ゲ':
                case 'ゴ':
                case 'ザ':
                case 'ジ':
                case 'ズ':
                case 'ゼ':
                case 'ゾ':
                case 'ダ':
                case 'ヂ':
                case 'ヅ':
                case 'デ':
                case 'ド':
                case 'ば':
                case 'び':
                case 'ぶ':
                case 'べ':
                case 'バ':
                case 'ビ':
                case 'ブ':
                case 'ベ':
                case 'ぼ':
                case 'ボ':
                    return true;
            }
            return false;
        }

        /// <summary>
        /// In the ka, sa, ta and ha rows, the dakuten form follows its base one code point later,
        /// so 'か' U+304B becomes 'が' U+304C. Characters outside the list come back unchanged.
        /// </summary>
        public static char ToVoicedConsonant(char c)
        {
            switch (c)
            {
                case 'か':
                case 'き':
                case 'く':
                case 'け':
                case 'こ':
                case 'さ':
                case 'し':
                case 'す':
                case 'せ':
                case 'そ':
                case 'た':
                case 'ち':
                case 'つ':
                case 'て':
                case 'と':
                case 'カ':
                case 'キ':
                case 'ク':
                case 'ケ':
                case 'コ':
                case 'サ':
                case 'シ':
                case 'ス':
                case 'セ':
                case 'ソ':
                case 'タ':
                case 'チ':
                case 'ツ':
                case 'テ':
                case 'ト':
                case 'は':
                case 'ひ':
                case 'ふ':
                case 'へ':
                case 'ハ':
                case 'ヒ':
                case 'フ':
                case 'ヘ':
                case 'ほ':
                case 'ホ':
                    c++;
                    break;
            }
            return c;
        }

        public static bool IsSemiVoicedConsonant(char c)
        {
            switch (c)
            {
                case 'ぱ':
                case 'ぴ':
                case 'ぷ':
                case 'ぺ':
                case 'パ':
                case 'ピ':
                case 'プ':
                case 'ペ':
                case 'ぽ':
                case 'ポ':
                    return true;
            }
            return false;
        }

        /// <summary>
        /// In the ha row, the handakuten form is two code points after the base, one past the
        /// dakuten form, so 'は' U+306F becomes 'ぱ' U+3071.
        /// </summary>
        public static char ToSemiVoicedConsonant(char c)
        {
            switch (c)
            {
                case 'は':
                case 'ひ':
                case 'ふ':
                case 'へ':
                case 'ハ':
                case 'ヒ':
                case 'フ':
                case 'ヘ':
                case 'ほ':
                case 'ホ':
                    c++;
                    c++;
                    break;
            }
            return c;
        }

        public static bool IsDoubleConsonant(char c)
        {
            switch (c)
            {
                case 'っ':
                case 'ッ':
                    return true;
            }
            return false;
        }

        public static bool IsSyllabic(char c)
        {
            switch (c)
            {
                case 'ん':
                case 'ン':
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The shift of 96 maps each hiragana from ぁ to ん onto the katakana at the same position;
        /// for example, 'か' U+304B becomes 'カ' U+30AB. Characters outside that range, including the
        /// long vowel mark, are copied as they are.
        /// </summary>
        public static string HiraganaToKatakana(string s)
        {
            string result = String.Empty;
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                // 探すひらがなUnicode（ぁ～ん）
                if (ch >= 12353 && ch <= 12435)
                {
                    // +(カタカナUnicode- ひらがなUnicode）デコードで足し算する
                    result += (char)(ch + (12449 - 12353));
                }
                else
                {
                    result += ch;
                }
            }
            return result;
        }

        /// <summary>
        /// Reverses HiraganaToKatakana over ァ to ン with the same shift of 96. Katakana past ン, such
        /// as ヴ, are left unchanged.
        /// </summary>
        public static string KatakanaToHiragana(string s)
        {
            string result = String.Empty;
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                // ァ～ンまで
                if (ch >= 12449 && ch <= 12531) result += (char)(ch + (12353 - 12449));
                else result += ch;
            }
            return result;
        }

        public static string TrimEnd(string s)
        {
            return s.TrimEnd();
        }

        /// <summary>
        /// Returns 0–9 for '0'–'9' and 10–15 for 'a'–'f' or 'A'–'F' after lowercasing. Any other
        /// character gives -1, which the string overload uses as its stop signal.
        /// </summary>
        public static int HexToInt(int c)
        {
            if (c >= '0' && c <= '9')
            {
                c -= '0';
            }
            else
            {
                c = Char.ToLower((char)c);
                if (c >= 'a' && c <= 'f')
                {
                    c = (c - 'a') + 10;
                }
                else
                {
                    return -1;
                }
            }
            return c;
        }

        /// <summary>
        /// Reads hex digits left to right and stops at the first character that is not a hex digit,
        /// keeping what it has read so far; for example, "1Fz9" gives 31. An empty string gives 0.
        /// </summary>
        public static int HexToInt(string s)
        {
            int result = 0;
            int d = 0;
            for (int i = 0; i < s.Length; i++)
            {
                d = HexToInt(s[i]);
                if (d < 0)
                {
                    break;
                }
                result = result * 16 + d;
            }
            return result;
        }

        /// <summary>
        /// Convert.ToString with base 16 writes lowercase digits and uses the two's-complement form
        /// for negatives, so 255 gives "0xff" and -1 gives "0xffffffff".
        /// </summary>
        public static string IntToHex(int value)
        {
            return "0x" + Convert.ToString(value, 16);
        }

        /// <summary>
        /// Treats each char as one byte, keeping only its low 8 bits, so the input is expected to
        /// hold raw UTF-8 bytes, one per char. Those bytes are decoded as UTF-8 and returned as a
        /// normal .NET string.
        /// </summary>
        public static string UTF8ToUTF16(string str)
        {
            byte[] oldBytes = new byte[str.Length];

            for (int i = 0; i < str.Length; ++i)
            {
                oldBytes[i] = (byte)str[i];
            }

            // utf-8からutf-16へ変換
            byte[] newBytes = System.Text.Encoding.Convert(System.Text.Encoding.UTF8, System.Text.Encoding.Unicode, oldBytes);

            // .Netの文字列に変換（UTF-16）
            str = System.Text.Encoding.Unicode.GetString(newBytes);
            return str;
        }

        /// <summary>
        /// Because each half of a surrogate pair counts 1, a supplementary character adds up to 2,
        /// the same as other full-width characters. Only the BMP variation selectors can reach the
        /// zero case when called one UTF-16 unit at a time.
        /// </summary>
        public static int GetLengthByte(int c)
        {
            if (IsHankaku(c)) return 1;

            if (IsHighSurrogate(c) || IsLowSurrogate(c)) return 1;

            if (IsVariationSelector(c)) return 0;

            return 2;
        }

        /// <summary>
        /// Sums GetLengthByte over UTF-16 units; for example, "aあ" gives 1 + 2 = 3.
        /// </summary>
        public static int GetStringLengthByte(string s)
        {
            int result = 0;
            for (int i = 0; i < s.Length; ++i)
            {
                result += GetLengthByte(s[i]);
            }
            return result;
        }

        /// <summary>
        /// Compares char by char with no culture rules, so the result does not depend on locale. An
        /// empty value always matches, and a null argument throws when its Length is read.
        /// </summary>
        public static bool StartsWith(string s, string value)
        {
            int lenS = s.Length;
            int lenValue = value.Length;
            if (lenS < lenValue)
            {
                return false;
            }
            for (int i = 0; i < lenValue; ++i)
            {
                if (s[i] != value[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same ordinal comparison as StartsWith, but it walks both strings from their last
        /// characters backwards.
        /// </summary>
        public static bool EndsWith(string s, string value)
        {
            int lenS = s.Length;
            int lenValue = value.Length;
            if (lenS < lenValue)
            {
                return false;
            }
            for (int i = 0; i < lenValue; ++i)
            {
                if (s[lenS - 1 - i] != value[lenValue - 1 - i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Tests one code point against the block 0x1D000–0x1F9FF and a set of BMP symbols and
        /// single characters. It expects a full code point, so callers must first join surrogate
        /// pairs, as RemoveEmoji does.
        /// </summary>
        public static bool IsEmoji(int c)
        {
            if (0x1D000 <= c && c <= 0x1F9FF)
                return true;

            if (c == 0x00A9 || c == 0x00AE)
                return true;

            if (c == 0x203C || c == 0x2049)
                return true;

            if (c == 0x2122 || c == 0x2139)
                return true;

            if ((0x2194 <= c && c <= 0x2199) || (0x21A9 <= c && c <= 0x21AA))
                return true;

            if ((0x231A <= c && c <= 0x231B) || (0x23E9 <= c && c <= 0x23F3)
                || (0x23F8 <= c && c <= 0x23FA) || (c == 0x2328 || c == 0x23CF))
                return true;


            if ((0x25AA <= c && c <= 0x25AB) || (0x25FB <= c && c <= 0x25FE)
                || (c == 0x25B6 || c == 0x25C0))
                return true;

            if ((0x2600 <= c && c <= 0x2604) || (0x2614 <= c && c <= 0x2615)
               || (0x2622 <= c && c <= 0x2623) || (0x262E <= c && c <= 0x262F)
               || (0x2638 <= c && c <= 0x263A) || (0x2648 <= c && c <= 0x2653)
               || (0x2665 <= c && c <= 0x2666) || (0x2692 <= c && c <= 0x2694)
               || (0x2696 <= c && c <= 0x2697) || (0x269B <= c && c <= 0x269C)
               || (0x26A0 <= c && c <= 0x26A1) || (0x26AA <= c && c <= 0x26AB)
               || (0x26B0 <= c && c <= 0x26B1) || (0x26BD <= c && c <= 0x26BE)
               || (0x26C4 <= c && c <= 0x26C5) || (0x26CE <= c && c <= 0x26CF)
               || (0x26D3 <= c && c <= 0x26D4) || (0x26E9 <= c && c <= 0x26EA)
               || (0x26F0 <= c && c <= 0x26F5) || (0x26F7 <= c && c <= 0x26FA)
               || (c == 0x260E || c == 0x2611 || c == 0x2618 || c == 0x261D
                   || c == 0x2620 || c == 0x2626 || c == 0x262A || c == 0x2660
                   || c == 0x2663 || c == 0x2668 || c == 0x267B || c == 0x267F
                   || c == 0x2699 || c == 0x26C8 || c == 0x26D1 || c == 0x26FD))
                return true;

            if ((0x2708 <= c && c <= 0x270D) || (0x2733 <= c && c <= 0x2734)
                || (0x2753 <= c && c <= 0x2755) || (0x2763 <= c && c <= 0x2764)
                || (0x2795 <= c && c <= 0x2797)
                || (c == 0x2702 || c == 0x2705 || c == 0x270F || c == 0x2712
                    || c == 0x2714 || c == 0x2716 || c == 0x271D || c == 0x2721
                    || c == 0x2728 || c == 0x2744 || c == 0x2747 || c == 0x274C
                    || c == 0x274E || c == 0x2757 || c == 0x27A1 || c == 0x27B0
                    || c == 0x27BF))
                return true;

            if (c == 0x3030 || c == 0x303D)
                return true;

            if (c == 0x3297 || c == 0x3299)
                return true;

            if (0x2934 <= c && c <= 0x2935)
                return true;

            if ((0x2B05 <= c && c <= 0x2B07) || (0x2B1B <= c && c <= 0x2B1C)
                || (c == 0x2B50 || c == 0x2B55))
                return true;

            return false;
        }

        // 絵文字を削除する（配列操作せずに文字列を作る）
        public static string RemoveEmoji(string s)
        {
            // The builder starts at the input length because the output can never be longer: each
            // kept unit or pair adds at most the same number of chars back.
            System.Text.StringBuilder result = new System.Text.StringBuilder(s.Length);
            for (int i = 0; i < s.Length; ++i)
            {
                int c = (int)s[i];

                if (IsHighSurrogate(c))
                {
                    // 壊れたサロゲートペアは「?」に変換する
                    c = 0x3f;
                    // The bounds check comes before s[i + 1] so that a high surrogate at the end
                    // of the string becomes '?' instead of throwing.
                    if (i+1 < s.Length && IsLowSurrogate(s[i + 1]))
                    {
                        c = GetSurrogatePair(s, i);
                        // Skips the low half that was just combined, so it is not read again as an
                        // unpaired surrogate.
                        ++i;
                    }
                }
                else if (IsLowSurrogate(c))
                {
                    // 壊れたサロゲートペアは「?」に変換する
                    c = 0x3f;
                }
                
                if (IsVariationSelector(c) || IsEmoji(c))
                    continue;
                result.Append(ConvertFromUtf32(c));
            }
            return result.ToString();
        }

        // メッセージを枠にあうようにカットする（切り詰める）
        public static string GetLeftByteString(string s , int n)
        {
            // Returns the longest prefix whose summed GetLengthByte is at most n. For example,
            // with "aあい" and n = 4, the running totals are 1, 3 and then 5, so it cuts before 'い'
            // and returns "aあ". With n = 0, it returns an empty string unless the text starts with
            // zero-width characters.
            int byteCount = 0;
            for(int i=0;i<s.Length;++i)
            {
                byteCount += GetLengthByte(s[i]);
                if (byteCount > n)
                {
                    return s.Substring(0, i);
                }
            }
            return s;
        }
    }
}
