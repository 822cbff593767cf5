// Stand-in for the Windows Runtime Bluetooth LE types (Windows.* and System.Runtime.InteropServices.WindowsRuntime)
// that MP_Builder's clsBLE.cs and Form1 use. There is no Bluetooth stack here: this plain
// stand-in is a device stack that finds no device. The watcher starts and stops but never
// reports an advertisement, so a scan ends with nothing found. Only the members the project
// calls are here.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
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
    // Named by a using in Form1.6.cs; nothing is called on it.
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

    public class BluetoothLEDevice
    {
        public string Name { get; private set; }
        public BluetoothConnectionStatus ConnectionStatus { get { return BluetoothConnectionStatus.Disconnected; } }
        public event TypedEventHandler<BluetoothLEDevice, object> ConnectionStatusChanged { add { } remove { } }

        // No device answers at any address.
        public static IAsyncOperation<BluetoothLEDevice> FromBluetoothAddressAsync(ulong bluetoothAddress)
        {
            return new DoneOperation<BluetoothLEDevice>(null);
        }

        public IAsyncOperation<GattDeviceServicesResult> GetGattServicesForUuidAsync(Guid serviceUuid)
        {
            return new DoneOperation<GattDeviceServicesResult>(new GattDeviceServicesResult());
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
        public ulong BluetoothAddress { get; private set; }
        public BluetoothLEAdvertisement Advertisement { get; } = new BluetoothLEAdvertisement();
    }

    // Scans nothing: with no radio, Received is never raised.
    public class BluetoothLEAdvertisementWatcher
    {
        public BluetoothLEScanningMode ScanningMode { get; set; }
        public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> Received { add { } remove { } }
        public void Start() { }
        public void Stop() { }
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
        Unreachable = 1,
    }

    public class GattValueChangedEventArgs
    {
        public IBuffer CharacteristicValue { get; private set; }
    }

    public class GattDeviceService : IDisposable
    {
        public IAsyncOperation<GattCharacteristicsResult> GetCharacteristicsForUuidAsync(Guid characteristicUuid)
        {
            return new DoneOperation<GattCharacteristicsResult>(new GattCharacteristicsResult());
        }

        public void Dispose() { }
    }

    public class GattDeviceServicesResult
    {
        public IReadOnlyList<GattDeviceService> Services { get; } = new GattDeviceService[0];
    }

    public class GattCharacteristicsResult
    {
        public IReadOnlyList<GattCharacteristic> Characteristics { get; } = new GattCharacteristic[0];
    }

    public class GattCharacteristic
    {
        public GattCharacteristicProperties CharacteristicProperties { get; private set; }
        public GattDeviceService Service { get; } = new GattDeviceService();
        public event TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged { add { } remove { } }

        public IAsyncOperation<GattCommunicationStatus> WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue clientCharacteristicConfigurationDescriptorValue)
        {
            return new DoneOperation<GattCommunicationStatus>(GattCommunicationStatus.Unreachable);
        }

        public IAsyncOperation<GattCommunicationStatus> WriteValueAsync(IBuffer value, GattWriteOption writeOption)
        {
            return new DoneOperation<GattCommunicationStatus>(GattCommunicationStatus.Unreachable);
        }
    }
}
