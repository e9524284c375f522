/*
 * Encrypts and decrypts data with AES in CBC mode and PKCS7 padding, always keyed by the UTF-8
 * bytes of EncryptKey, for two kinds of file: save files and packed archives. Pack serializes an
 * object with MessagePack, encrypts it under a fresh random IV from CreatePassword and writes the
 * IV and the ciphertext as two length-prefixed records; ReadAndDecript reads that layout back.
 * Archive readers decrypt their records with the fixed IV PackEncryptKey instead. They either read
 * byte ranges listed by PackInfo entries (DecryptPackInfo, then ReadBinByteDesignation through
 * DecryptBinFile) or scan marker, path and data records in sequence (the ReadBinCheckSize
 * overloads). PngImageResize is a separate helper that scales image bytes through temporary files
 * under SaveUtility.SaveDataPath.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Drawing;
using CaltaDex;
using CaltaDex.System;
using MsgPack;
using System;

public class DataEncrypt
{
    /// <summary>
    /// The UTF-8 bytes of this string are the AES key for every encrypt and decrypt call in the
    /// class, so changing it makes all existing save files and archives unreadable.
    /// </summary>
    private readonly string EncryptKey = "ENCRYPTION_KEY_PLACEHOLDER_32CHR";
    /// <summary>
    /// Length of the random IV string that Pack generates; because PasswordChars is all ASCII, 16
    /// characters encode to 16 UTF-8 bytes, one 128-bit block, which is the IV size CBC needs here.
    /// </summary>
    private readonly int EncryptPasswordCount = 16;
    /// <summary>
    /// Alphabet size used as the modulus in CreatePassword, 62 for 10 digits plus 26 lower-case and
    /// 26 upper-case letters; reading the static field here works because static fields are
    /// initialized before any instance initializer runs.
    /// </summary>
    private readonly int PasswordCharsLength = PasswordChars.Length;
    /// <summary>
    /// Fixed IV, used as UTF-8 bytes, for all archive reads: DecryptBinFile, DecryptPackInfo,
    /// ReadAndStringDecript and the ReadBinCheckSize overloads, whose records carry no IV of their
    /// own.
    /// </summary>
    private readonly string PackEncryptKey = "PLACEHOLDER-IV16";
    /// <summary>
    /// One MessagePack serializer shared by Pack and every Unpack call in the class.
    /// </summary>
    private ObjectPacker Packer = new ObjectPacker();
    private static readonly string PasswordChars = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

    public DataEncrypt()
    {
    }

    /// <summary>
    /// The finalizer only drops the Packer reference and frees nothing else.
    /// </summary>
    ~DataEncrypt()
    {
        Packer = null;
    }

    /// <summary>
    /// Generates a new IV string and returns it through iv so the caller can store it beside the
    /// ciphertext, then encrypts all of src in one pass. With PKCS7, dst is the next multiple of 16
    /// above src.Length, so 20 bytes become 32 and 32 bytes become 48.
    /// </summary>
    public void EncryptAes(byte[] src, out string iv, out byte[] dst)
    {
        iv = CreatePassword(EncryptPasswordCount);
        dst = null;

        using (RijndaelManaged AES = new RijndaelManaged())
        {
            // These settings must match DecryptAes; the key bytes passed to CreateEncryptor decide
            // the key that is actually used, and they must have a length AES accepts.
            AES.Padding = PaddingMode.PKCS7;
            AES.Mode = CipherMode.CBC;
            AES.KeySize = 256;
            AES.BlockSize = 128;


            // 暗号化時につかう鍵と初期ベクトルをセット.
            byte[] key = Encoding.UTF8.GetBytes(EncryptKey);
            byte[] iv1 = Encoding.UTF8.GetBytes(iv);

            // CreateEncryptorメソッドで初期化
            using (ICryptoTransform encryptor = AES.CreateEncryptor(key, iv1))
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(src, 0, src.Length);
                        // FlushFinalBlock writes the final padded block; reading memoryStream
                        // before it would leave out up to 16 bytes of ciphertext.
                        cryptoStream.FlushFinalBlock();

                        dst = memoryStream.ToArray();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reverses EncryptAes for a given IV string. dst is sized to the ciphertext length, which is 1
    /// to 16 bytes more than the plaintext because of padding, so any bytes the read does not fill
    /// keep their zero value.
    /// </summary>
    public void DecryptAes(byte[] src, string iv, out byte[] dst)
    {
        dst = new byte[src.Length];

        using (RijndaelManaged AES = new RijndaelManaged())
        {
            AES.Padding = PaddingMode.PKCS7;
            AES.Mode = CipherMode.CBC;
            AES.KeySize = 256;
            AES.BlockSize = 128;


            // 暗号化時につかう鍵と初期ベクトルをセット.
            byte[] key = Encoding.UTF8.GetBytes(EncryptKey);
            byte[] iv1 = Encoding.UTF8.GetBytes(iv);

            // CreateDecryptorメソッドで初期化
            using (ICryptoTransform decryptor = AES.CreateDecryptor(key, iv1))
            {
                using (MemoryStream memoryStream = new MemoryStream(src))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                    {
                        cryptoStream.Read(dst, 0, dst.Length);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads size encrypted bytes starting at byte offset indexPos of an archive file and decrypts
    /// them with the fixed IV; the result keeps the ciphertext's length, as described for
    /// DecryptAes.
    /// </summary>
    public void DecryptBinFile(string filename, int indexPos, int size, out byte[] obj)
    {
        obj = null;
        byte[] EncryptData = null;
        byte[] src = null;
        using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
        {
            using (BinaryReader br = new BinaryReader(fs))
            {
                // The position is set on the underlying stream before the reader's first read, so
                // ReadBytes starts at indexPos.
                fs.Position = indexPos;
                EncryptData = br.ReadBytes(size);
            }
        }
        string iv = PackEncryptKey;
        DecryptAes(EncryptData, iv, out src);
        obj = src;
        src = null;
    }

    /// <summary>
    /// Does the same read as the byte overload, then MessagePack-unpacks the decrypted bytes as a
    /// single string.
    /// </summary>
    public void DecryptBinFile(string filename, int indexPos, int size, out string obj)
    {
        obj = null;
        byte[] EncryptData = null;
        byte[] src = null;
        using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
        {
            using (BinaryReader br = new BinaryReader(fs))
            {
                fs.Position = indexPos;
                EncryptData = br.ReadBytes(size);
            }
        }
        string iv = PackEncryptKey;
        DecryptAes(EncryptData, iv, out src);
        obj = Packer.Unpack<string>(src);
        src = null;
    }

    /// <summary>
    /// Decodes an index file made of back-to-back records, each a 4-byte little-endian length
    /// followed by that many encrypted bytes, into one PackInfo per record in file order. The index
    /// and size of each entry are what DecryptBinFile later uses to find data in the archive.
    /// </summary>
    public void DecryptPackInfo(string filename, out List<PackInfo> packInfo)
    {
        packInfo = new List<PackInfo>();
        byte[] EncryptData = null;
        byte[] src = null;
        using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
        {
            using (BinaryReader br = new BinaryReader(fs))
            {
                // Runs until the stream is used up; an empty file yields an empty list.
                while (fs.Position < fs.Length)
                {
                    int count = br.ReadInt32();
                    EncryptData = br.ReadBytes(count);
                    string iv = PackEncryptKey;
                    src = new byte[EncryptData.Length];


                    // AESオブジェクトのインスタンスを作成.
                    AesManaged AES = new AesManaged();
                    AES.Padding = PaddingMode.PKCS7;
                    AES.Mode = CipherMode.CBC;
                    AES.KeySize = 128;
                    AES.BlockSize = 128;


                    // 暗号化時につかう鍵と初期ベクトルをセット.
                    byte[] key = Encoding.UTF8.GetBytes(EncryptKey);
                    byte[] iv1 = Encoding.UTF8.GetBytes(iv);


                    // CreateDecryptorメソッドで初期化
                    using (ICryptoTransform decyptor = AES.CreateDecryptor(key, iv1))
                    {
                        using (MemoryStream memoryStream = new MemoryStream(EncryptData))
                        {
                            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decyptor, CryptoStreamMode.Read))
                            {
                                cryptoStream.Read(src, 0, src.Length);
                            }
                        }
                    }
                    PackInfo pi = Packer.Unpack<PackInfo>(src);
                    packInfo.Add(pi);
                }
            }
        }
    }

    /// <summary>
    /// Builds count characters, each from one byte of the cryptographic RNG reduced modulo 62 into
    /// PasswordChars. A byte of 200 gives 200 % 62 = 14, which selects 'e'. The loop only counts
    /// iterations and never uses i as an index, so a count of 0 returns an empty string.
    /// </summary>
    public string CreatePassword(int count)
    {
        StringBuilder b = new StringBuilder(count);
        byte[] random = new byte[1];
        using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
        {
            for (int i = (count - 1); i >= 0; i--)
            {
                rng.GetBytes(random);
                char c = DataEncrypt.PasswordChars[random[0] % PasswordCharsLength];
                b.Append(c);
            }
        }
        return b.ToString();
    }

    /// <summary>
    /// Serializes obj, encrypts it under a fresh IV and writes to SaveUtility.SaveDataPath +
    /// filename the layout that ReadAndDecript expects: an int32 IV length, the 16 IV bytes, an
    /// int32 ciphertext length, then the ciphertext.
    /// </summary>
    public void Pack(string filename, object obj)
    {
        byte[] src = Packer.Pack(obj);
        string iv;             // 初期ベクトル(アルゴリズムによって長さが異なる。暗復号化の双方が整っていれば16でよさそう)
        byte[] dst;
        EncryptAes(src, out iv, out dst);
        byte[] ivdata = Encoding.UTF8.GetBytes(iv);
        using (FileStream fs = new FileStream(SaveUtility.SaveDataPath + filename, FileMode.OpenOrCreate, FileAccess.Write))
        {
            using (BinaryWriter bw = new BinaryWriter(fs))
            {
                // BinaryWriter writes each int as 4 little-endian bytes, which matches ReadInt32
                // on the read side; the IV is stored unencrypted because decryption needs it.
                bw.Write(ivdata.Length);
                bw.Write(ivdata);
                bw.Write(dst.Length);
                bw.Write(dst);
            }
        }
        dst = null;
    }

    /// <summary>
    /// Reads the two length-prefixed records that Pack writes, decrypts the second with the first
    /// as IV and unpacks the result as T. Any exception, such as a missing file, a truncated record
    /// or data that does not decrypt or unpack as T, gives false with obj set to default(T), so
    /// callers check the return value instead of catching.
    /// </summary>
    public bool ReadAndDecript<T>(string filename, out T obj)
    {
        byte[] iv = null;
        byte[] decryptData = null;
        try
        {
            using (FileStream fs = new FileStream(SaveUtility.SaveDataPath + filename, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader br = new BinaryReader(fs))
                {
                    var size = br.ReadInt32();
                    iv = br.ReadBytes(size);
                    size = br.ReadInt32();
                    decryptData = br.ReadBytes(size);
                }
            }
            //
            //Openが成功することが確定してから代入する
            //
            string temp = Encoding.UTF8.GetString(iv);

            byte[] obj2;
            DecryptAes(decryptData, temp, out obj2);
            obj = Packer.Unpack<T>(obj2);

            //メモリの開放
            iv = null;
            decryptData = null;
            return true;
        }
        catch (Exception)
        {
            obj = default(T);
            return false;
        }
    }

    // filename ->パス
    public void ReadAndStringDecript(string filename, out string[] root, out string[] obj)
    {
        // Reads a file of record pairs; each record is a 4-byte length plus ciphertext, decrypted
        // with the fixed IV into iv and unpacked as a string. The first string of each pair goes
        // to root and the second to obj, so the two arrays have equal length and matching indices.
        byte[] iv = null;
        byte[] decryptData = null;
        byte[] byteBuff = null;
        List<string> listRoot = new List<string>();
        List<string> listObj = new List<string>();
        using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
        {
            using (BinaryReader br = new BinaryReader(fs))
            {
                while (fs.Position < fs.Length)
                {
                    int size = br.ReadInt32();
                    byteBuff = br.ReadBytes(size);
                    string temp = PackEncryptKey;
                    DecryptAes(byteBuff, temp, out iv);
                    string obj2 = Packer.Unpack<string>(iv);
                    listRoot.Add(obj2);

                    size = br.ReadInt32();
                    byteBuff = br.ReadBytes(size);
                    temp = PackEncryptKey;
                    DecryptAes(byteBuff, temp, out iv);
                    string obj3 = Packer.Unpack<string>(iv);
                    listObj.Add(obj3);
                }
            }
        }
        root = listRoot.ToArray();
        obj = listObj.ToArray();
    }

    /// <summary>
    /// Scans an archive of entries made of three length-prefixed records each. An entry whose first
    /// record decrypts to the string "0" is a folder header: its second record is the folder path
    /// and its third is skipped without decrypting. Any other first record starts a file entry
    /// whose second record is the file path and whose third is the file data. This overload returns
    /// the paths and decrypted data of the file entries that follow the first folder whose path
    /// equals folderPath.
    /// </summary>
    public void ReadBinCheckSize(string filename, string folderPath, out string[] root, out byte[][] data)
    {
        byte[] iv = null;
        byte[] decryptData = null;
        byte[] buff = null;
        using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
        {
            using (BinaryReader br = new BinaryReader(fs))
            {
                List<string> rootbuff = new List<string>();
                List<string> strlistbuff = new List<string>();
                List<byte[]> bytelistBuff = new List<byte[]>();
                string rootobj = string.Empty;
                while (fs.Position < fs.Length)
                {
                    int size = br.ReadInt32();
                    buff = br.ReadBytes(size);
                    string temp = PackEncryptKey;
                    DecryptAes(buff, temp, out iv);
                    string target = Packer.Unpack<string>(iv);
                    // For entries outside the wanted folder, only this marker record is decrypted;
                    // the other two are skipped by their length prefixes alone.
                    if (target == "0")
                    {
                        size = br.ReadInt32();
                        buff = br.ReadBytes(size);
                        temp = PackEncryptKey;
                        DecryptAes(buff, temp, out iv);
                        rootobj = Packer.Unpack<string>(iv);
                        size = br.ReadInt32();
                        buff = br.ReadBytes(size);

                        // This is an exact comparison; the other overloads match folder paths with
                        // Contains.
                        if (rootobj == folderPath)
                        {
                            bool isActive = false;
                            // Collects file entries until the next folder header or the end of the
                            // file; the break that follows then ends the outer scan, so no later
                            // folder is read.
                            while (!isActive && fs.Position < fs.Length)
                            {
                                size = br.ReadInt32();
                                buff = br.ReadBytes(size);
                                temp = PackEncryptKey;
                                DecryptAes(buff, temp, out iv);
                                target = Packer.Unpack<string>(iv);
                                if (target == "0")
                                {
                                    isActive = true;
                                    break;
                                }
                                size = br.ReadInt32();
                                buff = br.ReadBytes(size);
                                temp = PackEncryptKey;
                                DecryptAes(buff, temp, out iv);
                                rootobj = Packer.Unpack<string>(iv);
                                strlistbuff.Add(rootobj);
                                size = br.ReadInt32();
                                buff = br.ReadBytes(size);
                                temp = PackEncryptKey;
                                DecryptAes(buff, temp, out iv);
                                bytelistBuff.Add(iv);
                            }
                            if (isActive) break;
                        }
                    }
                    else
                    {
                    //サイズ不明
                    size = br.ReadInt32();
                        buff = br.ReadBytes(size);
                        //サイズ分のデータ
                        size = br.ReadInt32();
                        buff = br.ReadBytes(size);
                    }
                }
                // root[i] is the path for data[i]; both arrays are empty when no folder matches.
                root = strlistbuff.ToArray();
                data = bytelistBuff.ToArray();
            }
        }
    }

    /// <summary>
    /// Finds the first folder whose path contains folderPath and, inside it, the first file entry
    /// whose path contains fileName, and returns that path and its data as one-element arrays, or
    /// empty arrays when nothing matches. The scan ends at the close of that first matching folder
    /// even if no file matched, so a later folder whose path also contains folderPath is never
    /// searched.
    /// </summary>
    public void ReadBinCheckSize(string binfilename, string folderPath, string fileName, out string[] root, out byte[][] data)
    {
        byte[] iv = null;
        byte[] decryptData = null;
        byte[] buff = null;
        using (FileStream fs = new FileStream(binfilename, FileMode.Open, FileAccess.Read))
        {
            using (BinaryReader br = new BinaryReader(fs))
            {
                List<string> rootbuff = new List<string>();
                List<string> strlistbuff = new List<string>();
                List<byte[]> bytelistBuff = new List<byte[]>();
                string rootobj = string.Empty;
                while (fs.Position < fs.Length)
                {
                    int size = br.ReadInt32();
                    buff = br.ReadBytes(size);
                    string temp = PackEncryptKey;
                    DecryptAes(buff, temp, out iv);
                    string check = Packer.Unpack<string>(iv);
                    if (check == "0")
                    {
                        size = br.ReadInt32();
                        buff = br.ReadBytes(size);
                        temp = PackEncryptKey;
                        DecryptAes(buff, temp, out iv);
                        rootobj = Packer.Unpack<string>(iv);
                        size = br.ReadInt32();
                        buff = br.ReadBytes(size);

                        // This is a substring test, so folderPath "bg" matches the folder path
                        // "bg/a" and also "img/bg2".
                        if (rootobj.Contains(folderPath))
                        {
                            bool isActive = false;
                            while (!isActive && fs.Position < fs.Length)
                            {
                                size = br.ReadInt32();
                                buff = br.ReadBytes(size);
                                temp = PackEncryptKey;
                                DecryptAes(buff, temp, out iv);
                                check = Packer.Unpack<string>(iv);
                                if (check == "0")
                                {
                                    isActive = true;
                                    break;
                                }
                                size = br.ReadInt32();
                                buff = br.ReadBytes(size);
                                temp = PackEncryptKey;
                                DecryptAes(buff, temp, out iv);
                                rootobj = Packer.Unpack<string>(iv);
                                if (rootobj.Contains(fileName))
                                {
                                    strlistbuff.Add(rootobj);
                                    size = br.ReadInt32();
                                    buff = br.ReadBytes(size);
                                    temp = PackEncryptKey;
                                    DecryptAes(buff, temp, out iv);
                                    bytelistBuff.Add(iv);
                                    // isActive ends both loops, so at most one entry is collected.
                                    isActive = true;
                                    break;
                                }
                                // A file entry whose path does not match has its data record
                                // skipped without decrypting it.
                                size = br.ReadInt32();
                                buff = br.ReadBytes(size);
                            }
                            if (isActive) break;
                        }
                    }
                    else
                    {
                        size = br.ReadInt32();
                        buff = br.ReadBytes(size);
                        size = br.ReadInt32();
                        buff = br.ReadBytes(size);
                    }
                }
                root = strlistbuff.ToArray();
                data = bytelistBuff.ToArray();
            }
        }
    }

    /// <summary>
    /// Scans the whole file and collects every file entry from every folder whose path contains any
    /// string in folderPathList. After a matching folder, the inner loop keeps collecting across
    /// consecutive matching folders. At the first folder header that does not match, control
    /// returns to the outer loop, which skips that folder's file entries until another header
    /// matches.
    /// </summary>
    public void ReadBinCheckSize(string filename, List<string> folderPathList, out string[] root, out byte[][] data)
    {
        byte[] iv = null;
        byte[] decryptData = null;
        byte[] buff = null;
        using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
        {
            using (BinaryReader br = new BinaryReader(fs))
            {
                List<string> rootbuff = new List<string>();
                List<string> strlistbuff = new List<string>();
                List<byte[]> bytelistBuff = new List<byte[]>();
                string rootobj = string.Empty;
                int i = 0;
                while (fs.Position < fs.Length)
                {
                    int size = br.ReadInt32();
                    buff = br.ReadBytes(size);
                    string temp = PackEncryptKey;
                    DecryptAes(buff, temp, out iv);
                    string target = Packer.Unpack<string>(iv);
                    if (target == "0")
                    {
                        size = br.ReadInt32();
                        buff = br.ReadBytes(size);
                        temp = PackEncryptKey;
                        DecryptAes(buff, temp, out iv);
                        rootobj = Packer.Unpack<string>(iv);
                        size = br.ReadInt32();
                        buff = br.ReadBytes(size);

                        // List.Find returns the first list element contained in the folder path,
                        // or null when there is none; for the list ["bg", "ch"] and the folder
                        // path "ch/b", it returns "ch".
                        string str = folderPathList.Find(x => rootobj.Contains(x));
                        if (str != null)
                        {
                            while (fs.Position < fs.Length)
                            {
                                size = br.ReadInt32();
                                buff = br.ReadBytes(size);
                                temp = PackEncryptKey;
                                DecryptAes(buff, temp, out iv);
                                target = Packer.Unpack<string>(iv);
                                if (target == "0")
                                {
                                    size = br.ReadInt32();
                                    buff = br.ReadBytes(size);
                                    temp = PackEncryptKey;
                                    DecryptAes(buff, temp, out iv);
                                    rootobj = Packer.Unpack<string>(iv);
                                    size = br.ReadInt32();
                                    buff = br.ReadBytes(size);

                                    str = folderPathList.Find(x => rootobj.Contains(x));
                                    if (str != null)
                                    {
                                        // The next folder also matches, so collection goes on into
                                        // the same lists.
                                        continue;
                                    }
                                    // This header has already been consumed, so the outer loop
                                    // resumes at that folder's first file entry and skips its
                                    // records.
                                    break;
                                }
                                size = br.ReadInt32();
                                buff = br.ReadBytes(size);
                                temp = PackEncryptKey;
                                DecryptAes(buff, temp, out iv);
                                rootobj = Packer.Unpack<string>(iv);
                                strlistbuff.Add(rootobj);
                                size = br.ReadInt32();
                                buff = br.ReadBytes(size);
                                temp = PackEncryptKey;
                                DecryptAes(buff, temp, out iv);
                                bytelistBuff.Add(iv);
                            }
                        }
                    }
                    else
                    {
                        //サイズ不明
                        size = br.ReadInt32();
                        buff = br.ReadBytes(size);
                        //サイズ分のデータ
                        size = br.ReadInt32();
                        buff = br.ReadBytes(size);
                    }
                }
                root = strlistbuff.ToArray();
                data = bytelistBuff.ToArray();
            }
        }
    }

    /// <summary>
    /// Runs the same search as the array-returning overload that takes folderPath and fileName, but
    /// returns the single match directly: root is the matching file path and data its decrypted
    /// bytes.
    /// </summary>
    public void ReadBinCheckSize(string binfilename, string folderPath, string fileName, out string root, out byte[] data)
    {
        byte[] iv = null;
        byte[] decryptData = null;
        byte[] buff = null;
        using (FileStream fs = new FileStream(binfilename, FileMode.Open, FileAccess.Read))
        {
            using (BinaryReader br = new BinaryReader(fs))
            {
                string strcash = string.Empty;
                byte[] bytecach = null;
                string rootobj = string.Empty;
                while (fs.Position < fs.Length)
                {
                    int size = br.ReadInt32();
                    buff = br.ReadBytes(size);
                    string temp = PackEncryptKey;
                    DecryptAes(buff, temp, out iv);
                    string check = Packer.Unpack<string>(iv);
                    if (check == "0")
                    {
                        size = br.ReadInt32();
                        buff = br.ReadBytes(size);
                        temp = PackEncryptKey;
                        DecryptAes(buff, temp, out iv);
                        rootobj = Packer.Unpack<string>(iv);
                        size = br.ReadInt32();
                        buff = br.ReadBytes(size);

                        if (rootobj.Contains(folderPath))
                        {
                            bool isActive = false;
                            while (!isActive && fs.Position < fs.Length)
                            {
                                size = br.ReadInt32();
                                buff = br.ReadBytes(size);
                                temp = PackEncryptKey;
                                DecryptAes(buff, temp, out iv);
                                check = Packer.Unpack<string>(iv);
                                if (check == "0")
                                {
                                    isActive = true;
                                    break;
                                }
                                size = br.ReadInt32();
                                buff = br.ReadBytes(size);
                                temp = PackEncryptKey;
                                DecryptAes(buff, temp, out iv);
                                rootobj = Packer.Unpack<string>(iv);

                                if (rootobj.Contains(fileName))
                                {
                                    strcash = rootobj;

                                    size = br.ReadInt32();
                                    buff = br.ReadBytes(size);
                                    temp = PackEncryptKey;
                                    DecryptAes(buff, temp, out iv);
                                    bytecach = iv;
                                    isActive = true;
                                    break;
                                }
                                size = br.ReadInt32();
                                buff = br.ReadBytes(size);
                            }
                            if (isActive) break;
                        }
                    }
                    else
                    {
                        size = br.ReadInt32();
                        buff = br.ReadBytes(size);
                        size = br.ReadInt32();
                        buff = br.ReadBytes(size);
                    }
                }
                // strcash and bytecach keep their initial values, string.Empty and null, unless a
                // match was found.
                root = strcash;
                data = bytecach;
            }
        }
    }

    /// <summary>
    /// Decrypts each PackInfo entry from binFileName in list order, so byteList[i] belongs to
    /// packInfo[i]; each entry reopens the file through DecryptBinFile, and an empty list yields an
    /// empty byteList.
    /// </summary>
    public void ReadBinByteDesignation(string binFileName, List<PackInfo> packInfo, out List<byte[]> byteList)
    {
        byteList = new List<byte[]>();
        byte[] buff = null;
        foreach (var info in packInfo)
        {
            DecryptBinFile(binFileName, info.index, info.size, out buff);
            byteList.Add(buff);
        }
        buff = null;
    }

    /// <summary>
    /// Single-entry form of the list overload; it decrypts the byte range that packInfo.index and
    /// packInfo.size describe.
    /// </summary>
    public void ReadBinByteDesignation(string binFileName, PackInfo packInfo, out byte[] byteList)
    {
        byte[] buff = null;
        DecryptBinFile(binFileName, packInfo.index, packInfo.size, out buff);
        byteList = buff;
    }

    /// <summary>
    /// Scales the image in b to exactly width by height pixels, without keeping the aspect ratio,
    /// and returns the output file's bytes in img. It goes through two temporary files in
    /// SaveUtility.SaveDataPath: temp.png holds the input and temp1.png the scaled result, and both
    /// are deleted at the end. The incoming bitmap argument is never used, because BytetoBitmap
    /// overwrites it.
    /// </summary>
    public void PngImageResize(byte[] b, Bitmap bitmap, out byte[] img, int width, int height)
    {
        BytetoBitmap(b, out bitmap);
        int w = width;
        int h = height;

        Bitmap resizeBitmap = new Bitmap(w, h);
        Graphics g = Graphics.FromImage(resizeBitmap);
        //補完方法を指定する
        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
        // Drawing into a destination rectangle stretches the whole source to w by h, so a 400x300
        // source drawn at 200x200 is squeezed horizontally.
        g.DrawImage(bitmap, 0, 0, w, h);
        resizeBitmap.Save($"{SaveUtility.SaveDataPath}temp1.png");
        using (FileStream fs = new FileStream($"{SaveUtility.SaveDataPath}temp1.png", FileMode.Open, FileAccess.Read))
        {
            img = new byte[fs.Length];
            fs.Read(img, 0, img.Length);
            fs.Close();
            // A Bitmap loaded from a file keeps that file open until it is disposed, so this
            // Dispose has to come before temp.png is deleted below.
            bitmap.Dispose();
        }
        //ファイルの削除
        SystemUtility.GetInstance().DeleteFile($"{SaveUtility.SaveDataPath}temp.png");
        SystemUtility.GetInstance().DeleteFile($"{SaveUtility.SaveDataPath}temp1.png");
    }

    /// <summary>
    /// Writes the bytes to temp.png and loads a Bitmap from that file; the caller has to dispose
    /// the bitmap before the file can be removed, which PngImageResize does.
    /// </summary>
    private void BytetoBitmap(byte[] b, out Bitmap bitmap)
    {
        System.IO.File.WriteAllBytes($"{SaveUtility.SaveDataPath}temp.png", b);
        bitmap = new System.Drawing.Bitmap($"{SaveUtility.SaveDataPath}temp.png");
    }
}
