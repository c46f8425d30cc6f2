namespace CysaTra.KnxIp.KnxIpMessages
{
  public enum ServiceFamily : byte
  {
    Core = 0x02,
    DeviceMgmt = 0x03,
    Tunnelling = 0x04,
    Routing = 0x05,
    RemLog = 0x06,
    RemConf = 0x07,
    ObjSvr = 0x08
  }

  /// <summary>
  /// One entry of the supported service families block: family id and version.
  /// </summary>
  public class SupportedServiceFamily
  {
    public ServiceFamily Family;
    public byte Version;

    public SupportedServiceFamily(ServiceFamily family, byte version)
    {
      Family = family;
      Version = version;
    }
  }
}
