using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Drabera.Logic
{
    /// <summary>
    /// Online translation and pronunciation. Downloads run off the UI thread; the results come back
    /// through the events, whose handlers marshal to the UI thread themselves.
    /// </summary>
    public static class GoogleAPI
    {
        public static event Action OnSpeakOK;
        public static event Action<string, bool> OnSpeakError;
        public static event Action<string> OnTranslateCompleted;

        static WebClient _client;

        public static bool Busy => _client != null;

        /// <summary>
        /// Raises OnTranslateCompleted with the translation, null when the connection failed, or a
        /// blank text when nothing was found.
        /// </summary>
        public static void Translate(string text, string from, string to)
        {
            var client = Begin();
            client.DownloadStringCompleted += (s, e) =>
            {
                if (End(client, e))
                    OnTranslateCompleted?.Invoke(e.Error != null ? null : ReadTranslation(e.Result));
            };
            client.DownloadStringAsync(new Uri(string.Format(Config.GoogleTranslateUrlFormat, from, to) + Uri.EscapeDataString(text)));
        }

        public static void Speak(string text, bool onlyWord)
        {
            var client = Begin();
            var file = Path.Combine(Config.TempDir, Guid.NewGuid() + ".mp3");
            client.DownloadFileCompleted += (s, e) =>
            {
                if (!End(client, e))
                    return;
                if (e.Error != null)
                {
                    OnSpeakError?.Invoke(text, onlyWord);
                    return;
                }
                // Asked for by the learner, so it plays even when the interface sounds are off.
                Utility.PlaySound(file, true);
                OnSpeakOK?.Invoke();
            };
            client.DownloadFileAsync(new Uri(string.Format(Config.GoogleSpeechUrlFormat, Uri.EscapeDataString(text.Trim().ToLowerInvariant()))), file);
        }

        public static void CancelAsync()
        {
            _client?.CancelAsync();
        }

        static WebClient Begin()
        {
            CancelAsync();
            return _client = new WebClient { Encoding = Encoding.UTF8 };
        }

        /// <summary>
        /// Releases the client; false when the download was cancelled, which raises no event.
        /// </summary>
        static bool End(WebClient client, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (_client == client)
                _client = null;
            client.Dispose();
            return !e.Cancelled;
        }

        /// <summary>
        /// The answer is a nested array whose first string is the translation.
        /// </summary>
        static string ReadTranslation(string response)
        {
            var match = Regex.Match(response, @"^\[+""((?:[^""\\]|\\.)*)""");
            return match.Success ? Regex.Unescape(match.Groups[1].Value) : " ";
        }
    }
}
