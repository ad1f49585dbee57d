/*
 * Static helpers used across the ad code: a caller-location logger built on StackTrace, bitwise
 * flag tests, conversions between Color and hex or packed integer values, substring and joining
 * helpers, an exception wrapper and a text-encoding guesser. GetCode works in stages and returns
 * at the first decisive one: binary and UTF-16 detection, plain ASCII, JIS escape sequences, then
 * a score per multibyte encoding where the strict highest wins.
 */
using System;
using System.Text;
using System.IO;
using System.Globalization;
using System.Diagnostics;
using UnityEngine;


namespace AdExtension
{
    public static class AdExtensions
    {
        public static void MethodCall()
        {
            MethodCall(null, 2);
        }

        public static void MethodCall(string value, int frame = 1)
        {
            // Frame 1 is the method that called this overload, frame 2 the caller of the
            // parameterless one. File and line come from debug symbols, so without them the line
            // is 0 and the name is empty.
            var st = new StackTrace(true);
            var sf = st.GetFrame(frame);

            // 行番号
            var line = sf.GetFileLineNumber();

            //実行時のファイル名
            var filePath = sf.GetFileName();
            var fileName = Path.GetFileName(filePath);

            if (string.IsNullOrEmpty(value))
            {
                value = string.Empty;
            }
            var message = StringBuild(fileName, ":", value, "(", line, ")");
            // Goes through AdDebug.Log, so nothing is written outside debug builds.
            AdDebug.Log(message);
        }

        /// <summary>
        /// True when the two values share any set bit, not only when all of arg_flag's bits are
        /// present: 0b0110 against 0b0011 gives true, and a zero flag always gives false. Widening
        /// both sides to Int64 lets enums of any integer size be compared.
        /// </summary>
        public static bool HasFlag(this Enum _this, Enum arg_flag)
        {
            return ((Convert.ToInt64(_this) & Convert.ToInt64(arg_flag)) != 0);
        }

        public static bool HasFlag(this int _this, int flag)
        {
            return ((_this & flag) != 0);
        }

        /// <summary>
        /// Each channel is scaled to 0–255, floored and printed as two uppercase hex digits; alpha
        /// is dropped. Example: (1, 0.5, 0) gives 255, 127, 0 and so "#FF7F00".
        /// </summary>
        public static string ColorToUInt(this Color _this)
        {
            var r = Mathf.FloorToInt(_this.r * 255);
            var g = Mathf.FloorToInt(_this.g * 255);
            var b = Mathf.FloorToInt(_this.b * 255);
            return string.Format("#{0:X2}{1:X2}{2:X2}", r, g, b);
        }

        public static Color ColorCodeToColor(this int _this)
        {
            const float RGBmin = 0/255f;
            const float RGBmax = 255f;
            const float RGBdiff = (255/255 - RGBmin)/RGBmax;

            var color = Color.black;
            // 255/255 is integer division, so RGBdiff is 1/255 and each byte maps to 0–1. Bits
            // 16–23 give red, 8–15 green and 0–7 blue, and higher bits are ignored; e.g. 0xFF8000
            // gives r 1, g about 0.502, b 0, with alpha forced to 1.
            color.r = RGBdiff * ((_this >> 16) & 0xff);
            color.g = RGBdiff * ((_this >> 8) & 0xff);
            color.b = RGBdiff * (_this & 0xff);
            color.a = 1;
            return color; 
        }

        /// <summary>
        /// Returns at the first substring found, matched case-sensitively; an empty list gives
        /// false and a null element throws ArgumentNullException.
        /// </summary>
        public static bool MultipleContains(this string _this, params string[] str)
        {
            for (var i = 0; i < str.Length; i++)
            {
                if (_this.Contains(str[i]))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Null elements append nothing and others append their ToString, so StringBuild("a", 1,
        /// null) gives "a1".
        /// </summary>
        public static string StringBuild(params object[] objects)
        {
            var builder = new StringBuilder();
            for(var i = 0;i<objects.Length;i++)
            {
                builder.Append(objects[i]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Any exception from action, an AdException included, is rethrown as a new AdException
        /// holding it as InnerException. finallyaction runs whether or not action threw, before the
        /// wrapped exception leaves this method.
        /// </summary>
        public static void ExceptionCheck(Action action, Action finallyaction)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                throw new AdException("Ad Exception", e);
            }
            finally
            {
                if(finallyaction != null)
                {
                    finallyaction();
                }
            }
        }

           public static void ExceptionCheck(Action action)
        {
            ExceptionCheck(action, null);
        }

        /// <summary>
        /// 文字列をタイトルケースにを返す
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static string ToTitleCase(this string self)
        {
            // Follows the current culture, and words written wholly in capitals are kept, so
            // "hello WORLD" becomes "Hello WORLD".
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(self);
        }

        /// <summary>
        /// 文字エンコーディングを調べる
        /// JIS -> ISO-2022-JP
        /// EUC -> EUC-JP
        /// SJIS -> Shift_JIS
        /// BOMなし UTF8 -> UTF-8
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static System.Text.Encoding GetCode(byte[] bytes)
        {
            const byte JIS_ESC = 0x1B;
            const byte SJIS_C1_FROM = 0x81;
            const byte SJIS_C1_TO = 0x9F;
            const byte SJIS_C2ALNUM_FISRT = 0x40;
            const byte EUC_C_MIN = 0xA1;
            const byte EUC_C_MAX = 0xFE;
            const byte EUC_KANA_FIRST = 0x8E;
            const byte EUC_JIS212_FIRST = 0x8F;
            const byte UTF8_1_MIN = 0xC0;
            const byte UTF8_1_MAX = 0xDF;
            const byte UTF8_2_MIN = 0xE0;

            // An empty array skips every loop and reaches the ASCII check, so it returns
            // Encoding.ASCII.
            var length = bytes.Length;
            byte c1, c2, c3, c4;
            var isBinary = false;
            for (var i = 0; i < length; i++)
            {
                c1 = bytes[i];
                // A zero byte followed by a 7-bit byte is read as UTF-16 little-endian and returns
                // Encoding.Unicode at once. Example: 41 00 42 00 meets the zero at index 1 with 42
                // after it, so the result is Unicode.
                if (c1 <= 0x06 || c1 == 0x7F || c1 == 0xFF)
                {
                    //'binary'
                    isBinary = true;
                    if ((c1 == 0x00) && (i < length - 1) && (bytes[i + 1] <= 0x7F))
                    {
                        return System.Text.Encoding.Unicode;
                    }
                }
            }
            // Binary bytes without that zero pattern give null; 41 00 does, because its zero is
            // last.
            if (isBinary == true)
            {
                return null;
            }

            //SJIS、EUC、UTF8の評価を進める間でも、JISは可能性があるため、ここで調べておく
            var bJis = true;
            // Every byte below 0x80 with no escape byte means plain ASCII; an escape byte sends
            // even 7-bit data on to the sequence scan.
            for (var i = 0; i < length; i++)
            {
                c1 = bytes[i];
                if (c1 == JIS_ESC || 0x80 <= c1)
                {
                    bJis = false;
                    break;
                }
            }
            if (bJis == true)
            {
                return System.Text.Encoding.ASCII;
            }

            /* エスケープシーケンスが出たら、それは、JIS */
            for (var i = 0; i < length - 2; i++)
            {
                c1 = bytes[i];
                c2 = bytes[i + 1];
                c3 = bytes[i + 2];
                if (c1 == JIS_ESC) //エスケープシーケンス
                {
                    if (c2 == '$' && c3 == '@')
                    {
                        //'jis kanji 78'
                        return System.Text.Encoding.GetEncoding(50220);
                    }
                    else if (c2 == '$' && c3 == 'B')
                    {
                        //'jis 83'
                        return System.Text.Encoding.GetEncoding(50220);
                    }
                    else if (c2 == '(')
                    {
                        if (c3 == 'B' || c3 == 'J')
                        {
                            //'jis ascii'
                            return System.Text.Encoding.GetEncoding(50220);
                        }
                        else if (c3 == 'I')
                        {
                            //'jis kana'
                            return System.Text.Encoding.GetEncoding(50220);
                        }
                    }

                    if (i < length - 3)
                    {
                        c4 = bytes[i + 3];
                        if (c2 == '$' && c3 == '(' && c4 == 'D')
                        {
                            //'jis hojo'
                            return System.Text.Encoding.GetEncoding(50220);
                        }
                        else if ((i < length - 5 && c2 == '&' && c3 == '@' && c4 == JIS_ESC && bytes[i + 4] == '$' && bytes[i + 5] == 'B'))
                        {
                            //'jis 90'
                            return System.Text.Encoding.GetEncoding(50220);
                        }
                    }
                }
            }

            /*
            sjisPoint
            eucPoint
            utf8Point
            はコード決定の参考にするため、各コードの適合具合を計る
            */

            var sjisPoint = 0;
            var eucPoint = 0;
            var utf8Point = 0;

            /* S-JISらしさを調べる */
            for (var i = 0; i < length - 1; i++)
            {
                c1 = bytes[i];
                c2 = bytes[i + 1];
                if ((SJIS_C1_FROM <= c1 && c1 <= SJIS_C1_TO) || (0xE0 <= c1 && c1 <= 0xFC))
                {
                    if ((SJIS_C2ALNUM_FISRT <= c2 && c2 <= 0x7E) || (0x80 <= c2 && c2 <= 0xFC))
                    {
                        sjisPoint += 2;
                        i++;
                    }
                }
            }

            /* EUCらしさ(準漢字に先頭バイト、第１水準漢字に先頭バイト)を調べる */
            for (var i = 0; i < length - 1; i++)
            {
                c1 = bytes[i];
                c2 = bytes[i + 1];
                // Pairs are tried first; the three-byte form led by EUC_JIS212_FIRST is checked
                // only when no pair matched and a third byte exists.
                if ((EUC_C_MIN <= c1 && c1 <= EUC_C_MAX && EUC_C_MIN <= c2 && c2 <= EUC_C_MAX) || (c1 == EUC_KANA_FIRST && EUC_C_MIN <= c2 && c2 <= 0xDF)) /* EUC漢字 */
                {
                    eucPoint += 2;
                    i++;
                }
                else if (i < length - 2)
                {
                    c3 = bytes[i + 2];
                    if (c1 == EUC_JIS212_FIRST && EUC_C_MIN <= c2 && c2 <= EUC_C_MAX && EUC_C_MIN <= c3 && c3 <= EUC_C_MAX)
                    {
                        eucPoint += 3;
                        i += 2;
                    }
                }
            }

            /* UTF8らしさを調べる */
            for (var i = 0; i < length - 1; i++)
            {
                c1 = bytes[i];
                c2 = bytes[i + 1];
                // Leads C0–DF start two-byte forms and E0–EF three-byte forms, each followed by
                // continuation bytes 80–BF.
                if ((UTF8_1_MIN <= c1 && c1 <= UTF8_1_MAX) && (0x80 <= c2 && c2 <= 0xBF)) /* UTF8 */
                {
                    utf8Point += 2;
                    i += 1;
                }
                else if (i < length - 2)
                {
                    c3 = bytes[i + 2];
                    if ((UTF8_2_MIN <= c1 && c1 <= 0xEF) && (0x80 <= c2 && c2 <= 0xBF) && (0x80 <= c3 && c3 <= 0xBF))
                    {
                        utf8Point += 3;
                        i += +2;
                    }
                }
                /* 5バイト、6バイトと調べても良いが、実際は2バイトUTF8と3バイトUTF8で根負けすることがまず無いので、略 */
            }

            /* 結果行き */
            if (eucPoint > sjisPoint && eucPoint > utf8Point)
            {
                return System.Text.Encoding.GetEncoding(51932);
            }
            else if (sjisPoint > eucPoint && sjisPoint > utf8Point)
            {
                return System.Text.Encoding.GetEncoding(932);
            }
            else if (utf8Point > sjisPoint && utf8Point > eucPoint)
            {
                return System.Text.Encoding.UTF8;
            }
            return null;
        }
    }
}
