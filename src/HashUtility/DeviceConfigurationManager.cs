/*
 * Saves a DeviceConfiguration as AES-encrypted JSON in a fixed machine-wide file and reads it
 * back. The AES key is never stored. Each save and each load rebuilds it by hashing a constant
 * seed together with processor and baseboard identifiers read through WMI. The file therefore only
 * decrypts on a machine that yields the same identifier string. The file layout is a 16-byte
 * random IV followed by the ciphertext.
 */
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace HashUtility
{
    /// <summary>
    /// Manages encrypted device configuration stored locally.
    /// Configuration is encrypted using the device's unique hardware identifiers.
    /// </summary>
    public static class DeviceConfigurationManager
    {
        private const string CONFIG_FOLDER = @"C:\ProgramData\MelriZo";
        private const string CONFIG_FILE_NAME = "device.dat";
        private const string ENCRYPTION_SEED = "<ENCRYPTION_SEED>";

        public static string GetConfigFilePath()
        {
            return Path.Combine(CONFIG_FOLDER, CONFIG_FILE_NAME);
        }

        /// <summary>
        /// Returns a Base64 SHA-256 digest, which decodes back to 32 bytes and so gives an AES-256
        /// key. Each WMI query fails silently on its own. If one query fails on a later run, the
        /// identifier string differs, and so does the key used to encrypt.
        /// </summary>
        private static string GetMachineSpecificKey()
        {
            try
            {
                string identifiers = "";

                try
                {
                    using var searcher = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor");
                    foreach (ManagementObject obj in searcher.Get())
                        identifiers += obj["ProcessorId"]?.ToString();
                }
                catch { }

                try
                {
                    using var searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BaseBoard");
                    foreach (ManagementObject obj in searcher.Get())
                        identifiers += obj["SerialNumber"]?.ToString();
                }
                catch { }

                // When neither query produced any text, machine name plus user name are used
                // instead, which makes the key differ between Windows accounts on the same
                // machine.
                if (string.IsNullOrEmpty(identifiers))
                    identifiers = Environment.MachineName + Environment.UserName;

                string combined = ENCRYPTION_SEED + identifiers;
                return Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(combined)));
            }
            catch
            {
                // Any other failure falls back to hashing the seed alone, which still gives a
                // 32-byte key.
                return Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(ENCRYPTION_SEED)));
            }
        }

        public static void SaveConfiguration(DeviceConfiguration config)
        {
            Directory.CreateDirectory(CONFIG_FOLDER);
            byte[] encrypted = EncryptString(JsonSerializer.Serialize(config, new JsonSerializerOptions { WriteIndented = true }));
            File.WriteAllBytes(GetConfigFilePath(), encrypted);
        }

        public static DeviceConfiguration? LoadConfiguration()
        {
            string path = GetConfigFilePath();
            // A missing file yields null. An unreadable or undecryptable file throws instead, and
            // the callers in Program catch that.
            if (!File.Exists(path)) return null;
            return JsonSerializer.Deserialize<DeviceConfiguration>(DecryptString(File.ReadAllBytes(path)));
        }

        public static bool ConfigurationExists() => File.Exists(GetConfigFilePath());

        private static byte[] EncryptString(string plainText)
        {
            using Aes aes = Aes.Create();
            aes.GenerateIV();
            aes.Key = Convert.FromBase64String(GetMachineSpecificKey());
            ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);
            using var ms = new MemoryStream();
            // The IV is written in clear ahead of the ciphertext so DecryptString can read it back
            // from the first 16 bytes.
            ms.Write(aes.IV, 0, aes.IV.Length);
            // The inner using blocks must close before ToArray so the CryptoStream flushes its
            // final padded block into ms.
            using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
            using (var sw = new StreamWriter(cs))
                sw.Write(plainText);
            return ms.ToArray();
        }

        private static string DecryptString(byte[] cipherTextWithIV)
        {
            using Aes aes = Aes.Create();
            // Splits the first 16 bytes off as the IV, matching the layout EncryptString writes.
            // Input shorter than 16 bytes makes the ciphertext length negative, and the allocation
            // throws.
            byte[] iv = new byte[16];
            byte[] cipherText = new byte[cipherTextWithIV.Length - 16];
            Array.Copy(cipherTextWithIV, 0, iv, 0, 16);
            Array.Copy(cipherTextWithIV, 16, cipherText, 0, cipherText.Length);
            aes.Key = Convert.FromBase64String(GetMachineSpecificKey());
            aes.IV = iv;
            ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
            using var ms = new MemoryStream(cipherText);
            using var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);
            using var sr = new StreamReader(cs);
            return sr.ReadToEnd();
        }
    }

    // ---------------------------------------------------------------------------
    // Device configuration
    // ---------------------------------------------------------------------------

    public class DeviceConfiguration
    {
        public string SerialNumber { get; set; } = string.Empty;
        public string MySqlEndpoint { get; set; } = string.Empty;
        public int    MySqlPort { get; set; } = 37829;
        public string MySqlDatabase { get; set; } = string.Empty;
        public string MySqlUsername { get; set; } = string.Empty;
        public string MySqlPassword { get; set; } = string.Empty;
    }
}
