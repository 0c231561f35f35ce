/*
 * Keeps licence and user details on disk as AES-encrypted files in a directory set by Initialize,
 * which must run before any file member because every path property combines that directory and
 * Path.Combine rejects null. Each save writes plain lines to a text file, encrypts it into a .bin
 * file and deletes the text file. Each load reverses this through a temporary text file that is
 * removed after reading. Encrypt_File and Decrypt_File both call Get_Encryption_Keys first, so
 * every file is handled with the one static key and IV loaded from, or first created in, the key
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

using log4net;

namespace MovieRenamer.Core
{
    public static class Cryptography
    {
        private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Key and IV shared by every encryption and decryption; set by Generate_AES_Keys,
        /// Save_Encryption_Keys or Get_Encryption_Keys, which reloads them from the key file before
        /// each transform.
        /// </summary>
        private static byte[] AES_Key;
        private static byte[] AES_IV;
        private static string _licenseDataPath;

        /// <summary>
        /// Key file layout: a 4-byte key length, a 4-byte IV length, then the key bytes and the IV
        /// bytes, as written by Save_Encryption_Keys.
        /// </summary>
        public static string aesFile => Path.Combine(_licenseDataPath, "321A00E11S99.bin");
        public static string binlicenseFile => Path.Combine(_licenseDataPath, "X4Al500iFFc00.bin");
        /// <summary>
        /// Plaintext scratch file, deleted again by the methods that write it once they have read
        /// or encrypted it.
        /// </summary>
        public static string txtlicenseFile => Path.Combine(_licenseDataPath, "temp1.txt");

        public static string binUserDataFile => Path.Combine(_licenseDataPath, "75Zu550sE7e00r.bin");
        public static string txtUserDataFile => Path.Combine(_licenseDataPath, "temp2.txt");

        /// <summary>
        /// Creating the directory here means later File.Delete calls on absent files inside it are
        /// no-ops instead of failing with a missing directory.
        /// </summary>
        public static void Initialize(string licenseDataPath)
        {
            if (string.IsNullOrWhiteSpace(licenseDataPath))
            {
                throw new ArgumentException("A licensing directory must be supplied.", nameof(licenseDataPath));
            }

            _licenseDataPath = licenseDataPath;
            Directory.CreateDirectory(_licenseDataPath);
        }

        /// <summary>
        /// Re-creates the directory before each file operation in case it was removed after
        /// Initialize; CreateDirectory does nothing when it already exists.
        /// </summary>
        private static void Ensure_Licensing_Directory()
        {
            Directory.CreateDirectory(_licenseDataPath);
        }

        /// <summary>
        /// Returns key, type, expiry and operation count in that order, or null when the licence
        /// file is absent or decrypts to fewer than three lines.
        /// </summary>
        public static List<string> Get_LicenseData()
        {
            List<string> _licenseData = new List<string>();

            Ensure_Licensing_Directory();
            if (File.Exists(binlicenseFile))
            {
                File.Delete(txtlicenseFile);
                Decrypt_File(binlicenseFile, txtlicenseFile);

                var lines = File.ReadAllLines(txtlicenseFile);
                // The plaintext is removed straight after reading so it stays on disk only while
                // the lines are loaded.
                File.Delete(txtlicenseFile);

                if (lines.Length < 3)
                {
                    LogThis.Warn("License file is incomplete or invalid.");
                    return null;
                }

                _licenseData.Add(lines[0]);
                _licenseData.Add(lines[1]);
                _licenseData.Add(lines[2]);
                // A three-line file carries no count, so "0" is supplied and callers always
                // receive four entries.
                _licenseData.Add(lines.Length > 3 ? lines[3] : "0");

                return _licenseData;
            }

            File.Delete(txtlicenseFile);
            return null;
        }

        /// <summary>
        /// Writes the licence through temporary files, decrypts the candidate and compares all four
        /// lines, and only after that check replaces the licence file; any failure returns false
        /// instead of throwing.
        /// </summary>
        public static bool TrySave_LicenseData(string key, string keyType, string keyExpiry, int operationCount)
        {
            Ensure_Licensing_Directory();

            // Guid-based names keep these temporaries from clashing with leftovers or with the
            // fixed temp1.txt name used by the other methods.
            string plainCandidateFile = Path.Combine(_licenseDataPath, $"license_{Guid.NewGuid():N}.txt");
            string encryptedCandidateFile = Path.Combine(_licenseDataPath, $"license_{Guid.NewGuid():N}.bin");
            string verificationFile = Path.Combine(_licenseDataPath, $"verify_{Guid.NewGuid():N}.txt");
            string backupFile = Path.Combine(_licenseDataPath, $"backup_{Guid.NewGuid():N}.bin");

            try
            {
                string[] lines = [key, keyType, keyExpiry, operationCount.ToString()];
                File.WriteAllLines(plainCandidateFile, lines);
                Encrypt_File(plainCandidateFile, encryptedCandidateFile);

                // Encrypt_File logs its exceptions rather than rethrowing, so a missing or empty
                // output is how a failed encryption shows up here.
                if (!File.Exists(encryptedCandidateFile) || new FileInfo(encryptedCandidateFile).Length == 0)
                {
                    LogThis.Error("Temporary licence encryption failed.");
                    return false;
                }

                Decrypt_File(encryptedCandidateFile, verificationFile);
                if (!File.Exists(verificationFile))
                {
                    LogThis.Error("Temporary licence verification failed.");
                    return false;
                }

                string[] verification = File.ReadAllLines(verificationFile);
                // Example: saving count 5 must decrypt back to exactly four lines, the last one
                // "5"; an extra, missing or changed line aborts before the licence file is
                // touched.
                if (verification.Length != 4 ||
                    verification[0] != lines[0] ||
                    verification[1] != lines[1] ||
                    verification[2] != lines[2] ||
                    verification[3] != lines[3])
                {
                    LogThis.Error("Temporary licence data does not match.");
                    return false;
                }

                if (File.Exists(binlicenseFile))
                {
                    // File.Replace moves the candidate into place and keeps the previous licence
                    // as backupFile, which is deleted just below once the swap has succeeded.
                    File.Replace(encryptedCandidateFile, binlicenseFile, backupFile);
                }
                else
                {
                    File.Move(encryptedCandidateFile, binlicenseFile);
                }

                if (File.Exists(backupFile))
                {
                    File.Delete(backupFile);
                }

                LogThis.Info("Licence data saved and verified successfully.");
                return true;
            }
            catch (Exception ex)
            {
                LogThis.Error("Unable to save licence data safely.", ex);
                return false;
            }
            finally
            {
                // backupFile is not in this list; it is removed only on the success path.
                foreach (string file in new[] { plainCandidateFile, encryptedCandidateFile, verificationFile })
                {
                    try
                    {
                        if (File.Exists(file))
                        {
                            File.Delete(file);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogThis.Warn($"Unable to remove temporary file: {file}", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the existing licence first, then writes the same four-line order that
        /// Get_LicenseData reads; unlike TrySave_LicenseData, the result is not checked.
        /// </summary>
        public static void Save_LicenseData(string key, string keyType, string keyExpiry, int operationCount)
        {
            Ensure_Licensing_Directory();
            File.Delete(txtlicenseFile);
            File.Delete(binlicenseFile);

            string[] lines = { key, keyType, keyExpiry, operationCount.ToString() };

            File.WriteAllLines(txtlicenseFile, lines);
            Encrypt_File(txtlicenseFile, binlicenseFile);
            File.Delete(txtlicenseFile);
        }

        /// <summary>
        /// Returns every decrypted line in file order, which Save_UserData writes as email, user
        /// name and full name, or null when the file is absent or empty.
        /// </summary>
        public static List<string> Get_UserData()
        {
            List<string> _userData = new List<string>();

            Ensure_Licensing_Directory();
            if (File.Exists(binUserDataFile))
            {
                File.Delete(txtUserDataFile);
                Decrypt_File(binUserDataFile, txtUserDataFile);

                var lines = File.ReadAllLines(txtUserDataFile);
                File.Delete(txtUserDataFile);

                if (lines.Length == 0)
                {
                    return null;
                }

                foreach (var item in lines)
                {
                    _userData.Add(item);
                }
                return _userData;
            }

            File.Delete(txtUserDataFile);
            return null;
        }

        /// <summary>
        /// Same plaintext-then-encrypt sequence as Save_LicenseData, with three lines.
        /// </summary>
        public static void Save_UserData(string email, string userName, string fullName)
        {
            Ensure_Licensing_Directory();
            File.Delete(txtUserDataFile);
            File.Delete(binUserDataFile);

            string[] lines = { email, userName, fullName };

            File.WriteAllLines(txtUserDataFile, lines);
            Encrypt_File(txtUserDataFile, binUserDataFile);
            File.Delete(txtUserDataFile);
        }

        /// <summary>
        /// Removing the key file as well means the next Encrypt_File or Decrypt_File call generates
        /// and stores a new key and IV.
        /// </summary>
        public static void Delete_Licensing_Files()
        {
            Ensure_Licensing_Directory();
            File.Delete(aesFile);
            File.Delete(binlicenseFile);
            File.Delete(txtlicenseFile);
            File.Delete(binUserDataFile);
            File.Delete(txtUserDataFile);
        }

        //Encryption
        public static void Generate_AES_Keys()
        {
            // Aes.Create supplies a random key and IV; only their byte values are kept after the
            // object is disposed.
            using (Aes _aes = Aes.Create())
            {
                AES_Key = _aes.Key;
                AES_IV = _aes.IV;
            }
        }

        /// <summary>
        /// Loads AES_Key and AES_IV from the key file, or on first use generates them and writes
        /// them out.
        /// </summary>
        public static void Get_Encryption_Keys()
        {
            Ensure_Licensing_Directory();
            if (!File.Exists(aesFile))
            {
                Generate_AES_Keys();
                Save_Encryption_Keys(AES_Key, AES_IV);
                return;
            }

            FileStream fileStream = new FileStream(aesFile, FileMode.Open, FileAccess.Read);

            byte[] keyLength = new byte[4];
            byte[] IVLength = new byte[4];

            fileStream.Read(keyLength, 0, 4);
            fileStream.Read(IVLength, 0, 4);

            // BitConverter uses the machine's byte order, matching how the lengths were written.
            // Example: a 32-byte key and 16-byte IV make a 56-byte file, 4 + 4 + 32 + 16.
            int _keyLength = BitConverter.ToInt32(keyLength, 0);
            int _IVLength = BitConverter.ToInt32(IVLength, 0);

            byte[] key = new byte[_keyLength];
            byte[] IV = new byte[_IVLength];

            fileStream.Read(key, 0, _keyLength);
            fileStream.Read(IV, 0, _IVLength);

            fileStream.Close();

            AES_Key = key;
            AES_IV = IV;
        }

        /// <summary>
        /// Lengths go before the bytes so Get_Encryption_Keys can size its buffers; an exception is
        /// only logged at debug level, and the static fields are then not reassigned here.
        /// </summary>
        private static void Save_Encryption_Keys(byte[] aesKey, byte[] IV)
        {
            try
            {
                File.Delete(aesFile);

                using (BinaryWriter bw = new BinaryWriter(File.Open(aesFile, FileMode.Create, FileAccess.Write)))
                {
                    // BinaryWriter.Write(byte[]) writes the raw bytes with no length prefix, hence
                    // the explicit lengths.
                    bw.Write(BitConverter.GetBytes(aesKey.Length));
                    bw.Write(BitConverter.GetBytes(IV.Length));
                    bw.Write(aesKey);
                    bw.Write(IV);
                    bw.Close();

                    AES_Key = aesKey;
                    AES_IV = IV;
                }
            }
            catch (Exception ex)
            {
                LogThis.Debug("Error saving AES Keys: " + ex.Message);
            }
        }

        /// <summary>
        /// Streams txtFile through an AES encryptor into binFile; exceptions, including a missing
        /// input file, are logged at debug level and not rethrown.
        /// </summary>
        public static void Encrypt_File(string txtFile, string binFile)
        {
            try
            {
                Get_Encryption_Keys();
                using (FileStream fsInputFile = File.OpenRead(txtFile))
                using (FileStream fsOutputFile = File.Create(binFile))
                using (Aes _encryptor = Aes.Create())
                using (ICryptoTransform ict_encryptor = _encryptor.CreateEncryptor(AES_Key, AES_IV))
                using (CryptoStream cs_encryptor = new CryptoStream(fsOutputFile, ict_encryptor, CryptoStreamMode.Write))
                {
                    // The final padded block is flushed when the CryptoStream is disposed at the
                    // end of the using block, so binFile is incomplete before then.
                    fsInputFile.CopyTo(cs_encryptor);
                    fsInputFile.Close();
                }
            }
            catch (Exception ex)
            {
                LogThis.Debug("Exception when encrypting a file: " + txtFile + " " + ex.Message);
            }
        }

        /// <summary>
        /// Reverses Encrypt_File with the same key and IV; File.Create runs before any decryption,
        /// so on an exception txtFile can be left empty or partly written.
        /// </summary>
        public static void Decrypt_File(string binFile, string txtFile)
        {
            try
            {
                Get_Encryption_Keys();
                using (FileStream fsInputFile = File.OpenRead(binFile))
                using (FileStream fsOutputFile = File.Create(txtFile))
                using (Aes _decryptor = Aes.Create())
                using (ICryptoTransform ict_decryptor = _decryptor.CreateDecryptor(AES_Key, AES_IV))
                using (CryptoStream cs_decryptor = new CryptoStream(fsInputFile, ict_decryptor, CryptoStreamMode.Read))
                {
                    cs_decryptor.CopyTo(fsOutputFile);
                    cs_decryptor.Close();
                }
            }
            catch (Exception ex)
            {
                LogThis.Debug("Exception when decrypting a file: " + binFile + " " + ex.Message);
            }
        }
    }
}
