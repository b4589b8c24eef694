// Stand-in for tests (GPS): a pseudo-terminal pair whose far end gets a $GPGGA line every 100 ms,
// computed from the position the test gives, and whose near end is linked as /dev/ttyUSB9 so that
// 001's scan (SerialPort.GetPortNames) finds it. Linux only; the link needs root, and Mono opens
// the port only with ptyshim.c preloaded.
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace KREG.Tests.Stubs;

public sealed class GpsStandIn : IDisposable
{
    private const string PortName = "/dev/ttyUSB9";
    private const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800;

    private readonly int master;
    private readonly Thread feeder;
    private volatile bool stopped;

    public GpsStandIn(decimal latitude, decimal longitude, TimeSpan time, int fixQuality)
    {
        master = open("/dev/ptmx", O_RDWR | O_NOCTTY | O_NONBLOCK);
        if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
            throw new InvalidOperationException("No pseudo-terminal");
        unlink(PortName);
        if (symlink(Marshal.PtrToStringAnsi(ptsname(master)), PortName) != 0)
            throw new InvalidOperationException("Cannot link " + PortName);

        var line = Encoding.ASCII.GetBytes(GgaLine(latitude, longitude, time, fixQuality) + "\r\n");
        feeder = new Thread(() =>
        {
            // Writes that find the pty full are dropped; the next round sends the same line.
            while (!stopped)
            {
                write(master, line, (IntPtr)line.Length);
                Thread.Sleep(100);
            }
        }) { IsBackground = true };
        feeder.Start();
    }

    private static string GgaLine(decimal latitude, decimal longitude, TimeSpan time, int fixQuality)
    {
        var body = string.Format(CultureInfo.InvariantCulture, "GPGGA,{0:hhmmss},{1},{2},{3},{4},{5},08,0.9,545.4,M,46.9,M,,",
            time, NmeaDegrees(latitude, "00"), latitude < 0 ? "S" : "N", NmeaDegrees(longitude, "000"), longitude < 0 ? "W" : "E", fixQuality);
        var checksum = 0;
        foreach (var c in body)
            checksum ^= c;
        return "$" + body + "*" + checksum.ToString("X2");
    }

    // ddmm.mmmm (dddmm.mmmm for longitude) from decimal degrees.
    private static string NmeaDegrees(decimal value, string degreeFormat)
    {
        value = Math.Abs(value);
        var degrees = Math.Truncate(value);
        return degrees.ToString(degreeFormat, CultureInfo.InvariantCulture) + ((value - degrees) * 60).ToString("00.0000", CultureInfo.InvariantCulture);
    }

    public void Dispose()
    {
        stopped = true;
        feeder.Join();
        unlink(PortName);
        close(master);
    }

    [DllImport("libc", SetLastError = true)] private static extern int open(string path, int flags);
    [DllImport("libc")] private static extern int grantpt(int fd);
    [DllImport("libc")] private static extern int unlockpt(int fd);
    [DllImport("libc")] private static extern IntPtr ptsname(int fd);
    [DllImport("libc")] private static extern int symlink(string target, string link);
    [DllImport("libc")] private static extern int unlink(string path);
    [DllImport("libc")] private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
    [DllImport("libc")] private static extern int close(int fd);
}
