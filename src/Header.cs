using System;

namespace CysaTra.KnxIp.KnxIpMessages
{
  public enum ServiceTypeId : ushort
  {
    DescriptionRequest = 0x0203,
    DescriptionResponse = 0x0204,
    ConnectRequest = 0x0205,
    ConnectionStateRequest = 0x0207,
    ConnectionStateResponse = 0x0208,
    DeviceConfigAck = 0x0311
  }

  /// <summary>
  /// KNXnet/IP header, 6 bytes: header length, protocol version, service type and total frame
  /// length, the last two big-endian.
  /// </summary>
  public abstract class Header
  {
    private ServiceTypeId _serviceTypeId;
    private int _totalLength;

    protected Header(ServiceTypeId serviceTypeId)
    {
      _serviceTypeId = serviceTypeId;
    }

    protected abstract int GetDefaultTotalLength();

    /// <summary>
    /// The length read or set; until either, the message's default length at the time it is read.
    /// </summary>
    public int TotalLength
    {
      get { return _totalLength > 0 ? _totalLength : GetDefaultTotalLength(); }
      set { _totalLength = value; }
    }

    public override String ToString()
    {
      return String.Format("{0} Length={1}", _serviceTypeId, TotalLength);
    }

    public virtual void FromByteArray(byte[] data)
    {
      _serviceTypeId = (ServiceTypeId)MakeUShort(data, 2);  // byte 2,3: service type
      _totalLength = MakeUShort(data, 4);                    // byte 4,5: total length
    }

    public virtual void ToByteArray(byte[] data)
    {
      data[0] = 0x06;                                        // byte 0: header length
      data[1] = 0x10;                                        // byte 1: protocol version
      SetUShort((ushort)_serviceTypeId, data, 2);            // byte 2,3: service type
      SetUShort((ushort)TotalLength, data, 4);               // byte 4,5: total length
    }

    public static bool IsValidHeader(byte[] data)
    {
      return data.Length >= 6 && data[0] == 0x06 && data[1] == 0x10;
    }

    public static ushort MakeUShort(byte[] data, int index)
    {
      return (ushort)((data[index] << 8) | data[index + 1]);
    }

    public static void SetUShort(ushort value, byte[] data, int index)
    {
      data[index] = (byte)(value >> 8);
      data[index + 1] = (byte)value;
    }
  }
}
