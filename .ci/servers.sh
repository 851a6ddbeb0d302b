#!/usr/bin/env bash
# Starts (start) or stops (stop) what the tests and a hand run need, all on 127.0.0.1:
# Xvfb on :99; sshd for SFTP on 2222 and pyftpdlib for FTP on 2121, both for the user zalvo
# (password zalvo-pass) whose site tree is /home/zalvo/site; MariaDB on 3306 with the database
# zalvo_test for the user zalvo (password zalvo-pass); the SQL Server stand-in (stubs/SqlServer)
# on 1433 with MeldaZa/src/schema.sql loaded; the service host stand-in (stubs/ServiceHost)
# on 8780. Each PID is kept in $STATE; start leaves servers that already run alone.
set -u
STATE=${STATE:-/tmp/zalvonor-servers}
cd "$(dirname "$0")/.."

wait_port() { for _ in $(seq 1 100); do (echo > "/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0; sleep 0.2; done; echo "port $1 did not open"; return 1; }

running() { for f in "$STATE"/*.pid; do [ -e "$f" ] && kill -0 "$(cat "$f")" 2>/dev/null && return 0; done; return 1; }

start() {
    if running; then echo "servers already running (PIDs in $STATE): left as they are"; return 0; fi
    mkdir -p "$STATE"
    Xvfb :99 -screen 0 1280x1024x24 -nolisten tcp -noreset > "$STATE/xvfb.log" 2>&1 &
    echo $! > "$STATE/xvfb.pid"
    for _ in $(seq 1 50); do [ -e /tmp/.X11-unix/X99 ] && break; sleep 0.1; done

    # The site the mirror tests read: every kind of top folder, files and a nested folder.
    id zalvo > /dev/null 2>&1 || useradd -m -s /bin/bash zalvo
    echo 'zalvo:zalvo-pass' | chpasswd
    site=/home/zalvo/site
    rm -rf "$site"
    for f in App/index.php App/Http/Controllers/Home.php css/site.css font/a.woff img/logo.svg js/app.js \
        public/index.html vendor/lib/autoload.php EXE/setup.exe OTHERFILES/notes.txt qrcodes/q1.png RAR/old.rar docs/readme.txt; do
        mkdir -p "$site/$(dirname "$f")"
        echo "content of $f" > "$site/$f"
    done
    echo "top file" > "$site/robots.txt"
    chown -R zalvo:zalvo /home/zalvo

    # SFTP: OpenSSH's sshd with its own ed25519 host key and config.
    mkdir -p /run/sshd && chmod 0755 /run/sshd
    rm -f "$STATE"/ssh_host_ed25519_key*
    ssh-keygen -q -t ed25519 -N '' -f "$STATE/ssh_host_ed25519_key"
    cat > "$STATE/sshd_config" <<CONF
ListenAddress 127.0.0.1
Port 2222
HostKey $STATE/ssh_host_ed25519_key
PidFile $STATE/sshd.run
PasswordAuthentication yes
KbdInteractiveAuthentication no
PubkeyAuthentication no
UsePAM no
AllowUsers zalvo
Subsystem sftp internal-sftp
ForceCommand internal-sftp
CONF
    /usr/sbin/sshd -D -e -f "$STATE/sshd_config" > "$STATE/sshd.log" 2>&1 &
    echo $! > "$STATE/sshd.pid"

    # FTP: pyftpdlib rooted at the site, passive ports on loopback.
    /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 2121 -u zalvo -P zalvo-pass -d "$site" -r 30000-30100 -w > "$STATE/ftp.log" 2>&1 &
    echo $! > "$STATE/ftp.pid"

    # MariaDB, without systemd, its data in $STATE.
    mariadb-install-db --user=root --datadir="$STATE/mysql" --auth-root-authentication-method=socket > "$STATE/mysql-install.log" 2>&1
    mariadbd --user=root --datadir="$STATE/mysql" --bind-address=127.0.0.1 --skip-name-resolve --port=3306 --socket="$STATE/mysqld.sock" \
        --pid-file="$STATE/mysqld.run" > "$STATE/mysqld.log" 2>&1 &
    echo $! > "$STATE/mysqld.pid"

    # SQL Server stand-in: a TDS listener on SQLite, the MeldaZa schema run once at start.
    dotnet build stubs/SqlServer -nologo -v q -clp:ErrorsOnly -o "$STATE/sqlserver" > "$STATE/sqlserver-build.log" 2>&1 || cat "$STATE/sqlserver-build.log"
    dotnet "$STATE/sqlserver/SqlServer.dll" 1433 MeldaZa/src/schema.sql "$STATE/sqlserver.db" > "$STATE/sqlserver.log" 2>&1 &
    echo $! > "$STATE/sqlserver.pid"

    # Service host stand-in: answers the set-up test and the push relay.
    dotnet build stubs/ServiceHost -nologo -v q -clp:ErrorsOnly -o "$STATE/servicehost" > "$STATE/servicehost-build.log" 2>&1 || cat "$STATE/servicehost-build.log"
    dotnet "$STATE/servicehost/ServiceHost.dll" 8780 > "$STATE/servicehost.log" 2>&1 &
    echo $! > "$STATE/servicehost.pid"
    wait_port 2222 && wait_port 2121 && wait_port 3306 && wait_port 1433 && wait_port 8780
    mariadb --socket="$STATE/mysqld.sock" -u root -e "CREATE DATABASE IF NOT EXISTS zalvo_test; CREATE USER IF NOT EXISTS 'zalvo'@'127.0.0.1' IDENTIFIED BY 'zalvo-pass'; GRANT ALL ON zalvo_test.* TO 'zalvo'@'127.0.0.1';"
}

stop() {
    for f in "$STATE"/*.pid; do
        [ -e "$f" ] || continue
        kill "$(cat "$f")" 2>/dev/null
        rm -f "$f"
    done
}

case "${1:-}" in
    start) start ;;
    stop) stop ;;
    *) echo "usage: $0 start|stop"; exit 2 ;;
esac
