/// <summary>
/// Lists the five map identifiers; Max equals their count, 5.
/// </summary>
public enum Map
{
  ID_MAP_LONDON, ID_MAP_BABYLONRUINS, ID_MAP_PARIS, ID_MAP_JERUSALEM, ID_MAP_PORTSAID,

  Max
}
