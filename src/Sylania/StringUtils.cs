/*
 * String helpers, most of which build their result with a pooled StringBuilder. GetBuilder takes
 * one from _sbs or makes a new one, and ReturnValue (or Free) clears it and puts it back.
 * _ReplaceEx expands brace groups in templates, including conditional groups of the form
 * {cond?yes:no}. The file also caches the strings for 0 to 99 and parses numbers with a fallback.
 * It maps characters to letters using code page 936, which the static constructor makes available
 * by registering CodePagesEncodingProvider.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using IFix.Core;
using UnityEngine;

namespace Sylania
{
    public static class StringUtils
    {
        public const int DigitsStrMax = 100;

        /// <summary>
        /// Pool of cleared builders. Returned builders go to the back and GetBuilder takes from the
        /// front. A builder must not be used after it is returned, since the next GetBuilder may
        /// hand it out again.
        /// </summary>
        static LinkedList<StringBuilder> _sbs = new LinkedList<StringBuilder>();

        static string[] _digits;
        static StringUtils()
        {
            // This must run before Encoding.GetEncoding(936) in _GetCharSpell. Without it,
            // runtimes that have no built-in code pages fail that lookup.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            _digits = new string[DigitsStrMax];
            for (int i = 0; i < DigitsStrMax; i++)
            {
                _digits[i] = i.ToString();
            }
        }

        public static string GetDigitString(int val)
        {
            // For example, 7 gives the cached "7", while -1 or 100 fall through to a new ToString.
            return val >= 0 && val < DigitsStrMax ? _digits[val] : val.ToString();
        }

        public static string GetChineseSpell(string strText)
        {
            // Each character is mapped on its own and the results are joined in order. An empty
            // input returns an empty string, and a null input throws at Length.
            int len = strText.Length;
            string myStr = string.Empty;
            for (int i = 0; i < len; i++)
            {
                myStr += _GetCharSpell(strText.Substring(i, 1));
            }
            return myStr;
        }

        private static string _GetCharSpell(string cnChar)
        {
            byte[] array = new byte[2];

            // The array is replaced by the encoder's output, so its length shows whether the
            // character took one byte or two. One-byte characters are returned unchanged.
            array = Encoding.GetEncoding(936).GetBytes(cnChar);
            //判断是否位中文还是英文（汉字为两个字节）
            if (array.Length > 1)
            {
                int i = (short)(array[0]);
                int j = (short)(array[1]);
                // k is first byte * 256 + second byte. For example, bytes 200 and 10 give 51210.
                int k = i << 8;
                k += j;

                int[] value =
                {
                    45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 
                    49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 
                    52698,52698,52698,52980,53689,54481
                };
                // value holds 26 ascending lower bounds. Index i matches when value[i] <= k <
                // value[i+1], and 55290 closes the last range. Equal neighbouring entries make
                // empty ranges, so those indices never match. For example, 51210 lies between
                // value[16]=50906 and value[17]=51387, so i=16. A k below 45217 or at 55290 and
                // above returns the character unchanged.
                for (i = 0; i < 26; i++)
                {
                    int max = 55290;

                    if (i != 25)
                    {
                        max = value[i + 1];
                    }

                    if (value[i] <= k && k < max)
                    {
                        // Decodes the single byte 65 + i, which gives "A" for i = 0 up to "Z" for
                        // i = 25.
                        return Encoding.Default.GetString(new[] { (byte)(65 + i) });
                    }
                }
                return cnChar;
            }
            return cnChar;
        }

        public static string GetSignVars(int val, string expr)
        {
            // expr "a/b" picks a for val >= 0 and b for negative values; "a/b/c" picks by
            // positive, zero or negative. Negative values are shown as their magnitude. For
            // example, (-5, "+/-") gives "-5" and (0, "up/even/down") gives "even0". Any other
            // part count gives "(EXPR_ERROR:expr)". For int.MinValue, -val overflows and stays
            // negative.
            string[] vars = expr.Split('/');
            if (vars.Length == 2)
            {
                if (val >= 0)
                {
                    return vars[0] + val;
                }
                else
                {
                    return vars[1] + (-val);
                }
            }
            else if (vars.Length == 3)
            {
                if (val > 0)
                {
                    return vars[0] + val;
                }
                else if (val == 0)
                {
                    return vars[1] + val;
                }
                else
                {
                    return vars[2] + (-val);
                }
            }
            else
            {
                return Combine("(EXPR_ERROR:", expr, ")");
            }
        }

        /// <summary>
        /// Each {...} group is passed to handler. A group that holds '?' is treated as conditional,
        /// and with no expr its false branch is used.
        /// </summary>
        public static string Replace(string text, Func<string, string> handler)
        {
            int _0 = 0;
            int _1 = 0;
            StringBuilder builder = GetBuilder();
            // The marker positions that a top-level call fills in are not used.
            _ReplaceEx(text, 0, text.Length, ref _0, ref _1, builder, handler, null);
            return ReturnValue(builder);
        }

        public static string ReplaceEx(string text, Func<string, string> handler, Func<string, bool> expr)
        {
            int _0 = 0;
            int _1 = 0;
            StringBuilder builder = GetBuilder();
            _ReplaceEx(text, 0, text.Length, ref _0, ref _1, builder, handler, expr);
            return ReturnValue(builder);            
        }

        /// <summary>
        /// Copies characters into builder until a '}' or the end of the text, and returns the index
        /// it stopped at. It records the builder position of the last '?' in _0 and of the last ':'
        /// in _1 at this level. These positions index straight into the group's own text, because
        /// each group has its own builder.
        /// </summary>
        private static int _ReplaceEx(string text, int index, int length, ref int _0, ref int _1, StringBuilder builder, Func<string, string> handler, Func<string, bool> expr)
        {
            for (; index < length; ++index)
            {
                char chr = text[index];
                switch (chr)
                {
                    case '{':
                        StringBuilder sub = GetBuilder();
                        int _st = -1;
                        int _ed = -1;
                        // The return value is the index of the closing '}', and the loop's ++index
                        // moves past it. Inner groups are expanded before the outer one is looked
                        // at. An unclosed '{' takes the rest of the text as its group.
                        index = _ReplaceEx(text, index + 1, length, ref _st, ref _ed, sub, handler, expr);
                        string str = ReturnValue(sub);
                        // The text before '?' is the condition. "{vip?Gold:Plain}" appends "Gold"
                        // when expr("vip") is true and "Plain" otherwise. With no ':', the false
                        // case appends nothing. The last ':' splits the branches, so "{a?b:c:d}"
                        // gives "b:c" or "d".
                        if (_st != -1)
                        {
                            string strExpr = str.Substring(0, _st);
                            if (expr != null && expr(strExpr))
                            {
                                if (_ed != -1)
                                {
                                    string strTrue = str.Substring(_st + 1, _ed - _st - 1);
                                    builder.Append(strTrue);
                                }
                                else
                                {
                                    string strTrue = str.Substring(_st + 1);
                                    builder.Append(strTrue);
                                }
                            }
                            else
                            {
                                if (_ed != -1)
                                {
                                    string strFalse = str.Substring(_ed + 1);
                                    builder.Append(strFalse);
                                }
                            }
                        }
                        else
                        {
                            builder.Append(handler(str));
                        }
                        break;
                    case '?':
                        _0 = builder.Length;
                        builder.Append(chr);
                        break;
                    case ':':
                        _1 = builder.Length;
                        builder.Append(chr);
                        break;
                    case '}':
                        // The '}' itself is not copied. At top level an unmatched '}' ends the
                        // scan, so the rest of the text is dropped.
                        return index;
                    default:
                        builder.Append(chr);
                        break;
                }
            }
            return index;
        }

        public static string AsString<T>(string fmt, T value)
        {
            StringBuilder builder = GetBuilder();
            builder.AppendFormat(fmt, value);
            return ReturnValue(builder);
        }

        public static string AsString<T>(T value)
        {
            StringBuilder builder = GetBuilder();
            builder.Append(value);
            return ReturnValue(builder);
        }

        [IDTag(0)]
        public static float Parse(string val, float defVal)
        {
            float result;
            // TryParse uses the current culture. Invalid, null or out-of-range text gives defVal,
            // so Parse("12x", 3f) returns 3.
            return float.TryParse(val, out result) ? result : defVal;
        }

        [IDTag(1)]
        public static int Parse(string val, int defVal)
        {
            int result;
            return int.TryParse(val, out result) ? result : defVal;
        }

        [IDTag(2)]
        public static double Parse(string val, double defVal)
        {
            double result;
            return double.TryParse(val, out result) ? result : defVal;
        }

        [IDTag(3)]
        public static short Parse(string val, short defVal)
        {
            short result;
            return short.TryParse(val, out result) ? result : defVal;
        }

        [IDTag(4)]
        public static long Parse(string val, long defVal)
        {
            long result;
            return long.TryParse(val, out result) ? result : defVal;
        }

        public static int GetArrayItem(int[] obj, int index)
        {
            // A null array or a bad index returns 0, which looks the same as a stored 0.
            return null != obj && index >= 0 && index < obj.Length ? obj[index] : 0;
        }

        public static string Combine<T1, T2>(T1 a1, T2 a2)
        {
            StringBuilder builder = GetBuilder();
            builder.Append(a1);
            builder.Append(a2);
            return ReturnValue(builder);
        }

        public static string Combine<T1, T2, T3>(T1 a1, T2 a2, T3 a3)
        {
            StringBuilder builder = GetBuilder();
            builder.Append(a1);
            builder.Append(a2);
            builder.Append(a3);
            return ReturnValue(builder);
        }

        public static string Combine<T1, T2, T3, T4>(T1 a1, T2 a2, T3 a3, T4 a4)
        {
            StringBuilder builder = GetBuilder();
            builder.Append(a1);
            builder.Append(a2);
            builder.Append(a3);
            builder.Append(a4);
            return ReturnValue(builder);
        }
        
        /// <summary>
        /// Every builder taken here must be given back once, through ReturnValue or Free. Giving
        /// one back twice puts it in the pool twice, and two callers could then share it.
        /// </summary>
        public static StringBuilder GetBuilder()
        {
            var n = _sbs.First;
            if (null != n)
            {
                _sbs.Remove(n);
                return n.Value;
            }
            return new StringBuilder();
        }

        public static void Free(StringBuilder sb)
        {
            // Setting Length to 0 clears the text but keeps the buffer, which is what makes
            // pooling worthwhile.
            sb.Length = 0;
            _sbs.AddLast(sb);
        }

        [IDTag(0)]
        public static string Format(string fmt, object value1)
        {
            StringBuilder builder = GetBuilder();
            builder.AppendFormat(fmt, value1);
            return ReturnValue(builder);
        }

        [IDTag(1)]
        public static string Format(string fmt, object value1, object value2)
        {
            StringBuilder builder = GetBuilder();
            builder.AppendFormat(fmt, value1, value2);
            return ReturnValue(builder);
        }

        [IDTag(2)]
        public static string Format(string fmt, object value1, object value2, object value3)
        {
            StringBuilder builder = GetBuilder();
            builder.AppendFormat(fmt, value1, value2, value3);
            return ReturnValue(builder);
        }

        [IDTag(3)]
        public static string Format(string fmt, params object[] values)
        {
            StringBuilder builder = GetBuilder();
            builder.AppendFormat(fmt, values);
            return ReturnValue(builder);
        }

        public static string ReturnValue(StringBuilder sb)
        {
            // The text is copied out before the builder is cleared and pooled.
            string ret = sb.ToString();
            sb.Length = 0;
            _sbs.AddLast(sb);
            return ret;
        }

        public static string Append(string val, string suffix)
        {
            // ("a.txt", ".txt") returns "a.txt" and ("a", ".txt") returns "a.txt". An empty suffix
            // always counts as present, and a null val throws.
            if (val.EndsWith(suffix))
            {
                return val;
            }
            return Combine(val, suffix);
        }

        public static string StripBOM(string text)
        {
            // Only one leading U+FEFF byte order mark is removed.
            if (string.IsNullOrEmpty(text) || text[0] != 0xfeff)
            {
                return text;
            }
            return text.Substring(1);
        }
        //ex:str="Hello {}，{}." 
        public static string strParamsFormat(string str, params object[] args)
        {
            // Matches '{', then any run of characters other than braces and spaces, then '}'. So
            // "{}" and "{0}" match but "{a b}" does not. Each match takes the next argument in
            // order, whatever it contains: "Hello {}, {}." with ("A","B") gives "Hello A, B.".
            string pattern = @"{([^{ }]*)}";
            int idx = 0;
            Regex reg = new Regex(pattern);

            return reg.Replace(str, m =>
            {
                // idx counts matches across this one call. Placeholders beyond the last argument
                // are logged and replaced with "", and spare arguments are ignored. A null
                // argument becomes "" because of the + string.Empty.
                if (idx < args.Length)
                {
                    return args[idx++] + string.Empty;
                }
                Debug.LogErrorFormat("strParamsFormat {0} {1} ", str, idx);
                return string.Empty;
            });
        }

        public static void Cleanup()
        {
            // Only the pooled builders are dropped. Builders handed out earlier can still come
            // back and refill the pool.
            _sbs.Clear();
        }
    }
}
