/*
 * Collects stateless helpers for a Windows desktop program: Windows service control through
 * ServiceController and installutil, a machine identifier read through WMI, image and byte
 * conversions, network and time checks, a daily text log, and many converters that turn objects or
 * data-reader columns into numbers, dates and quoted SQL literals. The methods share no fields;
 * they link only through direct calls, such as ServiceUninstall stopping the service first, the DB
 * readers passing text to Object2Int, Object2Long or Object2Decimal, and WriteLog and the padding
 * helpers building repeated text with CharReplicate. Many methods catch every exception, print the
 * stack trace to the console and return a default such as 0, an empty string, null or
 * DateTime.MinValue, so callers must treat those values as possible failures.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.Eventing.Reader;
using MySql.Data.MySqlClient;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Linq;
using System.ServiceProcess;
using System.Diagnostics;

namespace MeldaZa.Controls
{
    /// <summary>
    /// Static holder for all helpers; it must stay a static, non-generic, top-level class because
    /// Object2Int, Dictionary_Value and Dictionary_Add are extension methods, which C# only allows
    /// in such a class.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Imports the User32 window-switching function; with SetLastError set,
        /// Marshal.GetLastWin32Error can read the Win32 error right after a call, since the
        /// function itself returns nothing.
        /// </summary>
        [DllImport("User32.dll", SetLastError = true)]
        public static extern void SwitchToThisWindow(System.IntPtr hWnd, bool fAltTab);

        /// <summary>
        /// Return Image Filter
        /// </summary>
        public static string GetImageFilters()
        {
            // Builds a file-dialog filter of "Description (patterns)|patterns" pairs joined by
            // "|", one pair per installed GDI+ encoder plus a closing "All Files" pair; any
            // exception returns the fixed filter instead.
            try
            {
                string IMAGE_FILTER = "";
                ImageCodecInfo[] CodecInfoList = ImageCodecInfo.GetImageEncoders();
                string semicolon = string.Empty;
                foreach (ImageCodecInfo ImageCodecInfo in CodecInfoList)
                {
                    // Drops the first eight characters of the codec name and turns "Codec" into
                    // "Files"; for a name of the form "Built-in BMP Codec" this gives "BMP Files".
                    // A name shorter than eight characters throws and lands in the fixed fallback.
                    var CodecName = ImageCodecInfo.CodecName.Substring(8).Replace("Codec", "Files").Trim();
                    // Appends one pair to the text built so far; with a BMP encoder whose
                    // extension list is "*.BMP" the first pass yields "BMP Files (*.BMP)|*.BMP".
                    IMAGE_FILTER = string.Format("{0}{1}{2} ({3})|{3}", IMAGE_FILTER, semicolon, CodecName, ImageCodecInfo.FilenameExtension);
                    // The separator is set only after the first pair, so the filter never starts
                    // with a bar while every later pair is joined by one.
                    semicolon = "|";
                }
                // The "All Files (*.*)|*.*" entry is always added last, after every encoder pair.
                IMAGE_FILTER = string.Format("{0}{1}{2} ({3})|{3}", IMAGE_FILTER, semicolon, "All Files", "*.*");
                if (string.IsNullOrEmpty(IMAGE_FILTER))
                {
                    IMAGE_FILTER = "Image files|*.bmp;*.jpg;*.gif;*.png;*.tif|Bitmaps|*.bmp|PNG files|*.png|JPEG files|*.jpg|GIF files|*.gif|TIFF files|*.tif|All files|*.*";
                }

                return IMAGE_FILTER;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                // Fixed list used when reading the encoders fails, in the same description|pattern
                // layout the dialog expects.
                return "Image files|*.bmp;*.jpg;*.gif;*.png;*.tif|Bitmaps|*.bmp|PNG files|*.png|JPEG files|*.jpg|GIF files|*.gif|TIFF files|*.tif|All files|*.*";
            }
        }

        /// <summary>
        /// Returns an identifier for the machine by trying WMI sources in turn: baseboard serial,
        /// then BIOS serial, then processor id, then the volume serial of drive C. The result may
        /// be empty when every source fails or gives nothing.
        /// </summary>
        public static string GetSerialNo()
        {
            string sSerialNo = "";
            try
            {
                ManagementClass mc = new ManagementClass("Win32_BaseBoard");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    sSerialNo = Convert.ToString(mo["SerialNumber"]).Trim();
                    // A baseboard that reports the text "none" in any letter case is treated as
                    // having no serial, so the BIOS step runs next.
                    if (sSerialNo.Trim().ToLower().Equals("none"))
                    {
                        sSerialNo = "";
                    }
                    if (string.IsNullOrEmpty(sSerialNo))
                    {
                        break;
                    }
                }

                // Each later source is queried only while the value is still empty, so the first
                // usable source wins.
                if (string.IsNullOrEmpty(sSerialNo))
                {
                    mc = new ManagementClass("win32_bios");
                    moc = mc.GetInstances();
                    foreach (ManagementObject mo in moc)
                    {
                        sSerialNo = Convert.ToString(mo["SerialNumber"]).Trim();
                        if (string.IsNullOrEmpty(sSerialNo))
                            break;
                    }
                }

                if (string.IsNullOrEmpty(sSerialNo))
                {
                    mc = new ManagementClass("Win32_Processor");
                    moc = mc.GetInstances();
                    foreach (ManagementObject mo in moc)
                    {
                        sSerialNo = Convert.ToString(mo["ProcessorId"]).Trim();
                        if (string.IsNullOrEmpty(sSerialNo))
                            break;
                    }
                }
            }
            catch
            {
            }
            // Kept in its own try so a WMI failure in the steps above still lets the volume serial
            // be read.
            try
            {
                string sDriveToCheck = "C";
                // Binds to the WMI object for logical disk "C:" by its device id; Get loads its
                // properties, throwing if the drive is absent.
                ManagementObject oDrive = new ManagementObject(@"win32_logicaldisk.deviceid=""" + sDriveToCheck + @":""");
                oDrive.Get();
                string sVolumeSerialNo = oDrive["VolumeSerialNumber"].ToString();
                // The volume serial is read every time but used only when the hardware sources all
                // came back empty.
                if (string.IsNullOrEmpty(sSerialNo))
                    sSerialNo = sVolumeSerialNo.Trim();
            }
            catch
            {
            }
            return sSerialNo;
        }

        /// <summary>
        /// Compares each installed service's ServiceName with string.Equals, an ordinal,
        /// case-sensitive match, so "MySvc" does not match "mysvc"; display names are not checked.
        /// </summary>
        public static bool ServiceExists(string ServiceName)
        {
            return ServiceController.GetServices()
                .Any(serviceController => serviceController.ServiceName.Equals(ServiceName));
        }

        /// <summary>
        /// Registers a service assembly by running installutil with /i and reports the outcome as
        /// text: a success message for exit code 0, a message holding the exit code otherwise, or
        /// the exception message if launching fails.
        /// </summary>
        public static string ServiceInstall(string ServicePath)
        {
            string retMSG = "";
            try
            {
                // Fixed path to installutil in the 32-bit .NET Framework v4.0.30319 folder; the
                // process start fails and returns the exception message if it is not there.
                string installUtilPath = "C:\\Windows\\Microsoft.NET\\Framework\\v4.0.30319\\installutil.exe";
                // Quotes are stripped from the given path and the path is then wrapped in quotes,
                // so a path with spaces reaches installutil as one argument; a null path becomes
                // an empty quoted argument.
                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = installUtilPath,
                    Arguments = "/i \"" + (ServicePath ?? "").Replace("\"", "") + "\"",
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };
                Process process = new Process
                {
                    StartInfo = psi
                };
                process.Start();
                // The redirected output is drained and dropped, so a long output cannot fill the
                // pipe and block the installer before WaitForExit returns.
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // Waits with no timeout, so the calling thread stays blocked for as long as
                // installutil runs.
                process.WaitForExit();
                int exitCode = process.ExitCode;
                process.Close();

                // Only exit code 0 counts as success; e.g. an exit code of 1 gives "Service
                // installation failed with exit code 1."
                if (exitCode == 0)
                {
                    retMSG = "Service installation successful.";
                }
                else
                {
                    retMSG = $"Service installation failed with exit code {exitCode}.";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                // The exception text replaces the status phrase, so the caller always gets a
                // string and must read it to tell success from failure.
                retMSG = ex.Message;
            }
            return retMSG;
        }

        /// <summary>
        /// Stops the named service and then unregisters its assembly with installutil /u, returning
        /// a status string in the same forms as ServiceInstall.
        /// </summary>
        public static string ServiceUninstall(string ServicePath, string ServiceName)
        {
            string retMSG = "";
            try
            {
                // ServiceStop catches its own errors from reading or changing the service state
                // and its message is dropped, so a service that is already stopped or missing
                // still proceeds to the uninstall step.
                ServiceStop(ServiceName);
                string installUtilPath = "C:\\Windows\\Microsoft.NET\\Framework\\v4.0.30319\\installutil.exe";
                // Same argument handling as the install path: quotes removed, then the whole path
                // quoted once.
                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = installUtilPath,
                    Arguments = "/u \"" + (ServicePath ?? "").Replace("\"", "") + "\"",
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };
                Process process = new Process
                {
                    StartInfo = psi
                };
                process.Start();
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // Blocks until installutil ends; its exit code alone decides the message below.
                process.WaitForExit();
                int exitCode = process.ExitCode;
                process.Close();

                if (exitCode == 0)
                {
                    retMSG = "Service uninstallation successful.";
                }
                else
                {
                    retMSG = $"Service uninstallation failed with exit code {exitCode}.";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                retMSG = ex.Message;
            }
            return retMSG;
        }

        /// <summary>
        /// Stops a running service and waits up to 30 seconds for it to reach Stopped, returning a
        /// message in every case.
        /// </summary>
        public static string ServiceStop(string ServiceName)
        {
            string retMSG = "";
            // Created outside the try, so a null or invalid service name throws to the caller
            // instead of producing the error message; a well-formed but unknown name only fails
            // when Status is read inside the try.
            ServiceController serviceController = new ServiceController(ServiceName);
            try
            {
                // Only the Running state triggers a stop request; any other state, including
                // Paused or a pending state, is reported as already stopped.
                if (serviceController.Status == ServiceControllerStatus.Running)
                {
                    serviceController.Stop();
                    // If the service is not Stopped within 30 seconds WaitForStatus throws a
                    // timeout exception, which the catch turns into "An error occurred: ..." even
                    // though the stop request was sent.
                    serviceController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                    retMSG = ServiceName + " service stopped successfully.";
                }
                else
                {
                    retMSG = ServiceName + " service is already stopped..";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                retMSG = "An error occurred: " + ex.Message;
            }
            return retMSG;
        }

        /// <summary>
        /// Looks up a service's image path through the WMI Win32_Service class and returns the
        /// folder part, ending in a backslash, or null when no service matches or the path has no
        /// backslash.
        /// </summary>
        public static string GetServiceExecutablePath(string serviceName)
        {
            // WQL string literals use backslash as the escape character, so backslashes are
            // doubled first and single quotes escaped second; the other order would double the
            // backslash added before each quote.
            string safeName = (serviceName ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
            string query = $"SELECT PathName FROM Win32_Service WHERE Name = '{safeName}'";

            using (var searcher = new ManagementObjectSearcher(query))
            using (var results = searcher.Get())
            {
                // Takes the first matching service only; with no match the method falls through to
                // null.
                ManagementObject service = results.Cast<ManagementObject>().FirstOrDefault();
                if (service != null)
                {
                    string path = service["PathName"] as string;
                    // A quoted path, such as "C:\Program Files\Svc\a.exe" -k x, is cut to what the
                    // quotes hold, so neither the quote nor the arguments reach the folder.
                    if (path != null && path.StartsWith("\"") && path.IndexOf('"', 1) > 0)
                        path = path.Substring(1, path.IndexOf('"', 1) - 1);
                    // From "C:\Svc\a.exe" the cut at the last backslash keeps "C:\Svc\", trailing
                    // backslash included, so a file name can be appended directly.
                    if (!string.IsNullOrEmpty(path))
                    {
                        int lastBackslashIndex = path.LastIndexOf('\\');
                        if (lastBackslashIndex >= 0)
                        {
                            return path.Substring(0, lastBackslashIndex + 1);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Starts a service that is not Running and waits up to 30 seconds for Running, returning a
        /// message in every case.
        /// </summary>
        public static string ServiceStart(string ServiceName)
        {
            string retMSG = "";
            // As in ServiceStop, an invalid name throws here, before the try, while an unknown
            // name fails inside it when Status is read.
            ServiceController serviceController = new ServiceController(ServiceName);
            try
            {
                // Any state other than Running, such as Stopped or Paused, leads to a Start call.
                if (serviceController.Status != ServiceControllerStatus.Running)
                {
                    serviceController.Start();
                    // A service that fails to reach Running within 30 seconds makes WaitForStatus
                    // throw, which is reported as "An error occurred: ..." by the catch.
                    serviceController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    retMSG = ServiceName + " service started successfully.";
                }
                else
                {
                    retMSG = ServiceName + " service is already running..";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                retMSG = "An error occurred: " + ex.Message;
            }
            return retMSG;
        }

        /// <summary>
        /// Has no try, so an unknown service name makes the Status read throw
        /// InvalidOperationException to the caller rather than return false.
        /// </summary>
        public static bool ServiceIsRunning(string ServiceName)
        {
            ServiceController serviceController = new ServiceController { ServiceName = ServiceName };
            if (serviceController.Status == ServiceControllerStatus.Running)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Launch file on windows associated default program.
        /// </summary>
        public static void OpenWithDefaultProgram(string path)
        {
            // The path is wrapped in quotes so a name with spaces stays one file name when handed
            // to the shell.
            Process.Start("\"" + path + "\"");
        }

        /// <summary>
        /// Lets ImageConverter pick the byte layout, unlike ImageToByte, which always writes PNG; a
        /// null image is passed straight to the converter.
        /// </summary>
        public static byte[] converterImage(Image image)
        {
            ImageConverter imageConverter = new ImageConverter();
            return (byte[])imageConverter.ConvertTo(image, typeof(byte[]));
        }

        /// <summary>
        /// Read MemoryStream from Url
        /// </summary>
        public static System.IO.Stream GetStreamFromUrl(string url)
        {
            // Downloads the whole response body into memory and wraps it in a MemoryStream
            // positioned at its start; an empty or null url, or any download error, gives null.
            try
            {
                if (!string.IsNullOrEmpty(url))
                {
                    byte[] imageData = null;
                    using (WebClient wc = new WebClient())
                    {
                        imageData = wc.DownloadData(url);
                    }
                    // The stream is returned open and the caller owns it; it holds the complete
                    // body, so no network connection stays open.
                    return new MemoryStream(imageData);
                }
                return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Blocks the calling thread on the asynchronous download by reading Result; any failure,
        /// which surfaces wrapped in an AggregateException, is caught and gives null.
        /// </summary>
        public static System.Drawing.Image ImageFromURL(string imgURL)
        {
            try
            {
                return ImageHelper.GetImageFromUrlAsync(imgURL).Result;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Returns one string per address of the local host name, in the same order as the DNS
        /// address list.
        /// </summary>
        public static string[] GetLocalIPAddress()
        {
            var host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
            // The array is sized to every address, not only IPv4 ones, so indexes stay aligned
            // with AddressList.
            string[] ipAddr = new string[host.AddressList.Length];
            int i = 0;
            foreach (var ip in host.AddressList)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    ipAddr[i] = ip.ToString();
                }
                else
                {
                    ipAddr[i] = "";
                }
                i++;
            }
            return ipAddr;
        }

        /// <summary>
        /// This Function to convert Image to byte array
        /// </summary>
        public static byte[] ImageToByte(Image img)
        {
            // Always encodes as PNG, whatever the source format; a null image throws to the
            // caller.
            using (var stream = new System.IO.MemoryStream())
            {
                img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// This Function to convert byte array to an image
        /// </summary>
        public static Image ByteArrayToImage(byte[] bytesArr)
        {
            // The stream is left open: the image reads from it for as long as it lives.
            MemoryStream memstream = new MemoryStream(bytesArr);
            // Bytes that are not a readable image make Image.FromStream throw ArgumentException to
            // the caller.
            return Image.FromStream(memstream);
        }

        /// <summary>
        /// Appends one entry to a daily text log; the filename argument only appears inside the
        /// entry, while the log file name comes from today's date.
        /// </summary>
        public static void WriteLog(string strLog, string filename)
        {
            StreamWriter log;
            FileStream fileStream = null;
            DirectoryInfo logDirInfo = null;
            FileInfo logFileInfo;
            // All entries go to one fixed folder; the next line adds a name of the form
            // Log-yyyy-MM-dd.txt built from today's date, so a new file starts each day.
            string logFilePath = @"C:\TorbeTec-Logs\";
            logFilePath = logFilePath + "Log-" + System.DateTime.Today.ToString("yyyy-MM-dd") + ".txt";
            logFileInfo = new FileInfo(logFilePath);
            logDirInfo = new DirectoryInfo(logFileInfo.DirectoryName);
            // The folder is created on first use, so the log works on a machine where it does not
            // exist yet.
            if (!logDirInfo.Exists) logDirInfo.Create();
            // A missing file is created empty; an existing one is opened in Append mode so earlier
            // entries of the day are kept.
            if (!logFileInfo.Exists)
            {
                fileStream = logFileInfo.Create();
            }
            else
            {
                fileStream = new FileStream(logFilePath, FileMode.Append);
            }
            log = new StreamWriter(fileStream);
            // Each entry is "HH:mm:ss(filename) -> message" followed by a newline and a line of 30
            // "=" characters made with CharReplicate.
            log.WriteLine(DateTime.Now.ToString("HH:mm:ss") + "(" + filename + ") -> " + strLog + "\n" + CharReplicate("=", 30));
            // Closing the writer flushes it and closes the file stream under it, so the file is
            // not held open between calls.
            log.Close();
        }

        /// <summary>
        /// Computes HMAC-SHA512 over the UTF-8 bytes of data, keyed with the UTF-8 bytes of
        /// client_secret, and returns it in Base64; the 64-byte hash always gives an 88-character
        /// string.
        /// </summary>
        public static string GetSignature(string data, string client_secret)
        {
            HMACSHA512 myhmacsha512 = new HMACSHA512(System.Text.Encoding.UTF8.GetBytes(client_secret));
            return Convert.ToBase64String(myhmacsha512.ComputeHash(System.Text.Encoding.UTF8.GetBytes(data)));
        }

        /// <summary>
        /// Sends one ICMP echo with a 30,000 ms timeout and returns true only for a Success reply;
        /// any exception, such as a name that does not resolve, gives false.
        /// </summary>
        public static bool PingHost(string nameOrAddress)
        {
            var pingable = false;
            Ping pinger = null;

            try
            {
                pinger = new Ping();
                var reply = pinger.Send(nameOrAddress, 30000);
                pingable = reply.Status == IPStatus.Success;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                // Discard PingExceptions and return false;
            }
            finally
            {
                // Disposes the Ping whether Send succeeded or threw; the null check covers a
                // failure in the constructor.
                pinger?.Dispose();
            }
            return pingable;
        }

        /// <summary>
        /// Same as the overload above, with the timeout in milliseconds given by the caller.
        /// </summary>
        public static bool PingHost(string nameOrAddress, int ms)
        {
            var pingable = false;
            Ping pinger = null;

            try
            {
                pinger = new Ping();
                var reply = pinger.Send(nameOrAddress, ms);
                pingable = reply.Status == IPStatus.Success;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                // Discard PingExceptions and return false;
            }
            finally
            {
                pinger?.Dispose();
            }
            return pingable;
        }

        /// <summary>
        /// Runs tzutil /s with the given time zone id, quotes stripped and the id wrapped in quotes
        /// so ids with spaces stay one argument.
        /// </summary>
        public static void SetSystemTimeZone(string timeZoneId)
        {
            // Call the "tzutil.exe" program with the specified time zone ID
            var process = Process.Start(new ProcessStartInfo
            {
                FileName = "tzutil.exe",
                Arguments = "/s \"" + (timeZoneId ?? "").Replace("\"", "") + "\"",
                UseShellExecute = false,
                CreateNoWindow = true,
            });

            // Process.Start can return null, so waiting and cache clearing happen only when a
            // process was started.
            if (process != null)
            {
                process.WaitForExit();
                // Clears TimeZoneInfo's cached data so TimeZoneInfo.Local and local DateTime
                // conversions in this process pick up the new zone.
                TimeZoneInfo.ClearCachedData();
            }
        }

        /// <summary>
        /// Reads the time from the NIST daytime service and, if anything in that path fails, falls
        /// back to GetNistTime.
        /// </summary>
        public static DateTime GetDateTimeOnline()
        {
            const string ntpServer = "time.nist.gov";
            try
            {
                // Connects to time.nist.gov on TCP port 13, the daytime service, which sends one
                // text line and closes, so ReadToEnd returns once the line arrives.
                var tcpClient = new TcpClient(ntpServer, 13);

                using (var reader = new StreamReader(tcpClient.GetStream()))
                {
                    // Takes the 17 characters starting at index 7 and parses them with the pattern
                    // yy-MM-dd HH:mm:ss; a shorter reply throws and leads to the fallback.
                    var utcDateTimeString = reader.ReadToEnd().Substring(7, 17);
                    // AssumeUniversal without AdjustToUniversal makes the parser treat the text as
                    // UTC and return it converted to local time.
                    return DateTime.ParseExact(utcDateTimeString, "yy-MM-dd HH:mm:ss",
                        CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
            return GetNistTime();
        }

        /// <summary>
        /// Reads the HTTP Date header from a web server's response and parses it as UTC; any
        /// failure gives default(DateTime), that is DateTime.MinValue.
        /// </summary>
        public static DateTime GetNistTime()
        {
            System.Net.WebRequest request;
            try
            {
                request = WebRequest.Create("http://www.microsoft.com");
                string todaysDates;
                using (System.Net.WebResponse response = request.GetResponse())
                    todaysDates = response.Headers["date"];
                // The pattern matches the RFC 1123 form of the Date header, which is always stated
                // in GMT; the result comes back converted to local time as in GetDateTimeOnline.
                return DateTime.ParseExact(todaysDates,
                                           "ddd, dd MMM yyyy HH:mm:ss 'GMT'",
                                           CultureInfo.InvariantCulture.DateTimeFormat,
                                           DateTimeStyles.AssumeUniversal);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                return default;
            }
            finally
            {
                request = null;
            }
        }

        /// <summary>
        /// Releases a COM object's runtime callable wrapper and then forces a full garbage
        /// collection; a non-COM object makes ReleaseComObject throw, which is caught and printed.
        /// </summary>
        public static void ReleaseObject(object obj)
        {
            try
            {
                if (obj != null)
                {
                    Marshal.ReleaseComObject(obj);
                }

                obj = null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                obj = null;
            }
            finally
            {
                // Runs on every call, successful or not, so each call also triggers a full
                // collection.
                GC.Collect();
            }
        }

        /// <summary>
        /// Returns the text before the first hyphen, trimmed; e.g. "A12 - Widget" gives "A12". Text
        /// with no hyphen gives "", and a null argument throws NullReferenceException.
        /// </summary>
        public static string StripCode(string full_string)
        {
            string sCode = "";

            if (full_string.Length > 0 && full_string.Contains("-"))
            {
                string[] split = full_string.Split(Convert.ToChar("-"));
                if (split.Length > 0)
                    sCode = split[0].Trim();
            }
            return sCode.Trim();
        }

        /// <summary>
        /// Returns the text after the last hyphen, trimmed; e.g. "A-B-C" gives "C", "ABC-" gives
        /// "", and text with no hyphen gives "".
        /// </summary>
        public static string StripEndCode(string full_string)
        {
            string sCode = "";

            if (full_string.Length > 0 && full_string.Contains("-"))
            {
                string[] split = full_string.Split(Convert.ToChar("-"));
                if (split.Length > 0)
                    sCode = split[split.Length - 1].Trim();
            }
            return sCode.Trim();
        }

        /// <summary>
        /// Turns a nullable long into a quoted SQL literal, e.g. 42 gives '42'; null, or any
        /// failure, gives '0'.
        /// </summary>
        public static string SQLformat(long? value)
        {
            try
            {
                if (value != null)
                {
                    // Single quotes are doubled and commas turned into dots, so the literal keeps
                    // its quoting and never carries a comma.
                    string sResult = value.ToString().Replace("'", "''");
                    sResult = sResult.Replace(",", ".").Trim();

                    if (!string.IsNullOrEmpty(sResult))
                    {
                        sResult = "'" + sResult + "'";
                        return sResult;
                    }
                    else
                    {
                        return "'0'";
                    }
                }
                else
                {
                    return "'0'";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                return "'0'";
            }
        }

        /// <summary>
        /// Wraps text in single quotes after doubling any single quote inside, e.g. O'Brien gives
        /// 'O''Brien'; null or empty text gives ''.
        /// </summary>
        public static string SQLformat(string full_string)
        {
            string sResult = "";
            if (!string.IsNullOrEmpty(full_string))
            {
                sResult = full_string.Replace("'", "''");
                if (!string.IsNullOrEmpty(sResult))
                {
                    sResult = "'" + sResult + "'";
                    return sResult;
                }
                else
                {
                    return "''";
                }
            }
            else
            {
                sResult = "''";
            }
            return sResult;
        }

        /// <summary>
        /// Filter value field
        /// Start astrisk (*) eww : LIKE '%value'
        /// Last astrisk (*) sew : LIKE 'value%'
        /// Full astrisk (*kle*) sew : LIKE '%value%'
        /// Without astrisk : LIKE '%value%'
        /// </summary>
        public static string SQLformatLike(string full_string)
        {
            string sResult;
            if (!string.IsNullOrEmpty(full_string))
            {
                // Stars at both ends give a contains search, e.g. "*abc*" gives " LIKE '%abc%'"; a
                // lone "*" counts as both ends and gives " LIKE '%%'".
                if (full_string.StartsWith("*") && full_string.EndsWith("*"))
                {
                    // Trim('*') removes every leading and trailing star, so "**abc**" also gives
                    // "abc"; stars in the middle stay as literal characters.
                    sResult = full_string.Trim('*').Replace("'", "''");
                    sResult = " LIKE '%" + sResult + "%'";
                }
                else if (full_string.StartsWith("*"))
                {
                    // Quotes are doubled before the first star is cut off, e.g. "*o'k" gives "
                    // LIKE '%o''k'".
                    sResult = full_string.Replace("'", "''").Substring(1);
                    sResult = " LIKE '%" + sResult + "'";
                }
                else if (full_string.EndsWith("*"))
                {
                    // A trailing star gives a starts-with search, e.g. "abc*" gives " LIKE
                    // 'abc%'".
                    full_string = full_string.Substring(0, full_string.Length - 1);
                    sResult = full_string.Replace("'", "''");
                    sResult = " LIKE '" + sResult + "%'";
                }
                else
                {
                    // With no star the search is contains; "%" and "_" typed by the user are not
                    // escaped and keep their LIKE meaning.
                    sResult = full_string.Replace("'", "''");
                    sResult = " LIKE '%" + sResult + "%'";
                }
            }
            else
            {
                sResult = " = ''";
            }

            return sResult;
        }

        /// <summary>
        /// Maps a key to the text it types for letters and digits only; every other key, or an
        /// exception, gives "".
        /// </summary>
        public static string InputValue(Keys mykey)
        {
            string InputValue = "";
            try
            {
                // Accepted digit key names: the bare digits, the D0 to D9 top-row names and the
                // NumPad0 to NumPad9 names, all compared in upper case.
                string NumAscii = "0123456789D0D1D2D3D4D5D6D7D8D9numpad0numpad1numpad2numpad3numpad4numpad5numpad6numpad7numpad8numpad9";
                //A-Z
                if ("abcdefghijklmnopqrstuvwxyz".ToUpper().Contains(mykey.ToString().ToUpper()))
                {
                    InputValue = mykey.ToString();
                }
                else if (NumAscii.ToUpper().Contains(mykey.ToString().ToUpper()))
                {
                    //Numpad
                    if (mykey.ToString().ToUpper().Equals("0") || mykey.ToString().ToUpper().Equals("D0") || mykey.ToString().ToUpper().Equals("NUMPAD0"))
                    {
                        InputValue = "0";
                    }
                    else if (mykey.ToString().ToUpper().Equals("1") || mykey.ToString().ToUpper().Equals("D1") || mykey.ToString().ToUpper().Equals("NUMPAD1"))
                    {
                        InputValue = "1";
                    }
                    else if (mykey.ToString().ToUpper().Equals("2") || mykey.ToString().ToUpper().Equals("D2") || mykey.ToString().ToUpper().Equals("NUMPAD2"))
                    {
                        InputValue = "2";
                    }
                    else if (mykey.ToString().ToUpper().Equals("3") || mykey.ToString().ToUpper().Equals("D3") || mykey.ToString().ToUpper().Equals("NUMPAD3"))
                    {
                        InputValue = "3";
                    }
                    else if (mykey.ToString().ToUpper().Equals("4") || mykey.ToString().ToUpper().Equals("D4") || mykey.ToString().ToUpper().Equals("NUMPAD4"))
                    {
                        InputValue = "4";
                    }
                    else if (mykey.ToString().ToUpper().Equals("5") || mykey.ToString().ToUpper().Equals("D5") || mykey.ToString().ToUpper().Equals("NUMPAD5"))
                    {
                        InputValue = "5";
                    }
                    else if (mykey.ToString().ToUpper().Equals("6") || mykey.ToString().ToUpper().Equals("D6") || mykey.ToString().ToUpper().Equals("NUMPAD6"))
                    {
                        InputValue = "6";
                    }
                    else if (mykey.ToString().ToUpper().Equals("7") || mykey.ToString().ToUpper().Equals("D7") || mykey.ToString().ToUpper().Equals("NUMPAD7"))
                    {
                        InputValue = "7";
                    }
                    else if (mykey.ToString().ToUpper().Equals("8") || mykey.ToString().ToUpper().Equals("D8") || mykey.ToString().ToUpper().Equals("NUMPAD8"))
                    {
                        InputValue = "8";
                    }
                    else if (mykey.ToString().ToUpper().Equals("9") || mykey.ToString().ToUpper().Equals("D9") || mykey.ToString().ToUpper().Equals("NUMPAD9"))
                    {
                        InputValue = "9";
                    }
                }
            }
            catch
            {
            }

            return InputValue;
        }


        /// <summary>
        /// Filter LIKE value% search in SQL
        /// </summary>
        public static string SQLformatLike_Start(string full_string)
        {
            string sResult;
            if (!string.IsNullOrEmpty(full_string))
            {
                sResult = full_string.Replace("'", "''");
                sResult = " LIKE '" + sResult + "%'";
            }
            else
            {
                sResult = " = ''";
            }

            return sResult;
        }

        /// <summary>
        /// Filter LIKE %value search in SQL
        /// </summary>
        public static string SQLformatLike_End(string full_string)
        {
            string sResult;
            if (!string.IsNullOrEmpty(full_string))
            {
                sResult = full_string.Replace("'", "''");
                sResult = " LIKE '%" + sResult + "'";
            }
            else
            {
                sResult = " = ''";
            }

            return sResult;
        }

        /// <summary>
        /// Filter LIKE %value% search in SQL
        /// </summary>
        public static string SQLformatLikeForce(string full_string)
        {
            string sResult;
            if (full_string.StartsWith("*") && full_string.EndsWith("*"))
            {
                sResult = full_string.Trim('*').Replace("'", "''");
                sResult = " LIKE '%" + sResult + "%'";
            }
            else if (full_string.StartsWith("*"))
            {
                sResult = full_string.Replace("'", "''").Substring(1);
                sResult = " LIKE '%" + sResult + "'";
            }
            else if (full_string.EndsWith("*"))
            {
                full_string = full_string.Substring(0, full_string.Length - 1);
                sResult = full_string.Replace("'", "''");
                sResult = " LIKE '" + sResult + "%'";
            }
            else
            {
                sResult = full_string.Replace("'", "''");
                sResult = " LIKE '%" + sResult + "%'";
            }

            return sResult;
        }

        /// <summary>
        /// Filter L value search in SQL
        /// </summary>
        public static string SQLformatLike_Full(string full_string)
        {
            string sResult;
            if (!string.IsNullOrEmpty(full_string))
            {
                sResult = full_string.Replace("'", "''");
                sResult = " LIKE '" + sResult + "'";
            }
            else
            {
                sResult = " LIKE ''";
            }

            return sResult;
        }

        /// <summary>
        /// Converts any value to long with Convert.ToInt64 using the current culture; null, an
        /// empty string or a failed conversion gives 0.
        /// </summary>
        public static long Object2Long(object obj)
        {
            long sRet = 0L;
            if (obj != null)
            {
                try
                {
                    // Only a string can be "empty"; for it, "" returns 0 at once instead of
                    // letting Convert throw.
                    if (obj.GetType() == typeof(string) || obj.GetType() == typeof(string))
                    {
                        if (string.IsNullOrEmpty(obj.ToString()))
                        {
                            return 0;
                        }
                    }
                    // DBNull.Value, text such as "abc" or "12.5", and values outside the long
                    // range all throw here and end in the catch, giving 0; a double such as 12.5
                    // converts with banker's rounding to 12.
                    return Convert.ToInt64(obj);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                }
            }
            return sRet;
        }

        /// <summary>
        /// Extension method with the same rules as Object2Long for int; e.g. "3000000000" overflows
        /// the int range and gives 0, and the bool false gives 0 because Convert maps it so.
        /// </summary>
        public static int Object2Int(this object obj)
        {
            int sRet = 0;
            if (obj != null)
            {
                try
                {
                    if (obj.GetType() == typeof(string) || obj.GetType() == typeof(string))
                    {
                        if (string.IsNullOrEmpty(obj.ToString()))
                        {
                            return 0;
                        }
                    }
                    return Convert.ToInt32(obj);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                }
            }
            return sRet;
        }

        /// <summary>
        /// Same rules for short: values outside -32768 to 32767 throw OverflowException and give 0.
        /// </summary>
        public static short Object2short(object obj)
        {
            short sRet = 0;
            if (obj != null)
            {
                try
                {
                    if (obj.GetType() == typeof(string) || obj.GetType() == typeof(string))
                    {
                        if (string.IsNullOrEmpty(obj.ToString()))
                        {
                            return 0;
                        }
                    }
                    return Convert.ToInt16(obj);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                }
            }
            return sRet;
        }

        /// <summary>
        /// Converts through decimal and then to float, so doubles beyond the decimal range, such as
        /// 1e30, or NaN throw and give 0.
        /// </summary>
        public static float Object2Float(object obj)
        {
            float sRet = 0f;
            if (obj != null)
            {
                try
                {
                    if (obj.GetType() == typeof(string) || obj.GetType() == typeof(string))
                    {
                        if (string.IsNullOrEmpty(obj.ToString()))
                        {
                            return 0f;
                        }
                    }
                    return (float)Convert.ToDecimal(obj);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                }
            }
            return sRet;
        }

        /// <summary>
        /// Returns the value only when it is already a byte array; DBNull.Value or any other type
        /// fails the cast and gives null.
        /// </summary>
        public static byte[] Object2Image(object obj)
        {
            byte[] sRet = null;
            if (obj != null)
            {
                try
                {
                    return (byte[])obj;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                }
            }
            return sRet;
        }

        public static double Object2Double(object obj)
        {
            double sRet = 0D;
            if (obj != null)
            {
                try
                {
                    if (obj.GetType() == typeof(string) || obj.GetType() == typeof(string))
                    {
                        if (string.IsNullOrEmpty(obj.ToString()))
                        {
                            return 0D;
                        }
                    }
                    return Convert.ToDouble(obj);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                }
            }
            return sRet;
        }

        /// <summary>
        /// Parses any value as decimal using the current UI culture after swapping the other
        /// decimal mark for the culture's own; null, empty text or a failure gives 0.
        /// </summary>
        public static decimal Object2Decimal(object obj)
        {
            decimal sRet = default;
            if (obj != null)
            {
                try
                {
                    if (obj.GetType() == typeof(string) || obj.GetType() == typeof(string))
                    {
                        if (string.IsNullOrEmpty(obj.ToString()))
                        {
                            return decimal.Zero;
                        }
                    }

                    // The separator comes from CurrentUICulture, and the same culture is used for
                    // the parse below, so the swap and the parse always agree.
                    string sDecimalSeparator = System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator;
                    if (sDecimalSeparator == ",")
                    {
                        // Under a comma culture dots become commas, so "1.5" gives "1,5" and
                        // parses as 1.5.
                        obj = obj.ToString().Replace(".", sDecimalSeparator);
                    }
                    else
                    {
                        // Under other cultures commas become the culture's mark, so "1,5" gives
                        // 1.5; "1,234.5" however becomes "1.234.5", fails to parse and gives 0.
                        obj = obj.ToString().Replace(",", sDecimalSeparator);
                    }
                    return Convert.ToDecimal(obj, System.Globalization.CultureInfo.CurrentUICulture);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                }
            }
            return sRet;
        }

        /// <summary>
        /// Formats a decimal with the current culture and then turns commas into dots, so a value
        /// shown as 3,75 under a comma culture comes out as "3.75".
        /// </summary>
        public static string Decimal2String(decimal obj)
        {
            string sRet = obj.ToString();
            try
            {
                sRet = obj.ToString().Replace(",", ".");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
            return sRet;
        }

        /// <summary>
        /// String overload with the same separator swap as above but parsed with decimal.Parse; a
        /// failure writes the value and error message to standard error and gives 0.
        /// </summary>
        public static decimal Object2Decimal(string obj)
        {
            decimal sRet = default;
            if (obj != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(obj))
                    {
                        string sDecimalSeparator = System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator;
                        if (sDecimalSeparator == ",")
                        {
                            obj = obj.Replace(".", sDecimalSeparator);
                        }
                        else
                        {
                            obj = obj.Replace(",", sDecimalSeparator);
                        }
                        // Because of the swap, "2.50" and "2,50" both give 2.50 whatever the UI
                        // culture's mark is.
                        return decimal.Parse(obj, System.Globalization.CultureInfo.CurrentUICulture);
                    }
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("{Object2Decimal} Value[" + obj + "] :" + ex.Message);
                }
            }
            return sRet;
        }

        /// <summary>
        /// Uses Convert.ToBoolean: "true" or "False" in any case and nonzero numbers convert, while
        /// text such as "1" or "yes" throws and gives false, as does null.
        /// </summary>
        public static bool Object2Bool(object obj)
        {
            bool sRet = false;
            if (obj != null)
            {
                try
                {
                    return Convert.ToBoolean(obj);
                }
                catch
                {
                }
            }
            return sRet;
        }

        /// <summary>
        /// Rounds to the nearest 0.05 by scaling by 20: 2.37 gives 47.4, rounded to 47, giving
        /// 2.35; 2.375 gives 47.5, rounded away from zero to 48, giving 2.4. A null argument throws
        /// at Value.
        /// </summary>
        public static double RoundDecimal(decimal? RoundVal)
        {
            return Math.Round((double)RoundVal.Value * 20, MidpointRounding.AwayFromZero) / 20;
        }

        /// <summary>
        /// Looks up a key and returns "" when it is absent, so callers cannot tell a missing key
        /// from a stored empty string.
        /// </summary>
        public static string Dictionary_Value(this Dictionary<int, string> dic, int key)
        {
            if (dic.ContainsKey(key))
                return dic[key];
            else
                return "";
        }
        /// <summary>
        /// String-keyed form of the lookup above; a null key throws ArgumentNullException from
        /// ContainsKey.
        /// </summary>
        public static string Dictionary_Value(this Dictionary<string, string> dic, string key)
        {
            if (dic.ContainsKey(key))
                return dic[key];
            else
                return "";
        }
        /// <summary>
        /// Adds the key or overwrites its value if present, so calling twice with the same key
        /// keeps the last value instead of throwing as Add would.
        /// </summary>
        public static void Dictionary_Add(this Dictionary<string, string> dic, string key, string value)
        {
            if (dic.ContainsKey(key))
                dic[key] = value;
            else
                dic.Add(key, value);
        }
        /// <summary>
        /// Integer-keyed form of the add-or-replace above.
        /// </summary>
        public static void Dictionary_Add(this Dictionary<int, string> dic, int key, string value)
        {
            if (dic.ContainsKey(key))
                dic[key] = value;
            else
                dic.Add(key, value);
        }

        /// <summary>
        /// Parses with the exact format in the invariant culture and, if that fails, retries with
        /// the loose Object2DateTime parse; null gives DateTime.MinValue.
        /// </summary>
        public static DateTime Object2DateTime(string dateString, string format)
        {
            DateTime sRet = DateTime.MinValue;
            if (dateString != null)
            {
                try
                {
                    sRet = DateTime.ParseExact(dateString, format, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                    sRet = Object2DateTime(dateString);
                }
            }
            return sRet;
        }

        /// <summary>
        /// Parses the value's text with DateTime.TryParse in the current culture; null, empty or
        /// unparsable text gives DateTime.MinValue, since TryParse sets its output to MinValue on
        /// failure.
        /// </summary>
        public static DateTime Object2DateTime(object obj)
        {
            DateTime sRet = DateTime.MinValue;
            if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
            {
                try
                {
                    DateTime.TryParse(obj.ToString(), out sRet);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("{Object2DateTime} Value[" + obj + "] :" + ex.StackTrace);
                }
            }
            return sRet;
        }

        /// <summary>
        /// Gives '1' only for true; false and null both give '0', so the literal cannot express a
        /// null.
        /// </summary>
        public static string SQLformat(bool? value)
        {
            try
            {
                if (value == true)
                {
                    return "'1'";
                }
                else
                {
                    return "'0'";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                return "'0'";
            }
        }

        /// <summary>
        /// The DateTime is written as ISO 8601 (yyyy-MM-ddTHH:mm:ss.fff), which SQL Server reads the
        /// same whatever its language or the machine's culture; a null value gives '0'.
        /// </summary>
        public static string SQLformat(DateTime? value)
        {
            try
            {
                if (value != null)
                {
                    string sResult = value.Value.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture).Replace("'", "''");
                    sResult = sResult.Replace(",", ".").Trim();

                    if (!string.IsNullOrEmpty(sResult))
                    {
                        sResult = "'" + sResult + "'";
                        return sResult;
                    }
                    else
                    {
                        return "'0'";
                    }
                }
                else
                {
                    return "'0'";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                return "'0'";
            }
        }

        /// <summary>
        /// Formats with the current culture and then turns commas into dots, so 1,5 under a comma
        /// culture gives '1.5'; null gives '0'.
        /// </summary>
        public static string SQLformat(float? value)
        {
            try
            {
                if (value != null)
                {
                    string sResult = value.ToString().Replace("'", "''");
                    sResult = sResult.Replace(",", ".").Trim();

                    if (!string.IsNullOrEmpty(sResult))
                    {
                        sResult = "'" + sResult + "'";
                        return sResult;
                    }
                    else
                    {
                        return "'0'";
                    }
                }
                else
                {
                    return "'0'";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                return "'0'";
            }
        }

        /// <summary>
        /// As for float: under a comma culture 12,50 gives '12.50', keeping the decimal's scale;
        /// null gives '0'.
        /// </summary>
        public static string SQLformat(decimal? value)
        {
            try
            {
                if (value != null)
                {
                    string sResult = value.ToString().Replace("'", "''");
                    sResult = sResult.Replace(",", ".").Trim();

                    if (!string.IsNullOrEmpty(sResult))
                    {
                        sResult = "'" + sResult + "'";
                        return sResult;
                    }
                    else
                    {
                        return "'0'";
                    }
                }
                else
                {
                    return "'0'";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                return "'0'";
            }
        }

        /// <summary>
        /// Gives the integer in quotes, e.g. -7 gives '-7'; null gives '0'.
        /// </summary>
        public static string SQLformat(int? value)
        {
            try
            {
                if (value != null)
                {
                    string sResult = value.ToString().Replace("'", "''");
                    sResult = sResult.Replace(",", ".").Trim();

                    if (!string.IsNullOrEmpty(sResult))
                    {
                        sResult = "'" + sResult + "'";
                        return sResult;
                    }
                    else
                    {
                        return "'0'";
                    }
                }
                else
                {
                    return "'0'";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                return "'0'";
            }
        }

        /// <summary>
        /// Left-pads a word with repeats of special up to min characters; a longer word is cut into
        /// chunks of min characters, one per line, and the last chunk is padded. Null or min of 0
        /// or less gives "".
        /// </summary>
        public static string FullSizeString(string word, string special, int min)
        {
            System.Text.StringBuilder ret = new System.Text.StringBuilder();

            if (word != null && min > 0)
            {
                if (word.Length <= min)
                {
                    int diff = min - word.Length;
                    // The pad is special repeated diff times, so a two-character special makes the
                    // pad twice diff characters long.
                    string sp = CharReplicate(special, diff);

                    ret.Append(sp);
                    ret.Append(word);
                }
                else
                {
                    ret.Append(word.Substring(0, min)).Append("\n");

                    string next = word.Substring(min);
                    // Recursion handles the rest: "abcdefg" with "*" and 3 gives "abc\n" then
                    // "def\n" then "**g".
                    ret.Append(FullSizeString(next, special, min));
                }
            }

            return ret.ToString();
        }

        /// <summary>
        /// Right-pads like FullSizeString pads left; min of 0 or less returns the word as given,
        /// and null gives "".
        /// </summary>
        public static string FullSizeString_END(string word, string special, int min)
        {
            System.Text.StringBuilder ret = new System.Text.StringBuilder();

            if (word != null)
            {
                ret.Append(word);

                if (min > 0)
                {
                    if (word.Length <= min)
                    {
                        int diff = min - word.Length;
                        string sp = CharReplicate(special, diff);
                        ret.Append(sp);
                    }
                    else
                    {
                        // The builder is reset because the whole word was already appended above;
                        // e.g. "abcde" with "." and 2 gives "ab\ncd\ne.".
                        ret = new System.Text.StringBuilder();
                        ret.Append(word.Substring(0, min)).Append("\n");

                        string next = word.Substring(min);
                        ret.Append(FullSizeString_END(next, special, min));
                    }
                }
            }
            return ret.ToString();
        }

        /// <summary>
        /// Centres a word by putting the same pad on both sides; min of 0 or less returns the word,
        /// and a longer word is split into lines as in FullSizeString.
        /// </summary>
        public static string FullSizeString_CENTER(string word, string special, int min)
        {
            System.Text.StringBuilder ret = new System.Text.StringBuilder();

            if (word != null)
            {
                if (min > 0)
                {
                    if (word.Length <= min)
                    {
                        // The halving is integer division done before the float conversion, so
                        // "ab" with min 7 gives 5 / 2 = 2 and "**ab**", six characters long.
                        float diff = (min - word.Length) / 2;
                        string sp = CharReplicate(special, (int)Math.Round(diff));

                        ret.Append(sp);
                        ret.Append(word);
                        ret.Append(sp);
                    }
                    else
                    {
                        ret.Append(word.Substring(0, min)).Append("\n");
                        string next = word.Substring(min);
                        ret.Append(FullSizeString_CENTER(next, special, min));
                    }
                }
                else
                {
                    ret.Append(word);
                }
            }

            return ret.ToString();
        }

        /// <summary>
        /// Single-line left padding: a short word is padded to min, a word of exactly min length is
        /// returned unchanged, and a longer word is cut to its first min - 1 characters, e.g.
        /// "abcdef" with 4 gives "abc".
        /// </summary>
        public static string LineSizeString(string word, string special, int min)
        {
            System.Text.StringBuilder ret = new System.Text.StringBuilder();

            if (word != null)
            {
                if (min > 0)
                {
                    if (word.Length <= min)
                    {
                        int diff = min - word.Length;
                        string sp = CharReplicate(special, diff);

                        ret.Append(sp);
                    }
                    else
                    {
                        ret.Append(word.Substring(0, min - 1));
                        return ret.ToString();
                    }
                }

                ret.Append(word);
            }

            return ret.ToString();
        }

        /// <summary>
        /// Single-line right padding; a longer word is cut to its first min - 1 characters with no
        /// padding, and min of 0 or less returns the word.
        /// </summary>
        public static string LineSizeString_END(string word, string special, int min)
        {
            System.Text.StringBuilder ret = new System.Text.StringBuilder();

            if (word != null)
            {
                ret.Append(word);

                if (min > 0)
                {
                    if (word.Length <= min)
                    {
                        int diff = min - word.Length;
                        string sp = CharReplicate(special, diff);

                        ret.Append(sp);
                    }
                    else
                    {
                        ret = new System.Text.StringBuilder();
                        ret.Append(word.Substring(0, min - 1));
                    }
                }
            }
            return ret.ToString();
        }

        /// <summary>
        /// Single-line centring with the same integer halving as FullSizeString_CENTER; a longer
        /// word is cut to its first min - 1 characters.
        /// </summary>
        public static string LineString_CENTER(string word, string special, int min)
        {
            System.Text.StringBuilder ret = new System.Text.StringBuilder();

            if (word != null)
            {
                if (min > 0)
                {
                    if (word.Length <= min)
                    {
                        float diff = (min - word.Length) / 2;
                        string sp = CharReplicate(special, (int)Math.Round(diff));

                        ret.Append(sp);
                        ret.Append(word);
                        ret.Append(sp);
                    }
                    else
                    {
                        ret.Append(word.Substring(0, min - 1));
                    }
                }
                else
                {
                    ret.Append(word);
                }
            }

            return ret.ToString();
        }

        /// <summary>
        /// Repeats code count times, e.g. "ab" and 3 gives "ababab"; a null code or a count of 0 or
        /// less gives "".
        /// </summary>
        public static string CharReplicate(string code, int count)
        {
            System.Text.StringBuilder ret = new System.Text.StringBuilder();
            if (code != null)
            {
                for (int i = 0; i < count; i++)
                {
                    ret.Append(code);
                }
            }
            return ret.ToString();
        }

        /// <summary>
        /// Reads a column as a byte array; a missing column, a closed reader or DBNull.Value throws
        /// inside the try and gives null.
        /// </summary>
        public static byte[] DBByteArray(SqlDataReader dataReader, string column)
        {
            byte[] b = null;
            try
            {
                if (dataReader == null || string.IsNullOrEmpty(column) || dataReader.IsClosed || dataReader[column] == null)
                {
                    b = null;
                }

                b = (byte[])dataReader[column];
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
            return b;
        }

        /// <summary>
        /// Reads a column as text; DBNull.Value turns into "" through ToString, and a missing
        /// column name throws IndexOutOfRangeException, which is caught and gives "".
        /// </summary>
        public static string DBString(SqlDataReader dataReader, string column)
        {
            string sRet = "";
            try
            {
                if (dataReader == null || string.IsNullOrEmpty(column) || dataReader.IsClosed || dataReader[column] == null)
                {
                    sRet = "";
                }

                sRet = dataReader[column].ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
            return sRet;
        }

        /// <summary>
        /// It is for bool data type, replacing true = 1, y = 1, yes = 1.
        /// </summary>
        public static int DBInt(SqlDataReader dataReader, string column)
        {
            int iRet = 0;
            try
            {
                if (dataReader == null || string.IsNullOrEmpty(column) || dataReader.IsClosed || dataReader[column] == null)
                {
                    iRet = 0;
                }

                string myStatus = dataReader[column].ToString();
                if (myStatus.ToLower().Equals("true") || myStatus.ToLower().Equals("y") || myStatus.ToLower().Equals("yes"))
                {
                    iRet = 1;
                }
                else
                {
                    // Any other text goes through Object2Int, so "False" fails Convert.ToInt32 and
                    // gives 0, and "42" gives 42.
                    iRet = Object2Int(myStatus);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
            return iRet;
        }

        /// <summary>
        /// Reads a column as text and parses it with the string overload of Object2Decimal, so the
        /// separator swap applies and an unparsable or empty value gives 0.
        /// </summary>
        public static decimal DBDecimal(SqlDataReader dataReader, string column)
        {
            decimal sRet = default;
            try
            {
                if (dataReader == null || string.IsNullOrEmpty(column) || dataReader.IsClosed || dataReader[column] == null)
                {
                    sRet = default;
                }

                sRet = Object2Decimal(dataReader[column].ToString());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
            return sRet;
        }

        /// <summary>
        /// Reads a column as text and converts it with Object2Long, so an integer column converts
        /// but text such as "12.00" from a decimal column fails and gives 0.
        /// </summary>
        public static long DBLong(SqlDataReader dataReader, string column)
        {
            long sRet = 0L;
            try
            {
                if (dataReader == null || string.IsNullOrEmpty(column) || dataReader.IsClosed || dataReader[column] == null)
                {
                    sRet = 0L;
                }

                sRet = Object2Long(dataReader[column].ToString());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
            return sRet;
        }

        /// <summary>
        /// MySqlDataReader version of DBString with the same handling of DBNull and failures.
        /// </summary>
        public static string DBString(MySqlDataReader dataReader, string column)
        {
            string sRet = "";
            try
            {
                if (dataReader == null || string.IsNullOrEmpty(column) || dataReader.IsClosed || dataReader[column] == null)
                {
                    sRet = "";
                }

                sRet = dataReader[column].ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
            return sRet;
        }

        /// <summary>
        /// It is for bool data type, replacing true = 1, y = 1, yes = 1.
        /// </summary>
        public static int DBInt(MySqlDataReader dataReader, string column)
        {
            int iRet = 0;
            try
            {
                if (dataReader == null || string.IsNullOrEmpty(column) || dataReader.IsClosed || dataReader[column] == null)
                {
                    iRet = 0;
                }

                string myStatus = dataReader[column].ToString();
                if (myStatus.ToLower().Equals("true") || myStatus.ToLower().Equals("y") || myStatus.ToLower().Equals("yes"))
                {
                    iRet = 1;
                }
                else
                {
                    iRet = Object2Int(myStatus);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
            return iRet;
        }

        /// <summary>
        /// MySqlDataReader version of DBDecimal, parsing the column text with the separator swap of
        /// Object2Decimal.
        /// </summary>
        public static decimal DBDecimal(MySqlDataReader dataReader, string column)
        {
            decimal sRet = default;
            try
            {
                if (dataReader == null || string.IsNullOrEmpty(column) || dataReader.IsClosed || dataReader[column] == null)
                {
                    sRet = default;
                }

                sRet = Object2Decimal(dataReader[column].ToString());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
            return sRet;
        }

        /// <summary>
        /// MySqlDataReader version of DBLong, converting the column text with Object2Long, so only
        /// whole-number text gives a nonzero result.
        /// </summary>
        public static long DBLong(MySqlDataReader dataReader, string column)
        {
            long sRet = 0L;
            try
            {
                if (dataReader == null || string.IsNullOrEmpty(column) || dataReader.IsClosed || dataReader[column] == null)
                {
                    sRet = 0L;
                }

                sRet = Object2Long(dataReader[column].ToString());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
            return sRet;
        }

    }
}
