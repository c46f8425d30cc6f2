/*
 * Tests the description request and response against literal frames, including responses with a
 * trailing block the reader does not know and with no service families. Reading and building are
 * both checked against the same 68-byte response frame. Clone is checked by writing the copy and
 * comparing bytes.
 */
using System.Collections.Generic;
using System.Net;
using CysaTra.KnxIp.KnxIpMessages;
using DordaVex.KnxIp.KnxIpMessages;
using Xunit;

namespace KnxIp.Tests
{
  public class DescriptionTests
  {
    private static readonly byte[] ResponseFrame =
    {
      0x06, 0x10, 0x02, 0x04, 0x00, 0x44,
      0x36, 0x01, 0x02, 0x00, 0x11, 0x05, 0x00, 0x00,
      0x00, 0xC5, 0x01, 0x01, 0x02, 0x03,
      0xE0, 0x00, 0x17, 0x0C,
      0x00, 0x24, 0x6D, 0x01, 0x02, 0x03,
      0x4B, 0x4E, 0x58, 0x20, 0x49, 0x50, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
      0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
      0x08, 0x02, 0x02, 0x01, 0x03, 0x01, 0x04, 0x01
    };

    [Fact]
    public void RequestIsWrittenReadAndCopied()
    {
      byte[] frame = { 0x06, 0x10, 0x02, 0x03, 0x00, 0x0E, 0x08, 0x01, 0x7F, 0x00, 0x00, 0x01, 0x0E, 0x57 };
      DescriptionRequest request = new DescriptionRequest();
      request.Hpai.Address = IPAddress.Loopback;
      request.Hpai.Port = 3671;

      Assert.Equal(frame, Frames.Write(request));
      Assert.True(DescriptionRequest.IsOfType(frame));
      DescriptionRequest read = new DescriptionRequest();
      read.FromByteArray(frame);
      Assert.Equal("127.0.0.1:3671", read.Hpai.ToString());
      Assert.Equal(frame, Frames.Write(read.Clone()));
    }

    [Fact]
    public void ResponseIsReadAndBuilt()
    {
      Assert.True(DescriptionResponse.IsOfType(ResponseFrame));
      DescriptionResponse read = new DescriptionResponse();
      read.FromByteArray(ResponseFrame);
      Assert.Equal("1.1.5", read.DeviceInfo.KnxAddress.ToString());
      Assert.Equal(new byte[] { 0x00, 0xC5, 0x01, 0x01, 0x02, 0x03 }, read.DeviceInfo.SerialNumber);
      Assert.Equal(new byte[] { 0x00, 0x24, 0x6D, 0x01, 0x02, 0x03 }, read.DeviceInfo.MacAddress);
      Assert.Equal("KNX IP", read.DeviceInfo.FriendlyName);
      Assert.Equal(3, read.SupportedServiceFamilies.Count);
      // Pairs keep frame order: 02 01, 03 01, 04 01 give Core, DeviceMgmt and Tunnelling, each
      // version 1.
      Assert.Equal(ServiceFamily.Tunnelling, read.SupportedServiceFamilies[2].Family);
      Assert.Equal(1, read.SupportedServiceFamilies[2].Version);

      // Device status and project-installation id are left unset and stay zero, which matches
      // frame bytes 9, 12 and 13.
      DescriptionResponse built = new DescriptionResponse();
      built.DeviceInfo = new DeviceInfoDescription();
      built.DeviceInfo.KnxMedium = 0x02;
      built.DeviceInfo.KnxAddress = new IndividualAddress(0x1105);
      built.DeviceInfo.SerialNumber = read.DeviceInfo.SerialNumber;
      built.DeviceInfo.MulticastAddress = IPAddress.Parse("224.0.23.12");
      built.DeviceInfo.MacAddress = read.DeviceInfo.MacAddress;
      built.DeviceInfo.FriendlyName = "KNX IP";
      built.SupportedServiceFamilies = new List<SupportedServiceFamily>
      {
        new SupportedServiceFamily(ServiceFamily.Core, 1),
        new SupportedServiceFamily(ServiceFamily.DeviceMgmt, 1),
        new SupportedServiceFamily(ServiceFamily.Tunnelling, 1)
      };
      Assert.Equal(ResponseFrame, Frames.Write(built));
    }

    [Fact]
    public void UnknownBlockIsKeptAndCopied()
    {
      // The 68-byte frame is copied into 72 bytes, its length byte is raised to 72, and a 4-byte
      // block of type 0xFE is appended at bytes 68 to 71. The reader keeps these bytes as
      // UninterpretedEnd, and the clone writes them back unchanged.
      byte[] frame = new byte[72];
      ResponseFrame.CopyTo(frame, 0);
      frame[5] = 72;
      frame[68] = 0x04;
      frame[69] = 0xFE;
      frame[70] = 0x01;
      frame[71] = 0x02;
      DescriptionResponse read = new DescriptionResponse();
      read.FromByteArray(frame);

      Assert.Equal(new byte[] { 0x04, 0xFE, 0x01, 0x02 }, read.UninterpretedEnd);
      Assert.Equal(frame, Frames.Write(read.Clone()));
    }

    [Fact]
    public void EmptyFamilyListWritesAndReadsAnEmptyBlock()
    {
      DescriptionResponse response = new DescriptionResponse();
      response.DeviceInfo = new DeviceInfoDescription();
      response.SupportedServiceFamilies = new List<SupportedServiceFamily>();
      byte[] data = Frames.Write(response);

      // 62 = 6 + 54 + 2: with no families, the family block shrinks to its length byte 0x02 and
      // type byte 0x02.
      Assert.Equal(62, data.Length);
      Assert.Equal(0x02, data[60]);
      Assert.Equal(0x02, data[61]);
      DescriptionResponse read = new DescriptionResponse();
      read.FromByteArray(data);
      Assert.Empty(read.SupportedServiceFamilies);
    }
  }
}
