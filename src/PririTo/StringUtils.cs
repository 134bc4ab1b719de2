/*
 * Formats big integers with short-scale names. It finds the largest power of a thousand that fits
 * the number and divides by it.
 */
using System.Numerics;

namespace PririTo
{
    public static class StringUtils
    {
        private static string[] ShortScaleSymbol = new string[]
        {
        "Thousand",
        "Million",
        "Billion",
        "Trillion",
        "Quadrillion",
        "Quintillion",
        "Sextillion",
        "Septillion",
        "Octillion",
        "Nonillion",
        "Decillion"
        };

        /// <summary>
        /// Under a thousand the number shows whole, above it by its short-scale name, e.g. 1234567
        /// gives "1.23 Million".
        /// </summary>
        public static string GetNumStr(BigInteger num)
        {
            int index = -1;
            BigInteger unit = 1;
            // The loop stops at Decillion, so larger values show a big mantissa: 5×10^36 gives
            // "5000 Decillion". Abs lets negative numbers scale too.
            while (index + 1 < ShortScaleSymbol.Length && BigInteger.Abs(num) >= unit * 1000)
            {
                unit *= 1000;
                index++;
            }
            // Below a thousand in size the number prints as is. Otherwise the last line divides
            // with truncation toward zero, so -1500 gives "-1.5 Thousand" and 1000 gives "1
            // Thousand": "0.##" drops the zeros and the invariant culture keeps a point as the
            // separator.
            if (index < 0)
            {
                return num.ToString();
            }
            // Cut, not rounded, to two decimals, so 999999 stays "999.99 Thousand".
            return ((double)(num * 100 / unit) / 100).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + " " + ShortScaleSymbol[index];
        }

        public static string GetNumStr(long num)
        {
            return null;
        }

        public static string GetNumStr(float num)
        {
            return null;
        }

        public static int GetIntNumber(string strInput)
        {
            return 0;
        }

        public static bool IsNumber(string strInput)
        {
            return false;
        }

        public static bool IsPhoneNumber(string strInput)
        {
            return false;
        }

        /// <summary>
        /// 是否所邮箱格式
        /// </summary>
        /// <param name="strInput"></param>
        /// <returns></returns>
        public static bool IsEmail(string strInput)
        {
            return false;
        }
    }
}
