/*
 * Holds a dialogue line of a scene: a dialogue kind, a spot id, a spot mapping and a voice-over
 * name on top of the shared element state. GetJson and SetJson map these four fields to and from
 * fixed JSON keys, so both must use the same key names for a round trip to restore them.
 */
using SimpleJSON;

/// <summary>
/// Represents a dialog element in a <code>RectSceneShape</code>.
/// In GAZE players act according to dialogs who are led by 
/// specific spots.
/// </summary>
public class Dialogue : AddableClasses
{
    public int typeOfDialog;
    /// <summary>
    /// Numeric kinds 0, 1 and 2 for typeOfDialog; the constructor and SetJson accept any int
    /// without checking it against these.
    /// </summary>
    public static int DEFAULT = 0;
    public static int THINK = 1;
    public static int NOICE = 2;

    private string spotId = string.Empty;
    private string voiceOver = string.Empty;
    private string spotMapping = string.Empty;

    public Dialogue(int id, int linkId, string text, int time,
                    ExtraParam extraparam, string type, int typeofdialog,
                    string spotid, string spotmapping, string voiceover)
        : base(id, linkId, text, time, extraparam, type)
    {
        typeOfDialog = typeofdialog;
        spotId = spotid;
        spotMapping = spotmapping;
        voiceOver = voiceover;
    }

    public Dialogue()
    {

    }

    public override bool isComplete()
    {
        return base.isComplete();
    }

    /// <summary>
    /// Writes the dialogue's own fields under the keys the story files use.
    /// </summary>
    public override JSONClass GetJson()
    {
        // The base returns null, so a fresh JSONClass is created; if a base ever returns an
        // object, these keys are added to it.
        JSONClass json = base.GetJson() ?? new JSONClass();
        json.Add("typeOfDialog", new JSONData(typeOfDialog));
        json.Add("spotId", new JSONData(spotId));
        json.Add("spotMapping", new JSONData(spotMapping));
        // The key is lower-case voiceover while the field is voiceOver; SetJson reads the same
        // key.
        json.Add("voiceover", new JSONData(voiceOver));
        return json;
    }

    public override void SetJson(JSONClass json)
    {
        base.SetJson(json);
        // base.SetJson runs first and reads nothing; the four fields are then overwritten from the
        // keys GetJson writes.
        typeOfDialog = json["typeOfDialog"].AsInt;
        spotId = json["spotId"];
        spotMapping = json["spotMapping"];
        voiceOver = json["voiceover"];
    }

    public string getSpotId()
    {
        return spotId;
    }

    public string getSpotMappingId()
    {
        return spotMapping;
    }

    public int getTypeOfDialog()
    {
        return typeOfDialog;
    }

    public string getVoiceOver()
    {
        return voiceOver;
    }


}
