/*
 * Holds the settings of a background change inside a scene: a reset flag, a background name and a
 * spot mapping, each with a getter and setter, on top of the shared element state passed to the
 * base constructor. GetJson adds nothing to the base result, so these three fields do not appear
 * in its output.
 */
using SimpleJSON;

/// <summary>
/// A <code>BgSelector</code> is an addable to a <code>RectSceneShape</code>.
/// Using a <code>BgSelector</code> the background image of a scene can be 
/// changed when executed.
/// </summary>
public class BgSelector : AddableClasses
{
    private bool reset;
    /// <summary>
    /// Both strings start empty rather than null under the parameterless constructor; the full
    /// constructor stores whatever it receives.
    /// </summary>
    private string bgName = string.Empty;
    private string spotMapping = string.Empty;

    public BgSelector(int id, int linkId, string text, int time,
                      ExtraParam extraparam, string type, bool reset,
                      string spotmapping, string bgname)
        : base(id, linkId, text, time, extraparam, type)
    {
        this.reset = reset;
        this.bgName = bgname;
        this.spotMapping = spotmapping;
    }

    public BgSelector()
    {

    }

    public override JSONClass GetJson()
    {
        return base.GetJson();
    }

    public string getBgName()
    {
        return bgName;
    }

    public bool isReset()
    {
        return reset;
    }

    public void setReset(bool reset)
    {
        this.reset = reset;
    }

    public void setBgName(string bgName)
    {
        this.bgName = bgName;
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
