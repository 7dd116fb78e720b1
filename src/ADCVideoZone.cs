/// <summary>
/// Pairs a zone id string with its ADCVideoZoneType; the constructor sets both fields.
/// </summary>
public class ADCVideoZone {

    public ADCVideoZoneType zoneType;
    public string zoneId = "";

    public ADCVideoZone(string newZoneId, ADCVideoZoneType newVideoZoneType)
    {
        zoneId = newZoneId;
        zoneType = newVideoZoneType;
    }
}
