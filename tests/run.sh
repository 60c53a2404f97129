#!/usr/bin/env bash
# 全プロジェクトをビルドし、xunit のテストを Mono + Xvfb で実行する
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build ECAddin.sln -nologo -v q
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
cd bin
TZ=Asia/Tokyo xvfb-run -a mono "$RUNNER" ECAddin.Tests.dll -parallel none "$@"
