using System.Collections;
using SimpleJSON;

/// <summary>
/// Represents a decision element in a <code>RectSceneShape</code>.
/// Also represents a Question mark in the ui-interface as well.
/// </summary>
public class Decision : AddableClasses
{
    /// <summary>
    /// Null after the parameterless constructor, and the list passed in is stored without copying.
    /// </summary>
    private ArrayList DecisionNodes;

    public Decision(int id, int linkId, string text, int time,
                    ExtraParam extraparam, string type, ArrayList decisonNodes)
        : base(id, linkId, text, time, extraparam, type)
    {
        this.DecisionNodes = decisonNodes;
    }

    public Decision()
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

    /// <summary>
    /// Returns the stored list itself, so changes made by callers alter this decision.
    /// </summary>
    public ArrayList GetDecisionNodes()
    {
        return DecisionNodes;
    }

    public void SetDecisionNodes(ArrayList decisonNodes)
    {
        this.DecisionNodes = decisonNodes;
    }
}
