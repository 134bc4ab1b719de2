// Stand-in for Firebase Remote Config (Firebase.RemoteConfig), not the SDK: the Remote Config
// server can't be had here. A fetch reads the JSON object of the file that the environment
// variable FIREBASE_REMOTE_CONFIG names (none: nothing is fetched); activation makes the fetched
// values the ones served, and until then the registered defaults are served.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
    public enum ValueSource { StaticValue, RemoteValue, DefaultValue }

    public struct ConfigValue
    {
        internal string text;
        public ValueSource Source { get; internal set; }
        public string StringValue => text ?? "";
        public long LongValue => text == null ? 0L : Convert.ToInt64(text, CultureInfo.InvariantCulture);
        public double DoubleValue => text == null ? 0d : Convert.ToDouble(text, CultureInfo.InvariantCulture);
        public bool BooleanValue => text != null && (text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase));
    }

    public sealed class FirebaseRemoteConfig
    {
        readonly Dictionary<string, string> defaults = new Dictionary<string, string>();
        Dictionary<string, string> fetched;
        Dictionary<string, string> active = new Dictionary<string, string>();

        public static FirebaseRemoteConfig DefaultInstance { get; } = new FirebaseRemoteConfig();

        public Task SetDefaultsAsync(IDictionary<string, object> values)
        {
            foreach (var kv in values) defaults[kv.Key] = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Every call rereads the file, whereas the SDK's FetchAsync by default serves values
        /// cached from an earlier fetch for up to twelve hours without asking the server again.
        /// </summary>
        public Task FetchAsync() => Task.Run(() =>
        {
            var file = Environment.GetEnvironmentVariable("FIREBASE_REMOTE_CONFIG");
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) throw new InvalidOperationException("Remote Config fetch failed: no server");
            var values = new Dictionary<string, string>();
            foreach (var p in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
                values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
            fetched = values;
        });

        public Task<bool> ActivateAsync() => Task.Run(() =>
        {
            if (fetched == null) return false;
            active = fetched;
            fetched = null;
            return true;
        });

        public ConfigValue GetValue(string key)
        {
            if (active.TryGetValue(key, out var v)) return new ConfigValue { text = v, Source = ValueSource.RemoteValue };
            if (defaults.TryGetValue(key, out v)) return new ConfigValue { text = v, Source = ValueSource.DefaultValue };
            return new ConfigValue { Source = ValueSource.StaticValue };
        }
    }
}
