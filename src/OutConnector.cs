using SimpleJSON;

/// <summary>
/// Describes an out-connector in a <code>ShapeScene</code>. The 
/// out-connectors can be connected with the in-connector of an other
/// <code>ShapeScene</code>. This opens the possibilty to move between
/// different storylines in the GAZE-Engine.
/// </summary>
public class OutConnector : APShapeElement
{
    /// <summary>
    /// Defaults to zero when the parameterless constructor is used or the JSON key is absent.
    /// </summary>
    private int ConnectedInConnectorID;

    public OutConnector(int connectedInConnectorID, int id, int linkId, string text,
                        int time, ExtraParam extraparam, string type)
        : base(id, linkId, text, time, extraparam, type)
    {
        ConnectedInConnectorID = connectedInConnectorID;
    }

    public OutConnector()
    {

    }

    public int GetConnectedInConnectorID()
    {
        return ConnectedInConnectorID;
    }

    public void SetConnectedInConnectorID(int id)
    {
        ConnectedInConnectorID = id;
    }

    public override bool isComplete()
    {
        return true;
    }

    public override JSONClass GetJson()
    {

        // The base returns null, so a fresh object is created here to hold the connector link.
        JSONClass json = base.GetJson() ?? new JSONClass();
        json.Add("ConnectedInConnectorID", new JSONData(ConnectedInConnectorID));

        return json;
    }

    public override void SetJson(JSONClass json)
    {
        base.SetJson(json);
        // A missing key reads as zero through AsInt, so a connector loaded from incomplete JSON
        // points at id zero.
        this.ConnectedInConnectorID = json["ConnectedInConnectorID"].AsInt;
    }
}
