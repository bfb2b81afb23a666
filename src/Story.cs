/*
 * Root holder of a story: an id, a title, an extra-parameter object and a list of sub-stories, all
 * set and read through plain accessors with no JSON support. The list and extra parameters start
 * non-null, but the setters store whatever is passed.
 */
using System.Collections;
using SimpleJSON;

/// <summary>
/// Defines a story class inside a GAZE engine file.
/// </summary>
public class Story
{
    private int Id;
    private string Tittle;
    private ExtraParam extraParam = new ExtraParam();
    private ArrayList subStories = new ArrayList();

    public Story()
    {

    }

    public void setSubstories(ArrayList list)
    {
        subStories = list;
    }

    public ArrayList getSubstories()
    {
        return subStories;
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
}
