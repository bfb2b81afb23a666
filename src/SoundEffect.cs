/*
 * Holds a sound cue of a scene: a file name, a loop flag, a delay kept as text and an int action,
 * each with a getter and setter over the shared element state. Completion and JSON come from the
 * base unchanged, so these four fields are not written to JSON.
 */
using SimpleJSON;

/// <summary>
/// Represents a <code>SoundEffect</code> in a <code>RectSceneShape</code>.
/// </summary>
public class SoundEffect : AddableClasses
{
    private string fileName = string.Empty;
    private bool inLoop;
    /// <summary>
    /// The delay is stored as a string and never parsed here; the empty default applies only under
    /// the parameterless constructor.
    /// </summary>
    private string delay = string.Empty;
    private int action;

    public SoundEffect(int id, int linkId, string text, int time,
                       ExtraParam extraparam, string type, string filename,
                       bool inloop, string del, int act)
        : base(id, linkId, text, time, extraparam, type)
    {
        this.fileName = filename;
        this.inLoop = inloop;
        this.delay = del;
        this.action = act;
    }

    public SoundEffect()
    {

    }

    public override JSONClass GetJson()
    {
        return base.GetJson();
    }

    public override bool isComplete()
    {
        return base.isComplete();
    }

    public string getFileName()
    {
        return fileName;
    }

    public void setFileName(string fileName)
    {
        this.fileName = fileName;
    }

    public bool isInLoop()
    {
        return inLoop;
    }

    public void setInLoop(bool inLoop)
    {
        this.inLoop = inLoop;
    }

    public string getDelay()
    {
        return delay;
    }

    public void setDelay(string delay)
    {
        this.delay = delay;
    }

    public int getAction()
    {
        return action;
    }

    public void setAction(int action)
    {
        this.action = action;
    }
}
