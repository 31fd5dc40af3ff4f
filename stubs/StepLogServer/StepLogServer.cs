// Stands in for the step-log server (StepLoggerManager posts to http://users.stats-server.example:8100/game/addInitLog):
// a small HTTP server on 127.0.0.1 that records each form and answers 200, which StepLoggerManager.Send takes as sent.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

public class StepLogServer
{
    /// <summary> The host name and port the game posts to; map it to this server with WWW_HOST_MAP. </summary>
    public const string GameHost = "users.stats-server.example:8100";

    /// <summary> Each form received on POST /game/addInitLog, field name -> value, in order of arrival. </summary>
    public readonly List<Dictionary<string, string>> Forms = new List<Dictionary<string, string>>();

    HttpListener listener;

    public int Port { get; private set; }

    /// <summary> Starts listening on a free port of 127.0.0.1 and returns it. </summary>
    public int Start()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
        listener.Start();
        var thread = new Thread(Serve);
        thread.IsBackground = true;
        thread.Start();
        return Port;
    }

    /// <summary> The WWW_HOST_MAP value that sends the game's requests here. </summary>
    public string HostMap
    {
        get { return GameHost + "=127.0.0.1:" + Port; }
    }

    public void Stop()
    {
        listener.Close();
    }

    void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            catch (System.ObjectDisposedException)
            {
                return;
            }
            HttpListenerRequest request = context.Request;
            HttpListenerResponse response = context.Response;
            string answer;
            if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/game/addInitLog")
            {
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                var fields = HttpUtility.ParseQueryString(body);
                var form = new Dictionary<string, string>();
                foreach (string name in fields.AllKeys)
                {
                    form[name] = fields[name];
                }
                lock (Forms)
                {
                    Forms.Add(form);
                }
                answer = "ok";
            }
            else
            {
                response.StatusCode = 404;
                answer = "not found";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            response.ContentType = "text/plain; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
