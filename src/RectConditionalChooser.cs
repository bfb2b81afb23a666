using SimpleJSON;

/// <summary>
/// A <code>RectConditionalChooser</code> is a structuring element of 
/// a <code>RectSceneShape</code>. <code>RectConditionalChooser</code>s are       
/// used to define that statement-wise one <code>RectSceneShape</code> is 
/// following an other one. Normally used for checking if prizes are present
/// or of a game was won by a player.
/// </summary>
public class RectConditionalChooser : MultiOuputDirectAddableShape
{
    private InConnector inConnector;
    private OutConnector outConnector1;
    private OutConnector outConnector2;
    private OutConnector[] allOutConnections;
    private string prize = string.Empty;

    /// <summary>
    /// The prize argument is passed to the base as the element type, so getElementType returns the
    /// prize too.
    /// </summary>
    public RectConditionalChooser(int id, int linkId, string text, int time,
                                  ExtraParam extraparam, string prize,
                                  OutConnector outconnector1, OutConnector outconnector2,
                                  InConnector inconnector)
                               : base(id, linkId, text, time, extraparam, prize)
    {
        this.outConnector1 = outconnector1;
        this.outConnector2 = outconnector2;
        this.inConnector = inconnector;
        this.prize = prize;
        // Fixed at construction; replacing a connector later is not reflected in this allOutConnections.
        allOutConnections = new OutConnector[] { outConnector1, outConnector2 };
    }

    public void setPrize(string prize)
    {
        this.prize = prize;
    }

    public string getPrize()
    {
        return prize;
    }

    public override JSONClass GetJson()
    {
        return base.GetJson();
    }

    public override void SetJson(JSONClass json)
    {
        base.SetJson(json);
    }

    /// <summary>
    /// Returns the first output as the primary one.
    /// </summary>
    public override OutConnector getOutConnector()
    {
        return this.outConnector1;
    }

    /// <summary>
    /// Always two entries, and either may be null if null was passed in.
    /// </summary>
    public override OutConnector[] getAllOutConnections()
    {
        return allOutConnections;
    }

    /// <summary>
    /// Always null here.
    /// </summary>
    public override APShapeElement getSelectedOption()
    {
        return null;
    }

    public override InConnector getInConnector()
    {
        return inConnector;
    }

    public override bool isComplete()
    {
        return true;
    }
}
