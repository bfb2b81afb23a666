using SimpleJSON;

/// <summary>
/// Represents a clear spot addable in a <code>RectSceneShape</code>.
/// Using this addable <code>RectSceneShape</code>-ID specified
/// in a spot can be cleared.
/// </summary>
public class ClearSpot : AddableClasses
{
    /// <summary>
    /// Starts empty, so a clear spot built without arguments has an empty mapping.
    /// </summary>
    private string spotMapping = string.Empty;


    public ClearSpot(int id, int linkId, string text, int time,
                     ExtraParam extraparam, string type,string spotmapping)
                   : base(id, linkId, text, time, extraparam, type)
    {
        this.spotMapping = spotmapping;
    }

    public ClearSpot()
    {

    }

    /// <summary>
    /// Always complete through the base, whatever the mapping holds.
    /// </summary>
    public override bool isComplete()
    {
        return base.isComplete();
    }

    public override JSONClass GetJson()
    {
        return base.GetJson();
    }

    public string getSpotMapping()
    {
        return spotMapping;
    }

    public void setSpotMapping(string spotMapping)
    {
        this.spotMapping = spotMapping;
    }
}
