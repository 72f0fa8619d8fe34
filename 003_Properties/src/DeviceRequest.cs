/*
 * Carries a device request: the transport kind, device id, port and a tag list are kept as public
 * fields, and the base class receives the contexts, images and a new empty Frame.
 */
using System.Collections.Generic;

public sealed class DeviceRequest : StyledShape
{
    public DeviceCommands.DeviceType transportKind;
    public uint deviceId;
    public ushort port;

    public List<DeviceTag> entries;

    public DeviceRequest(Context fromPage, Context backPage, ProfileSettings[] images, uint deviceId, DeviceCommands.DeviceType transportKind, ushort port, List<DeviceTag> dataList) : base(fromPage, backPage, images, new Frame())
    {
        this.transportKind = transportKind;
        this.deviceId = deviceId;
        this.port = port;
        this.entries = dataList;
    }
}
