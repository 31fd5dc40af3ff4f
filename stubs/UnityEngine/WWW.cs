// Stands in for UnityEngine.WWW and WWWForm: a real HTTP POST of the form (System.Net.Http); a coroutine that yields
// it waits until it is done. Setting: WWW_HOST_MAP="name[:port]=address:port[,...]" sends a host name to another address.
// On a device without a network (EngineHost.InternetReachable false, the host's device.internet) the post fails at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }

    /// <summary>
    /// Starts the request when made. As an IEnumerator it is a nested coroutine: MoveNext is true until the answer
    /// (or the failure) is in. error is null on success, else the failure ("404 Not Found", or the exception's message).
    /// </summary>
    public class WWW : IEnumerator
    {
        static readonly HttpClient client = new HttpClient();

        volatile bool done;
        string _error;
        string _text = string.Empty;

        public WWW(string url, WWWForm form)
        {
            if (!EngineHost.InternetReachable)
            {
                _error = "no network";
                done = true;
                return;
            }
            _ = Post(MapHost(url), form.fields);
        }

        public string error
        {
            get { return _error; }
        }

        public string text
        {
            get { return _text; }
        }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return !done;
        }

        public void Reset()
        {
        }

        async Task Post(string url, List<KeyValuePair<string, string>> fields)
        {
            try
            {
                using (HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(fields)).ConfigureAwait(false))
                {
                    _text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception ex)
            {
                _error = ex.Message;
            }
            done = true;
        }

        /// <summary>
        /// Applies WWW_HOST_MAP (read at each request): entries "from=to" separated by ',' or ';', where from is a host
        /// name with or without its port and to is "address:port". "host:port" entries are tried before "host" ones.
        /// </summary>
        static string MapHost(string url)
        {
            string map = Environment.GetEnvironmentVariable("WWW_HOST_MAP");
            if (string.IsNullOrEmpty(map))
            {
                return url;
            }
            var uri = new Uri(url);
            var targets = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string entry in map.Split(',', ';'))
            {
                string[] pair = entry.Split('=');
                if (pair.Length == 2)
                {
                    targets[pair[0].Trim()] = pair[1].Trim();
                }
            }
            string target;
            if (!targets.TryGetValue(uri.Host + ":" + uri.Port, out target) && !targets.TryGetValue(uri.Host, out target))
            {
                return url;
            }
            var builder = new UriBuilder(uri);
            string[] hostPort = target.Split(':');
            builder.Host = hostPort[0];
            if (hostPort.Length > 1)
            {
                builder.Port = int.Parse(hostPort[1]);
            }
            return builder.Uri.ToString();
        }
    }
}
