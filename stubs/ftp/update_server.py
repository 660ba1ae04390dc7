# A stand-in for GlukoCheck's update server: Debian's python3-pyftpdlib serving a folder over FTP.
# Usage: /usr/bin/python3 update_server.py FOLDER PORT
# Serves FOLDER (holding public_html/gluko/version.txt and public_html/gluko/GlukoChek.zip) on
# 127.0.0.1:PORT to the user and password that config.conf gives UpgradeModule.Models.FtpConnection
# (Application/UpdateLogin and Application/UpdatePassword, as shipped).
import logging
import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer

folder, port = sys.argv[1], int(sys.argv[2])
authorizer = DummyAuthorizer()
authorizer.add_user("<ftp-user>", "<ftp-password>", folder, perm="elr")
FTPHandler.authorizer = authorizer
logging.basicConfig(level=logging.WARNING)
server = FTPServer(("127.0.0.1", port), FTPHandler)
print("ready", flush=True)
server.serve_forever()
