// Stand-in for the factory's QPWClient library (client of the QPW credentials server).
// Only the members ClassServer calls. It asks the server (stubs/servers/qpw_server.py) for one server
// type with a plain TCP line "<type>\n" and reads back "ip,port,account,password\n".
using System;
using System.IO;
using System.Net.Sockets;

namespace QPWClient
{
    public class QPWC
    {
        public enum ServerType { Sql, Log, Ftp }

        public class ServerInfo
        {
            public string IP = "";
            public string Port = "";
            public string Account = "";
            public string Password = "";
        }

        public ServerInfo GetServerInfo(string ip, int port, ServerType type)
        {
            ServerInfo info = new ServerInfo();
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    if (!client.ConnectAsync(ip, port).Wait(2000))
                        return info;
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = 2000;
                    StreamWriter writer = new StreamWriter(stream) { AutoFlush = true };
                    writer.Write(type + "\n");
                    string[] fields = (new StreamReader(stream).ReadLine() ?? "").Split(',');
                    if (fields.Length == 4)
                    {
                        info.IP = fields[0];
                        info.Port = fields[1];
                        info.Account = fields[2];
                        info.Password = fields[3];
                    }
                }
            }
            catch (Exception)
            {
            }
            return info;
        }
    }
}
