/*
 * Finds a serial port carrying NMEA output and turns its first GGA sentence into a GpsResponse.
 * GetCurrentPosition re-reads the remembered Port if there is one; otherwise FindGpsSerialport
 * probes every port name and baud rate through CheckIfGpsDataCanBeReadFromPort. That method opens
 * the port, waits, reads lines and passes each one to ReadGpsDataFromPort and CreateGpsResponse.
 * Success is kept in shared fields: Response, Port, and PortNotFound set to false, which makes the
 * retry loops return true at once. The port is closed after every read and reopened on the next
 * call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using GPSPrivobex.Extensions;
using GPSPrivobex.Enums;

namespace GPSPrivobex
{
    public class GpsConnection : IGpsConnection
    {
        private const int StandardBaudRate = 4800;
        private const int DefaultBaudRate = 9600;
        private const string GpsIdentifier = "GP";
        private const char LineFeed = '\n';
        private const string Gga = "GGA";

        private bool disposed;
        private readonly SafeHandle handle = new SafeFileHandle(IntPtr.Zero, true);

        private SerialPort Port;
        /// <summary>
        /// Starts true and is cleared only when a GGA sentence has been parsed; the retry loops
        /// check it to stop early.
        /// </summary>
        private bool PortNotFound;
        /// <summary>
        /// Holds the last successful parse and is overwritten only when CreateGpsResponse finishes
        /// without an exception.
        /// </summary>
        private GpsResponse Response;

        public GpsConnection()
        {
            PortNotFound = true;
            Port = null;
        }

        public GpsResponse GetCurrentPosition()
        {
            // Once a port is remembered, only that port is read. If it now yields nothing, the
            // status is NoGpsFound and no new search runs, because Port stays set.
            if (GpsPortExists())
                return CheckIfGpsDataCanBeReadFromPort(Port) ? Response : new GpsResponse { ResponseStatus = GpsResponseStatus.NoGpsFound.GetDisplayName() };

            return FindGpsSerialport() ? Response : new GpsResponse { ResponseStatus = GpsResponseStatus.NoGpsFound.GetDisplayName() };
        }

        private bool GpsPortExists()
        {
            return Port != null;
        }

        private bool FindGpsSerialport()
        {
            IEnumerable<string> serialPorts = GetNamesOfSerialPorts();

            // Each port is tried at 9600 baud first, then at the other rates.
            foreach (string portName in serialPorts)
            {
                try
                {
                    if (TryConnectToPort(portName, DefaultBaudRate) || TryConnectToPortWithOtherBaudRates(portName))
                        return true;
                }
                catch
                {
                    // If the first attempt throws, only the other rates are retried on that port.
                    // A second exception ends the whole search with false, and the remaining ports
                    // are not tried.
                    try
                    {
                        if (TryConnectToPortWithOtherBaudRates(portName))
                            return true;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }

            return false;
        }

        private static IEnumerable<string> GetNamesOfSerialPorts()
        {
            return SerialPort.GetPortNames();
        }

        private bool TryConnectToPortWithOtherBaudRates(string portName)
        {
            // Tries 4800, 9600 and 14400 baud, so 9600 is probed again after the default attempt.
            for (int i = 1; i <= 3; i++)
            {
                if (!PortNotFound)
                    break;

                int otherBaudRate = StandardBaudRate * i;
                if (TryConnectToPort(portName, otherBaudRate))
                    return true;
            }
            return false;
        }

        private bool TryConnectToPort(string portName, int baudRate)
        {
            if (!PortNotFound)
                return true;

            // Each round builds a new SerialPort, so a single rate can cost up to three full read
            // delays.
            for (int round = 0; round < 3; round++)
            {
                if (!PortNotFound)
                    return true;

                if (CheckIfGpsDataCanBeReadFromPort(new SerialPort(portName, baudRate)))
                    return true;
            }

            return false;
        }

        private bool CheckIfGpsDataCanBeReadFromPort(SerialPort port, int baudrate = 0)
        {
            try
            {
                // A positive baudrate replaces the port's rate; a value above 20000 is assigned
                // and then rejected.
                if (baudrate > 0)
                    port.BaudRate = baudrate;
                if (baudrate > 20000)
                    return false;

                port.Open();

                string waitingTime = GetTimeToWaitForPort();
                // The wait gives bytes time to arrive before BytesToRead is checked, and the same
                // delay is used as the read timeout. The setting text is parsed with the current
                // culture.
                Thread.Sleep(TimeSpan.FromSeconds(Convert.ToDouble(waitingTime)));
                port.ReadTimeout = (int)TimeSpan.FromSeconds(Convert.ToDouble(waitingTime)).TotalMilliseconds;

                if (DataExistsOnPort(port))
                {
                    using (StreamReader reader = new StreamReader(port.BaseStream, port.Encoding))
                    {
                        int indexOfRow = 0;
                        do
                        {
                            string rowData = reader.ReadLine();

                        // At most 51 lines are tried. After the first 11, any line without "GP"
                        // ends the read.
                        if (indexOfRow > 50)
                        {
                            break;
                        }

                        if (rowData != null && !rowData.Contains(GpsIdentifier) && indexOfRow > 10)
                        {
                            break;
                        }

                        // The first line that parses as GGA wins. The port object is kept, even
                        // though the finally block closes it before the method returns.
                        if (ReadGpsDataFromPort(port, rowData))
                        {
                            Port = port;
                            PortNotFound = false;
                            return true;
                        }

                            indexOfRow++;
                        }
                        while (!reader.EndOfStream);
                    }
                }
                port.Close();
            }
            catch (Exception)
            {
                if (port.IsOpen)
                    port.Close();

                return false;
            }
            finally
            {
                if (port.IsOpen)
                    port.Close();
            }

            return false;
        }

        private static string GetTimeToWaitForPort()
        {
            // The delay comes from the app setting GPSPortReadDelayInSeconds and defaults to one
            // second when the setting is missing or empty.
            string waitingTime = System.Configuration.ConfigurationManager.AppSettings["GPSPortReadDelayInSeconds"];

            if (string.IsNullOrEmpty(waitingTime))
                waitingTime = "1";

            return waitingTime;
        }

        private static bool DataExistsOnPort(SerialPort port)
        {
            return port.BytesToRead > 0;
        }

        private bool ReadGpsDataFromPort(SerialPort port, string portData)
        {
            try
            {
                // A null line from the end of the stream throws here and is caught as false. Only
                // the first row is examined: it is either parsed as GGA or the method returns
                // false.
                IEnumerable<string> rows = ReadDataRowsFromPort(port, portData);

                foreach (string row in rows)
                {
                    if (!row.Contains(Gga))
                        return false;

                    CreateGpsResponse(row);
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        private static IEnumerable<string> ReadDataRowsFromPort(SerialPort port, string portData)
        {
            return portData.Replace(port.NewLine, LineFeed.ToString()).Split(LineFeed);
        }

        private void CreateGpsResponse(string row)
        {
            GpsResponse gpsResponse = new GpsResponse();
            // Fields used: 1 is the time as hhmmss, 2 and 3 are latitude and hemisphere, 4 and 5
            // are longitude and hemisphere, and 6 is fix quality. A shorter row throws, and the
            // caller turns that into false.
            string[] ggaRow = row.Split(',');

            // A GGA row with no position still gives a response carrying time and fix quality.
            // South and west are given as negative values.
            if (CoordinateDataExists(ggaRow))
            {
                // Example: "4807.038" with "N" becomes 48.1173 and then "48 7.038"; with "S", a
                // minus sign is put in front before parsing.
                Coordinates nmeaCoordinates = Converter.ConvertNmeaCoordinatesToDecimal((ggaRow[3] == "S" ? "-" : "") + ggaRow[2], (ggaRow[5] == "W" ? "-" : "") + ggaRow[4]);
                Coordinates coordinates = Converter.ConvertDecimalCoordinatesToDms(Convert.ToDecimal(nmeaCoordinates.Latitude, CultureInfo.InvariantCulture), Convert.ToDecimal(nmeaCoordinates.Longitude, CultureInfo.InvariantCulture));
                gpsResponse.Latitude = coordinates.Latitude;
                gpsResponse.Longitude = coordinates.Longitude;
            }
            // A time field of "123519" becomes today's local date at 12:35:19.
            gpsResponse.Time = DateTime.Today + new TimeSpan(Int32.Parse(ggaRow[1].Substring(0, 2)), Int32.Parse(ggaRow[1].Substring(2, 2)), Int32.Parse(ggaRow[1].Substring(4, 2)));
            // A fix field of "1" maps to GPSfix; a number above 8 gives an undefined value.
            gpsResponse.FixQuality = (GpsFixQuality)Int32.Parse(ggaRow[6]);
            // Drops any text before the first '$'.
            gpsResponse.NmeaString = row.Substring(row.IndexOf('$'));
            gpsResponse.ResponseStatus = GpsResponseStatus.Ok.GetDisplayName();
            gpsResponse.Direction = CompassDirection.Undefined;
            Response = gpsResponse;
        }

        private static bool CoordinateDataExists(IReadOnlyList<string> ggaRow)
        {
            return !string.IsNullOrEmpty(ggaRow[2]) && !string.IsNullOrEmpty(ggaRow[4]);
        }

        public void Dispose()
        {
            Dispose(true);
        }


        /// <summary>
        /// Repeat calls return early. Only the handle field is released; the serial port is not
        /// touched here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                handle.Dispose();
            }

            disposed = true;
        }
    }

    public class GpsResponse
    {
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public DateTime Time { get; set; }
        public CompassDirection Direction { get; set; }
        public GpsFixQuality FixQuality { get; set; }
        public string NmeaString { get; set; }
        public string ResponseStatus { get; set; }

        public override string ToString()
        {
            // FixQuality and NmeaString are left out of the text, and Time is formatted with the
            // current culture.
            return "Lat: " + Latitude + " Long: " + Longitude + " Time: " + Time.ToString(CultureInfo.CurrentCulture) + " Direction: " + Direction;
        }
    }
}
