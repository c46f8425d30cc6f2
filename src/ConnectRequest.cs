/*
 * Builds and parses connect request frames. Each frame has a 6-byte header, control and data
 * endpoints at offsets 6 and 14, and a request info block at offset 22 whose class follows the
 * connection type. The constructor picks that block from the requested type. FromByteArray picks
 * it again from the bytes and replaces the one built at construction, so the frame size and the
 * reported type follow the parsed data.
 */
using System;
using CysaTra.KnxIp.KnxIpMessages;

namespace DordaVex.KnxIp.KnxIpMessages
{
  public enum ConnectionType : byte
  {
    DeviceMgmtConnection = 0x03,
    TunnelConnection = 0x04,
    RemLogConnection = 0x06,
    RemConfConnection = 0x07,
    ObjSvrConnection = 0x08
  }

  public class ConnectRequest : Header
  {
    private HpaIv4 _hpaiControl;
    private HpaIv4 _hpaiData;
    private CRI _info;

    /// <summary>
    /// Only the tunnel and device management types are accepted; any other type throws
    /// NotImplementedException.
    /// </summary>
    public ConnectRequest(ConnectionType type)
      : base(ServiceTypeId.ConnectRequest)
    {
      _hpaiControl = new HpaIv4();
      _hpaiData = new HpaIv4();
      if (type == ConnectionType.TunnelConnection)
      {
        _info = new CRITunnel();
      }
      else if (type == ConnectionType.DeviceMgmtConnection)
      {
        _info = new CRIMgmt();
      }
      else
      {
        throw new NotImplementedException(String.Format("unsupported connection type for CRI: {0}", type));
      }
    }

    public override String ToString()
    {
      return String.Format("ConnectRequest ControlEP: {0}, DataEP: {1}, {2}", _hpaiControl, _hpaiData, _info);
    }

    /// <summary>
    /// Counts the CRI's own length: 26 bytes with a tunnel CRI, 24 with a management CRI.
    /// </summary>
    protected override int GetDefaultTotalLength()
    {
      return 6 + // KNXip header
             8 + // Control Endpoint
             8 + // Data Endpoint
             _info.StructureLength;  // CRI
    }

    public CRI Cri { get { return _info; } }

    public HpaIv4 ControlEndPoint { get { return _hpaiControl; } }
    public HpaIv4 DataEndPoint { get { return _hpaiData; } }

    public override void FromByteArray(byte[] data)
    {
      base.FromByteArray(data);
      _hpaiControl.FromByteArray(data, 6);
      _hpaiData.FromByteArray(data, 14);

      // The tunnel test runs first and checks only the length byte 4. A 2-byte block falls through
      // to the management test, which also checks the type byte; any other block throws.
      if (CRITunnel.IsOfType(data, 22))
      {
        _info = new CRITunnel();
      }
      else if (CRIMgmt.IsOfType(data, 22))
      {
        _info = new CRIMgmt();
      }
      else
      {
        throw new NotImplementedException("unsupported CRI type");
      }
      _info.FromByteArray(data, 22);
    }

    public override void ToByteArray(byte[] data)
    {
      base.ToByteArray(data);
      _hpaiControl.ToByteArray(data, 6);
      _hpaiData.ToByteArray(data, 14);
      _info.ToByteArray(data, 22);
    }

    public static bool IsOfType(byte[] data)
    {
      // The two accepted lengths are the only ones the two block classes can produce.
      return (data.Length == 26 || data.Length == 24) &&
             IsValidHeader(data) &&
             MakeUShort(data, 2) == (ushort)ServiceTypeId.ConnectRequest;
    }

    /// <summary>
    /// Copies by writing into a TotalLength buffer and parsing it into a new request, so only what
    /// ToByteArray writes is carried over.
    /// </summary>
    public ConnectRequest Clone()
    {
      byte[] data = new byte[TotalLength];
      ToByteArray(data);
      ConnectRequest r = new ConnectRequest(Cri.ConnectionType);
      r.FromByteArray(data);
      return r;
    }
  }
}
