using SimpleJSON;

/// <summary>
/// Represents a in-connector in a <code>ShapeScene</code>. Defines the beginning
/// of a storyline in a <code>ShapeScene</code>-instance.
/// </summary>
public class InConnector : APShapeElement
{
    /// <summary>
    /// Carries no state of its own; everything it keeps lives in the base element.
    /// </summary>
    public InConnector(int id, int linkId, string text, int time, ExtraParam extraparam,string type)
        : base(id, linkId, text, time, extraparam,type)
    {
    }

    public InConnector()
    {

    }


    /// <summary>
    /// Counts as complete in every state, so it never blocks a completeness check.
    /// </summary>
    public override bool isComplete()
    {
        return true;
    }

    public override JSONClass GetJson()
    {
        return base.GetJson();
    }

    public override void SetJson(JSONClass json)
    {
        base.SetJson(json);
    }
}
