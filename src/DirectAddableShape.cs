using SimpleJSON;

/// <summary>
/// Represents a <code>DirectAddableshape</code> inside a <code>RectSceneShape</code>.
/// In GAZE 4.0 <code>DirectAddableShape</code>s are added to a scene as this shapes
/// define how a <code>RectSceneShape</code> is connected with an other one, where 
/// one <code>RectSceneShape</code> is finished and where a game has to be won
/// or lost.
/// </summary>
public abstract class DirectAddableShape : APShapeElement
{
    /// <summary>
    /// Shapes placed directly in a scene; each must expose the in-connector it is entered through.
    /// </summary>
    public DirectAddableShape(int id, int linkId, string text, int time,
                              ExtraParam extraparam, string type)
        : base(id, linkId, text, time, extraparam, type)
    {
    }

    public DirectAddableShape()
    {

    }

    /// <summary>
    /// May return null for shapes built with the parameterless constructor.
    /// </summary>
    public abstract InConnector getInConnector();
}
