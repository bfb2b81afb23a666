/*
 * Holds a sub-story's id, title, extra parameters and list of scenes, and turns them into and out
 * of a JSON object. GetJson writes the keys ID, Tittle, param and scenes, and SetJson reads the
 * same keys. The scenes array written is always empty, and the one read is passed to SetJsonArray,
 * which does nothing, so the scene list is not part of the round trip.
 */
using System.Collections;
using SimpleJSON;

/// <summary>
/// Represents a substory inside a <code>Story</code>-Document (GAZE-File)
/// </summary>
public class SubStory
{
    private int Id;
    private string Tittle;
    private ExtraParam extraParam = new ExtraParam();
    private ArrayList scenes = new ArrayList();

    public SubStory()
    {

    }

    public void SetId(int id)
    {
        this.Id = id;
    }

    public void SetTitle(string title)
    {
        this.Tittle = title;
    }

    public void SetExtraParam(ExtraParam param)
    {
        this.extraParam = param;
    }

    /// <summary>
    /// Stores created <code>RectSceneShape</code>-objects in an <code>ArrayList</code>
    /// </summary>
    public void SetScenes(ArrayList elements)
    {
        scenes = elements;
    }

    /// <summary>
    /// Returns all scenes being stored inside of an <code>ArrayList</code>
    /// </summary>
    public ArrayList GetScenes()
    {
        return scenes;
    }

    public int GetId()
    {
        return Id;
    }

    public string GetTitle()
    {
        return Tittle;
    }

    public ExtraParam GetExtraParam()
    {
        return extraParam;
    }

    public JSONClass GetJson()
    {
        JSONClass json = new JSONClass();
        json.Add("ID", new JSONData(Id));
        // A null title is replaced with empty text before writing, and the field itself is
        // changed, so GetTitle afterwards returns empty instead of null.
        if (string.IsNullOrEmpty(Tittle))
        {
            Tittle = string.Empty;
        }
        json.Add("Tittle", new JSONData(Tittle));
        json.Add("param", extraParam.GetJson());
        json.Add("scenes", GetJSONArray());
        return json;
    }

    public JSONArray GetJSONArray()
    {
        JSONArray json = new JSONArray();

        return json;
    }

    /// <summary>
    /// Sets up the scene-elements to the corresponding objects.
    /// </summary>
    public void SetJson(JSONClass json)
    {
        this.Id = json["ID"].AsInt;
        this.Tittle = json["Tittle"];
        // A new ExtraParam replaces the old one before its SetJson runs, so earlier extra
        // parameters are dropped.
        extraParam = new ExtraParam();
        extraParam.SetJson(json["param"].AsArray);
        SetJsonArray(json["scenes"].AsArray);
    }

    public void SetJsonArray(JSONArray json)
    {

    }
}
