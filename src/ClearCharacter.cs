using SimpleJSON;

/// <summary>
/// 
/// A <code>ClearCharacter</code> is a addable to a <code>RectSceneShape</code>
/// Using this class the <code>Character</code> being currently placed inside of
/// a scene can be removed, whether if they are on a spot or some where on the 
/// scene received by the EMU.
/// </summary>
public class ClearCharacter : AddableClasses
{
    /// <summary>
    /// Starts empty so an unset mapping reads as an empty string, not null.
    /// </summary>
    private string charactosMapping = string.Empty;

    public ClearCharacter(int id, int linkId, string text, int time,
                          ExtraParam extraparam, string type, string charactosmapping)
                       : base(id, linkId, text, time, extraparam, type)
    {
        this.charactosMapping = charactosmapping;
    }

    public ClearCharacter()
    {

    }

    /// <summary>
    /// Returns null from the base, so the mapping is not exported.
    /// </summary>
    public override JSONClass GetJson()
    {
        return base.GetJson();
    }


    public void setCharactosMapping(string charactosMapping)
    {
        this.charactosMapping = charactosMapping;
    }

    public string getCharactosMapping()
    {
        return charactosMapping;
    }
}
