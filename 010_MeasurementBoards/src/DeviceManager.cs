/*
 * Finds Bluetooth serial links through a WMI query, matches each Bluetooth device to its COM
 * ports, and records them as ComPort entries in MeasurementBoardsComPorts. Outgoing ports whose
 * names begin with "Aqua MB" or "Big Fin" are then opened, and text read from them is parsed into
 * lengths that are raised as events on the WPF dispatcher thread. The constructor calls
 * ResetDeviceManager and then FindDevices. FindDevices only adds entries, so a rescan needs
 * ResetDeviceManager first to close earlier ports and empty the lists. The open SerialPort lists
 * and the Big Fin text buffer are shared between these steps.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Management.Automation;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using Logger;
using MeasurementBoards.Enums;

namespace MeasurementBoards
{
    public class DeviceManager : IDeviceManager
    {
        private readonly LoggService LoggService = new LoggService();
        private const string AquaMeasureBoardName = "Aqua MB";
        private const string BigFinMeasureBoardName = "Big Fin";
        private readonly ICollection<SerialPort> AquaMeasBoardSerialPorts = new List<SerialPort>();
        private readonly ICollection<SerialPort> BigFinMeasBoardSerialPorts = new List<SerialPort>();
        public ICollection<ComPort> MeasurementBoardsComPorts = new List<ComPort>();
        /// <summary>
        /// Returns two kinds of rows: Bluetooth-enumerated COM ports of class Ports, and Bluetooth
        /// device nodes whose ID contains BTHENUM\DEV. The doubled escaping yields a single
        /// backslash in the WQL pattern.
        /// </summary>
        private const string QueureyForDevices = "SELECT PNPClass, PNPDeviceID, Name, HardwareID " +
                                                 "FROM Win32_PnPEntity WHERE (Name LIKE '%COM%' AND PNPDeviceID LIKE '%BTHENUM%' AND PNPClass = 'Ports') OR " +
                                                 "(PNPClass = 'Bluetooth' AND PNPDeviceID LIKE '%BTHENUM\\\\DEV%')";
        private const string Bluetooth = "Bluetooth";
        private const string PnpClass = "PNPClass";
        private const string Ports = "Ports";
        private const string PnpDeviceId = "PNPDeviceID";
        private const string BluetoothComPortName = "Name";
        /// <summary>
        /// Same property name as BluetoothComPortName, read from the device row rather than the
        /// port row.
        /// </summary>
        private const string BluetoothDeviceName = "Name";
        private const string BluutothHardwareId = "HardwareID";
        private const string PropertyData = "Data";
        /// <summary>
        /// The Big Fin handler parses nothing until its buffer contains this text.
        /// </summary>
        private const string Identifiert1 = "t:1";
        private const string NumberSign = "#";
        private const string CommaDelimiter = ",";
        private const string LengthFieldMarker = "l";
        /// <summary>
        /// Used as ReceivedBytesThreshold, so DataReceived fires only once at least two bytes are
        /// waiting.
        /// </summary>
        private const int ReciveTwoBytes = 2;
        /// <summary>
        /// Collects Big Fin text across several DataReceived calls until the "t:1" marker arrives.
        /// It is one field shared by every Big Fin port and starts as null.
        /// </summary>
        private string TempStorageFromBTDevices;

        /// <summary>
        /// All three events are raised on the dispatcher thread with a null sender.
        /// </summary>
        public event EventHandler<AquaMeasBoardEventArgs> AquaMeasBoardLengthClick;
        public event EventHandler<BigFinMeasBoardEventArgs> BigFinMeasBoardLengthMmClick;
        public event EventHandler<BigFinMeasBoardEventArgs> BigFinMeasBoardLengthHalfCmClick;

        /// <summary>
        /// FindDevices is async void, so construction returns before discovery and port opening
        /// have finished.
        /// </summary>
        public DeviceManager()
        {
            ResetDeviceManager();
            FindDevices();
        }

        public ICollection<ComPort> GetMeasurementBoardsStatus()
        {
            return MeasurementBoardsComPorts;
        }

        /// <summary>
        /// The WMI query runs on the calling thread. Sorting and pairing run on a pool thread, and
        /// the port opening after the await resumes on the captured context. The using block keeps
        /// the result collection alive until the pooled work is done.
        /// </summary>
        public async void FindDevices()
        {
            using (
                ManagementObjectCollection devices =
                    new ManagementObjectSearcher(QueureyForDevices).Get())
            {
                await Task.Run((() =>
                {
                    var bluetoothComPorts = new List<ManagementObject>();
                    var bluetoothDevices = new List<ManagementObject>();
                    foreach (ManagementBaseObject device in devices)
                    {
                        GetBluetoothComportsAndDevices(bluetoothComPorts, bluetoothDevices, device);
                    }

                    // Entries are added through Dispatcher.Invoke, which waits, so every match is
                    // in MeasurementBoardsComPorts by the time the await completes.
                    TryPairBluetoothDevices(bluetoothComPorts, bluetoothDevices);
                }));
                AddPortAndListnerForEachConnectedBoard();
            }
        }

        /// <summary>
        /// Each port is detached, drained, closed and disposed on its own. A failure on one port is
        /// logged and does not stop the rest, and the finally block disposes the port even when an
        /// earlier step threw.
        /// </summary>
        public void ResetDeviceManager()
        {
            foreach (SerialPort port in AquaMeasBoardSerialPorts)
            {
                try
                {
                    port.DataReceived -= AquaMeasBoard_DataReceivedHandler;
                    // DiscardInBuffer throws on a closed port; that case lands in the catch and
                    // the port is still disposed.
                    port.DiscardInBuffer();
                    port.DiscardOutBuffer();
                    if (port.IsOpen) port.Close();
                }
                catch (Exception exception)
                {
                    var currentClass = MethodBase.GetCurrentMethod().DeclaringType?.Name;
                    var currentMethod = MethodBase.GetCurrentMethod().Name;
                    LogError(exception, currentClass, currentMethod);
                }
                finally
                {
                    port.Dispose();
                }
            }

            foreach (SerialPort port in BigFinMeasBoardSerialPorts)
            {
                try
                {
                    port.DataReceived -= BigFinMeasBoard_DataReceivedHandler;
                    port.DiscardInBuffer();
                    port.DiscardOutBuffer();
                    if (port.IsOpen) port.Close();
                }
                catch (Exception exception)
                {
                    var currentClass = MethodBase.GetCurrentMethod().DeclaringType?.Name;
                    var currentMethod = MethodBase.GetCurrentMethod().Name;
                    LogError(exception, currentClass, currentMethod);
                }
                finally
                {
                    port.Dispose();
                }
            }

            // The lists are cleared only after every port is disposed, so later calls start from
            // empty collections.
            AquaMeasBoardSerialPorts.Clear();
            BigFinMeasBoardSerialPorts.Clear();
            MeasurementBoardsComPorts.Clear();
        }

        /// <summary>
        /// Wraps the class and method names in a single LogPost and writes it, with the exception,
        /// as an Error entry.
        /// </summary>
        private void LogError(Exception ex, string currentClass, string currentMethod)
        {
            var log = new LogPost { CurrentClass = currentClass, CurrentMethod = currentMethod };
            LoggService.WriteLogToFile(Logtypes.Error, new List<LogPost> { log }, ex);
        }

        /// <summary>
        /// Only Outgoing entries with a matching name prefix get a listener; Incoming entries and
        /// other devices are recorded but never opened.
        /// </summary>
        private void AddPortAndListnerForEachConnectedBoard()
        {
            foreach (var port in MeasurementBoardsComPorts)
            {
                if (IsAquaMbOutgoingPort(port))
                {
                    OpenAquaMeasBoardComPort(port.ComPortPort);
                }

                if (IsNotBigFinOutgoingPort(port))
                {
                    continue;
                }

                OpenBigFinMeasBoardComPort(port.ComPortPort);
            }
        }

        /// <summary>
        /// "Aqua MB" is seven characters, so the first seven characters of the name are compared.
        /// The null and length checks run first because Substring would throw on a shorter name.
        /// For example, "Aqua MB 3 'x'" with Direction.Outgoing returns true.
        /// </summary>
        private static bool IsAquaMbOutgoingPort(ComPort comPort)
        {
            return comPort.ComPortName != null && comPort.ComPortName.Length >= 7 &&
                   comPort.ComPortName.Substring(0, 7) == AquaMeasureBoardName &&
                   comPort.ComPortDirection == Direction.Outgoing;
        }

        /// <summary>
        /// The exact negation of the "Big Fin" outgoing test (also seven characters), used so the
        /// loop can skip with continue.
        /// </summary>
        private static bool IsNotBigFinOutgoingPort(ComPort comPort)
        {
            return comPort.ComPortName == null || comPort.ComPortName.Length < 7 ||
                   comPort.ComPortName.Substring(0, 7) != BigFinMeasureBoardName ||
                   comPort.ComPortDirection != Direction.Outgoing;
        }

        /// <summary>
        /// The handler is attached before Open, and the port is tracked for ResetDeviceManager only
        /// if Open succeeds; a failed open is logged.
        /// </summary>
        private void OpenAquaMeasBoardComPort(string comPortNumber)
        {
            var port = CreateNewSerialPort(comPortNumber);
            port.DataReceived += AquaMeasBoard_DataReceivedHandler;
            port.ReceivedBytesThreshold = ReciveTwoBytes;
            try
            {
                port.Open();
                AquaMeasBoardSerialPorts.Add(port);
            }
            catch (Exception exception)
            {
                var currentClass = MethodBase.GetCurrentMethod().DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod().Name;
                LogError(exception, currentClass, currentMethod);
            }
        }

        /// <summary>
        /// Both board types use the same line settings: 9600 baud, 8 data bits, no parity, one stop
        /// bit and no handshake.
        /// </summary>
        private static SerialPort CreateNewSerialPort(string comPortNumber)
        {
            return new SerialPort
            {
                PortName = comPortNumber,
                BaudRate = 9600,
                Parity = Parity.None,
                StopBits = StopBits.One,
                DataBits = 8,
                Handshake = Handshake.None,
            };
        }

        private void OpenBigFinMeasBoardComPort(string comPortNumber)
        {
            var port = CreateNewSerialPort(comPortNumber);
            port.DataReceived += BigFinMeasBoard_DataReceivedHandler;
            port.ReceivedBytesThreshold = ReciveTwoBytes;
            try
            {
                port.Open();
                BigFinMeasBoardSerialPorts.Add(port);
            }
            catch (Exception exception)
            {
                var currentClass = MethodBase.GetCurrentMethod().DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod().Name;
                LogError(exception, currentClass, currentMethod);
            }
        }

        /// <summary>
        /// Runs on the serial port's event thread. Each chunk read must parse as a decimal on its
        /// own under the current culture, so nothing is kept between calls and unparsable chunks
        /// are dropped. Dispatcher.Invoke blocks this thread until the UI handlers return.
        /// </summary>
        private void AquaMeasBoard_DataReceivedHandler(object sender, SerialDataReceivedEventArgs e)
        {
            var activePort = (SerialPort)sender;
            string bluetoothData = activePort.ReadExisting();
            if (!decimal.TryParse(bluetoothData, out var clickedClassLength)) return;

            if (Application.Current.Dispatcher != null)
                Application.Current.Dispatcher.Invoke(() =>
                {
                    AquaMeasBoardLengthClick?.Invoke(null,
                        new AquaMeasBoardEventArgs(clickedClassLength));
                });
        }

        /// <summary>
        /// Synchronized locks the instance for the whole call, so DataReceived calls from several
        /// Big Fin ports cannot interleave their updates to TempStorageFromBTDevices.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void BigFinMeasBoard_DataReceivedHandler(object sender, SerialDataReceivedEventArgs e)
        {
            var activePort = (SerialPort)sender;
            string bluetoothData = activePort.ReadExisting();
            bool findingNumber = false;
            bool commaPassed = false;
            bool isDigitFound = false;

            foreach (var letter in bluetoothData)
            {
                TempStorageFromBTDevices += letter.ToString();
            }

            // Until the marker arrives the chunk stays in the buffer, and the next call appends to
            // it.
            if (!TempStorageFromBTDevices.Contains(Identifiert1)) return;
            string foundDigit = string.Empty;

            // The order of checks matters. A '#' after collected characters stops collection
            // before it could be appended. The comma test comes after the append, so the first
            // comma is not collected. 'l' only starts a field while nothing has been collected
            // yet. For example, "#l,123#t:1" yields "123": 'l' sets findingNumber, ',' sets
            // commaPassed, "123" is collected and the next '#' stops collection.
            foreach (var letter in TempStorageFromBTDevices)
            {
                if (letter.ToString() == NumberSign && isDigitFound)
                {
                    findingNumber = false;
                    commaPassed = false;
                }

                if (findingNumber && commaPassed)
                {
                    foundDigit += letter.ToString();
                    isDigitFound = true;
                }

                if (letter.ToString() == CommaDelimiter && findingNumber)
                    commaPassed = true;

                // The letter "l" marks where the number field begins.
                if (letter.ToString() == LengthFieldMarker && !isDigitFound)
                    findingNumber = true;
            }

            // On success the mm event is raised first, then the half-cm event with the same
            // reading converted. The buffer is cleared in every branch, which drops any text
            // received after the marker in the same chunk.
            if (decimal.TryParse(foundDigit, out var measuredLength))
            {
                if(Application.Current.Dispatcher != null)
                Application.Current.Dispatcher.Invoke(() =>
                {
                    BigFinMeasBoardLengthMmClick?.Invoke(null, new BigFinMeasBoardEventArgs(measuredLength));
                    BigFinMeasBoardLengthHalfCmClick?.Invoke(null,
                        new BigFinMeasBoardEventArgs(ParseHalfCm(measuredLength)));
                });
                TempStorageFromBTDevices = string.Empty;
            }
            else
            {
                // A failed parse reports 0 mm through the dispatcher and sends no
                // half-centimetre event.
                if (Application.Current.Dispatcher != null)
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        BigFinMeasBoardLengthMmClick?.Invoke(null, new BigFinMeasBoardEventArgs(0));
                    });
                TempStorageFromBTDevices = string.Empty;
            }
        }

        /// <summary>
        /// Converts millimetres to centimetres and rounds down to the nearest half. For example,
        /// 127 mm gives 12.7 × 2 = 25.4, floored to 25, halved to 12.5. A result of exactly zero,
        /// as for 4 mm (0.8 floored to 0), is reported as 0.5 instead.
        /// </summary>
        private static decimal ParseHalfCm(decimal valueToParse)
        {
            var halfCm = Math.Floor(valueToParse / 10 * 2) / 2;
            if (halfCm != 0) return halfCm;
            return 0.5M;
        }

        /// <summary>
        /// Pairs every Bluetooth device with every COM port row whose ID segment matches the end of
        /// the device ID. Each match adds an Outgoing entry named "device name 'bus description'"
        /// and, if a sibling port exists, an Incoming entry named with just the device name. Both
        /// adds go through the dispatcher because this runs on a pool thread.
        /// </summary>
        private void TryPairBluetoothDevices(IReadOnlyCollection<ManagementObject> bluetoothComPorts,
            IEnumerable<ManagementObject> bluetoothDevices)
        {
            foreach (var bluetoothDevice in bluetoothDevices)
            {
                foreach (var comPort in bluetoothComPorts)
                {
                    if (ExtractBluetoothDevice(bluetoothDevice[PnpDeviceId].ToString()) !=
                        ExtractDevice(comPort[PnpDeviceId].ToString())) continue;
                    var outgoingPort = new ComPort(
                        ExtractComPortFromName(comPort[BluetoothComPortName].ToString()),
                        Direction.Outgoing,
                        $"{bluetoothDevice[BluetoothDeviceName]} '{GetDataBusName(comPort[PnpDeviceId].ToString())}'");

                    // Without a dispatcher the match is skipped entirely, so neither the outgoing
                    // nor the incoming entry is recorded.
                    if (Application.Current.Dispatcher == null) continue;
                    Application.Current.Dispatcher.Invoke((() => { MeasurementBoardsComPorts.Add(outgoingPort); }));

                    if (!TryFindPair(bluetoothDevice[BluetoothDeviceName].ToString(),
                        ((string[])comPort[BluutothHardwareId])[0], bluetoothComPorts,
                        out var incomingPort)) continue;
                    Application.Current.Dispatcher.Invoke((() => { MeasurementBoardsComPorts.Add(incomingPort); }));
                }
            }
        }

        /// <summary>
        /// Sorts a query row by PNPClass: Bluetooth rows become devices and Ports rows become COM
        /// ports. Rows of any other class are dropped.
        /// </summary>
        private static void GetBluetoothComportsAndDevices(ICollection<ManagementObject> bluetoothComPorts,
            ICollection<ManagementObject> bluetoothDevices, ManagementBaseObject device)
        {
            var managementObject = (ManagementObject)device;
            if (managementObject[PnpClass].ToString() != Bluetooth)
            {
                if (managementObject[PnpClass].ToString() == Ports) bluetoothComPorts.Add(managementObject);
                return;
            }

            bluetoothDevices.Add(managementObject);
        }

        /// <summary>
        /// Returns the text after the last '_'. For example, "X\Y_1234" gives "1234"; with no '_'
        /// the whole string is returned.
        /// </summary>
        private static string ExtractBluetoothDevice(string pnpDeviceId)
        {
            int startIndex = pnpDeviceId.LastIndexOf('_') + 1;
            return pnpDeviceId.Substring(startIndex);
        }

        /// <summary>
        /// Returns the text between the last '&amp;' and the last '_'. For example,
        /// "A&amp;B&amp;C9_D" gives "C9". The last '_' must follow the last '&amp;', or the length
        /// is negative and Substring throws.
        /// </summary>
        private static string ExtractDevice(string pnpDeviceId)
        {
            var startIndex = pnpDeviceId.LastIndexOf('&') + 1;
            var deviceIdLength = pnpDeviceId.LastIndexOf('_') - startIndex;
            return pnpDeviceId.Substring(startIndex, deviceIdLength);
        }

        /// <summary>
        /// Returns the text between the first '(' and the first ')'. For example, "Link (COM5)"
        /// gives "COM5", the value later used as SerialPort.PortName.
        /// </summary>
        private static string ExtractComPortFromName(string name)
        {
            int startIndex = name.IndexOf('(');
            int endIndex = name.IndexOf(')');
            return name.Substring(startIndex + 1, endIndex - startIndex - 1);
        }

        /// <summary>
        /// Keeps everything before the last '_'. An ID without '_' makes the length -1, and
        /// Substring throws.
        /// </summary>
        private static string ExtractHardwareId(string fullHardwareId)
        {
            int endIndex = fullHardwareId.LastIndexOf('_');
            return fullHardwareId.Substring(0, endIndex);
        }

        /// <summary>
        /// Runs Get-PnpDeviceProperty for the bus-reported device description of the given
        /// instance. It returns the first Data value found, as a string (null if that value is
        /// null), and an empty string when no row carries one. A PowerShell pipeline is started
        /// once per matched port.
        /// </summary>
        private static string GetDataBusName(string pnpDeviceId)
        {
            using (var pipeline = PowerShell.Create())
            {
                pipeline.AddCommand("Get-PnpDeviceProperty")
                    .AddParameter("InstanceId", pnpDeviceId)
                    .AddParameter("KeyName", "DEVPKEY_Device_BusReportedDeviceDesc")
                    .AddCommand("Select-Object")
                    .AddParameter("Property", PropertyData);
                Collection<PSObject> output = pipeline.Invoke();
                foreach (var row in output)
                {
                    if (row == null) continue;
                    foreach (var prop in row.Properties)
                    {
                        if (prop.Name == PropertyData) return prop.Value?.ToString();
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Finds the first other port whose first HardwareID differs but has the same prefix before
        /// the last '_'. That port becomes an Incoming entry. The equality check skips the port
        /// being paired itself. Returns false with a null port when no sibling exists.
        /// </summary>
        private static bool TryFindPair(string pairsName, string hardwareId,
            IEnumerable<ManagementObject> bluetoothComPorts, out ComPort comPort)
        {
            foreach (var managementObject in bluetoothComPorts)
            {
                string pairHardwareId = ((string[])managementObject[BluutothHardwareId])[0];
                if (hardwareId == pairHardwareId) continue;
                if (ExtractHardwareId(hardwareId) != ExtractHardwareId(pairHardwareId)) continue;

                comPort = new ComPort(ExtractComPortFromName(managementObject[BluetoothComPortName].ToString()),
                    Direction.Incoming,
                    pairsName);

                return true;
            }

            comPort = null;
            return false;
        }
    }
}
