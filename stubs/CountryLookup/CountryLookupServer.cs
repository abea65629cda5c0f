// Stand-in for the public IP-to-country lookup that GeoCountry asks: a small HTTP server on
// 127.0.0.1 that answers the same JSON, with the country of the asking address from a table it is
// given. Point the game's request at it with the http_proxy setting.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace CountryLookup
{
    public class CountryLookupServer
    {
        public class Entry
        {
            public string country;
            public string countryCode;
        }

        private readonly TcpListener listener;
        private readonly Dictionary<string, Entry> table;

        public CountryLookupServer(Dictionary<string, Entry> table, int port = 0)
        {
            this.table = table;
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public static Dictionary<string, Entry> ReadTable(string file) =>
            JsonConvert.DeserializeObject<Dictionary<string, Entry>>(File.ReadAllText(file));

        public int Start()
        {
            listener.Start();
            Task.Run(Serve);
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        private async Task Serve()
        {
            while (true)
            {
                var client = await listener.AcceptTcpClientAsync();
                _ = Task.Run(() => Answer(client));
            }
        }

        private void Answer(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }
                var address = ((IPEndPoint)client.Client.RemoteEndPoint).Address.MapToIPv4().ToString();
                var body = table.TryGetValue(address, out var entry)
                    ? JsonConvert.SerializeObject(new { status = "success", entry.country, entry.countryCode })
                    : JsonConvert.SerializeObject(new { status = "fail", message = "reserved range" });
                var bytes = Encoding.UTF8.GetBytes(body);
                var head = Encoding.ASCII.GetBytes($"HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: {bytes.Length}\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
