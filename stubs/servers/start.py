# Starts the factory-server stand-ins FlashTool needs, all on 127.0.0.1, until Ctrl-C: the QPW
# credentials server (qpw_server.py, port 8015), SQL Server (tds_server.py) and FTP (ftp_server.py).
# The SQL data is made anew from factory.sql in a file the SQL stand-in names when it starts.
import os
import signal
import subprocess
import sys
import time

HERE = os.path.dirname(os.path.abspath(__file__))


def main():
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    children = [subprocess.Popen([sys.executable, os.path.join(HERE, name)])
                for name in ("qpw_server.py", "tds_server.py", "ftp_server.py")]
    try:
        while all(child.poll() is None for child in children):
            time.sleep(0.5)
    except KeyboardInterrupt:
        pass
    finally:
        for child in children:
            child.terminate()


if __name__ == "__main__":
    main()
