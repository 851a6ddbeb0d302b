// Stand-in for the WinSCP .NET assembly's Session: the same calls as ZalvoNor makes them, done by
// SSH.NET (SFTP) and FluentFTP (FTP). Like the real one, an SFTP session opens only when the
// server's host key matches SessionOptions.SshHostKeyFingerprint.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FluentFTP;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace WinSCP
{
    public sealed class SessionRemoteException : Exception
    {
        public SessionRemoteException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }

    public sealed class Session : IDisposable
    {
        private SftpClient sftp;
        private FtpClient ftp;

        /// <summary>
        /// This stub stores ReconnectTime but never reads it, so a dropped connection is not
        /// retried; in WinSCP the session keeps trying to reconnect for up to this long.
        /// </summary>
        public TimeSpan ReconnectTime { get; set; }

        public void Open(SessionOptions sessionOptions)
        {
            if (sftp != null || ftp != null)
                throw new InvalidOperationException("Session is already opened");
            if (sessionOptions.Protocol == Protocol.Ftp)
            {
                FtpClient client = new FtpClient(sessionOptions.HostName, sessionOptions.UserName, sessionOptions.Password, sessionOptions.PortNumber);
                try
                {
                    client.Connect();
                }
                catch (Exception ex)
                {
                    client.Dispose();
                    throw new SessionRemoteException("Connection failed. " + ex.Message, ex);
                }
                ftp = client;
                return;
            }

            if (string.IsNullOrEmpty(sessionOptions.SshHostKeyFingerprint))
                throw new ArgumentException("SessionOptions.SshHostKeyFingerprint must be set for an SFTP session");
            string scanned = null;
            SftpClient sftpClient = new SftpClient(Connection(sessionOptions));
            sftpClient.HostKeyReceived += (s, e) =>
            {
                scanned = Fingerprint(e);
                e.CanTrust = Matches(sessionOptions.SshHostKeyFingerprint, scanned);
            };
            try
            {
                sftpClient.Connect();
            }
            catch (Exception ex)
            {
                sftpClient.Dispose();
                if (scanned != null && !Matches(sessionOptions.SshHostKeyFingerprint, scanned))
                    throw new SessionRemoteException("Host key does not match configured key fingerprint \"" + sessionOptions.SshHostKeyFingerprint + "\". Host key fingerprint is " + scanned + ".", ex);
                throw new SessionRemoteException("Connection failed. " + ex.Message, ex);
            }
            sftp = sftpClient;
        }

        /// <summary>Connects only far enough to read the server's host key: "TYPE BITS BASE64".</summary>
        public string ScanFingerprint(SessionOptions sessionOptions, string algorithm)
        {
            // Only "SHA-256" is accepted here, and any other name throws ArgumentException; WinSCP
            // also accepts "MD5".
            if (algorithm != "SHA-256")
                throw new ArgumentException("Only SHA-256 fingerprints are supported", "algorithm");
            string scanned = null;
            using (SftpClient client = new SftpClient(Connection(sessionOptions)))
            {
                client.HostKeyReceived += (s, e) =>
                {
                    scanned = Fingerprint(e);
                    e.CanTrust = false;
                };
                try
                {
                    client.Connect();
                }
                catch (Exception ex)
                {
                    if (scanned == null)
                        throw new SessionRemoteException("Connection failed. " + ex.Message, ex);
                }
            }
            return scanned;
        }

        public RemoteDirectoryInfo ListDirectory(string path)
        {
            RemoteDirectoryInfo directory = new RemoteDirectoryInfo();
            foreach (RemoteFileInfo file in List(path))
                directory.Files.Add(file);
            return directory;
        }

        /// <summary>
        /// With EnumerateDirectories a folder is yielded before what is inside it; AllDirectories
        /// goes down into subfolders. A null or empty mask takes every file.
        /// </summary>
        public IEnumerable<RemoteFileInfo> EnumerateRemoteFiles(string path, string mask, EnumerationOptions options)
        {
            // Only * and ? act as wildcards in this stub, and a [ in the mask is matched
            // literally; WinSCP file masks also take [ ] character sets.
            Regex match = new Regex("^" + Regex.Escape(string.IsNullOrEmpty(mask) ? "*" : mask).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
            foreach (RemoteFileInfo file in List(path).Where(f => f.Name != "." && f.Name != ".."))
            {
                if (!file.IsDirectory)
                {
                    if (match.IsMatch(file.Name))
                        yield return file;
                    continue;
                }
                if ((options & EnumerationOptions.EnumerateDirectories) != 0 || ((options & EnumerationOptions.MatchDirectories) != 0 && match.IsMatch(file.Name)))
                    yield return file;
                if ((options & EnumerationOptions.AllDirectories) != 0)
                {
                    foreach (RemoteFileInfo inner in EnumerateRemoteFiles(file.FullName, mask, options))
                        yield return inner;
                }
            }
        }

        /// <summary>
        /// Downloads the one file that remotePath names (escaped with RemotePath.EscapeFileMask) to
        /// localPath, or into it when it is a folder. Failures are returned, not thrown.
        /// </summary>
        public TransferOperationResult GetFiles(string remotePath, string localPath, bool remove = false, TransferOptions options = null)
        {
            TransferOperationResult result = new TransferOperationResult();
            // The unescaped path is fetched as a single file here; WinSCP reads the name part of
            // remotePath as a file mask and can transfer several files and whole folders. The
            // options argument is ignored by this stub.
            string remote = RemotePath.UnescapeFileMask(remotePath);
            string local = localPath.EndsWith(Path.DirectorySeparatorChar.ToString()) || Directory.Exists(localPath) ? Path.Combine(localPath, remote.Substring(remote.LastIndexOf('/') + 1)) : localPath;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(local)));
                if (sftp != null)
                {
                    using (FileStream stream = File.Create(local))
                        sftp.DownloadFile(remote, stream);
                    if (remove)
                        sftp.DeleteFile(remote);
                }
                else
                {
                    if (Opened().DownloadFile(local, remote, FtpLocalExists.Overwrite) != FtpStatus.Success)
                        throw new SessionRemoteException("Can't open file '" + remote + "'.");
                    if (remove)
                        ftp.DeleteFile(remote);
                }
            }
            catch (Exception ex)
            {
                result.Failures.Add(ex is SessionRemoteException ? ex : new SessionRemoteException(ex.Message, ex));
            }
            return result;
        }

        public void Dispose()
        {
            if (sftp != null)
                sftp.Dispose();
            if (ftp != null)
                ftp.Dispose();
            sftp = null;
            ftp = null;
        }

        private IEnumerable<RemoteFileInfo> List(string path)
        {
            if (sftp != null)
                return sftp.ListDirectory(path).Select(f => new RemoteFileInfo { Name = f.Name, FullName = RemotePath.Combine(path, f.Name), IsDirectory = f.IsDirectory, Length = f.Length }).ToList();
            return Opened().GetListing(path).Select(f => new RemoteFileInfo { Name = f.Name, FullName = RemotePath.Combine(path, f.Name), IsDirectory = f.Type == FtpObjectType.Directory, Length = f.Size }).ToList();
        }

        private FtpClient Opened()
        {
            if (ftp == null)
                throw new InvalidOperationException("Session is not opened");
            return ftp;
        }

        private static ConnectionInfo Connection(SessionOptions options)
        {
            PasswordConnectionInfo info = new PasswordConnectionInfo(options.HostName, options.PortNumber, options.UserName, options.Password);
            // SSH.NET 2023.0.0 fails on ECDSA host keys under Mono.
            foreach (string name in info.HostKeyAlgorithms.Keys.Where(k => k.StartsWith("ecdsa-sha2-")).ToList())
                info.HostKeyAlgorithms.Remove(name);
            info.Timeout = TimeSpan.FromSeconds(15);
            return info;
        }

        private static string Fingerprint(HostKeyEventArgs key)
        {
            int bits = key.HostKeyName == "ssh-ed25519" ? 255 : key.KeyLength;
            return key.HostKeyName + " " + bits + " " + key.FingerPrintSHA256.TrimEnd('=');
        }

        private static bool Matches(string expected, string scanned)
        {
            string[] want = expected.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string[] have = scanned.Split(' ');
            string hash = want[want.Length - 1];
            if (hash.StartsWith("SHA256:"))
                hash = hash.Substring(7);
            return hash.TrimEnd('=') == have[2] && (want.Length < 3 || want[0] == have[0]);
        }
    }
}
