using SimpleJSON;

/// <summary>
/// Defines where the winning spot for a complete successful game becomes active
/// in a <code>RectSceneShape</code>.
/// </summary>
public class GameWin : DirectAddableShape
{
    /// <summary>
    /// Null after the parameterless constructor; only the full constructor sets it.
    /// </summary>
    private InConnector inConnector;

    public GameWin(int id, int linkId, string text, int time, ExtraParam extraparam, string type,
                   InConnector inconnector)
        : base(id, linkId, text, time, extraparam, type)
    {
        this.inConnector = inconnector;
    }

    public GameWin()
    {

    }

    public override InConnector getInConnector()
    {
        return inConnector;
    }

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
