/*
 * Base state for the scene elements that derive from it: an id, a link id, a text, a time, an
 * extra-parameter object and a type string, each behind a get and set pair. GetJson returns null
 * and SetJson does nothing here, so an override that builds on base.GetJson must create its own
 * JSONClass when null comes back.
 */
using SimpleJSON;

/// <summary>
/// Describes an element of a <code>RectSceneShape</code>. Implements the 
/// basic functionality of such. 
/// </summary>
public abstract class APShapeElement
{
    private bool isActive;

    /// <summary>
    /// Id and LinkId stay -1 under the parameterless constructor, and the id-only constructor sets
    /// only Id.
    /// </summary>
    private int Id = -1;
    private int LinkId = -1;
    private string Text;
    private int Time;
    /// <summary>
    /// Starts as an empty ExtraParam, but the six-argument constructor and SetExtraParam store
    /// whatever they are given, including null.
    /// </summary>
    private ExtraParam extraParam = new ExtraParam();
    private string type;

    public abstract bool isComplete();

    public APShapeElement(int id)
    {
        this.Id = id;
    }

    public APShapeElement(int id, int linkId ,string text, int time, ExtraParam extraparam, string typ)
    {
        this.Id = id;
        this.LinkId = linkId;
        this.Text = text;
        this.Time = time;
        this.extraParam = extraparam;
        this.type = typ;
    }

    public APShapeElement()
    {

    }


    public virtual JSONClass GetJson()
    {
        return null;
    }

    public virtual void SetJson(JSONClass json)
    {

    }

    public void SetText(string text)
    {
        this.Text = text;
    }

    public string GetText()
    {
        return Text;
    }

    public void setElementType(string type)
    {
        this.type = type;
    }

    public string getElementType()
    {
        return this.type;
    }


    public void SetTime(int time)
    {
        Time = time;
    }

    public int GetTime()
    {
        return Time;
    }

    public void SetLinkId(int id)
    {
        LinkId = id;
    }

    public int GetLinkId()
    {
        return LinkId;
    }

    public void SetId(int id)
    {
        this.Id = id;
    }

    public int GetId()
    {
        return Id;
    }

    public void SetExtraParam(ExtraParam param)
    {
        extraParam = param;
    }

    public ExtraParam GetExtraParam()
    {
        return extraParam;
    }
}
