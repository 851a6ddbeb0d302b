// Stand-in for the WinSCP .NET assembly (not served; the real one drives a Windows executable).
// Only the members ZalvoNor calls; SFTP is handed on to SSH.NET, FTP to FluentFTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace WinSCP
{
    public enum Protocol
    {
        Sftp,
        Ftp
    }

    [Flags]
    public enum EnumerationOptions
    {
        None = 0,
        AllDirectories = 1,
        MatchDirectories = 2,
        EnumerateDirectories = 4
    }

    public sealed class SessionOptions
    {
        public Protocol Protocol { get; set; }
        public string HostName { get; set; }
        public int PortNumber { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>"ssh-ed25519 255 BASE64" as ScanFingerprint gives it; the hash alone is accepted too.</summary>
        public string SshHostKeyFingerprint { get; set; }
    }

    public sealed class RemoteFileInfo
    {
        public string Name { get; internal set; }
        public string FullName { get; internal set; }
        public bool IsDirectory { get; internal set; }
        public long Length { get; internal set; }

        public override string ToString()
        {
            return FullName;
        }
    }

    public sealed class RemoteDirectoryInfo
    {
        public IList<RemoteFileInfo> Files { get; } = new List<RemoteFileInfo>();
    }

    /// <summary>Accepted for the signature of GetFiles; no option is read.</summary>
    public sealed class TransferOptions
    {
    }

    public sealed class TransferOperationResult
    {
        public IList<Exception> Failures { get; } = new List<Exception>();
        public bool IsSuccess
        {
            get { return Failures.Count == 0; }
        }
    }

    public static class RemotePath
    {
        /// <summary>Maps a remote path under remoteRoot to the same place under localRoot.</summary>
        public static string TranslateRemotePathToLocal(string remotePath, string remoteRoot, string localRoot)
        {
            string root = remoteRoot.EndsWith("/") ? remoteRoot : remoteRoot + "/";
            if (remotePath + "/" == root)
                return localRoot;
            if (!remotePath.StartsWith(root, StringComparison.Ordinal))
                throw new InvalidOperationException(string.Format("{0} does not start with {1}", remotePath, root));
            return Path.Combine(localRoot, remotePath.Substring(root.Length).Replace('/', Path.DirectorySeparatorChar));
        }

        /// <summary>Escapes [, * and ? in the file name part so that a path names one file.</summary>
        public static string EscapeFileMask(string fileMask)
        {
            int slash = fileMask.LastIndexOf('/');
            string name = fileMask.Substring(slash + 1);
            return fileMask.Substring(0, slash + 1) + Regex.Replace(name, @"[\[*?]", "[$0]");
        }

        internal static string UnescapeFileMask(string fileMask)
        {
            return Regex.Replace(fileMask, @"\[([\[*?])\]", "$1");
        }

        internal static string Combine(string path, string name)
        {
            return (path.EndsWith("/") ? path : path + "/") + name;
        }
    }
}
