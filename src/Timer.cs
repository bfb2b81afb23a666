/*
 * A scene timer that adds nothing to the shared element state; its duration is the base Time
 * value, and completion and JSON calls go straight to the base class.
 */
using SimpleJSON;

/// <summary>
/// Represents a Timer inside a <code>RectSceneShape</code>.
/// </summary>
public class Timer : AddableClasses
{
    public Timer(int id, int linkId, string text, int time,
                 ExtraParam extraparam, string type)
        : base(id, linkId, text, time, extraparam, type)
    {  
    }

    public Timer()
    {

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

}
