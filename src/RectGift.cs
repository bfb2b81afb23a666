using SimpleJSON;

/// <summary>
/// Represents a gift shape in a <code>RectSceneShape</code>.
/// The gift providing shape is needed to define all kinds of 
/// routes inside a scene. Such a shape integrates prizes which can  
/// be provided by the logic in an EMU, such a shape needs one
/// <code>InConnector</code>and several 
/// <code>OutConnectors</code>. Also several texts and images are being
/// stored in a <code>RectGift</code>.
/// </summary>
public class RectGift : MultiOuputDirectAddableShape
{
    private InConnector inConnector;
    private OutConnector outConnector1;
    private OutConnector outConnector2;
    private OutConnector outConnector3;
    private OutConnector[] allOutConnections;
    /// <summary>
    /// The three arrays are stored without copying or checking that their lengths match.
    /// </summary>
    private string[] texts;
    private string[] icons;
    private string[] prizes;

    public RectGift(int id, int linkId, string text, int time,
                    ExtraParam extraparam, string typ,
                    InConnector inConnector,
                    OutConnector outconnector1, OutConnector outconnector2,
                    OutConnector outconnector3,
                    string[] textArray,
                    string[] icon, string[] prize)
                    : base(id, linkId, text, time, extraparam, typ)
    {
        this.inConnector = inConnector;
        this.outConnector1 = outconnector1;
        this.outConnector2 = outconnector2;
        this.outConnector3 = outconnector3;
        this.texts = textArray;
        this.icons = icon;
        this.prizes = prize;
        // Fixed at construction with three entries, any of which may be null.
        allOutConnections = new OutConnector[] { outConnector1, outConnector2, outConnector3 };
    }

    /// <summary>
    /// Leaves every connector and allOutConnections null, and getAllOutConnections then returns null.
    /// </summary>
    public RectGift()
    {
        
    }

    public string[] getTexts()
    {
        return texts;
    }

    public void setTexts(string[] text)
    {
        this.texts = text;
    }

    public string[] getIcons()
    {
        return icons;
    }

    public void setIcons(string[] icons)
    {
        this.icons = icons;
    }

    public string[] getPrizes()
    {
        return prizes;
    }

    public void setPrizes(string[] prizes)
    {
        this.prizes = prizes;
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

    public override OutConnector getOutConnector()
    {
        // The first output counts as primary.
        return this.outConnector1;
    }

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
}
