/*
 * Builds and parses the 14-byte description request: the header followed by one endpoint at offset
 * 6, exposed through Hpai. Clone copies it by writing and reparsing the bytes.
 */
using CysaTra.KnxIp.KnxIpMessages;

namespace DordaVex.KnxIp.KnxIpMessages
{
  public class DescriptionRequest : Header
  {
    private HpaIv4 _hpai;

    public DescriptionRequest()
      : base(ServiceTypeId.DescriptionRequest)
    {
      _hpai = new HpaIv4();
    }

    protected override int GetDefaultTotalLength()
    {
      return 6 + // KNXip header
             8;  // Control endpoint (hpai)
    }

    public override void FromByteArray(byte[] data)
    {
      base.FromByteArray(data);
      _hpai.FromByteArray(data, 6);
    }

    public override void ToByteArray(byte[] data)
    {
      base.ToByteArray(data);
      _hpai.ToByteArray(data, 6);
    }

    public HpaIv4 Hpai { get { return _hpai; } }

    public static bool IsOfType(byte[] data)
    {
      // Needs exactly 14 bytes, matching the 6 + 8 from GetDefaultTotalLength, plus a valid header
      // and the description request service id.
      return data.Length == 14 &&
             IsValidHeader(data) &&
             MakeUShort(data, 2) == (ushort)ServiceTypeId.DescriptionRequest;
    }

    public DescriptionRequest Clone()
    {
      byte[] data = new byte[TotalLength];
      ToByteArray(data);
      DescriptionRequest r = new DescriptionRequest();
      r.FromByteArray(data);
      return r;
    }
  }
}
