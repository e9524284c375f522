/*
 * Reads and writes whole text files in one encoding held per instance, UTF-8 unless the Encode
 * property changes it. Reading returns null for a missing file, writing either overwrites or
 * appends, and NewFile creates an empty file only when none exists.
 */
using CaltaDex;
using System;
using System.IO;
using System.Text;

namespace CaltaDex
{
    /// ファイル操作する関数群
    public class FileIO
    {
        // FileOperationクラス  エンコード形式
        private Encoding m_Encode;
        public FileIO()
        {
            m_Encode = Encoding.GetEncoding("utf-8");
        }
        // エンコード形式
        public string Encode
        {
            get { return m_Encode.WebName; }
            // The setter takes any name Encoding.GetEncoding accepts, but the getter returns
            // WebName, so the name read back can differ in form from the one assigned.
            set { m_Encode = Encoding.GetEncoding(value); }
        }

        /// <summary>
        /// ファイルを読み込んで内容をstring型のまま返却
        /// </summary>
        /// <param name="FilePath">対象ファイルのフルパス</param>
        /// <returns>ファイルの内容</returns>
        public string FileRead(string FilePath)
        {
            try
            {
                // A missing file gives null instead of an exception, so callers must check for
                // null before using the text.
                if (!File.Exists(FilePath))
                    return null;

                string sOut;
                using (StreamReader oStreanReader = new StreamReader(FilePath, m_Encode))
                    sOut = oStreanReader.ReadToEnd();

                return sOut;
            }
            catch (InvalidCastException oExceptionObj)
            {
                throw oExceptionObj;
            }
        }

        /// <summary>
        /// 指定パスにファイルを書き込む(指定したエンコード形式にて)
        /// </summary>
        /// <param name="FilePath">対象ファイルのフルパス</param>
        /// <param name="Buffer">ファイルに書き込む内容</param>
        /// <param name="Append">whether or not to append</param>
        /// <returns>操作結果(0なら正常)</returns>
        public int FileWrite(string FilePath, string Buffer, bool Append)
        {
            try
            {
                // StreamWriter rejects a buffer size of zero or less, so an empty string still
                // gets a size of 1; for "abc" the buffer is 3.
                int length = Math.Max(Buffer.Length, 1);
                // Initialize StreamWriter
                StreamWriter oStreanWriter = new StreamWriter(FilePath, Append, m_Encode, length);
                // write to file
                oStreanWriter.Write(Buffer);
                oStreanWriter.Close();
                return 0;
            }
            catch (InvalidCastException oExceptionObj)
            {
                throw oExceptionObj;
            }
        }


        /// <summary>
        /// 新規でファイル作成
        /// </summary>
        /// <param name="FilePath">対象ファイルのフルパス</param>
        public void NewFile(string FilePath)
        {
            if (File.Exists(FilePath))
                return;

            // File.Create returns an open stream, and closing it at once releases the handle so
            // later reads or writes can open the new empty file.
            File.Create(FilePath).Close();
        }
    }
}
