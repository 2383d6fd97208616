#!/bin/bash
# SendMail_Crm (073) on this machine: the mail server (Debian's python3-aiosmtpd, SMTP on
# 127.0.0.1:2525, messages kept as a Maildir in .run/mail), the SMS gateway stand-in
# (stubs/SmsGateway, 127.0.0.1:8025, messages recorded in .run/sms.jsonl) and the service
# itself under mono-service. The database (SQL Server stand-in on 127.0.0.1:14330) is started
# by ./start.sh.
#   SendMail_Crm/service.sh start|stop|status
#   SendMail_Crm/service.sh servers   (mail server and SMS gateway only, for the tests)
set -e
HERE=$(cd "$(dirname "$0")" && pwd)
ROOT=$(dirname "$HERE")
RUN="$ROOT/.run"
BIN="$HERE/bin/Debug/net48"
mkdir -p "$RUN/mail/tmp" "$RUN/mail/new" "$RUN/mail/cur"

running() { [ -f "$1" ] && kill -0 "$(cat "$1")" 2>/dev/null; }

wait_port() {
    i=0
    while ! (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null; do
        i=$((i+1)); [ $i -gt 50 ] && { echo "port $1 did not open" >&2; return 1; }
        sleep 0.2
    done
}

servers() {
    if ! running "$RUN/smtp.pid"; then
        nohup /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox "$RUN/mail" \
            >"$RUN/smtp.log" 2>&1 &
        echo $! >"$RUN/smtp.pid"
    fi
    if ! running "$RUN/sms.pid"; then
        nohup /usr/bin/python3 "$ROOT/stubs/SmsGateway/sms_gateway.py" --port 8025 --file "$RUN/sms.jsonl" \
            >"$RUN/sms.log" 2>&1 &
        echo $! >"$RUN/sms.pid"
    fi
    wait_port 2525 && wait_port 8025
}

start() {
    servers
    if [ ! -f "$BIN/SendMail_Crm.exe" ]; then
        dotnet build "$HERE/SendMail_Crm.csproj" -v q -nologo
    fi
    if ! running "$RUN/sendmail.pid"; then
        # Debian's mono-service, run from a copy beside the exe: the service writes log.txt in
        # Application.StartupPath, which is the folder of the program mono started.
        # MONO_IOMAP lets the code's backslash paths stand.
        cp /usr/lib/mono/4.5/mono-service.exe "$BIN/"
        cd "$BIN"
        MONO_IOMAP=all nohup mono "$BIN/mono-service.exe" -l:"$RUN/sendmail.pid" -d:"$BIN" -n:RemaidMail "$BIN/SendMail_Crm.exe" \
            </dev/null >"$RUN/sendmail.out" 2>&1 &
    fi
    echo "SendMail_Crm started: mail 127.0.0.1:2525 -> $RUN/mail, SMS 127.0.0.1:8025 -> $RUN/sms.jsonl, log $BIN/log.txt"
}

stop() {
    for p in sendmail sms smtp; do
        if running "$RUN/$p.pid"; then
            kill "$(cat "$RUN/$p.pid")"
        fi
        rm -f "$RUN/$p.pid"
    done
    echo "SendMail_Crm stopped"
}

case "$1" in
    start) start ;;
    servers) servers; echo "mail 127.0.0.1:2525 -> $RUN/mail, SMS 127.0.0.1:8025 -> $RUN/sms.jsonl" ;;
    stop) stop ;;
    status) for p in sendmail sms smtp; do running "$RUN/$p.pid" && echo "$p running" || echo "$p stopped"; done ;;
    *) echo "usage: $0 start|servers|stop|status" >&2; exit 2 ;;
esac
