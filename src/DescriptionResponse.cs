/*
 * Parses and builds the description response: a header followed by a chain of blocks, each
 * starting with its own length and type bytes. Parsing walks the chain and fills DeviceInfo from a
 * 54-byte device info block and SupportedServiceFamilies from a family block. It keeps everything
 * from the first unknown block onward as raw bytes. Writing emits those three parts in that order,
 * so unknown blocks land after the families wherever they first stood.
 */
using System;
using System.Collections.Generic;
using CysaTra.KnxIp.KnxIpMessages;

namespace DordaVex.KnxIp.KnxIpMessages
{
  public enum DescriptionTypeCode : byte
  {
    DeviceInfo = 0x01,
    SuppSvcFamilies = 0x02,
    IpConfig = 0x03,
    IpCurConfig = 0x04,
    KnxAddresses = 0x05,
    ManufData = 0xFE
  }

  public class DescriptionResponse : Header
  {
    public DeviceInfoDescription DeviceInfo;
    public List<SupportedServiceFamily> SupportedServiceFamilies;
    /// <summary>
    /// Starts empty rather than null, so the length count and ToByteArray can read its Length
    /// without a check.
    /// </summary>
    public byte[] UninterpretedEnd=new byte[0];

    public DescriptionResponse()
      : base(ServiceTypeId.DescriptionResponse)
    {
    }

    protected override int GetDefaultTotalLength()
    {
      // 54 is the device info block. With three families this gives 6 + 54 + 8 = 68, plus any raw
      // tail.
      return 6 + 54 +
             (SupportedServiceFamilies != null ? 2 + SupportedServiceFamilies.Count * 2 : 0) +
             UninterpretedEnd.Length;
    }

    public override void FromByteArray(byte[] data)
    {
      base.FromByteArray(data);
      // Walking stops at the smaller of the declared length and the buffer size, so the type byte
      // read never passes the buffer.
      int end = Math.Min(TotalLength, data.Length);
      // Each step moves on by that block's length byte; the loop goes on while a block's length and
      // type bytes lie inside the frame.
      for (int substructIndex = 6; substructIndex + 1 < end; substructIndex += data[substructIndex])
      {
        int structLength = data[substructIndex];
        // A length of 0 would never advance the loop, 1 would misread the next byte as a type, and
        // a length past end would read outside the frame, so each of these stops the walk.
        if (structLength < 2 || substructIndex + structLength > end)
        {
          break;
        }
        DescriptionTypeCode dtc = (DescriptionTypeCode) data[substructIndex+1];
        switch(dtc)
        {
          case DescriptionTypeCode.DeviceInfo:
            // A device info block of any other length is skipped, and DeviceInfo stays unset.
            if (data[substructIndex] == 54)
            {
              DeviceInfo = new DeviceInfoDescription();
              DeviceInfo.FromByteArray(data, substructIndex);    // byte 6+
            }
            break;
          case DescriptionTypeCode.SuppSvcFamilies:
            SupportedServiceFamilies = new List<SupportedServiceFamily>();
            if (data[substructIndex] > 2)
            {
              // Each family takes two bytes after the 2-byte block head: a length of 8 gives 8 / 2
              // - 1 = 3 families, and an odd length drops its last byte.
              for (int i = 0; i < data[substructIndex] / 2 - 1;++i)
              {
                SupportedServiceFamilies.Add(new SupportedServiceFamily((ServiceFamily) data[substructIndex + 2 + i * 2], data[substructIndex + 2 + 1 + i * 2]));
              }
            }
            break;
          default: // capture all SubStructs we do not know how to decode as byte[]
            // Copies from this block to the end of the buffer, not to end, and then stops parsing,
            // so any later known blocks stay raw.
            int len = data.Length - substructIndex;
            UninterpretedEnd = new byte[len];
            Array.Copy(data, substructIndex, UninterpretedEnd, 0, len);
            return;
        }
      }
    }

    public override void ToByteArray(byte[] data)
    {
      base.ToByteArray(data);
      // DeviceInfo must be set before writing, since its length gives the offset of the family
      // block.
      DeviceInfo.ToByteArray(data, 6);         // byte 6+
      int index = 6 + DeviceInfo.TotalLength;
      // An empty family list writes a 2-byte block, as GetDefaultTotalLength counts it.
      if (SupportedServiceFamilies != null)
      {
        data[index++] = (byte)(2 + SupportedServiceFamilies.Count*2);
        data[index++] = (byte)DescriptionTypeCode.SuppSvcFamilies;
        foreach (SupportedServiceFamily serviceFamily in SupportedServiceFamilies)
        {
          data[index++] = (byte) serviceFamily.Family;
          data[index++] = serviceFamily.Version;
        }
      }
      if (UninterpretedEnd.Length > 0)
      {
        Array.Copy(UninterpretedEnd,0,data,index,UninterpretedEnd.Length);
      }
    }

    public static bool IsOfType(byte[] data)
    {
      return data.Length >= 66 &&
             IsValidHeader(data) &&
             MakeUShort(data, 2) == (ushort)ServiceTypeId.DescriptionResponse;
    }

    public DescriptionResponse Clone()
    {
      byte[] data = new byte[TotalLength];
      ToByteArray(data);
      DescriptionResponse r = new DescriptionResponse();
      r.FromByteArray(data);
      return r;
    }
  }
}
