using SimpleJSON;

/// <summary>
/// 
/// Represents the <code>OutConnectorTimeNode</code> of a <code>RectSceneShape</code>.
/// This is the timer at the very start of a <code>RectSceneShape</code> which counts down
/// the amount of time specified by the EMU for a scene to be played.
/// </summary>
public class OutConnectionTimeNode : APShapeElement
{
    /// <summary>
    /// Set from the constructor by a cast, so any parent that is not a RectSceneShape is stored as
    /// null.
    /// </summary>
    private APShapeElement parent;

    public OutConnectionTimeNode(APShapeElement parent, int id, int linkId,
                                 string text, int time,
                                 ExtraParam extraparam, string typ)
        : base(id, linkId, text, time, extraparam, typ)
    {
        // The as cast gives null instead of throwing when the parent is another element type.
        this.parent = parent as RectSceneShape;
    }

    public OutConnectionTimeNode()
    {

    }

    public APShapeElement getParent()
    {
        return parent;
    }

    public override bool isComplete()
    {
        return true;
    }

    /// <summary>
    /// Unlike the constructor, this stores any element type as the parent.
    /// </summary>
    public void setParent(APShapeElement parent)
    {
        this.parent = parent;
    }

    public override void SetJson(JSONClass json)
    {
        base.SetJson(json);
    }

    public override JSONClass GetJson()
    {
        return base.GetJson();
    }
}
