/*
 * Scans for Bluetooth LE advertisements, keeps a list of devices whose advertised service UUID
 * matches column 0 of the UUID table and whose name contains BLE_NAME, and, once isBleFind is set,
 * connects to the listed device at SelBleNumber. All state lives in static fields, and textLog
 * works both as a status string and as a gate that makes the advertisement handler return early.
 * StartBle must run first, because it creates the shared watcher that the handler and
 * WatcherControl use. After a connection, notifications land in TXdata and TXcnt, and SendBLE
 * writes bytes through the characteristic that the connect path stored.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using System.Collections.Generic;
using System.Globalization;
using System;
using System.Collections.Generic;
using Windows.Foundation;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Storage.Streams;
namespace MP_Builder
{
    public class clsBLE
    {

        /// <summary>
        /// The table has 16 rows, matching the loop bound of 16 in Watcher_Received. Column 0 is
        /// compared with the advertised service UUIDs and used as the GATT service. Column 1 is
        /// looked up as the write characteristic and column 2 as the notify characteristic.
        /// </summary>
        public string[,] UuidList = new string[,]{
           {"05BE7856-0BFE-11EE-BE56-0242AC120002","05BE7BA8-0BFE-11EE-BE56-0242AC120002","05BE7D42-0BFE-11EE-BE56-0242AC120002" },
           {"05BE7ED2-0BFE-11EE-BE56-0242AC120002","05BE8062-0BFE-11EE-BE56-0242AC120002","05BE84A4-0BFE-11EE-BE56-0242AC120002" },
           {"05BE8670-0BFE-11EE-BE56-0242AC120002","05BE8800-0BFE-11EE-BE56-0242AC120002","05BE8990-0BFE-11EE-BE56-0242AC120002" },
           {"05BE8B20-0BFE-11EE-BE56-0242AC120002","05BE8E72-0BFE-11EE-BE56-0242AC120002","05BE9020-0BFE-11EE-BE56-0242AC120002" },
           {"05BE91EC-0BFE-11EE-BE56-0242AC120002","05BE937C-0BFE-11EE-BE56-0242AC120002","05BE9502-0BFE-11EE-BE56-0242AC120002" },
           {"05BE9A20-0BFE-11EE-BE56-0242AC120002","05BE9B9C-0BFE-11EE-BE56-0242AC120002","05BE9CD2-0BFE-11EE-BE56-0242AC120002" },
           {"05BE9DFE-0BFE-11EE-BE56-0242AC120002","05BEA312-0BFE-11EE-BE56-0242AC120002","05BEA4F2-0BFE-11EE-BE56-0242AC120002" },
           {"05BEA6D2-0BFE-11EE-BE56-0242AC120002","05BEA84E-0BFE-11EE-BE56-0242AC120002","05BEA970-0BFE-11EE-BE56-0242AC120002" },
           {"05BEAA7E-0BFE-11EE-BE56-0242AC120002","05BEACEA-0BFE-11EE-BE56-0242AC120002","05BEAE02-0BFE-11EE-BE56-0242AC120002" },
           {"05BEAF24-0BFE-11EE-BE56-0242AC120002","05BEB03C-0BFE-11EE-BE56-0242AC120002","05BEB2F8-0BFE-11EE-BE56-0242AC120002" },
           {"05BEB410-0BFE-11EE-BE56-0242AC120002","05BEB532-0BFE-11EE-BE56-0242AC120002","05BEB64A-0BFE-11EE-BE56-0242AC120002" },
           {"05BEB758-0BFE-11EE-BE56-0242AC120002","05BEBA00-0BFE-11EE-BE56-0242AC120002","05BEBB22-0BFE-11EE-BE56-0242AC120002" },
           {"05BEBC44-0BFE-11EE-BE56-0242AC120002","05BEBFE6-0BFE-11EE-BE56-0242AC120002","05BEC126-0BFE-11EE-BE56-0242AC120002" },
           {"05BEC23E-0BFE-11EE-BE56-0242AC120002","05BEC360-0BFE-11EE-BE56-0242AC120002","05BEC482-0BFE-11EE-BE56-0242AC120002" },
           {"05BEC6A8-0BFE-11EE-BE56-0242AC120002","05BEC7B6-0BFE-11EE-BE56-0242AC120002","05BECCFC-0BFE-11EE-BE56-0242AC120002" },
           {"05BECE46-0BFE-11EE-BE56-0242AC120002","05BED274-0BFE-11EE-BE56-0242AC120002","05BED3F0-0BFE-11EE-BE56-0242AC120002" }
        };



        /// <summary>
        /// This is assigned only in StartBle, so the handler and WatcherControl need StartBle to
        /// have run first.
        /// </summary>
        static BluetoothLEAdvertisementWatcher watcher;
        private bool isBleFindSub = false;

        /// <summary>
        /// This is the capacity of every per-device array below. Discovery stops adding entries
        /// when BleNumberCnt reaches it.
        /// </summary>
        public const int MaxArgs = 256;
        /// <summary>
        /// When this is true, the next advertisement that reaches the loop stops scanning and
        /// connects to slot SelBleNumber.
        /// </summary>
        public static bool isBleFind = false;
        /// <summary> /// BLE通知 /// </summary>
        static bool isBleNotify = false;
        /// <summary> /// BLE書き込み /// </summary>
        static bool isBleWrite = false;



        /// <summary>
        /// This holds the byte count of the latest notification copied into TXdata. SendBLE resets
        /// it to 0 before each write.
        /// </summary>
        public static int TXcnt;
        // 受信データ
        public static byte[] RxData;



        /// <summary>
        /// BleArgs, BleName, BleMac and uuidNum are parallel arrays. Slot i describes the same
        /// device in each, for i from 0 to BleNumberCnt-1.
        /// </summary>
        public static BluetoothLEAdvertisementReceivedEventArgs[] BleArgs = new BluetoothLEAdvertisementReceivedEventArgs[MaxArgs];

        public static string[] BleName = new string[MaxArgs];
        public static string[] BleMac = new string[MaxArgs];

        public static int[] uuidNum = new int[MaxArgs];
        /// <summary>
        /// This starts at -1, and StartBle sets it to 0. It is both the number of stored devices
        /// and the next free slot.
        /// </summary>
        public static int BleNumberCnt = -1;
        /// <summary>
        /// This is read as an index into BleArgs and uuidNum when isBleFind is true.
        /// </summary>
        public static int SelBleNumber = -1;
        public static int AddBleNumber = -1;

        /// <summary>
        /// This is the notification buffer. Values longer than 512 bytes are cut to 512.
        /// </summary>
        public static byte[] TXdata = new byte[512];

        public static GattCharacteristic CHARACTERISTIC_UUID_RX;
        public static GattCharacteristic CHARACTERISTIC_UUID_TX;
        public static string BLE_NAME = "";
        /// <summary>
        /// While this holds "Stop", "get", "xx" or "Conect", the advertisement handler returns at
        /// once. Clearing it or setting it to "Find" reopens scanning.
        /// </summary>
        public static string textLog;
        public static string textWriteData;
        /// <summary>
        /// This counts handler calls since StartBle.
        /// </summary>
        public static int blew = 0;
        public static bool BleRetry = false;


        /// <summary>
        /// Only the count is reset, so the old slots are overwritten as new devices arrive. Any
        /// exception while creating or starting the watcher is swallowed.
        /// </summary>
        public static async void StartBle()
        {


            BleNumberCnt = 0;

            try
            {
                watcher = new BluetoothLEAdvertisementWatcher();
                watcher.Received += Watcher_Received;
                watcher.ScanningMode = BluetoothLEScanningMode.Active;
                watcher.Start();
                clsBLE.textWriteData = "Write : 0";
                clsBLE.blew = -2;
            }
            catch { }
        
    }
        public static async void Watcher_Received(BluetoothLEAdvertisementWatcher sender, BluetoothLEAdvertisementReceivedEventArgs args)
        {
            // For example, StartBle sets -2, so the first advertisement sets 1, and later ones
            // give 2, 3 and so on.
            if (clsBLE.blew < 0) { clsBLE.blew = 1; }
            else { clsBLE.blew++; }
            if ((clsBLE.textLog == "Stop" || clsBLE.textLog == "get" || clsBLE.textLog == "xx") || clsBLE.textLog == "Conect") return;


            IList<Guid> uuidList = (
                args.Advertisement.ServiceUuids);


            // If the advertisement lists any UUIDs, the loop replaces this MAC text right away.
            clsBLE.textLog = "MAC:" + args.BluetoothAddress.ToString();
            foreach (var uuid in uuidList)
            {
                clsBLE.textLog = uuid.ToString();
                // Guid.ToString gives lowercase hex, so both sides are upper-cased with the
                // current culture before comparing.
                TextInfo textInfo = CultureInfo.CurrentCulture.TextInfo;

                int uuidnum = -1;
                // A new instance is created only to read the instance field UuidList.
                clsBLE clsble = new clsBLE();
                // Only column 0 is searched, and the first matching row wins.
                for (int i = 0; i < 16; i++)
                {
                    if (textInfo.ToUpper(uuid.ToString()) == textInfo.ToUpper(clsble.UuidList[i, 0]))
                    {
                        uuidnum = i;
                        break;
                    }
                }
                if (uuidnum >= 0)
                {
                    // Setting "get" closes the gate at the top of the handler, so other
                    // advertisements are dropped while the device lookup is awaited.
                    clsBLE.textLog = "get";
                    BluetoothLEDevice foundDevice = await BluetoothLEDevice.FromBluetoothAddressAsync(args.BluetoothAddress);
                    if (foundDevice == null)
                    {
                        clsBLE.textLog = "Find";
                        // The gate goes back to "Find", and the other UUIDs of this advertisement
                        // are skipped.
                        break;
                    }

                    string macAddress = args.BluetoothAddress.ToString();

                    //表示名で一致
                    if (foundDevice.Name.ToString().Contains(BLE_NAME))
                    {
                        // A device is matched by the MAC address text. A repeat changes textLog to
                        // "xx", which skips the add below.
                        for (int i = 0; i < BleNumberCnt; i++)
                        {
                            {
                                if (macAddress == BleMac[i])
                                {
                                    clsBLE.textLog = "xx";
                                    break;
                                }
                            }
                        }
                        // A textLog still equal to "get" means no duplicate was found. MaxArgs
                        // keeps the index inside the arrays.
                        if (clsBLE.textLog == "get" && BleNumberCnt < MaxArgs)
                        {
                            uuidNum[BleNumberCnt] = uuidnum;
                            BleArgs[BleNumberCnt] = args;
                            BleMac[BleNumberCnt] = macAddress;
                            BleName[BleNumberCnt++] = foundDevice.Name.ToString();

                        }
                        // Setting "Find" reopens the gate for later advertisements.
                        clsBLE.textLog = "Find";

                        foundDevice = null;
                        macAddress = null;
                    }
                    else
                    {
                        // A name mismatch leaves textLog at "xx", so later advertisements are
                        // dropped until something else changes textLog, such as
                        // OnConnectionStatusChanged clearing it.
                        clsBLE.textLog = "xx";
                        break;
                    }
                }
                // This is checked for every UUID, whether or not it matched, so any incoming
                // advertisement can trigger the connection.
                if (isBleFind)
                {
                    watcher.Stop();

                    // The address comes from the advertisement stored for the selected slot, not
                    // from the current one.
                    BluetoothLEDevice selDevice = await BluetoothLEDevice.FromBluetoothAddressAsync(BleArgs[SelBleNumber].BluetoothAddress);
                    if (selDevice == null)
                    {
                        // If the device cannot be resolved, scanning resumes and this
                        // advertisement is abandoned.
                        watcher.Start();
                        break;
                    }
                    // This reuses the table row recorded when the device was discovered.
                    int num = uuidNum[SelBleNumber];
                    string service_uuid = clsble.UuidList[num, 0];
                    string RX_Uuid = clsble.UuidList[num, 2];
                    string TX_Uuid = clsble.UuidList[num, 1];

                    // Only the first returned service is used.
                    GattDeviceServicesResult servicesResult = await selDevice.GetGattServicesForUuidAsync(new Guid(service_uuid));
                    if (servicesResult.Services.Count > 0)
                    {
                        GattCharacteristicsResult rxResult =
                            await servicesResult.Services[0].GetCharacteristicsForUuidAsync
                            (new Guid(RX_Uuid));
                        if (rxResult.Characteristics.Count > 0)
                        {
                            CHARACTERISTIC_UUID_RX = rxResult.Characteristics[0];
                            // The handler is attached and the CCCD write enables notifications
                            // only when the characteristic supports Notify.
                            if (CHARACTERISTIC_UUID_RX.CharacteristicProperties.
                                    HasFlag(GattCharacteristicProperties.Notify))
                            {

                                CHARACTERISTIC_UUID_RX.ValueChanged += characteristicBleDevice;
                                await CHARACTERISTIC_UUID_RX.WriteClientCharacteristicConfigurationDescriptorAsync(
                                    GattClientCharacteristicConfigurationDescriptorValue.Notify);
                                isBleNotify = true;
                            }


                            // Only this lookup's success controls whether the connection handler
                            // is attached. isBleWrite just records the Write flag.
                            GattCharacteristicsResult txResult = await servicesResult.Services[0].GetCharacteristicsForUuidAsync(new Guid(TX_Uuid));
                            if (txResult.Characteristics.Count > 0)
                            {
                                CHARACTERISTIC_UUID_TX = txResult.Characteristics[0];
                                if (CHARACTERISTIC_UUID_TX.CharacteristicProperties.
                                            HasFlag(GattCharacteristicProperties.Write))
                                {
                                    isBleWrite = true;

                                }
                                selDevice.ConnectionStatusChanged += OnConnectionStatusChanged;

                                // "Conect" closes the handler gate until OnConnectionStatusChanged
                                // clears textLog.
                                if (selDevice.ConnectionStatus ==
                                            BluetoothConnectionStatus.Connected)
                                {
                                    clsBLE.textLog = "Conect";
                                }
                            }
                            txResult = null;
                        }
                        rxResult = null;
                    }
                    // The loop ends after one connection attempt, whatever the outcome.
                    break;
                }
                else
                {
                    textInfo = null;
                    clsble = null;
                }
            }
        }

        /// <summary>
        /// A notification is copied into TXdata. For example, a 600-byte value copies 512 bytes and
        /// sets TXcnt to 512, while a 10-byte value leaves bytes 10 and up unchanged from before.
        /// </summary>
        static public void characteristicBleDevice(GattCharacteristic sender,GattValueChangedEventArgs eventArgs)
        {
            int length = (int)eventArgs.CharacteristicValue.Length;
            byte[] bytes = new byte[length];
            DataReader.FromBuffer(eventArgs.CharacteristicValue).ReadBytes(bytes);

            int count = Math.Min(length, TXdata.Length);
            for (int i = 0; i < count; i++) { TXdata[i] = bytes[i]; }
            TXcnt = count;

        }

        //切断された場合の処理
        static public void OnConnectionStatusChanged(BluetoothLEDevice sender, object args)
        {

            // This runs on every status change, whether connect or disconnect. Clearing textLog
            // reopens the advertisement handler's gate.
            isBleFind = false;
            textLog = "";
            BleRetry = false;

        }

        /// <summary>
        /// This copies the first index bytes of PileUpBuffer and writes them without response. The
        /// write is not awaited, and its result is dropped. CHARACTERISTIC_UUID_TX must already be
        /// set by the connect path.
        /// </summary>
        public static void SendBLE(Form1 fm1, int index)
        {
            TXcnt = 0;
            byte[] sendByte = new byte[index];
            for (int i = 0; i < index; i++)
            {
                sendByte[i] = fm1.hPulGen.PileUpBuffer[i];
            }
            var res =
                CHARACTERISTIC_UUID_TX.WriteValueAsync(
                sendByte.AsBuffer(),
                GattWriteOption.WriteWithoutResponse
                ); ;

        }
        /// <summary>
        /// True restarts the shared watcher and false stops it. Both need StartBle to have created
        /// it.
        /// </summary>
        public static void WatcherControl(bool type)
        {
            if (type == true)
            {
                watcher.Start();
            }
            else
            {
                watcher.Stop();
            }
        }

    }

}
