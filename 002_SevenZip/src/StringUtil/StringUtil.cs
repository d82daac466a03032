/*
 * Extension methods on string that change the case of the first character, check whether text
 * parses as int, long, float or bool, and bump a three-part version number.
 */
using System;
using UnityEngine;

namespace StringUtil
{
    public static class StringUtil
    {
        // 将字符串首字母转为大写
        public static string ToFristCharUpper(this string str)
        {
            // A null or empty string throws here, since Substring(0, 1) needs at least one
            // character; the same holds for ToFristCharLower.
            string first = str.Substring(0, 1);
            str = str.Substring(1);
            first = first.ToUpper();
            return first + str;
        }

        // 将字符串首字母转为小写
        public static string ToFristCharLower(this string str)
        {
            string first = str.Substring(0, 1);
            str = str.Substring(1);
            first = first.ToLower();
            return first + str;
        }

        public static bool IsInt(this string str)
        {
            int result = 0;
            // The parsed value is discarded, so only success matters; parsing follows the current
            // culture, as do the other Is checks.
            if (int.TryParse(str, out result))
            {
                return true;
            }
            return false;
        }

        public static bool IsLong(this string str)
        {
            long result = 0;
            if (long.TryParse(str, out result))
            {
                return true;
            }
            return false;
        }

        public static bool IsFloat(this string str)
        {
            float result = 0.0f;
            if (float.TryParse(str, out result))
            {
                return true;
            }
            return false;
        }

        public static bool IsBool(this string str)
        {
            bool result = false;
            if (bool.TryParse(str, out result))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Treats each of the first three dot-separated parts as a digit and adds one with carry:
        /// "1.2.3" becomes "1.2.4", "1.2.9" becomes "1.3.0" and "1.9.9" becomes "2.0.0". At least
        /// three parts are needed, each parseable as a byte, and any parts after the third are
        /// dropped.
        /// </summary>
        public static string UpgradeVersion(this string version)
        {
            string[] versionSplit = version.Split('.');
            Byte[] tBytes = new Byte[3];
            for (int i = 0; i < 3; i++)
            {
                tBytes[i] = Byte.Parse(versionSplit[i]);
            }
            for (int i = tBytes.Length - 1; i >= 0; i--)
            {
                // A part of 9 or more resets to 0 and carries into the part on its left, so
                // "9.9.9" wraps to "0.0.0".
                if (tBytes[i] < 9)
                {
                    tBytes[i]++;
                    break;
                }

                tBytes[i] = 0;
            }

            version = string.Format("{0}.{1}.{2}", tBytes[0], tBytes[1], tBytes[2]);
            return version;
        }
    }
}
