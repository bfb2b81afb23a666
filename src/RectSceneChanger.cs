/*
 * Holds a scene-change step: an in-connector, a single out-connector, an animation name, a scene
 * text, an image name and an int type field. The out-connector is stored twice, once on its own
 * and once as the one-element array returned by getAllOutConnections, and both are fixed when the
 * constructor runs. It has no parameterless constructor, reports itself complete unconditionally
 * and never has a selected option.
 */
using SimpleJSON;

/// <summary>
/// Is a structuring Element for a Scene. Represents a SceneChanger inside 
/// a RectSceneShape. A SceneChanger never contains text or similar.
/// </summary>
public class RectSceneChanger :MultiOuputDirectAddableShape
{
    private string animation;
    private string sceneText;
    private string imageName;

    private InConnector inConnector;
    private OutConnector outConnector;
    private OutConnector[] allOutConnections;
    /// <summary>
    /// Separate from the base class's type string: the constructor's typ goes to the base, while
    /// this int starts at 0 and changes only through setType.
    /// </summary>
    private int type;

    public RectSceneChanger(int id, int linkId, string text, int time,
                            ExtraParam extraparam, string typ, InConnector inConnector,
                            OutConnector outconnector, string anim, string scenetext,
                            string image)
        : base(id, linkId, text, time, extraparam, typ)
    {
        this.inConnector = inConnector;
        // The single output is also the whole of getAllOutConnections.
        this.outConnector = outconnector;
        // No setter exists for either connector field, so getOutConnector and this array keep
        // referring to the same object for the life of the instance.
        allOutConnections = new OutConnector[] { outconnector };
        this.animation = anim;
        this.sceneText = scenetext;
        this.imageName = image;
    }

    public override JSONClass GetJson()
    {

        return base.GetJson();
    }

    public override void SetJson(JSONClass json)
    {
        base.SetJson(json);
    }

    public int getType()
    {
        return type;
    }

    public void setType(int type)
    {
        this.type = type;
    }

    public string getAnimation()
    {
        return animation;
    }

    public void setAnimation(string animation)
    {
        this.animation = animation;
    }

    public string getSceneText()
    {
        return sceneText;
    }

    public void setSceneText(string sceneText)
    {
        this.sceneText = sceneText;
    }

    public string getImageName()
    {
        return imageName;
    }

    public void setImageName(string imageName)
    {
        this.imageName = imageName;
    }

    public override OutConnector getOutConnector()
    {
        return outConnector;
    }

    public override OutConnector[] getAllOutConnections()
    {
        return allOutConnections;
    }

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
