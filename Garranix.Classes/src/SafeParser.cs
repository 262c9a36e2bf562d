using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Management;

namespace Garranix.Classes {
    public static class SafeParser {
        #region WMI

        private static readonly List<string> UnknownValues = new List<string>();
        private delegate T ConverterDelegate<T>(object value, T failedValue);

        private static T RunSafe<T>(this ManagementBaseObject queryObj, string sKey, T failedValue, ConverterDelegate<T> converter) {
            var cache = queryObj.ClassPath.Path + "." + sKey;
            if (UnknownValues.Contains(cache)) return failedValue;
            try {
                var o = queryObj[sKey];
                return o != null ? converter(queryObj[sKey], failedValue) : failedValue;
            }
            catch (ManagementException) {
                UnknownValues.Add(cache);
                return failedValue;
            }
            catch (Exception) {
                return failedValue;
            }
        }

        /// <summary>
        ///     Get specified array into a list
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="queryObj"></param>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public static List<T> GetTypedList<T>(this ManagementBaseObject queryObj, string sKey) {
            try {
                return queryObj[sKey].ToTypedList<T>();
            }
            catch (Exception) {
                return new List<T>();
            }
        }

        /// <summary>
        ///     Get a list of ushorts
        /// </summary>
        /// <param name="queryObj"></param>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public static List<ushort> GetUInt8List(this ManagementBaseObject queryObj, string sKey) {
            try {
                return queryObj[sKey] is byte[] bytes ? bytes.Select(b => (ushort) b).ToList() : queryObj[sKey].ToTypedList<ushort>();
            }
            catch (Exception) {
                return new List<ushort>();
            }
        }

        /// <summary>
        ///     Get a list of ushorts
        /// </summary>
        /// <param name="queryObj"></param>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public static List<ushort> GetUInt16List(this ManagementBaseObject queryObj, string sKey) {
            try {
                return queryObj[sKey].ToTypedList<ushort>();
            }
            catch (Exception) {
                return new List<ushort>();
            }
        }

        /// <summary>
        ///     Get all strings from query object into a list
        /// </summary>
        /// <param name="queryObj"></param>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public static List<string> GetStringList(this ManagementBaseObject queryObj, string sKey) {
            try {
                return queryObj[sKey].ToStringList();
            }
            catch (Exception) {
                return new List<string>();
            }
        }

        /// <summary>
        ///     Get DateTime
        /// </summary>
        public static DateTime GetDateTime(this ManagementBaseObject queryObj, string sKey, DateTime? failedValue = null) => queryObj.RunSafe(sKey, failedValue, ToDateTime) ?? DateTime.MinValue;

        /// <summary>
        ///     Get bool
        /// </summary>
        public static bool? GetBool(this ManagementBaseObject queryObj, string sKey, bool? failedValue = null) => queryObj.RunSafe(sKey, failedValue, ToBool);

        /// <summary>
        ///     Get String
        /// </summary>
        public static string GetString(this ManagementBaseObject queryObj, string sKey, string failedValue = null) => queryObj.RunSafe(sKey, failedValue, ToString2);

        /// <summary>
        ///     Get Int
        /// </summary>
        public static int? GetInt(this ManagementBaseObject queryObj, string sKey, int? failedValue = null) => queryObj.RunSafe(sKey, failedValue, ToInt32);

        /// <summary>
        ///     Get Int16
        /// </summary>
        public static short? GetInt16(this ManagementBaseObject queryObj, string sKey, short? failedValue = null) => queryObj.RunSafe(sKey, failedValue, ToInt16);

        /// <summary>
        ///     Get Int32
        /// </summary>
        public static int? GetInt32(this ManagementBaseObject queryObj, string sKey, int? failedValue = null) => queryObj.RunSafe(sKey, failedValue, ToInt32);

        /// <summary>
        ///     Get Int64
        /// </summary>
        public static long? GetInt64(this ManagementBaseObject queryObj, string sKey, long? failedValue = null) => queryObj.RunSafe(sKey, failedValue, ToInt64);

        /// <summary>
        ///     Get UInt16
        /// </summary>
        public static ushort? GetUInt16(this ManagementBaseObject queryObj, string sKey, ushort? failedValue = null) => queryObj.RunSafe(sKey, failedValue, ToUInt16);

        /// <summary>
        ///     Get UInt8
        /// </summary>
        public static ushort? GetUInt8(this ManagementBaseObject queryObj, string sKey, ushort? failedValue = null) => queryObj.RunSafe(sKey, failedValue, ToUShort);

        /// <summary>
        ///     Get UInt32
        /// </summary>
        public static uint? GetUInt32(this ManagementBaseObject queryObj, string sKey, uint? failedValue = null) => queryObj.RunSafe(sKey, failedValue, ToUInt32);

        /// <summary>
        ///     Get Decimal
        /// </summary>
        public static decimal? GetDecimal(this ManagementBaseObject queryObj, string sKey, decimal? failedValue = null) => queryObj.RunSafe(sKey, failedValue, ToDecimal);

        /// <summary>
        ///     Get UInt64
        /// </summary>
        public static ulong? GetUInt64(this ManagementBaseObject queryObj, string sKey, ulong? failedValue = null) => queryObj.RunSafe(sKey, failedValue, ToUInt64);

        #endregion

        #region Value Types

        /// <summary>
        ///     Cast Object to string
        /// </summary>
        public static string ToString2(this object o, string failedValue = null) {
            try {
                return o == null ? failedValue : o.ToString();
            }
            catch (Exception) {
                return failedValue;
            }
        }

        /// <summary>
        ///     Convert object into a string list, if it is a string array, otherwise outputs empty list.
        /// </summary>
        public static List<string> ToStringList(this object value) {
            return (value is string[]) ? new List<string>((string[]) value) : new List<string>();
        }

        /// <summary>
        ///     Convert object into a typed list, if it is an array of that type, otherwise outputs empty list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public static List<T> ToTypedList<T>(this object value) {
            return (value is T[]) ? new List<T>((T[]) value) : new List<T>();
        }

        /// <summary>
        ///     Cast Object to Int
        /// </summary>
        public static int? ToInt(this object value, int? failedValue = null) {
            try {
                if (value is int) return (int?) value;
                var result = int.TryParse(value.ToString2(), out var parsed);
                return result ? parsed : failedValue;
            }
            catch (Exception) {
                return failedValue;
            }
        }

        /// <summary>
        ///     Cast Object to Int16
        /// </summary>
        public static short? ToInt16(this object value, short? failedValue = null) {
            try {
                if (value is short) return (short?) value;
                var result = short.TryParse(value.ToString2(), out var parsed);
                return result ? parsed : failedValue;
            }
            catch (Exception) {
                return failedValue;
            }
        }

        /// <summary>
        ///     Cast Object to Int32
        /// </summary>
        public static int? ToInt32(this object value, int? failedValue = null) {
            try {
                if (value is int) return (int?) value;
                var result = int.TryParse(value.ToString2(), out var parsed);
                return result ? parsed : failedValue;
            }
            catch (Exception) {
                return failedValue;
            }
        }

        /// <summary>
        ///     Cast Object to Int64
        /// </summary>
        public static long? ToInt64(this object value, long? failedValue = null) {
            try {
                if (value is long) return (long?) value;
                var result = long.TryParse(value.ToString2(), out var parsed);
                return result ? parsed : failedValue;
            }
            catch (Exception) {
                return failedValue;
            }
        }

        /// <summary>
        ///     Cast Object to UInt16
        /// </summary>
        public static ushort? ToUInt16(this object value, ushort? failedValue = null) {
            try {
                if (value is ushort) return (ushort?) value;
                var result = ushort.TryParse(value.ToString2(), out var parsed);
                return result ? parsed : failedValue;
            }
            catch (Exception) {
                return failedValue;
            }
        }

        /// <summary>
        ///     Cast Object to UShort (UInt16)
        /// </summary>
        public static ushort? ToUShort(this object value, ushort? failedValue = null) {
            try {
                if (value is ushort) return (ushort?) value;
                var result = ushort.TryParse(value.ToString2(), out var parsed);
                return result ? parsed : failedValue;
            }
            catch (Exception) {
                return failedValue;
            }
        }

        /// <summary>
        ///     Cast Object to Decimal
        /// </summary>
        public static decimal? ToDecimal(this object value, decimal? failedValue = null) {
            try {
                if (value is decimal) return (decimal?) value;
                var result = decimal.TryParse(value.ToString2(), out var parsed);
                return result ? parsed : failedValue;
            }
            catch (Exception) {
                return failedValue;
            }
        }

        /// <summary>
        ///     Cast Object To UInt32
        /// </summary>
        public static uint? ToUInt32(this object value, uint? failedValue = null) {
            try {
                if (value is uint) return (uint?) value;
                var result = uint.TryParse(value.ToString2(), out var parsed);
                return result ? parsed : failedValue;
            }
            catch (Exception) {
                return failedValue;
            }
        }

        /// <summary>
        ///     Cast Object To UInt64
        /// </summary>
        public static ulong? ToUInt64(this object value, ulong? failedValue = null) {
            try {
                if (value is ulong) return (ulong?) value;
                var result = ulong.TryParse(value.ToString2(), out var parsed);
                return result ? parsed : failedValue;
            }
            catch (Exception) {
                return failedValue;
            }
        }

        /// <summary>
        ///     Cast Object to DateTime
        /// </summary>
        public static DateTime? ToDateTime(this object value, DateTime? failedValue = null) {
            try {
                if (value is DateTime) return (DateTime?) value;
                var result = DateTime.TryParse(value.ToString2(), out var parsed);
                return result ? parsed : failedValue ?? DateTime.MinValue;
            }
            catch (Exception) {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        ///     Cast Object to Double
        /// </summary>
        public static double? ToDouble(this object value, double? failedValue = null) {
            try {
                if (value is double) return (double?) value;
                var result = double.TryParse(value.ToString2(), out var parsed);
                return result ? parsed : failedValue;
            }
            catch (Exception) {
                return failedValue;
            }
        }

        /// <summary>
        ///     Cast Object to Bool
        /// </summary>
        public static bool? ToBool(this object value, bool? failedValue = null) {
            try {
                if (value is bool) return (bool?) value;
                var result = bool.TryParse(value.ToString2(), out var parsed);
                return result ? parsed : failedValue;
            }
            catch (Exception) {
                return failedValue;
            }
        }

        #endregion

        public static DateTime ToDateTime(this string sValue, DateTime nFailedValue) {
            return DateTime.TryParse(sValue, out var parsed) ? parsed : nFailedValue;
        }

        /// <summary>
        ///     Cast object to DateTime and return the failed value if it fails to parse
        /// </summary>
        /// <param name="oValue"></param>
        /// <param name="dtFailedValue"></param>
        /// <returns></returns>
        public static DateTime ToDateTime(this object oValue, DateTime dtFailedValue) {
            if (oValue == null) return dtFailedValue;
            if (oValue is DateTime) return (DateTime) oValue;
            if (oValue is string && DateTime.TryParse((string) oValue, out var parsed)) return parsed;
            return dtFailedValue;
        }

        /// <summary>
        ///     Cast object to string and return null if it fails
        /// </summary>
        public static string ToString(this object oValue, string sFailedValue = null) {
            if (oValue == null) return sFailedValue;
            if (oValue is string) return (string) oValue;
            return sFailedValue;
        }

        /// <summary>
        ///     Cast object to int, and return the failed value on fail instead of throwing exception
        /// </summary>
        public static int ToInt(this string sValue, int nFailedValue) {
            return int.TryParse(sValue, out var parsed) ? parsed : nFailedValue;
        }

        /// <summary>
        ///     Cast object to int, and return the failed value on fail instead of throwing exception
        /// </summary>
        public static int ToInt(this object oValue, int nFailedValue) {
            if (oValue == null) return nFailedValue;
            if (oValue is int) return (int) oValue;
            if (oValue is uint) return (uint) oValue <= int.MaxValue ? Convert.ToInt32(oValue) : nFailedValue;
            if (oValue is string && int.TryParse((string) oValue, out var parsed)) {
                return parsed;
            }
            return nFailedValue;
        }

        /// <summary>
        ///     Cast object to bool, and return false on fail instead of throwing exception
        /// </summary>
        public static bool ToBool(this string sValue, bool bFailedValue = false) {
            return bool.TryParse(sValue, out var parsed) ? parsed : bFailedValue;
        }

        /// <summary>
        ///     Cast object to bool, and return false on fail instead of throwing exception
        /// </summary>
        public static bool ToBool(this object oValue, bool bFailedValue = false) {
            if (oValue == null) return bFailedValue;
            if (oValue is bool) return (bool) oValue;
            if (oValue is int) return (int) oValue > 0;
            if (oValue is string && bool.TryParse((string) oValue, out var parsed)) {
                return parsed;
            }
            return bFailedValue;
        }

        /// <summary>
        ///     Convert FileVersionInfo to Version object
        /// </summary>
        public static Version ToVersion(this FileVersionInfo fileVersionInfo, Version failedValue = null) {
            try {
                if (fileVersionInfo == null) return failedValue;
                return new Version(fileVersionInfo.FileMajorPart, fileVersionInfo.FileMinorPart, fileVersionInfo.FileBuildPart,
                    fileVersionInfo.FilePrivatePart);
            }
            catch (Exception) {
                return failedValue;
            }
        }

        /// <summary>
        ///     Parse a string into a version and return a failed value if it fails to parse.
        ///     Removes "beta" from version.
        /// </summary>
        public static Version ToVersion(this string sVersion, Version failedValue) {
            if (sVersion == null) return failedValue;

            // Allows version strings such as "2.2.2beta" instead of crashing.
            sVersion = sVersion.Replace("beta", "");
            var split = sVersion.Split('.');
            var major = 0;
            var minor = 0;
            var revi = 0;
            var patc = 0;
            if (split.Length > 0) major = ParseVersionPart(split[0], 0);
            if (split.Length > 1) minor = ParseVersionPart(split[1], 0);
            if (split.Length > 2) revi = ParseVersionPart(split[2], 0);
            if (split.Length > 3) patc = ParseVersionPart(split[3], 0);
            if (major == 0 && minor == 0 && revi == 0 && patc == 0) return failedValue;
            return new Version(major, minor, revi, patc);
        }

        private static int ParseVersionPart(string sValue, int failValue) {
            // Allows version strings such as "2.2.2beta" instead of crashing.
            sValue = sValue.Replace("beta", "");
            return int.TryParse(sValue, out var value) ? value : failValue;
        }

        /// <summary>
        ///     Scan formatted string into dictionary of string, duplicated objects are overwritten,
        ///     starts from the back of the string and searches for the dynamic strings within format.
        ///     Returns null if the format doesn't match.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static Dictionary<string, string> ScanFormatted(string source, string format) {
            var oDictionary = new OrderedDictionary();
            var strings = new List<string>();
            var keys = new List<string>();
            int start;
            while ((start = format.IndexOf('{')) > -1 && format.IndexOf('}', start) > start) {
                var end = format.IndexOf('}', start);
                if (end > -1 && end > start) {
                    var key = format.Substring(start + 1, (end - 1) - start);
                    keys.Add(key);
                    if (key.Length > 0) oDictionary[key] = null;
                    format = format.Remove(start, end - (start - 1));
                    format = format.Insert(start, "|");
                }
                strings = new List<string>(format.Split('|'));
            }

            var format_ok = true;
            for (var i = 0; i < strings.Count; i++) {
                var s = strings[i];
                if (s == "" && i != strings.Count - 1 && i > 0) {
                    format_ok = false;
                    break;
                }
                if (!source.Contains(s)) {
                    format_ok = false;
                    break;
                }
            }

            if (format_ok) {
                var i = 0;
                for (var s = 0; s < strings.Count - 1; s++) {
                    var string_a = strings[s];
                    var string_b = strings[s + 1];
                    var l_pos = source.IndexOf(string_a, i, StringComparison.Ordinal) + string_a.Length;
                    var r_pos = source.IndexOf(string_b, l_pos, StringComparison.Ordinal);
                    if (string_b == "" && s + 1 == strings.Count - 1) {
                        r_pos = source.Length;
                    }
                    if (l_pos == -1 || r_pos == -1) return null;
                    i = r_pos;
                    var value = source.Substring(l_pos, r_pos - l_pos);
                    if (keys[s].Length > 0) oDictionary[keys[s]] = value;
                }
            }
            return oDictionary.Cast<DictionaryEntry>().ToDictionary(k => (string) k.Key, v => (string) v.Value);
        }
    }
}
