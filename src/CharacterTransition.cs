/*
 * Holds one character move inside a scene: the character, its source and destination spots, a
 * transition time kept as a string, a numeric transition type and two flags, each with a getter
 * and setter over the shared element state. isComplete and GetJson pass straight to the base, so
 * completion is always true and none of these fields reach the JSON.
 */
using SimpleJSON;

/// <summary>
/// Represents a <code>Character</code>-transition in a <code>RectSceneShape</code>.
/// So transition between different spots can be 
/// setup easily and comfortable.
/// </summary>
public class CharacterTransition : AddableClasses
{
    /// <summary>
    /// Neither constructor sets reset, so it stays false until setReset is called; the
    /// constructor's remove argument goes to autoRemove instead.
    /// </summary>
    private bool reset;
    private string srcSpot;
    private string destSpot;
    /// <summary>
    /// Holds the value passed as charId; getCharId and setCharId read and write this field.
    /// </summary>
    private string charname;
    /// <summary>
    /// Kept as text and never parsed here; the constructor and setter store whatever string they
    /// get.
    /// </summary>
    private string transitionTime;
    private int transitionType;
    private bool autoRemove;

    public CharacterTransition(int id, int linkId, string text, int time, ExtraParam extraparam,
                               string type, bool remove, string srcspot, string destspot,
                               string charId, string transitiontime, int transitiontype)
                            : base(id, linkId, text, time, extraparam, type)
    {
        this.autoRemove = remove;
        this.srcSpot = srcspot;
        this.destSpot = destspot;
        this.charname = charId;
        this.transitionTime = transitiontime;
        this.transitionType = transitiontype;
    }

    public CharacterTransition()
    {

    }

    public override bool isComplete()
    {
        return base.isComplete();
    }

    public override JSONClass GetJson()
    {
        return base.GetJson();
    }

    public bool isReset()
    {
        return reset;
    }

    public void setReset(bool reset)
    {
        this.reset = reset;
    }

    public string getSrcSpot()
    {
        return srcSpot;
    }

    public void setSrcSpot(string srcSpot)
    {
        this.srcSpot = srcSpot;
    }

    public string getDestSpot()
    {
        return destSpot;
    }

    public void setDestSpot(string destSpot)
    {
        this.destSpot = destSpot;
    }

    public string getCharId()
    {
        return charname;
    }

    public void setCharId(string charId)
    {
        this.charname = charId;
    }

    public string getTransitionTime()
    {
        return transitionTime;
    }

    public void setTransitionTime(string transitionTime)
    {
        this.transitionTime = transitionTime;
    }

    public int getTransitionType()
    {
        return transitionType;
    }

    public void setTransitionType(int transitionType)
    {
        this.transitionType = transitionType;
    }

    public bool isAutoRemove()
    {
        return autoRemove;
    }

    public void setAutoRemove(bool autoRemove)
    {
        this.autoRemove = autoRemove;
    }
}
