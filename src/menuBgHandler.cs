/*
 * Keeps a UI Image showing a landscape or portrait sprite, both loaded from Resources in Start, by
 * re-checking the screen's shape every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class menuBgHandler : MonoBehaviour
{
    private Image image;

    private Sprite landscapeImage;
    private Sprite portraitImage;
    private RectTransform rect;

    private void Start()
    {
        try
        {
            landscapeImage = Resources.Load<Sprite>("Images/landscape");
            portraitImage = Resources.Load<Sprite>("Images/portrait");
            image = GetComponent<Image>();
            rect = GetComponent<RectTransform>();
            ChangeImage();
        }
        catch (UnityException e)
        {
            Debug.Log(e.Message);
        }
    }

    private void Update()
    {
        ChangeImage();
    }

    public void ChangeImage()
    {
        // Only a strictly wider screen counts as landscape; a square one, such as 1080 by 1080,
        // gets the portrait sprite.
        if (Screen.width > Screen.height)
        {
            image.sprite = landscapeImage;
        }
        else
        {
            image.sprite = portraitImage;
        }
    }
}
