using CysaTra.KnxIp.KnxIpMessages;

namespace KnxIp.Tests
{
  internal static class Frames
  {
    public static byte[] Write(Header message)
    {
      byte[] data = new byte[message.TotalLength];
      message.ToByteArray(data);
      return data;
    }

    /// <summary>
    /// A frame of the given length with a valid header for the service and zeros after it.
    /// </summary>
    public static byte[] Empty(ushort serviceType, int length)
    {
      byte[] data = new byte[length];
      data[0] = 0x06;
      data[1] = 0x10;
      Header.SetUShort(serviceType, data, 2);
      Header.SetUShort((ushort)length, data, 4);
      return data;
    }
  }
}
