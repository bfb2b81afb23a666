/*
 * Holds one scene: an in-connector, an out-connector, an ordered list of addables and a timer node
 * created in the constructor. A decision counts only when it is the last addable, which
 * getDecisionObject and isConnectedWithDecisions check the same way. The methods that read the
 * list need it non-null, since the constructor and setAddables store whatever they receive.
 */
using System.Collections;
using SimpleJSON;

/// <summary>
/// Defines a RectSceneShape inside a GAZE-File. SceneShapes
/// represent a sequence of steps which are representing a route
/// that has to be played in order to finish a part of a storyline.
/// </summary>
public class RectSceneShape : MultiOuputDirectAddableShape
{
    private InConnector inConnector;
    private OutConnector outConnector;
    private ArrayList Addables;
    private OutConnectionTimeNode outConnectionTimeNode;

    public RectSceneShape(int id, int linkId, string text, int time,
                          ExtraParam extraparam, string typ,
                          InConnector inConnector, OutConnector outConnector,
                          ArrayList addables)
        : base(id, linkId, text, time, extraparam, typ)
    {
        this.inConnector = inConnector;
        this.outConnector = outConnector;
        this.Addables = addables;
        // The node gets fixed ids, no text or extra parameters and this scene's time, read after
        // the base constructor stored it; a later SetTime does not update the node.
        this.outConnectionTimeNode = new OutConnectionTimeNode(this, -11,-1,null, this.GetTime(), null, "OutConnectionTimeNode");
    }

    public OutConnectionTimeNode getOutConnectionTimeNode()
    {
        return outConnectionTimeNode;
    }

    public Decision getDecisionObject()
    {
        // The exact-type check skips subclasses of Decision, and an empty list returns null; for
        // example, addables [Dialogue, Decision] return the Decision, while [Decision, Timer]
        // return null.
        if (Addables.Count > 0 && Addables[Addables.Count - 1].GetType() == typeof(Decision))
        {
            return (Decision)Addables[Addables.Count - 1];
        }
        return null;
    }

    public bool isConnectedWithDecisions()
    {
        if (Addables.Count > 0 && Addables[Addables.Count - 1].GetType() == typeof(Decision))
        {
            return true;
        }
        return false;
    }

    public void setAddables(ArrayList addables)
    {
        this.Addables = addables;
    }

    public ArrayList GetAddables()
    {
        return Addables;
    }

    public int size()
    {
        return Addables.Count;
    }

    public void setInConnector(InConnector connector)
    {
        inConnector = connector;
    }

    public void setOutConnector(OutConnector connector)
    {
        outConnector = connector;
    }

    public AddableClasses getAddableObject(int index)
    {
        // Only the upper bound is checked: a negative index throws from ArrayList, and an element
        // that is not an AddableClasses throws on the cast.
        if (index < Addables.Count)
        {
            return (AddableClasses)Addables[index];
        }
        return null;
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
        return this.outConnector;
    }

    public override OutConnector[] getAllOutConnections()
    {
        // A new one-element array is built on each call, so callers can change it without
        // affecting the shape.
        return new OutConnector[] { outConnector };
    }

    public override APShapeElement getSelectedOption()
    {
        return null;
    }

    public override InConnector getInConnector()
    {
        return this.inConnector;
    }

    public override bool isComplete()
    {
        return true;
    }

}
