using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Drabera.Logic
{
    public static class Utility
    {
        #region Classes

        public class PDateTimeData
        {
            /// <summary>Solar Hijri date as yyyy/MM/dd.</summary>
            public string ShortDate { get; set; }
            /// <summary>Time of day as HH:mm.</summary>
            public string Time { get; set; }
        }

        #endregion

        #region Fields

        public static readonly Random Random = new Random();
        // Held as object so that this class loads without WPF (the player is a MediaPlayer).
        static object _player;

        #endregion

        #region Methods

        /// <summary>
        /// Encrypts text for the server with AES keyed by the Checkout token; the random IV leads
        /// the Base64 output.
        /// </summary>
        public static string EncryptData(string token, string text)
        {
            using (var aes = CreateAes(token))
            using (var encryptor = aes.CreateEncryptor())
            {
                var plain = Encoding.UTF8.GetBytes(text ?? string.Empty);
                var cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                var data = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(data, 0);
                cipher.CopyTo(data, aes.IV.Length);
                return Convert.ToBase64String(data);
            }
        }

        public static string DecryptData(string token, string data)
        {
            var bytes = Convert.FromBase64String(data);
            using (var aes = CreateAes(token))
            {
                aes.IV = bytes.Take(16).ToArray();
                using (var decryptor = aes.CreateDecryptor())
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 16, bytes.Length - 16));
            }
        }

        static Aes CreateAes(string token)
        {
            var aes = Aes.Create();
            using (var sha = SHA256.Create())
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(token ?? string.Empty));
            return aes;
        }

        public static PDateTimeData GregorianToJalaliDate(DateTime date)
        {
            var pc = new PersianCalendar();
            return new PDateTimeData
            {
                ShortDate = string.Format("{0:0000}/{1:00}/{2:00}", pc.GetYear(date), pc.GetMonth(date), pc.GetDayOfMonth(date)),
                Time = date.ToString("HH:mm", CultureInfo.InvariantCulture)
            };
        }

        /// <summary>
        /// Plays an mp3 or wav file when sounds are enabled, or always when force is true.
        /// </summary>
        public static void PlaySound(string file, bool force = false)
        {
            if ((Config.EnableSounds || force) && File.Exists(file))
                Play(file);
        }

        static void Play(string file)
        {
            var player = new System.Windows.Media.MediaPlayer();
            player.Open(new Uri(file, UriKind.Absolute));
            player.Play();
            _player = player;
        }

        public static void CompressToGzipFile(string src, string dest)
        {
            using (var input = File.OpenRead(src))
            using (var output = File.Create(dest))
            using (var gzip = new GZipStream(output, CompressionMode.Compress))
                input.CopyTo(gzip);
        }

        public static bool DecompressFromGzipFile(string src, string dest)
        {
            try
            {
                using (var input = File.OpenRead(src))
                using (var gzip = new GZipStream(input, CompressionMode.Decompress))
                using (var output = File.Create(dest))
                    gzip.CopyTo(output);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static Exception GetFirstException(Exception ex)
        {
            while (ex != null && ex.InnerException != null)
                ex = ex.InnerException;
            return ex;
        }

        public static bool IsValidEmailAddress(string email)
        {
            return !string.IsNullOrEmpty(email) && Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        public static void OpenUrl(string url)
        {
            Process.Start(url);
        }

        #endregion
    }
}
