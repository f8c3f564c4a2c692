# Runs Debian's python3-pyftpdlib (a real FTP server, no stand-in) for FlashTool's firmware download:
# the [Ftp] account and port of the settings file, read-only on a folder tree Firmware/<folder>/<file>.bin.
import argparse
import configparser
import os
import sys

try:
    import pyftpdlib
except ImportError:  # another python3 (pyenv, venv) ahead of Debian's on PATH: run under Debian's
    os.execv("/usr/bin/python3", ["/usr/bin/python3"] + sys.argv)
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer

HERE = os.path.dirname(os.path.abspath(__file__))


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--config", default=os.path.join(HERE, "servers.ini"))
    parser.add_argument("--root", default=os.path.join(HERE, "ftp"))
    args = parser.parse_args()
    settings = configparser.ConfigParser()
    settings.read(args.config)
    ftp = settings["Ftp"]
    authorizer = DummyAuthorizer()
    authorizer.add_user(ftp["account"], ftp["password"], args.root, perm="elr")
    FTPHandler.authorizer = authorizer
    FTPServer(("127.0.0.1", int(ftp["port"])), FTPHandler).serve_forever()


if __name__ == "__main__":
    main()
