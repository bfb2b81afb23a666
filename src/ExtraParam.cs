using System.Collections;
using SimpleJSON;

/// <summary>
/// Encapsules all the additional parameters needed by the 
/// MODE/GAZE editor, stores all strings needed as json.
/// </summary>
public class ExtraParam
{
    /// <summary>
    /// Holds the list handed to the constructor without copying it, so later changes to the
    /// caller's list show through here.
    /// </summary>
    private ArrayList parameters;

    public ExtraParam(ArrayList list)
    {
        this.parameters = list;
    }

    public ExtraParam()
    {

    }

    /// <summary>
    /// Returns a new empty array on each call, so callers may add to it without touching this
    /// object.
    /// </summary>
    public JSONArray GetJson()
    {
        JSONArray json = new JSONArray();

        return json;
    }

    public void SetJson(JSONArray json)
    {

    }
}
