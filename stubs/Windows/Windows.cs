// Stand-in for the Windows Runtime Bluetooth LE types (Windows.* and System.Runtime.InteropServices.WindowsRuntime)
// that MP_Builder's clsBLE.cs and Form1 use. There is no Bluetooth stack here: this plain
// stand-in is a device stack that hears one UART unit (Unit below). While started, the watcher
// reports the unit's advertisement every 100 ms; the unit's GATT service has a TX characteristic
// that takes writes and an RX characteristic that notifies. What is written to TX goes to the
// same stand-in UART unit as the USB path (FTD2XX_NET's Board), and its answer comes back
// through RX's ValueChanged. BLE_UNIT=<name> names the unit, BLE_UNIT=none attaches none.
// Only the members the project calls are here.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);

    public interface IAsyncOperation<TResult>
    {
        Task<TResult> AsTask();
    }

    public static class AsyncOperationExtensions
    {
        public static TaskAwaiter<TResult> GetAwaiter<TResult>(this IAsyncOperation<TResult> operation)
        {
            return operation.AsTask().GetAwaiter();
        }
    }

    // An operation that has already finished with its result.
    class DoneOperation<TResult> : IAsyncOperation<TResult>
    {
        readonly TResult result;
        public DoneOperation(TResult result) { this.result = result; }
        public Task<TResult> AsTask() { return Task.FromResult(result); }
    }
}

namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Length { get; }
    }

    class ByteBuffer : IBuffer
    {
        public readonly byte[] Data;
        public ByteBuffer(byte[] data) { Data = data; }
        public uint Length { get { return (uint)Data.Length; } }
    }

    public class DataReader
    {
        readonly ByteBuffer buffer;
        int position;
        DataReader(ByteBuffer buffer) { this.buffer = buffer; }

        public static DataReader FromBuffer(IBuffer buffer)
        {
            return new DataReader((ByteBuffer)buffer);
        }

        public void ReadBytes(byte[] value)
        {
            Array.Copy(buffer.Data, position, value, 0, value.Length);
            position += value.Length;
        }
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public static class WindowsRuntimeBufferExtensions
    {
        public static IBuffer AsBuffer(this byte[] source)
        {
            return new ByteBuffer(source);
        }
    }
}

namespace Windows.Devices.Enumeration
{
    // Named by a using in Form1.Timer.cs; nothing is called on it.
    public class DeviceInformation
    {
    }
}

namespace Windows.Devices.Bluetooth
{
    public enum BluetoothConnectionStatus
    {
        Disconnected = 0,
        Connected = 1,
    }

    // The one UART unit in range: its address, name, GATT table and the board behind it. Its
    // service and characteristic IDs are those of clsBLE.UuidList's row 0 {service, TX, RX}.
    static class Unit
    {
        public const ulong Address = 0x00A0B0C0D0E1;
        public static readonly Guid Service = new Guid("05BE7856-0BFE-11EE-BE56-0242AC120002");
        public static readonly Guid Tx = new Guid("05BE7BA8-0BFE-11EE-BE56-0242AC120002");
        public static readonly Guid Rx = new Guid("05BE7D42-0BFE-11EE-BE56-0242AC120002");
        static FTD2XX_NET.Board board;

        // The unit's name, or null when BLE_UNIT=none; read when a scan starts.
        public static string Name { get; private set; }

        public static void Attach()
        {
            string n = Environment.GetEnvironmentVariable("BLE_UNIT") ?? "よせる君_01";
            if (n != Name && n != "none") board = new FTD2XX_NET.Board(n);
            Name = (n == "none") ? null : n;
        }

        // A frame written to TX: the board's answer, or nothing.
        public static byte[] Take(byte[] frame)
        {
            return board.Uart(frame, frame.Length);
        }
    }

    public class BluetoothLEDevice
    {
        public string Name { get; private set; }
        public BluetoothConnectionStatus ConnectionStatus { get; private set; }
        public event TypedEventHandler<BluetoothLEDevice, object> ConnectionStatusChanged { add { } remove { } }

        // Only the unit answers, at its own address.
        public static IAsyncOperation<BluetoothLEDevice> FromBluetoothAddressAsync(ulong bluetoothAddress)
        {
            BluetoothLEDevice d = (Unit.Name != null && bluetoothAddress == Unit.Address) ? new BluetoothLEDevice { Name = Unit.Name } : null;
            return new DoneOperation<BluetoothLEDevice>(d);
        }

        // Asking for the unit's service connects to it.
        public IAsyncOperation<GattDeviceServicesResult> GetGattServicesForUuidAsync(Guid serviceUuid)
        {
            GattDeviceServicesResult r = new GattDeviceServicesResult();
            if (serviceUuid == Unit.Service)
            {
                ConnectionStatus = BluetoothConnectionStatus.Connected;
                r.Services = new[] { new GattDeviceService() };
            }
            return new DoneOperation<GattDeviceServicesResult>(r);
        }
    }
}

namespace Windows.Devices.Bluetooth.Advertisement
{
    public enum BluetoothLEScanningMode
    {
        Active = 1,
    }

    public class BluetoothLEAdvertisement
    {
        public IList<Guid> ServiceUuids { get; } = new List<Guid>();
    }

    public class BluetoothLEAdvertisementReceivedEventArgs
    {
        public ulong BluetoothAddress { get; internal set; }
        public BluetoothLEAdvertisement Advertisement { get; } = new BluetoothLEAdvertisement();
    }

    // While started, hears the unit's advertisement every 100 ms on a pool thread, as the radio
    // does; with no unit attached, hears nothing.
    public class BluetoothLEAdvertisementWatcher
    {
        Timer timer;
        public BluetoothLEScanningMode ScanningMode { get; set; }
        public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> Received;

        public void Start()
        {
            Unit.Attach();
            if (Unit.Name == null || timer != null) return;
            timer = new Timer(Hear);
            timer.Change(0, Timeout.Infinite);
        }

        public void Stop()
        {
            Timer t = timer;
            timer = null;
            if (t != null) t.Dispose();
        }

        void Hear(object state)
        {
            BluetoothLEAdvertisementReceivedEventArgs args = new BluetoothLEAdvertisementReceivedEventArgs { BluetoothAddress = Unit.Address };
            args.Advertisement.ServiceUuids.Add(Unit.Service);
            if (Received != null) Received(this, args);
            Timer t = timer;
            if (t != null) t.Change(100, Timeout.Infinite);
        }
    }
}

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    [Flags]
    public enum GattCharacteristicProperties : uint
    {
        Write = 8,
        Notify = 16,
    }

    public enum GattClientCharacteristicConfigurationDescriptorValue
    {
        Notify = 1,
    }

    public enum GattWriteOption
    {
        WriteWithoutResponse = 1,
    }

    public enum GattCommunicationStatus
    {
        Success = 0,
        Unreachable = 1,
    }

    public class GattValueChangedEventArgs
    {
        public IBuffer CharacteristicValue { get; internal set; }
    }

    // The unit's service: TX takes writes, RX notifies the answers.
    public class GattDeviceService : IDisposable
    {
        readonly GattCharacteristic tx, rx;

        internal GattDeviceService()
        {
            rx = new GattCharacteristic(this, GattCharacteristicProperties.Notify, null);
            tx = new GattCharacteristic(this, GattCharacteristicProperties.Write, rx);
        }

        public IAsyncOperation<GattCharacteristicsResult> GetCharacteristicsForUuidAsync(Guid characteristicUuid)
        {
            GattCharacteristicsResult r = new GattCharacteristicsResult();
            if (characteristicUuid == Unit.Tx) r.Characteristics = new[] { tx };
            if (characteristicUuid == Unit.Rx) r.Characteristics = new[] { rx };
            return new DoneOperation<GattCharacteristicsResult>(r);
        }

        public void Dispose() { }
    }

    public class GattDeviceServicesResult
    {
        public IReadOnlyList<GattDeviceService> Services { get; internal set; } = new GattDeviceService[0];
    }

    public class GattCharacteristicsResult
    {
        public IReadOnlyList<GattCharacteristic> Characteristics { get; internal set; } = new GattCharacteristic[0];
    }

    public class GattCharacteristic
    {
        readonly GattCharacteristic answers;      // TX: the characteristic that notifies the answer

        internal GattCharacteristic(GattDeviceService service, GattCharacteristicProperties properties, GattCharacteristic answers)
        {
            Service = service;
            CharacteristicProperties = properties;
            this.answers = answers;
        }

        public GattCharacteristicProperties CharacteristicProperties { get; private set; }
        public GattDeviceService Service { get; private set; }
        public event TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged;

        public IAsyncOperation<GattCommunicationStatus> WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue clientCharacteristicConfigurationDescriptorValue)
        {
            return new DoneOperation<GattCommunicationStatus>(GattCommunicationStatus.Success);
        }

        // A write to TX is one frame for the unit; its answer is notified on RX.
        public IAsyncOperation<GattCommunicationStatus> WriteValueAsync(IBuffer value, GattWriteOption writeOption)
        {
            if (answers == null) return new DoneOperation<GattCommunicationStatus>(GattCommunicationStatus.Unreachable);
            byte[] r = Unit.Take(((ByteBuffer)value).Data);
            if (r.Length > 0 && answers.ValueChanged != null)
                answers.ValueChanged(answers, new GattValueChangedEventArgs { CharacteristicValue = new ByteBuffer(r) });
            return new DoneOperation<GattCommunicationStatus>(GattCommunicationStatus.Success);
        }
    }
}
