/*
 * Static helpers: a daily text log writer, DateTime rounding and week-start extensions, lenient
 * converters from object or string to numbers, dates, booleans and byte arrays, readers for named
 * columns of a SqlDataReader, and null-tolerant dictionary lookup and upsert extensions. Most
 * converters share one pattern: null yields a default value, a parse is tried, and exceptions are
 * written to standard error or discarded instead of thrown. Several numeric paths strip all but
 * digits, comma, dot and minus, then adjust the decimal separator to the current UI culture before
 * parsing. The DB readers hand their column text to these converters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace TordaNex.Controls
{
    public static class UI_Utils
    {
        public static void WriteLog(string strLog, string filename)
    {
        // Appends to one file per day, named from today's date in yyyy-MM-dd form under a fixed
        // folder, creating the folder on first use. Each entry holds a time stamp, the filename
        // argument in parentheses, the message, and a line of 30 equals signs.
        string logfilepath = @"C:\Logs\";
      logfilepath = logfilepath + "Log-" + DateTime.Today.ToString("yyyy-MM-dd") +".txt";
      FileInfo logFileInfo = new FileInfo(logfilepath);
      DirectoryInfo logDirInfo = new DirectoryInfo(logFileInfo.DirectoryName);
      if (!logDirInfo.Exists)
        logDirInfo.Create();
      // A new file is created when absent; otherwise it is opened in append mode, so earlier
      // entries of the day are kept.
      StreamWriter logFileStream = new StreamWriter(!logFileInfo.Exists ? logFileInfo.Create() : new FileStream(logfilepath, FileMode.Append));
      logFileStream.WriteLine(DateTime.Now.ToString("HH:mm:ss") + "(" + filename + ") -> " + strLog + "\n" + CharReplicate("=", 30));
      logFileStream.Close();
    }

        /// <summary>
        /// A null code, or a count of zero or less, gives an empty string.
        /// </summary>
        public static string CharReplicate(string code, int count)
        {
            StringBuilder result = new StringBuilder();
            if (code != null)
                for (int index = 0; index < count; ++index)
                    result.Append(code);
            return result.ToString();
        }

        public static DateTime StartOfWeek(this DateTime dt, DayOfWeek d)
        {
            // Counts the days back to the most recent d on or before dt. A Wednesday with d Monday
            // gives (7+3-1)%7 = 2, and a Sunday with d Monday gives 6. The time of day is dropped.
            int daysBack = (7 + dt.DayOfWeek - d) % 7;
            return dt.AddDays(-daysBack).Date;
        }

        public static DateTime RoundUp(this DateTime dt, TimeSpan d)
        {
            // Moves up to the next multiple of d unless dt is already on one: with d of 15
            // minutes, 10:07 becomes 10:15 and 10:15 stays. A zero d throws DivideByZeroException.
            // Kind is kept.
            long remainder = dt.Ticks % d.Ticks;
            return new DateTime(dt.Ticks + (remainder != 0L ? d.Ticks - remainder : 0L), dt.Kind);
        }

        public static DateTime RoundDown(this DateTime dt, TimeSpan d)
        {
            // Drops the remainder, so with d of 15 minutes, 10:07 becomes 10:00.
            long remainder = dt.Ticks % d.Ticks;
            return new DateTime(dt.Ticks - remainder, dt.Kind);
        }

        public static DateTime RoundToNearest(this DateTime dt, TimeSpan d)
        {
            long remainder = dt.Ticks % d.Ticks;
            // Rounds up only when the remainder is strictly more than half of d. With 15 minutes,
            // 10:08 goes to 10:15 and 10:07 goes to 10:00.
            long ticks = remainder > d.Ticks / 2L ? d.Ticks : 0L;
            return new DateTime(dt.Ticks + ticks - remainder, dt.Kind);
        }

        public static DateTime Object2DateTime(string dateString, string format)
        {
            DateTime result = DateTime.MinValue;
            if (dateString != null)
            {
                try
                {
                    // Tries the exact format under the invariant culture first. On failure it
                    // falls back to the culture-aware loose parse of the object overload.
                    result = DateTime.ParseExact(dateString, format, CultureInfo.InvariantCulture);
                }
                catch
                {
                    result = Object2DateTime(dateString);
                }
            }
            return result;
        }

        public static DateTime Object2DateTime(object obj)
        {
            DateTime result = DateTime.MinValue;
            if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
            {
                try
                {
                    // An unparseable value leaves result at default(DateTime), which equals
                    // DateTime.MinValue, the same value returned for null or empty input.
                    DateTime.TryParse(obj.ToString(), out result);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("{Object2DateTime} Value[" + obj + "] :" + ex.Message);
                }
            }
            return result;
        }

        public static long Object2Long(object obj)
        {
            // Null returns -1, but a non-null value that fails TryParse resets result to 0. Text
            // like "1,234" keeps its comma after filtering, so it also gives 0.
            long result = -1;
            if (obj != null)
            {
                try
                {
                    long.TryParse(RemoveNonNumberDigitsAndCharacters(obj.ToString()), out result);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("{Object2Long} Value[" + obj + "] :" + ex.Message);
                }
            }
            return result;
        }

        public static byte[] Object2Bytes(object obj)
        {
            byte[] result = new byte[0];
            if (obj != null)
            {
                try
                {
                    // Only an actual byte array passes the cast. Any other type throws
                    // InvalidCastException, which is logged, and the empty array is returned.
                    return (byte[])obj;
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("{Object2Bytes} Value[" + obj + "] :" + ex.Message);
                }
            }
            return result;
        }

        public static int Object2Int(object obj)
        {
            int result = 0;
            if (obj != null)
            {
                try
                {
                    // Goes through the string Object2Decimal overload, then rounds with
                    // Math.Round's default to-even rule, so "2.5" gives 2 and "3.5" gives 4.
                    // Values outside the int range throw in Convert.ToInt32 and end as 0.
                    result = Convert.ToInt32(Math.Round(Object2Decimal(RemoveNonNumberDigitsAndCharacters(obj.ToString())), 0));
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("{Object2Int} Value[" + obj + "] :" + ex.Message);
                }
            }
            return result;
        }

        public static short Object2short(object obj)
        {
            short result = 0;
            if (obj != null)
            {
                try
                {
                    // No character filtering here, and failures are discarded without logging. A
                    // failed parse returns 0.
                    short.TryParse(obj.ToString(), out result);
                }
                catch
                {
                }
            }
            return result;
        }

        public static float Object2Float(object obj)
        {
            float result = 0.0f;
            if (obj != null)
            {
                try
                {
                    float.TryParse(obj.ToString(), out result);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("{Object2Float} Value[" + obj + "] :" + ex.Message);
                }
            }
            return result;
        }

        public static byte[] Object2Image(object obj)
        {
            byte[] result = null;
            if (obj != null)
            {
                try
                {
                    // Same cast as Object2Bytes, but null input or a failed cast returns null
                    // rather than an empty array.
                    return (byte[])obj;
                }
                catch
                {
                }
            }
            return result;
        }

        public static double Object2Double(object obj)
        {
            double result = 0.0;
            if (obj != null)
            {
                try
                {
                    double.TryParse(obj.ToString(), out result);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("{Object2Double} Value[" + obj + "] :" + ex.Message);
                }
            }
            return result;
        }

        public static Decimal Object2Decimal(object obj)
        {
            Decimal result = 0M;
            if (obj != null)
            {
                try
                {
                    // Empty strings and DBNull.Value, whose text is empty, map to zero before any
                    // parsing.
                    if ((obj.GetType() == typeof(DBNull) || obj.GetType() == typeof(string) || obj.GetType() == typeof(string)) && string.IsNullOrEmpty(obj.ToString()))
                        return Decimal.Zero;
                    // Any text containing an opening parenthesis gives zero instead of being
                    // parsed.
                    if (obj.ToString().Contains("("))
                        return Decimal.Zero;
                    string digits = RemoveNonNumberDigitsAndCharacters(obj.ToString());
                    string numberDecimalSeparator = CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator;
                    // Rewrites whichever of comma or dot is not the culture's separator. Under a
                    // dot culture "12,5" becomes "12.5" and parses as 12.5; under a comma culture
                    // "12.5" becomes "12,5".
                    string number = numberDecimalSeparator != "," ? digits.Replace(",", numberDecimalSeparator) : digits.Replace(".", numberDecimalSeparator);
                    return Convert.ToDecimal(number, CultureInfo.CurrentUICulture);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("{Object2Decimal} Value[" + obj + "] :" + ex.Message);
                }
            }
            return result;
        }

        public static string Decimal2String(Decimal obj)
        {
            string str = obj.ToString();
            try
            {
                // Forces a dot separator in the output, so 12.5 printed as "12,5" in a comma
                // culture comes back as "12.5".
                str = obj.ToString().Replace(",", ".");
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("{Decimal2String} Value[" + obj.ToString() + "] :" + ex.Message);
            }
            return str;
        }

        /// <summary>
        /// Chosen over the object overload when the argument's static type is string. It skips the
        /// parenthesis and DBNull checks, filters and adjusts the separator the same way, and
        /// returns 0 for null, empty or unparseable input.
        /// </summary>
        public static Decimal Object2Decimal(string obj)
        {
            Decimal result = 0M;
            if (obj != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(obj))
                    {
                        string numberDecimalSeparator = CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator;
                        string text = RemoveNonNumberDigitsAndCharacters(obj);
                        string str = numberDecimalSeparator != "," ? text.Replace(",", numberDecimalSeparator) : text.Replace(".", numberDecimalSeparator);
                        return Decimal.Parse(str, CultureInfo.CurrentUICulture);
                    }
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("{Object2Decimal} Value[" + obj + "] :" + ex.Message);
                }
            }
            return result;
        }

        private static string RemoveNonNumberDigitsAndCharacters(string text)
        {
            // Keeps only digits, comma, dot and minus in their original order, so "abc-12.5kg"
            // becomes "-12.5".
            char[] numericChars = "0123456789,.-".ToCharArray();
            return new string(text.Where(c => numericChars.Any(n => n == c)).ToArray());
        }

        public static bool Object2Bool(object obj)
        {
            bool result = false;
            if (obj != null)
            {
                try
                {
                    // bool.TryParse accepts only true or false text, ignoring case, so "1" or
                    // "yes" give false.
                    bool.TryParse(obj.ToString(), out result);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("{Object2Bool} Value[" + obj + "] :" + ex.Message);
                }
            }
            return result;
        }

        public static double RoundDecimal(Decimal? RoundVal)
        {
            // Rounds to the nearest 0.05 by scaling by 20, with halves going away from zero. 2.37
            // gives 47.4, then 47, then 2.35; 2.375 gives 47.5, then 48, then 2.4. RoundVal must
            // have a value, since .Value throws on null.
            return Math.Round((double)RoundVal.Value * 20.0, MidpointRounding.AwayFromZero) / 20.0;
        }

        public static string Cp1252String(byte[] mybytes)
        {
            try
            {
                // Decodes as code page 1252, so bytes above 127 keep their accented letters, and
                // trims surrounding whitespace.
                return Encoding.GetEncoding(1252).GetString(mybytes).Trim();
            }
            catch
            {
                // If code page 1252 can't be obtained or decoding throws, the bytes are read as
                // UTF-8 instead, without trimming.
                return ByteArrayToString(mybytes);
            }
        }

        public static byte[] StringToByteArray(string value)
        {
            return Encoding.UTF8.GetBytes(value);
        }

        public static string ByteArrayToString(byte[] value)
        {
            return Encoding.UTF8.GetString(value);
        }

        public static string DBString(System.Data.SqlClient.SqlDataReader dataReader, string column)
        {
            string result = "";
            try
            {
                // A column name the reader doesn't have throws IndexOutOfRangeException, which is
                // logged. A database null is DBNull.Value, not null, so it passes this check, and
                // its ToString gives an empty string.
                if (dataReader == null || string.IsNullOrEmpty(column) || dataReader.IsClosed || dataReader[column] == null)
                    return "";
                result = dataReader[column].ToString();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("{DBString}[" + column + "]:" + ex.Message);
            }
            return result;
        }

        public static int DBInt(System.Data.SqlClient.SqlDataReader dataReader, string column)
        {
            int result = 0;
            try
            {
                if (dataReader == null || string.IsNullOrEmpty(column) || dataReader.IsClosed || dataReader[column] == null)
                    return 0;
                string str = dataReader[column].ToString();
                // Text of true, y or yes in any case counts as 1. Anything else goes through
                // Object2Int, so "false" or DBNull's empty text filters down to nothing and gives
                // 0.
                result = str.ToLower().Equals("true") || str.ToLower().Equals("y") || str.ToLower().Equals("yes") ? 1 : Object2Int(str);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("{DBInt}[" + column + "]:" + ex.Message);
            }
            return result;
        }

        public static Decimal DBDecimal(System.Data.SqlClient.SqlDataReader dataReader, string column)
        {
            Decimal result = 0M;
            try
            {
                if (dataReader == null || string.IsNullOrEmpty(column) || dataReader.IsClosed || dataReader[column] == null)
                    return Decimal.Zero;
                // Uses the string overload of Object2Decimal, so DBNull's empty text gives 0.
                result = Object2Decimal(dataReader[column].ToString());
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("{DBDecimal}[" + column + "]:" + ex.Message);
            }
            return result;
        }

        public static long DBLong(System.Data.SqlClient.SqlDataReader dataReader, string column)
        {
            long result = 0;
            try
            {
                if (dataReader == null || string.IsNullOrEmpty(column) || dataReader.IsClosed || dataReader[column] == null)
                    return 0;
                // The text goes to Object2Long as a non-null value, so a DBNull column or
                // unparseable text gives 0, not -1.
                result = Object2Long(dataReader[column].ToString());
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("{DBLong}[" + column + "]:" + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// A null dictionary and a missing key both give an empty string, so a missing key looks
        /// the same as a stored empty value.
        /// </summary>
        public static string Dictionary_Value(this Dictionary<int, string> dic, int key)
        {
            if (dic == null)
                return "";
            return !dic.ContainsKey(key) ? "" : dic[key];
        }

        public static string Dictionary_Value(this Dictionary<string, string> dic, string key)
        {
            if (dic == null)
                return "";
            return !dic.ContainsKey(key) ? "" : dic[key];
        }

        public static object Dictionary_Value(this Dictionary<string, object> dic, string key)
        {
            if (dic == null)
                return "";
            // Even this object-valued overload returns an empty string, not null, for a missing
            // key or null dictionary.
            return !dic.ContainsKey(key) ? "" : dic[key];
        }

        /// <summary>
        /// Inserts or overwrites, so a duplicate key replaces the earlier value. A null dictionary
        /// is ignored, while a null key throws ArgumentNullException from ContainsKey.
        /// </summary>
        public static void Dictionary_Add(this Dictionary<string, object> dic, string key, object value)
        {
            if (dic == null)
                return;
            if (dic.ContainsKey(key))
                dic[key] = value;
            else
                dic.Add(key, value);
        }

        public static void Dictionary_Add(this Dictionary<string, string> dic, string key, string value)
        {
            if (dic == null)
                return;
            if (dic.ContainsKey(key))
                dic[key] = value;
            else
                dic.Add(key, value);
        }

        public static void Dictionary_Add(this Dictionary<int, string> dic, int key, string value)
        {
            if (dic == null)
                return;
            if (dic.ContainsKey(key))
                dic[key] = value;
            else
                dic.Add(key, value);
        }
    }
}
