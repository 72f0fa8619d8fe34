/// <summary>
/// Holds a name and a numeric code, read and written only through get and set methods.
/// </summary>
public struct DeviceTag
{
  private string name;

  private uint code;

  public string GetName()
  {
    return name;
  }

  public void SetName(string value)
  {
    name = value;
  }

  public uint GetCode()
  {
    return code;
  }

  public void SetCode(uint value)
  {
    code = value;
  }
}
