using SimpleJSON;

/// <summary>
/// Is only an addable to a <code>RectSceneShape</code> in order to
/// specify a prop order or even prop mapping at the very beginning of
/// the logic of a scene.
/// </summary>
public class PropsChanger : AddableClasses
{
    /// <summary>
    /// Set from the res argument, which comes last in the constructor.
    /// </summary>
    private bool reset;
    private string spotMapping = string.Empty;

    /// <summary>
    /// The mapping comes before the reset flag here, unlike in BgSelector.
    /// </summary>
    public PropsChanger(int id, int linkId, string text, int time,
                        ExtraParam extraparam, string type, string spotmapping, bool res)
                     : base(id, linkId, text, time, extraparam, type)
    {
        this.reset = res;
        this.spotMapping = spotmapping;
    }

    public PropsChanger()
    {
        
    }

    /// <summary>
    /// Returns null from the base, so none of these fields are exported.
    /// </summary>
    public override JSONClass GetJson()
    {
        return base.GetJson();
    }

    public override bool isComplete()
    {
        return base.isComplete();
    }

    public bool isReset()
    {
        return reset;
    }

    public void setReset(bool reset)
    {
        this.reset = reset;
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
