using System;

namespace CysaTra.KnxIp.KnxIpMessages
{
  /// <summary>
  /// KNX individual address: area (4 bits), line (4 bits) and device (8 bits).
  /// </summary>
  public class IndividualAddress
  {
    private ushort _address;

    public IndividualAddress(ushort address)
    {
      _address = address;
    }

    public ushort Address { get { return _address; } }

    public override String ToString()
    {
      return String.Format("{0}.{1}.{2}", _address >> 12, (_address >> 8) & 0x0F, _address & 0xFF);
    }
  }
}
