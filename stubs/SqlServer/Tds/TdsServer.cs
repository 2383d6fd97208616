// Stand-in for Microsoft SQL Server (see README): the TCP listener; one thread per client connection.
using System.Net;
using System.Net.Sockets;

namespace SqlServerStandIn.Tds
{
    public sealed class TdsServer
    {
        readonly IEngine _engine;
        readonly int _port;
        readonly string _defaultDatabase;
        int _nextSpid = 51;

        public TdsServer(IEngine engine, int port, string defaultDatabase)
        {
            _engine = engine; _port = port; _defaultDatabase = defaultDatabase;
        }

        /// <summary>Accepts connections until the process ends.</summary>
        public void Run()
        {
            // Binds only the loopback address, unlike SQL Server, which can take TCP clients from
            // other hosts.
            var listener = new TcpListener(IPAddress.Loopback, _port);
            listener.Start();
            Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{_port}");
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var spid = (ushort)Interlocked.Increment(ref _nextSpid);
                var conn = new TdsConnection(client, _engine, spid, _defaultDatabase);
                new Thread(conn.Run) { IsBackground = true, Name = "tds-" + spid }.Start();
            }
        }
    }
}
