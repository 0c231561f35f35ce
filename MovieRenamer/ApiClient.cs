/*
 * Provides one HttpClient shared by the whole app. It is built in the static constructor from the
 * MovieRenamer.App.config file embedded in the assembly, reading ApiBaseUrl and MyApiKey from
 * appSettings. A missing resource, a missing setting or a non-absolute URL throws
 * InvalidOperationException, which the runtime reports as a TypeInitializationException on first
 * use of Instance.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.IO;
using System.Xml.Linq;

namespace MovieRenamer
{
    public static class ApiClient
    {
        public static HttpClient Instance { get; }

        static ApiClient()
        {
            // Load the embedded configuration file
            using Stream configStream =
                System.Reflection.Assembly.GetExecutingAssembly()
                    .GetManifestResourceStream("MovieRenamer.App.config") ??
                throw new InvalidOperationException(
                    "Embedded configuration resource 'MovieRenamer.App.config' was not found.");

            XDocument config = XDocument.Load(configStream);

            // Read values from appSettings
            static string GetSetting(XDocument doc, string key)
            {
                // Takes the first add element whose key matches; if the root, appSettings, that
                // element or its value attribute is missing, it throws.
                return doc.Root?
                    .Element("appSettings")?
                    .Elements("add")
                    .FirstOrDefault(x => (string?)x.Attribute("key") == key)?
                    .Attribute("value")?
                    .Value
                    ?? throw new InvalidOperationException(
                        $"Configuration setting '{key}' was not found.");
            }

            string baseUrl = GetSetting(config, "ApiBaseUrl");
            string apiKey  = GetSetting(config, "MyApiKey");

            if (!Uri.TryCreate(baseUrl, UriKind.Absolute, out var uri))
            {
                throw new InvalidOperationException(
                    "The configured API base URL is invalid.");
            }

            // Create the shared HttpClient
            Instance = new HttpClient
            {
                BaseAddress = uri
            };

            // Added to the default headers, so every request sent through Instance carries the
            // key.
            Instance.DefaultRequestHeaders.Add("x-api-key", apiKey);
        }
    }
}
