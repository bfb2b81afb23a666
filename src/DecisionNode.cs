using SimpleJSON;

/// <summary>
/// Represents a decision element for a <code>Decision</code> element.
/// Each optioned element is displayed as a small blue rectangle in the
/// ui-interface.
/// </summary>
public class DecisionNode : AddableClasses
{

    /// <summary>
    /// May be null when built with the parameterless constructor; callers of GetOutConnector must
    /// allow for that.
    /// </summary>
    private OutConnector Connector;
    /// <summary>
    /// Has a getter but no setter; only the constructor sets it.
    /// </summary>
    private string prize;

    public DecisionNode(int id, int linkId, string text, int time,
                        ExtraParam extraparam,
                        string type,string priz, OutConnector connector)
                   : base(id, linkId, text, time, extraparam, type)
    {
        this.Connector = connector;
        this.prize = priz;
    }

    public DecisionNode()
    {

    }

    public string getPrize()
    {
        return prize;
    }

    public override bool isComplete()
    {
        return base.isComplete();
    }

    public override JSONClass GetJson()
    {
        return base.GetJson();
    }

    public override void SetJson(JSONClass json)
    {
        base.SetJson(json);
    }

    public OutConnector GetOutConnector()
    {
        return this.Connector;
    }

}
