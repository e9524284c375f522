using System;

    /// <summary>
    /// 列挙型に関する便利機能。
    /// </summary>
    public static class EnumCommon
    {
        /// <summary>
        /// 文字列を列挙型の値に変換。
        /// </summary>
        /// <typeparam name="T">値に変換する列挙型</typeparam>
        /// <param name="value">変換元の値</param>
        /// <returns>変換後の値</returns>
        public static T Parse<T>(string value)
        {
            // Case is ignored by default.
            return EnumCommon.Parse<T>(value, true);
        }

        /// <summary>
        /// 文字列を列挙型の値に変換。
        /// </summary>
        /// <typeparam name="T">値に変換する列挙型</typeparam>
        /// <param name="value">変換元の値</param>
        /// <param name="ignoreCase">大文字小文字を区別する</param>
        /// <returns>変換後の値</returns>
        public static T Parse<T>(string value, bool ignoreCase)
        {
            // Throws for null, empty or unknown names; a numeric string parses even if no member
            // has that value.
            return (T)Enum.Parse(typeof(T), value, ignoreCase);
        }

        /// <summary>
        /// 文字列を列挙型の値に変換。
        /// 例外が発生しない。
        /// </summary>
        /// <typeparam name="T">値に変換する列挙型</typeparam>
        /// <param name="value">変換元の値</param>
        /// <param name="result">変換先の値</param>
        /// <returns>判定結果</returns>
        public static bool TryParse<T>(string value, out T result)
        {
            return TryParse(value, true, out result);
        }

        /// <summary>
        /// 文字列を列挙型の値に変換。
        /// 例外が発生しない。
        /// </summary>
        /// <typeparam name="T">値に変換する列挙型</typeparam>
        /// <param name="value">変換元の値</param>
        /// <param name="ignoreCase">大文字小文字を区別する</param>
        /// <param name="result">変換先の値</param>
        /// <returns>判定結果</returns>
        public static bool TryParse<T>(string value, bool ignoreCase, out T result)
        {
            try
            {
                // An exception is used to report failure, so a failed parse costs a throw and a
                // catch.
                result = (T)Enum.Parse(typeof(T), value, ignoreCase);
                return true;
            }
            catch
            {
                // On failure the result is the enum's default value, usually its zero member.
                result = default(T);
                return false;
            }
        }

    }
