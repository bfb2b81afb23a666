using SimpleJSON;

/// <summary>
/// Describes a shape with several output connectors.
/// For example to enable a <code>RectSceneShape</code>
/// to have a <code>Decision</code> the <code>
/// Decision</code> has to be a <code>MultiOuputDirectAddableShape </code> 
///because of <code>Decisionnodes</code>
/// </summary>
public abstract class MultiOuputDirectAddableShape : DirectAddableShape
{
    /// <summary>
    /// Never assigned, so it stays null.
    /// </summary>
    private string[] textArray;

    /// <summary>
    /// Each subclass picks one connector as its primary output.
    /// </summary>
    public abstract OutConnector getOutConnector();
    public abstract APShapeElement getSelectedOption();
    /// <summary>
    /// Subclasses may return the same array instance on every call, so callers should not change
    /// it.
    /// </summary>
    public abstract OutConnector[] getAllOutConnections();

    public MultiOuputDirectAddableShape(int id, int linkId, string text, int time,
                                        ExtraParam extraparam, string type)
        : base(id, linkId, text, time, extraparam, type)
    {
    }

    public MultiOuputDirectAddableShape()
    {

    }

    public void mouseLeftClicked(int x, int y)
    {

    }

    public void mouseRightClicked(int x, int y)
    {

    }

    public void mouseDoubleClicked(int x, int y)
    {

    }

}
