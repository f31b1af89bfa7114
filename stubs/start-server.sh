#!/bin/bash
# Starts the stand-in for the vendor's web server: MariaDB with the s2m
# database (schema.sql), the three host names on 127.0.0.1, and server.py on
# 127.0.0.1:80. Safe to run again; needs root, mariadb-server, python3-pymysql.
set -e
cd "$(dirname "$0")"

wait_for() { for _ in $(seq 60); do "$@" >/dev/null 2>&1 && return 0; sleep 1; done; echo "timed out: $*" >&2; return 1; }

if ! mysqladmin ping >/dev/null 2>&1; then
    if ! service mariadb start; then
        mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
        nohup mysqld_safe >/dev/null 2>&1 &
    fi
    wait_for mysqladmin ping
fi

if [ -z "$(mariadb -N -e "SHOW DATABASES LIKE 's2m'")" ]; then
    mariadb < schema.sql
fi

HOSTS='127.0.0.1 www.vendor.example www.welletix.example www.updates-portal.example'
grep -qxF "$HOSTS" /etc/hosts || echo "$HOSTS" >> /etc/hosts

answers() { /usr/bin/python3 -c "import socket; socket.create_connection(('127.0.0.1', 80), 2)" 2>/dev/null; }
if ! answers; then
    nohup /usr/bin/python3 server.py >> server.log 2>&1 < /dev/null &
    wait_for answers
fi
echo "stand-in server up on 127.0.0.1:80"
