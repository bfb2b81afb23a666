using SimpleJSON;

/// <summary>
/// Is a general class in order to avoid databinding anymore
/// and to make sure that operations on these classes
/// are type safe
/// </summary>
public class AddableClasses : APShapeElement
{

    /// <summary>
    /// Base type for scene steps stored in a scene's addable list; RectSceneShape casts its list
    /// entries to this type.
    /// </summary>
    public AddableClasses()
    {

    }

    public AddableClasses(int id, int linkId, string text, int time,
                          ExtraParam extraparam, string type)
        : base(id, linkId, text, time, extraparam, type)
    {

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
    /// Always complete, and subclasses that defer to the base inherit this.
    /// </summary>
    public override bool isComplete()
    {
        return true;
    }
}
