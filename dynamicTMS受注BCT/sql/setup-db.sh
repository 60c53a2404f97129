#!/usr/bin/env bash
# TMS データベース（MariaDB）の作成: データベース tms、ユーザー tms/tms、スキーマ tms_schema.sql
set -euo pipefail
cd "$(dirname "$0")"
mariadb -uroot <<'SQL'
CREATE DATABASE IF NOT EXISTS tms DEFAULT CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'tms'@'127.0.0.1' IDENTIFIED BY 'tms';
CREATE USER IF NOT EXISTS 'tms'@'localhost' IDENTIFIED BY 'tms';
GRANT ALL PRIVILEGES ON tms.* TO 'tms'@'127.0.0.1';
GRANT ALL PRIVILEGES ON tms.* TO 'tms'@'localhost';
SQL
mariadb -uroot tms < tms_schema.sql
