# Stand-in for the factory's QPW credentials server (port 8015, fixed in ClassServer): answers the
# QPWClient line "<type>\n" (Sql, Log or Ftp) with "ip,port,account,password\n" from the settings
# file, and an unknown type with an empty line.
import argparse
import configparser
import os
import socketserver

PORT = 8015


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--config", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "servers.ini"))
    args = parser.parse_args()
    settings = configparser.ConfigParser()
    settings.read(args.config)

    class Handler(socketserver.StreamRequestHandler):
        def handle(self):
            kind = self.rfile.readline().decode("ascii", "replace").strip()
            answer = ""
            if settings.has_section(kind):
                answer = ",".join(settings[kind][key] for key in ("ip", "port", "account", "password"))
            self.wfile.write((answer + "\n").encode("ascii"))

    socketserver.ThreadingTCPServer.allow_reuse_address = True
    with socketserver.ThreadingTCPServer(("127.0.0.1", PORT), Handler) as server:
        print("QPW stand-in on 127.0.0.1:%d (%s)" % (PORT, args.config), flush=True)
        server.serve_forever()


if __name__ == "__main__":
    main()
