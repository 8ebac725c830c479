#!/usr/bin/env bash
# Stand-in for the ERP's database server and for SQL Server's ODBC driver, plus what the build and the
# tests need from Debian: installs Mono, Xvfb, MariaDB and unixODBC with MariaDB's ODBC driver, starts
# MariaDB on this machine, creates the database and login of src/WPE.INI, loads src/FOL301.sql, and
# registers stubs/odbcinst.ini so that the ODBC driver name "SQL Server" reaches MariaDB. Run as root.
set -e
cd "$(dirname "$0")/.."
export DEBIAN_FRONTEND=noninteractive
apt-get update -qq
apt-get install -y -qq mono-devel libmono-system-windows-forms4.0-cil libmono-oracle4.0-cil \
    xvfb xauth mariadb-server unixodbc odbc-mariadb > /dev/null
service mariadb start
mariadb -e "CREATE DATABASE IF NOT EXISTS norvale;
    CREATE USER IF NOT EXISTS 'norvale'@'%' IDENTIFIED BY 'norvale';
    GRANT ALL ON norvale.* TO 'norvale'@'%';"
mariadb norvale < src/FOL301.sql
odbcinst -i -d -f stubs/odbcinst.ini > /dev/null
