# Stand-in for Support's mail server (App.config's SmtpServer and SmtpPort), where Report issue's mail goes.
# A plain SMTP server (no TLS, no AUTH) on 127.0.0.1:2525 for what Mono's SmtpClient sends: EHLO or HELO,
# MAIL FROM, RCPT TO, DATA, RSET, NOOP and QUIT; anything else is answered 502, out of order 503.
# Each message is stored as received (its DATA, dot-unstuffed) in MAIL_DIR, one file a message: <ns>.eml.
# stubs/web/start.sh starts it and stubs/web/stop.sh stops it.
# Usage: server.py MAIL_DIR
import os, socketserver, sys, time

MAIL_DIR = os.path.realpath(sys.argv[1])


class Session(socketserver.StreamRequestHandler):
    def send(self, line):
        self.wfile.write((line + "\r\n").encode())

    def handle(self):
        self.send("220 localhost SMTP stand-in ready")
        sender, recipients = None, []
        for raw in self.rfile:
            verb, _, arg = raw.decode("utf-8", "replace").rstrip("\r\n").partition(" ")
            verb = verb.upper()
            if verb in ("EHLO", "HELO"):
                sender, recipients = None, []
                self.send("250 localhost")
            elif verb == "MAIL" and arg.upper().startswith("FROM:"):
                sender, recipients = arg[5:].strip(), []
                self.send("250 OK")
            elif verb == "RCPT" and arg.upper().startswith("TO:"):
                if sender is None:
                    self.send("503 MAIL FROM first")
                    continue
                recipients.append(arg[3:].strip())
                self.send("250 OK")
            elif verb == "DATA":
                if not recipients:
                    self.send("503 RCPT TO first")
                    continue
                self.send("354 End data with <CR><LF>.<CR><LF>")
                lines = []
                for line in self.rfile:
                    if line in (b".\r\n", b".\n"):
                        break
                    lines.append(line[1:] if line.startswith(b"..") else line)
                name = os.path.join(MAIL_DIR, f"{time.time_ns()}.eml")
                with open(name, "wb") as f:
                    f.writelines(lines)
                print(f"{sender} -> {', '.join(recipients)}: {name}", flush=True)
                sender, recipients = None, []
                self.send("250 OK: stored")
            elif verb == "RSET":
                sender, recipients = None, []
                self.send("250 OK")
            elif verb == "NOOP":
                self.send("250 OK")
            elif verb == "QUIT":
                self.send("221 Bye")
                return
            elif verb in ("MAIL", "RCPT"):
                self.send("501 Syntax error in parameters")
            else:
                self.send("502 Command not implemented")


os.makedirs(MAIL_DIR, exist_ok=True)
socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer(("127.0.0.1", 2525), Session).serve_forever()
