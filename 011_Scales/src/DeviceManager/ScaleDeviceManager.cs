/*
 * Finds Bluetooth serial ports through a WMI query, opens a listener on each outgoing port whose
 * name marks one of two scale models, and turns their text into weight readings raised on the UI
 * thread. FindDevices sorts the query results into devices and ports on a worker thread, pairs
 * them and fills ScalesComPorts through the WPF dispatcher, then opens the recognised ports. Each
 * model's receive handler joins text split across events, parses the number before the kg or g
 * unit and raises ScaleWeightReceived. ResetDeviceManager closes and forgets all opened ports and
 * discovered entries, so Reset then FindDevices rebuilds the state.
 */
namespace Scales.DeviceManager
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using Dto;
    using Enums;
    using System.IO.Ports;
    using System.Management;
    using System.Management.Automation;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows;
    using Logger;
    using Services;
    #endregion
    public class ScaleDeviceManager : IScaleDeviceManager
    {
        /// <summary>
        /// Compared with the first nine characters of a port's display name after upper-casing; the
        /// constant is exactly nine characters long.
        /// </summary>
        private const string ScaleKernDe723Name = "KERNDE723";
        /// <summary>
        /// Compared with the first nine characters of a port's display name as they stand, without
        /// upper-casing.
        /// </summary>
        private const string ScaleKernKxsTMnName = "EXCELL-C1";
        /// <summary>
        /// WMI query that returns two kinds of entry: Bluetooth-enumerated COM ports (class Ports,
        /// name containing COM) and Bluetooth device nodes. GetBluetoothComportsAndDevices later
        /// splits them by PNPClass.
        /// </summary>
        private const string QueureyForDevices = @"SELECT PNPClass, PNPDeviceID, Name, HardwareID FROM Win32_PnPEntity WHERE (Name LIKE '%COM%' AND PNPDeviceID LIKE '%BTHENUM%' AND PNPClass = 'Ports') OR (PNPClass = 'Bluetooth' AND PNPDeviceID LIKE '%BTHENUM\\DEV%')";
        private const string Bluetooth = "Bluetooth";
        private const string PnpClass = "PNPClass";
        private const string Ports = "Ports";
        private const string PnpDeviceId = "PNPDeviceID";
        private const string BluetoothComPortName = "Name";
        private const string BluetoothDeviceName = "Name";
        private const string BluutothHardwareId = "HardwareID";
        private const string PropertyData = "Data";
        /// <summary>
        /// Used as SerialPort.ReceivedBytesThreshold, so DataReceived fires only once at least two
        /// bytes are waiting.
        /// </summary>
        private const int ReciveTwoBytes = 2;
        private const int NotFound = -1;
        /// <summary>
        /// Sentinel that GetReceivedWeightData returns when it finds no digit or no unit; the
        /// handlers drop such input without raising an event.
        /// </summary>
        private const string NoWeightFound = "-1";
        private readonly LoggerService _loggerService = new LoggerService();
        
        /// <summary>
        /// Only ports that opened successfully are kept here, one list per model, and only these
        /// are unhooked and closed by ResetDeviceManager.
        /// </summary>
        private readonly ICollection<SerialPort> _kernDe723SerialPorts = new List<SerialPort>();
        private readonly ICollection<SerialPort> _kernKxsTmSerialPorts = new List<SerialPort>();
        /// <summary>
        /// Unfinished trailing text carried from one DataReceived event to the next; there is one
        /// buffer per model, shared by every port of that model.
        /// </summary>
        private string _savedIndataKernKxsTnm;
        private string _savedIndataKernDe723;
        /// <summary>
        /// This is the same list instance that GetScalesStatus returns. It is filled from the
        /// worker thread through the dispatcher and emptied by ResetDeviceManager.
        /// </summary>
        public ICollection<ComPort> ScalesComPorts = new List<ComPort>();

        /// <summary>
        /// Raised on the UI thread with a null sender and the parsed reading.
        /// </summary>
        public event EventHandler<ScaleEventArgs> ScaleWeightReceived;

        /// <summary>
        /// FindDevices is async void, so the constructor returns once the device search moves to
        /// the worker thread; ports and listeners appear later.
        /// </summary>
        public ScaleDeviceManager()
        {
            ResetDeviceManager();
            FindDevices();
        }

        public ICollection<ComPort> GetScalesStatus()
        {
            return ScalesComPorts;
        }

        /// <summary>
        /// Enumeration and pairing run on a thread-pool thread, and Dispatcher.Invoke there is
        /// synchronous. So every ScalesComPorts addition has finished before the await resumes and
        /// the serial ports are opened.
        /// </summary>
        public async void FindDevices()
        {
            // The using keeps the result collection alive across the await, because the worker
            // lambda enumerates it.
            using (var devices = new ManagementObjectSearcher(QueureyForDevices).Get())
            {
                await Task.Run(() =>
                {
                    var bluetoothComPorts = new List<ManagementObject>();
                    var bluetoothDevices = new List<ManagementObject>();
                    foreach (var device in devices)
                    {
                        GetBluetoothComportsAndDevices(bluetoothComPorts, bluetoothDevices, device);
                    }

                    TryPairBluetoothDevices(bluetoothComPorts, bluetoothDevices);
                });

                AddPortAndListnerForEachConnectedScale();
            }
        }

        /// <summary>
        /// Unhooks, drains and closes every tracked port, then empties both port lists and
        /// ScalesComPorts. Each port has its own try, so a port that throws is logged and the
        /// remaining ports are still processed.
        /// </summary>
        public void ResetDeviceManager()
        {
            foreach (var port in _kernDe723SerialPorts)
            {
                try
                 {
                    // Unhooked first, so this handler is no longer called for the port while it is
                    // being torn down.
                    port.DataReceived -= KernDe723_DataReceivedHandler;
                    port.DiscardInBuffer();
                    port.DiscardOutBuffer();
                    if (port.IsOpen)
                     {
                         port.Close();
                     }
                }
                catch (Exception ex)
                {
                    var currentClass = MethodBase.GetCurrentMethod().DeclaringType?.Name;
                    var currentMethod = MethodBase.GetCurrentMethod().Name;
                    
                    LogError(ex, ex.Message , currentClass, currentMethod);
                }
            }

            foreach (var port in _kernKxsTmSerialPorts)
            {
                try
                {
                    port.DataReceived -= KernKxsTm_DataReceivedHandler;
                    port.DiscardInBuffer();
                    port.DiscardOutBuffer();
                    if (port.IsOpen)
                    {
                        port.Close();
                    }
                }
                catch (Exception ex)
                {
                    var currentClass = MethodBase.GetCurrentMethod().DeclaringType?.Name;
                    var currentMethod = MethodBase.GetCurrentMethod().Name;
                    
                    LogError(ex, ex.Message , currentClass, currentMethod);
                }
            }
            
            // Cleared after both loops, so the next FindDevices starts from empty lists.
            _kernDe723SerialPorts.Clear();
            _kernKxsTmSerialPorts.Clear();

            ScalesComPorts.Clear();
        }

        /// <summary>
        /// Wraps the message in a single LogPost and passes it to the logger together with the
        /// caller's class and method names and the exception.
        /// </summary>
        private void LogError(Exception ex, string message, string currentClass, string currentMethod)
        {
            var logPost = new LogPost
            {
                Message = message,
            };
            _loggerService.LogError(new List<LogPost>{logPost} , currentClass, currentMethod, ex);
        }

        /// <summary>
        /// Opens only outgoing ports whose name starts with a known model prefix; incoming ports
        /// and unrecognised names are skipped. Example: an outgoing port named "kernde723 'x'"
        /// upper-cases to the first prefix and gets the first model's listener.
        /// </summary>
        private void AddPortAndListnerForEachConnectedScale()
        {
            foreach (var comPort in ScalesComPorts)
            {
                if (IsKernDe723OutgoingPort(comPort))
                {
                    OpenKernDe723ComPort(comPort.ComPortPort);
                }
                else if (IsNotKernKxsTmOutgoingPort(comPort))
                {
                    continue;
                }
                else
                {
                    OpenKernKxsTmComPort(comPort.ComPortPort);
                }
            }
        }

        /// <summary>
        /// Null names and names shorter than nine characters never match, which also keeps
        /// Substring from running past the end.
        /// </summary>
        private static bool IsKernDe723OutgoingPort(ComPort comPort)
        {
            return comPort.ComPortName != null && comPort.ComPortName.Length >= 9
                                               && comPort.ComPortName.Substring(0, 9).ToUpper() == ScaleKernDe723Name
                                               && comPort.ComPortDirection == Direction.Outgoing;
        }

        /// <summary>
        /// This is the negated match for the second model. It is true when the name is null,
        /// shorter than nine characters, differs in its first nine characters (compared
        /// case-sensitively), or the port is not outgoing.
        /// </summary>
        private static bool IsNotKernKxsTmOutgoingPort(ComPort comPort)
        {
            return comPort.ComPortName == null || comPort.ComPortName.Length < 9
                                               || comPort.ComPortName.Substring(0, 9) != ScaleKernKxsTMnName
                                               || comPort.ComPortDirection != Direction.Outgoing;
        }

        /// <summary>
        /// The port is tracked only if Open succeeds. If Open fails, the error is logged and the
        /// port is dropped, so ResetDeviceManager never sees it and no readings come from it.
        /// </summary>
        private void OpenKernDe723ComPort(string comPortNumber)
        {
            var comPort = CreateNewSerialPort(comPortNumber);
            comPort.DataReceived += KernDe723_DataReceivedHandler;
            comPort.ReceivedBytesThreshold = ReciveTwoBytes;
            try
            {
                comPort.Open();
                _kernDe723SerialPorts.Add(comPort);
            }
            catch (Exception ex)
            {
                var currentClass = MethodBase.GetCurrentMethod().DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod().Name;
                    
                LogError(ex, ex.Message , currentClass, currentMethod);
            }
        }

        /// <summary>
        /// Both models are opened at 9600 baud with 8 data bits, no parity, one stop bit and no
        /// handshake; these values have to match the scale's own serial settings.
        /// </summary>
        private static SerialPort CreateNewSerialPort(string comPortNumber)
        {
            return new SerialPort(comPortNumber)
            {
                BaudRate = 9600,
                Parity = Parity.None,
                StopBits = StopBits.One,
                DataBits = 8,
                Handshake = Handshake.None,
            };
        }

        /// <summary>
        /// Works like OpenKernDe723ComPort, but hooks the second model's handler and tracks the
        /// port in the second list.
        /// </summary>
        private void OpenKernKxsTmComPort(string comPortNumber)
        {
            var comPort = CreateNewSerialPort(comPortNumber);
            comPort.DataReceived += KernKxsTm_DataReceivedHandler;
            comPort.ReceivedBytesThreshold = ReciveTwoBytes;
            try
            {
                comPort.Open();
                _kernKxsTmSerialPorts.Add(comPort);
            }
            catch (Exception ex)
            {
                var currentClass = MethodBase.GetCurrentMethod().DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod().Name;
                    
                LogError(ex, ex.Message , currentClass, currentMethod);
            }
        }
        // ReSharper disable once InconsistentNaming
        private void KernDe723_DataReceivedHandler(object sender, SerialDataReceivedEventArgs e)
        {
            // Runs on the serial port's event thread. It reads whatever is buffered, prepends text
            // saved by earlier events and parses only complete lines. Example: an event delivering
            // "12.5" saves it and returns; a later " g\r\n" completes "12.5 g\r\n", which yields
            // weight text "12,5 " and unit Gram.
            var serialPort = (SerialPort)sender;
            var indata = serialPort.ReadExisting();

            if (!string.IsNullOrEmpty(_savedIndataKernDe723))
            {
                indata = _savedIndataKernDe723 + indata;
                _savedIndataKernDe723 = null;
            }

            // Text after the last line break is kept for the next event; only complete lines are
            // parsed below.
            if (!indata.Right(2).Contains(Environment.NewLine))
            {
                indata = SplitOffPartialLine(indata, ref _savedIndataKernDe723);
                if (indata == null)
                    return;
            }
            // The dot is turned into a comma, then decimal.TryParse reads the text with the
            // current culture's separators.
            var weightData = GetReceivedWeightData(indata).AdjustDecimalPoint();
            // Input without a digit or without a unit ends here with no event; the saved buffer
            // has already been emptied or refilled above.
            if (weightData == NoWeightFound)
            {
                return;
            }
            if (!decimal.TryParse(weightData , out var receivedWeight))
            {
                return;
            }
            var unit = GetUnitForReceivedData(indata);
            
            var scaleData = PopoulateScaleData(receivedWeight, unit, ScaleNames.KernDe723, indata);

            // Invoked synchronously on the UI thread so subscribers can touch UI objects. The
            // sender is null, so subscribers tell the scales apart by ScaleData.ScaleName.
            Application.Current.Dispatcher?.Invoke(() => { ScaleWeightReceived?.Invoke(null , new ScaleEventArgs(scaleData));});
        }

        /// <summary>
        /// Keeps the text after the last line break in saved for the next event and returns the
        /// complete lines, or null while no line is complete.
        /// </summary>
        private static string SplitOffPartialLine(string indata, ref string saved)
        {
            // A line end means exactly Environment.NewLine ("\r\n" on Windows); a bare "\n" is not
            // treated as one. Example: "1 g\r\n2" gives lineEnd 3, saves "2" and returns "1
            // g\r\n".
            var lineEnd = indata.LastIndexOf(Environment.NewLine, StringComparison.Ordinal);
            if (lineEnd == NotFound)
            {
                saved = indata;
                return null;
            }
            saved = indata.Substring(lineEnd + Environment.NewLine.Length);
            return indata.Substring(0, lineEnd + Environment.NewLine.Length);
        }

        /// <summary>
        /// RawData holds the whole text that was parsed, line breaks included.
        /// </summary>
        private static ScaleData PopoulateScaleData(decimal receivedWeight, Units unit, ScaleNames scalenName, string rawData)
        {
            return new ScaleData()
            {
                ScaleName = scalenName ,
                Unit = unit,
                Weight = receivedWeight,
                RawData = rawData,
            };
        }

        /// <summary>
        /// Takes the same steps as the first model's handler, with its own saved buffer and
        /// ScaleNames.KernKxsTM in the result.
        /// </summary>
        private void KernKxsTm_DataReceivedHandler(object sender, SerialDataReceivedEventArgs e)
        {
            var serialPort = (SerialPort)sender;
            var indata = serialPort.ReadExisting();
            
            if (!string.IsNullOrEmpty(_savedIndataKernKxsTnm))
            {
                indata = _savedIndataKernKxsTnm + indata;
                _savedIndataKernKxsTnm = null;
            }

            if (!indata.Right(2).Contains(Environment.NewLine))
            {
                indata = SplitOffPartialLine(indata, ref _savedIndataKernKxsTnm);
                if (indata == null)
                    return;
            }
            var weightData = GetReceivedWeightData(indata).AdjustDecimalPoint();
            
            if (weightData == NoWeightFound)
            {
                return;
            }
            if (!decimal.TryParse(weightData, out var receivedWeight))
            {
                return;
            }
            var unit = GetUnitForReceivedData(indata);

            var scaleData = PopoulateScaleData(receivedWeight, unit, ScaleNames.KernKxsTM, indata);

            Application.Current.Dispatcher?.Invoke(() => { ScaleWeightReceived?.Invoke(null, new ScaleEventArgs(scaleData)); });
        }

        /// <summary>
        /// Cuts from the first digit to the first "kg", or failing that the first "g", anywhere in
        /// the whole text. Example: "W:  1.25 kg" has its first digit at 4 and "kg" at 9, giving
        /// "1.25 ". With several complete lines such as "1 g\r\n2 g\r\n", only "1 " comes back.
        /// </summary>
        private static string GetReceivedWeightData(string indata)
        {
            var firstDigit = FindFirstDigit(indata);

            if (firstDigit == NotFound)
            {
                return NoWeightFound;
            }
            // "kg" is searched before "g" because "kg" contains "g"; searching "g" first would cut
            // at the g of "kg" and leave the k inside the number. Both texts come from the Display
            // names on Units.
            var indexForUnitKilo = indata.IndexOf(Units.Kilo.GetDisplayName(), StringComparison.Ordinal);
            if (indexForUnitKilo == NotFound)
            {
                indexForUnitKilo = indata.IndexOf(Units.Gram.GetDisplayName(), StringComparison.Ordinal);
            }

            if (indexForUnitKilo == NotFound)
            {
                return NoWeightFound;
            }
            // A minus sign ahead of the first digit is kept, so a weight below zero stays negative.
            return (indata.LastIndexOf('-', firstDigit) != NotFound ? "-" : string.Empty) + indata.Substring(firstDigit, indexForUnitKilo - firstDigit);
        }

        /// <summary>
        /// Uses char.IsDigit, which accepts any Unicode decimal digit, not only 0 to 9.
        /// </summary>
        private static int FindFirstDigit(string stringToSearch)
        {
            for (var i = 0; i < stringToSearch.Length; i++)
            {
                if (char.IsDigit(stringToSearch[i]))
                {
                    return i;
                }
            }
            return NotFound;
        }

        /// <summary>
        /// Kilo is tested first because any text containing "kg" also contains "g". Unknown is
        /// never returned for text that already passed GetReceivedWeightData, since that method
        /// requires a unit.
        /// </summary>
        private static Units GetUnitForReceivedData(string indata)
        {
            var unit = Units.Unknown;

            if (indata.Contains(Units.Kilo.GetDisplayName()))
            {
                unit = Units.Kilo;
            }
            else if (indata.Contains(Units.Gram.GetDisplayName()))
            {
                unit = Units.Gram;
            }

            return unit;
        }

        /// <summary>
        /// For each Bluetooth device and each COM port whose id part matches it, the port is
        /// recorded as Outgoing under the name "device 'bus description'". A sibling port with the
        /// same hardware id stem is then recorded as Incoming. Additions go through the dispatcher
        /// because this runs on the worker thread, and with no dispatcher the port is skipped.
        /// </summary>
        private void TryPairBluetoothDevices(
            IReadOnlyCollection<ManagementObject> bluetoothComPorts,
            IEnumerable<ManagementObject> bluetoothDevices)
        {
            foreach (var device in bluetoothDevices)
            {
                foreach (var comPort in bluetoothComPorts)
                {
                    var comDeviceId = comPort[PnpDeviceId].ToString();
                    // The device side keeps the text after its last '_'; the port side keeps the
                    // text between its last '&' and its last '_'. The port belongs to the device
                    // only when the two are equal.
                    if (ExtractBluetoothDevice(device[PnpDeviceId].ToString()) != ExtractDevice(comDeviceId))
                    {
                        continue;
                    }

                    var outgoingPort = new ComPort(
                        ExtractComPortFromName(comPort[BluetoothComPortName].ToString()),
                        Direction.Outgoing,
                        string.Format("{0} '{1}'", device[BluetoothDeviceName], GetDataBusName(comDeviceId)));

                    if (Application.Current.Dispatcher == null)
                    {
                        continue;
                    }

                    Application.Current.Dispatcher.Invoke(() => { ScalesComPorts.Add(outgoingPort); });

                    // The port's first HardwareID entry is the reference used to look for its
                    // sibling.
                    if (TryFindPair(device[BluetoothDeviceName].ToString(), ((string[])comPort[BluutothHardwareId])[0],
                        bluetoothComPorts,
                        out var incomingPort))
                        Application.Current.Dispatcher.Invoke(() => { ScalesComPorts.Add(incomingPort); });
                }
            }
        }

        /// <summary>
        ///     Get bluetoothComPorts AND bluetoothDevices from search device
        /// </summary>
        private static void GetBluetoothComportsAndDevices(
            ICollection<ManagementObject> bluetoothComPorts,
            ICollection<ManagementObject> bluetoothDevices, ManagementBaseObject device)
        {
            // Entries whose class is neither Bluetooth nor Ports are ignored.
            var bluetoothDevice = (ManagementObject)device;
            if (bluetoothDevice[PnpClass].ToString() == Bluetooth)
            {
                bluetoothDevices.Add(bluetoothDevice);
            }
            else
            {
                if (bluetoothDevice[PnpClass].ToString() == Ports)
                {
                    bluetoothComPorts.Add(bluetoothDevice);
                }
            }
        }
        /// <summary>
        ///     Get com device from Pnp deviceId
        ///     HardwareDevice: 
        ///     BTHENUM\{00001101-0000-1000-8000-00805F9B34FB}_LOCALMFG&0000\8&2380B2F3&0&10_C00000000
        /// </summary>
        private static string ExtractBluetoothDevice(string pnpDeviceId)
        {
            // Returns the text after the last '_'; if there is no '_', the index becomes 0 and the
            // whole id is returned.
            var commaIndex = pnpDeviceId.LastIndexOf('_') + 1;
            return pnpDeviceId.Substring(commaIndex);
        }

        /// <summary>
        ///     Get com device from Pnp deviceId
        ///     HardwareId:
        ///     BTHENUM\Dev_BC75A5FD8E84\7&38D3B318&4&CC1B4BF0B663_C00000000
        /// </summary>
        private static string ExtractDevice(string pnpDeviceId)
        {
            // Example: "A&B&XYZ_C1" gives andIndex 4 and a length of 7 - 4 = 3, so the result is
            // "XYZ".
            var andIndex = pnpDeviceId.LastIndexOf('&') + 1;
            var commaIndex = pnpDeviceId.LastIndexOf('_') - andIndex;
            return pnpDeviceId.Substring(andIndex, commaIndex);
        }

        /// <summary>
        ///     Split the name from string
        /// </summary>
        private static string ExtractComPortFromName(string name)
        {
            // Uses the first '(' and the first ')'. Example: "Link (COM5)" has them at 5 and 10,
            // so Substring(6, 4) returns "COM5", which later becomes the SerialPort name.
            var comStartIndex = name.IndexOf('(');
            var comEndIndex = name.IndexOf(')');
            return name.Substring(comStartIndex + 1, comEndIndex - comStartIndex - 1);
        }

        /// <summary>
        ///     Split Hardwareid {BTHENUM\Dev_C45F70DFB1EF\7&38D3B318&4&C43260C3B98C} from {BTHENUM\Dev_C45F70DFB1EF\7&38D3B318&4&C43260C3B98C_C00000000}
        /// </summary>
        private static string ExtractHardwareId(string fullHardwareId)
        {
            // Ids that differ only after their last '_' give the same result, and TryFindPair
            // relies on this to spot sibling ports.
            var commaIndex = fullHardwareId.LastIndexOf('_');
            return fullHardwareId.Substring(0, commaIndex);
        }

        private static string GetDataBusName(string pnpDeviceId)
        {
            // Runs one disposable PowerShell pipeline per call to read the bus-reported device
            // description and returns the first output object's Data property as text. If nothing
            // in the output has that property, it returns an empty string; a null Data value comes
            // back as null.
            using (var powerShell = PowerShell.Create())
            {
                powerShell.AddCommand("Get-PnpDeviceProperty")
                    .AddParameter("InstanceId", pnpDeviceId)
                    .AddParameter("KeyName", "DEVPKEY_Device_BusReportedDeviceDesc")
                    .AddCommand("Select-Object")
                    .AddParameter("Property", "Data");

                var psOutput = powerShell.Invoke();
                foreach (var item in psOutput)
                {
                    if (item == null)
                    {
                        continue;
                    }

                    foreach (var itemProperty in item.Properties)
                    {
                        if (itemProperty.Name != PropertyData)
                        {
                            continue;
                        }

                        return itemProperty.Value?.ToString();
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        ///     Try find A mach on the HardwareId
        /// </summary>
        /// <param name="pairsName"> Devices name</param>
        /// <param name="hardwareId">the received hardwareId</param>
        /// <param name="bluetoothComPorts">search space</param>
        /// <param name="comPort">out result with the pair</param>
        /// <returns>pair found or not</returns>
        private static bool TryFindPair(string pairsName, string hardwareId,
            IEnumerable<ManagementObject> bluetoothComPorts, out ComPort comPort)
        {
            // Returns the first other port whose hardware id matches up to its last '_'. The port
            // with the identical full id is the caller's own and is skipped. The pair is named
            // with the device name only, without the bus description.
            foreach (var comPortDevice in bluetoothComPorts)
            {
                var comPortHardwareId = ((string[])comPortDevice[BluutothHardwareId])[0];
                if (hardwareId == comPortHardwareId)
                {
                    continue;
                }

                if (ExtractHardwareId(hardwareId) != ExtractHardwareId(comPortHardwareId))
                {
                    continue;
                }

                comPort = new ComPort
                    (ExtractComPortFromName(comPortDevice[BluetoothComPortName].ToString()),
                        Direction.Incoming, pairsName);
                return true;
            }

            comPort = null;
            return false;
        }
    }
}
