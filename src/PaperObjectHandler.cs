/*
 * Plays the paper's throw clip for a numbered door; when OnAnimationComplete runs, the mini-game
 * judges the throw before the reset clip plays.
 */
using UnityEngine;

public class PaperObjectHandler : MonoBehaviour
{
    private Animation animComponent;

    // Use this for initialization
    void OnEnable()
    {
        animComponent = GetComponent<Animation>();
    }

    public void SetClipAndPlay(int clipIndex)
    {
        // Door 2, for example, selects the clip named PaperTossDoor2.
        animComponent.Play("PaperTossDoor"+clipIndex);
    }

    public void OnAnimationComplete()
    {
        PaperTossMiniGameHandler.Instance.CheckWinOrLose();
        animComponent.Play("ResetPosition");
    }
}
