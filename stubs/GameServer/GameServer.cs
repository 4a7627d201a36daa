// Stand-in for the game's server: a small HTTP server on 127.0.0.1 answering the API calls the game makes.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace StandIn
{
    /// <summary>
    /// Answers GET {Url}{api}?p0=..&amp;p1=.. with JSON text: get_store_price_info (the product list of
    /// GameServer/products.json), save_fb_user_id / Unbind_fb_user_id (bindings kept in memory per
    /// server; an empty id is refused), verify_google_play_shop / verify_amazon_play_shop (always refused).
    /// </summary>
    public class GameServer
    {
        private readonly HttpListener m_Listener;
        private readonly Thread m_Thread;
        private readonly JsonArray m_Products;
        private readonly HashSet<string> m_BoundFbIds = new HashSet<string>();

        public string Url { get; private set; }

        private GameServer(HttpListener listener, string url, JsonArray products)
        {
            m_Listener = listener;
            Url = url;
            m_Products = products;
            m_Thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
            m_Thread.Start();
        }

        /// <summary>
        /// Starts a server on 127.0.0.1. The port is the environment variable GAME_SERVER_PORT when
        /// set, else the argument; 0 picks a free port.
        /// </summary>
        public static GameServer Start(int port = 0)
        {
            string setting = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            if (!string.IsNullOrEmpty(setting))
                port = int.Parse(setting);

            JsonArray products = LoadProducts();

            for (int attempt = 0; ; attempt++)
            {
                int tryPort = port != 0 ? port : FreePort();
                string url = "http://127.0.0.1:" + tryPort + "/";
                HttpListener listener = new HttpListener();
                listener.Prefixes.Add(url);
                try
                {
                    listener.Start();
                    return new GameServer(listener, url, products);
                }
                catch (HttpListenerException)
                {
                    listener.Close();
                    // A free port may be taken between picking and binding: pick again.
                    if (port != 0 || attempt >= 9)
                        throw;
                }
            }
        }

        public void Stop()
        {
            if (m_Listener.IsListening)
                m_Listener.Stop();
            m_Listener.Close();
            if (Thread.CurrentThread != m_Thread)
                m_Thread.Join();
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static JsonArray LoadProducts()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "GameServer", "products.json");
            if (!File.Exists(path))
                path = Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "GameServer", "products.json");
            JsonArray products = new JsonArray();
            foreach (JsonNode entry in JsonNode.Parse(File.ReadAllText(path))["inapppurchase"].AsArray())
            {
                products.Add(new JsonObject
                {
                    ["product_id"] = (string)entry["product_id"],
                    ["item"] = (string)entry["item"],
                });
            }
            return products;
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = m_Listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;     // stopped
                }

                try
                {
                    string api = Uri.UnescapeDataString(context.Request.Url.AbsolutePath.TrimStart('/'));
                    byte[] body = Encoding.UTF8.GetBytes(Answer(api, context.Request.QueryString));
                    context.Response.StatusCode = 200;
                    context.Response.ContentType = "application/json; charset=utf-8";
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    context.Response.Abort();     // the client went away, or the server stopped
                }
            }
        }

        private string Answer(string api, NameValueCollection args)
        {
            string p0 = args["p0"];
            switch (api)
            {
                case "get_store_price_info":
                    return new JsonObject { ["inapppurchase"] = m_Products.DeepClone() }.ToJsonString();

                case "save_fb_user_id":
                    if (string.IsNullOrEmpty(p0))
                        return Error("ERROR_0012");     // no fb id: nobody logged in
                    if (!m_BoundFbIds.Add(p0))
                        return Error("ERROR_0011");     // already bound
                    return "true";

                case "Unbind_fb_user_id":
                    if (!m_BoundFbIds.Remove(p0))
                        return Error("ERROR_0013");     // no such record
                    return "true";

                case "verify_google_play_shop":
                case "verify_amazon_play_shop":
                    return Error("ERROR_4001");         // the stand-in verifies no purchase

                default:
                    return Error("ERROR_0404");
            }
        }

        private static string Error(string code)
        {
            return new JsonObject { ["error"] = code }.ToJsonString();
        }
    }
}
