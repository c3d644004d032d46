/*
 * Wraps a log4net logger for one type and sends each line to both the Unity console and log4net.
 * UpdateFolder rebuilds the root appenders of the assembly's log4net repository, so every logger
 * from this assembly writes to the same outputs. It adds a size-rolling file in the given folder
 * and, when the host resolves, UDP lines to it on port 8081.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

/// <summary>
/// The client's log, on log4net: a rolling file in the log folder plus UDP lines to the remote log
/// host (port 8081). Each line also goes to the console through UnityEngine.Debug.Log.
/// </summary>
public class MyLogHelper
{
    /// <summary>
    /// Port of the remote log host.
    /// </summary>
    public const int REMOTE_PORT = 8081;

    private const string PATTERN = "%date [%thread] %-5level %logger - %message%newline";

    private readonly ILog mLog;

    public MyLogHelper(Type type)
    {
        mLog = LogManager.GetLogger(type);
    }

    /// <summary>
    /// Writes the log into folder (created when missing) and sends it to the log host ip.
    /// Earlier outputs are replaced.
    /// </summary>
    public void UpdateFolder(string folder, string ip)
    {
        Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository(typeof(MyLogHelper).Assembly);
        // Clearing the root first makes repeated calls replace the outputs instead of adding
        // duplicates.
        hierarchy.Root.RemoveAllAppenders();

        PatternLayout layout = new PatternLayout(PATTERN);
        layout.ActivateOptions();

        // If the folder or file appender fails, the reason goes to the console only and the UDP
        // setup below still runs.
        try
        {
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            RollingFileAppender file = new RollingFileAppender();
            file.File = Path.Combine(folder, "log.txt");
            file.AppendToFile = true;
            // The file rolls at 1MB and keeps up to 5 backups, so about 6MB at most stays on disk.
            file.RollingStyle = RollingFileAppender.RollingMode.Size;
            file.MaxSizeRollBackups = 5;
            file.MaximumFileSize = "1MB";
            file.StaticLogFileName = true;
            // MinimalLock holds the file only while writing, so the log can be opened elsewhere
            // between writes.
            file.LockingModel = new FileAppender.MinimalLock();
            file.Encoding = Encoding.UTF8;
            file.Layout = layout;
            file.ActivateOptions();
            hierarchy.Root.AddAppender(file);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log("log folder unusable: " + folder + " " + e.Message);
        }

        // An empty, unparsable or unresolvable host gives null, and then no UDP output is added.
        IPAddress address = ResolveAddress(ip);
        if (address != null)
        {
            UdpAppender udp = new UdpAppender();
            udp.RemoteAddress = address;
            udp.RemotePort = REMOTE_PORT;
            udp.Encoding = Encoding.UTF8;
            udp.Layout = layout;
            udp.ActivateOptions();
            hierarchy.Root.AddAppender(udp);
        }

        // Level.All lets every level through to both appenders.
        hierarchy.Root.Level = Level.All;
        hierarchy.Configured = true;
    }

    private static IPAddress ResolveAddress(string ip)
    {
        if (string.IsNullOrEmpty(ip))
        {
            return null;
        }
        IPAddress address;
        // A literal address skips the DNS lookup.
        if (IPAddress.TryParse(ip, out address))
        {
            return address;
        }
        try
        {
            IPAddress[] addresses = Dns.GetHostAddresses(ip);
            // Only the first resolved address is used, and a DNS failure yields null instead of
            // throwing.
            return addresses.Length > 0 ? addresses[0] : null;
        }
        catch (Exception)
        {
            return null;
        }
    }

    public void Debug(object message)
    {
        UnityEngine.Debug.Log(message);
        mLog.Debug(message);
    }

    public void Info(object message)
    {
        UnityEngine.Debug.Log(message);
        mLog.Info(message);
    }

    public void Warn(object message)
    {
        UnityEngine.Debug.Log(message);
        mLog.Warn(message);
    }

    public void Error(object message)
    {
        UnityEngine.Debug.Log(message);
        mLog.Error(message);
    }

    public void Fatal(object message)
    {
        UnityEngine.Debug.Log(message);
        mLog.Fatal(message);
    }
}
