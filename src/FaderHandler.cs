/*
 * Starts a half-second scene fade through a static instance set on each enable, while SetScene
 * advances a mission step and re-arms the fade.
 */
using UnityEngine;

public class FaderHandler : MonoBehaviour
{
    public static FaderHandler instance;
    public Texture atexture;
    public bool istrue;
    public string scene;
    public Color myColor;
    public bool isfader;

    private void OnEnable()
    {
        instance = this;
    }

    public void receiveScenChanger(string text)
    {
        if (!istrue)
        {
            // Set first so repeated requests are ignored until SetScene clears it.
            istrue = true;

            Initiate.Fade(scene, myColor, 0.5f, atexture, text);
            
            
        }
        
    }
   

    public void readAfetrFader(shapeHandler chat)
    {

            setnextShpeFromSceneChanger();
        
    }

    public void SetScene()
    {
        startMissions.instance.HandleMissionThreeSubMission();

        istrue = false;
        isfader = true;
       
    }

    public void setnextShpeFromSceneChanger()
    {
        
    }
}
