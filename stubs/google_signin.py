#!/usr/bin/env python3
"""Stand-in for the Google sign-in (not the real service, which cannot be had here).

Writes a valid stored token for the user "user" where GoogleWebAuthorizationBroker's file data
store looks for it, so the helper opens no browser. drive_server.py accepts exactly this token.
Usage: python3 stubs/google_signin.py
"""
import datetime
import json
import os
import secrets


def token_path():
    base = os.environ.get("XDG_DATA_HOME") or os.path.join(os.path.expanduser("~"), ".local", "share")
    return os.path.join(base, "google-filedatastore", "Google.Apis.Auth",
                        "Google.Apis.Auth.OAuth2.Responses.TokenResponse-user")


def read_token():
    with open(token_path(), encoding="utf-8") as f:
        return json.load(f)["access_token"]


def write_token():
    path = token_path()
    os.makedirs(os.path.dirname(path), exist_ok=True)
    now = datetime.datetime.now(datetime.timezone.utc)
    token = {
        "access_token": secrets.token_urlsafe(24),
        "token_type": "Bearer",
        "expires_in": 365 * 24 * 3600,
        "refresh_token": secrets.token_urlsafe(24),
        "scope": "https://www.googleapis.com/auth/drive",
        "Issued": now.astimezone().replace(tzinfo=None).isoformat(),
        "IssuedUtc": now.strftime("%Y-%m-%dT%H:%M:%S.%fZ"),
    }
    with open(path, "w", encoding="utf-8") as f:
        json.dump(token, f)
    return path


if __name__ == "__main__":
    print(write_token())
