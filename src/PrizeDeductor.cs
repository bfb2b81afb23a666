using SimpleJSON;

/// <summary>
/// Represents a <code>PrizeDeductor</code> in a <code>RectSceneShape</code>.
/// With a <code>PrizeDeductor</code> specific prizes can be removed.
/// </summary>
public class PrizeDeductor : AddableClasses
{
    /// <summary>
    /// Starts empty so an unset deductor returns an empty prize name.
    /// </summary>
    private string Prize = string.Empty;

    public PrizeDeductor(int id, int linkId, string text, int time,
                         ExtraParam extraparam, string type, string prize)
        : base(id, linkId, text, time, extraparam, type)
    {
        Prize = prize;
    }

    public PrizeDeductor()
    {

    }

    /// <summary>
    /// Always complete through the base, even with an empty prize.
    /// </summary>
    public override bool isComplete()
    {
        return base.isComplete();
    }

    public override JSONClass GetJson()
    {
        return base.GetJson();
    }

    public void setPrize(string prize)
    {
        Prize = prize;
    }

    public string getPrize()
    {
        return Prize;
    }
}
