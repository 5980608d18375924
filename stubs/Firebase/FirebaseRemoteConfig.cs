// Stand-in for Firebase Remote Config: values come from the REMOTE_CONFIG environment variable (a JSON object of key -> value).
using System;
using System.Text.Json;

namespace Firebase.RemoteConfig
{
    /// <summary>
    /// Remote config values, read at each call from REMOTE_CONFIG: a string value as it is, any
    /// other JSON value as its text; a missing key or no setting gives an empty string.
    /// </summary>
    public static class FirebaseRemoteConfig
    {
        public static ConfigValue GetValue(string key)
        {
            string json = Environment.GetEnvironmentVariable("REMOTE_CONFIG");
            string value = string.Empty;
            if (!string.IsNullOrEmpty(json))
            {
                using (JsonDocument document = JsonDocument.Parse(json))
                {
                    JsonElement element;
                    if (document.RootElement.TryGetProperty(key, out element))
                    {
                        value = element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
                    }
                }
            }
            return new ConfigValue(value);
        }
    }

    public struct ConfigValue
    {
        public ConfigValue(string value)
        {
            StringValue = value;
        }

        public string StringValue { get; }
    }
}
