// Stand-in for the update server behind the fixed https addresses in ZalraDorUpdateChecker. It
// listens on 127.0.0.1 only and is reached as an HTTP proxy (http_proxy=http://127.0.0.1:PORT), so
// those addresses stay as they are: a client asks it to CONNECT to the server, and it then speaks
// TLS itself with Certificate, a self-signed certificate made when first needed, which the client
// must trust as it would the real server's. A request whose path ends in "update" (check_update,
// check_beta_update) is answered with the version it was given and the https address of its file;
// any other request gets that file, or 404 when the file is missing. Plain http gets 404.
// Its own exe (version 2.0.0.0) doubles as an update file: started with /SILENT, as the installer
// starts an update, it writes its arguments to <exe>.ran beside itself and exits.
//   mono UpdateServer.exe PORT VERSION FILE CERTIFICATE-FILE (written once it listens)
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using Mono.Security.X509;

namespace UpdateServer
{
    public sealed class UpdateServer
    {
        private static readonly Lazy<X509Certificate2> _certificate = new Lazy<X509Certificate2>(createCertificate);
        private readonly string _version;
        private readonly string _file;
        private TcpListener _listener;

        public UpdateServer(string version, string file)
        {
            _version = version;
            _file = file;
        }

        /// <summary>
        /// Made at first use, as an update file started with /SILENT needs none.
        /// </summary>
        public static X509Certificate2 Certificate
        {
            get { return _certificate.Value; }
        }

        public static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "/SILENT")
            {
                File.WriteAllText(typeof(UpdateServer).Assembly.Location + ".ran", string.Join(" ", args));
                return;
            }
            int port = new UpdateServer(args[1], args[2]).Start(int.Parse(args[0]));
            File.WriteAllBytes(args[3], Certificate.RawData);
            Console.WriteLine("update server on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts listening on 127.0.0.1 (port 0: any free port) and returns the port.
        /// </summary>
        public int Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Thread thread = new Thread(serve);
            thread.IsBackground = true;
            thread.Start();
            return ((IPEndPoint)_listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            _listener.Stop();
        }

        private void serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    answer(stream, false);
                }
            }
        }

        private static X509Certificate2 createCertificate()
        {
            RSA key = new RSACryptoServiceProvider(2048);
            X509CertificateBuilder builder = new X509CertificateBuilder(3);
            builder.SerialNumber = Guid.NewGuid().ToByteArray();
            builder.IssuerName = builder.SubjectName = "CN=vendor.example";
            builder.NotBefore = DateTime.UtcNow.AddDays(-1);
            builder.NotAfter = DateTime.UtcNow.AddDays(1);
            builder.SubjectPublicKey = key;
            builder.Hash = "SHA256";
            string password = "stand-in";
            PKCS12 pfx = new PKCS12();
            pfx.Password = password;
            pfx.AddCertificate(new Mono.Security.X509.X509Certificate(builder.Sign(key)));
            pfx.AddPkcs8ShroudedKeyBag(key);
            return new X509Certificate2(pfx.GetBytes(), password);
        }

        private void answer(Stream stream, bool secure)
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? "").Split(' ');
            string host = null;
            for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
            {
                if (line.StartsWith("Host:", StringComparison.OrdinalIgnoreCase))
                {
                    host = line.Substring(5).Trim();
                }
            }
            if (request[0] == "CONNECT")
            {
                byte[] established = Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n");
                stream.Write(established, 0, established.Length);
                using (SslStream tls = new SslStream(stream))
                {
                    tls.AuthenticateAsServer(Certificate);
                    answer(tls, true);
                }
                return;
            }
            Uri uri = secure && request.Length > 1 ? new Uri(new Uri("https://" + (host ?? "localhost")), request[1]) : null;
            string status = "200 OK";
            byte[] body;
            if (uri != null && uri.AbsolutePath.EndsWith("update"))
            {
                Uri file = new Uri(uri, Path.GetFileName(_file));
                body = Encoding.ASCII.GetBytes(_version + "\r\n" + file.AbsoluteUri + "\r\n");
            }
            else if (uri != null && File.Exists(_file))
            {
                body = File.ReadAllBytes(_file);
            }
            else
            {
                status = "404 Not Found";
                body = new byte[0];
            }
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
