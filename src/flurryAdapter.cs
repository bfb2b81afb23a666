/*
 * Starts one analytics session in Start with the iOS and Android keys, turning on Android logging
 * first, and forwards event names; Instance points at the most recently enabled adapter.
 */
using Analytics;
using UnityEngine;

public class flurryAdapter : MonoBehaviour
{
    public string androidKey = "YOUR_FLURRY_ANDROID_API_KEY";
    public string iosKey;
    public static flurryAdapter Instance;

    private void OnEnable()
    {
        Instance = this;
    }

    private void Start()
    {
        FlurryAndroid.SetLogEnabled(true);
        Flurry.Instance.StartSession(iosKey, androidKey);
    }

    public void eventFlurry(string str)
    {
        Flurry.Instance.LogEvent(str);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
