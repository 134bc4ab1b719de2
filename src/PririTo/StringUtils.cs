using System.Numerics;

namespace PririTo
{
    public static class StringUtils
    {
        /// <summary>
        /// Short-scale names in ascending order, each 1000 times the one before. Index 0 is 10^3,
        /// index 1 is 10^6, and index 10 is 10^33.
        /// </summary>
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

        public static string GetNumStr(BigInteger num)
        {
            return null;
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
            int result = 0;

            return result;
        }

        public static bool IsNumber(string strInput)
        {
            bool result = false;


            return result;
        }

        public static bool IsPhoneNumber(string strInput)
        {
            bool Result = false;
            return Result;
        }

        /// <summary>
        /// 是否所邮箱格式
        /// </summary>
        /// <param name="strInput"></param>
        /// <returns></returns>
        public static bool IsEmail(string strInput)
        {
            bool Result = false;

            return Result;
        }
    }
}
