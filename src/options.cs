/*
 * Backs one answer button in a scene's choice list. Whoever creates it stores an index and display
 * text, and each selectOption variant passes both to one scene handler's Instance before calling
 * that handler's send. The variants differ only in which handler they target, so each button's
 * click must be bound to the variant for its scene.
 */
using UnityEngine;

public class options : MonoBehaviour
{
    /// <summary>
    /// Value handed to the handler as the selected option; it is set through setIndex before any
    /// select call.
    /// </summary>
    private int index;

    /// <summary>
    /// Answer text handed over along with the index.
    /// </summary>
    private string text;

    public int getIndex()
    {
        return index;
    }

    public void setIndex(int index)
    {
        this.index = index;
    }

    public string getText()
    {
        return text;
    }

    public void setText(string text)
    {
        this.text = text;
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Both values are stored on the handler before send, so send reads this button's choice rather
    /// than an earlier one.
    /// </summary>
    public void selectOption()
    {
        Debug.Log("select option==" + index);
        Debug.Log("select option==" + text);
        ChatHandler.Instance.setSelectedOption(index);
        ChatHandler.Instance.setSelectedText(text);
        ChatHandler.Instance.send();
    }

    /// <summary>
    /// Same three calls as selectOption, made on Overhandler's instance.
    /// </summary>
    public void selectOptionOver()
    {
        Debug.Log("select option==" + index);
        Debug.Log("select option==" + text);
        Overhandler.Instance.setSelectedOption(index);
        Overhandler.Instance.setSelectedText(text);
        Overhandler.Instance.send();
    }

    public void selectOptionRoom()
    {
        Debug.Log("select option==" + index);
        Debug.Log("select option==" + text);
        handlerRoom.Instance.setSelectedOption(index);
        handlerRoom.Instance.setSelectedText(text);
        handlerRoom.Instance.send();
    }

    public void selectOptionCoffeShop()
    {
        Debug.Log("select option==" + index);
        Debug.Log("select option==" + text);
        CoffeeShopHandler.Instance.setSelectedOption(index);
        CoffeeShopHandler.Instance.setSelectedText(text);
        CoffeeShopHandler.Instance.send();
    }

    /// <summary>
    /// Mission3Handler receives the same index, text and send sequence.
    /// </summary>
    public void selectOptionMission3Home()
    {
        Debug.Log("select option==" + index);
        Debug.Log("select option==" + text);
        Mission3Handler.Instance.setSelectedOption(index);
        Mission3Handler.Instance.setSelectedText(text);
        Mission3Handler.Instance.send();
    }

    public void selectOptionTrafficSignal()
    {
        Debug.Log("select option==" + index);
        Debug.Log("select option==" + text);
        TrafficSignalHandler.Instance.setSelectedOption(index);
        TrafficSignalHandler.Instance.setSelectedText(text);
        TrafficSignalHandler.Instance.send();
    }

    public void selectOptionCinemaHall()
    {
        Debug.Log("select option==" + index);
        Debug.Log("select option==" + text);
        CinemaHallHandler.Instance.setSelectedOption(index);
        CinemaHallHandler.Instance.setSelectedText(text);
        CinemaHallHandler.Instance.send();
    }

    public void selectOptionCarKiss()
    {
        Debug.Log("select option==" + index);
        Debug.Log("select option==" + text);
        CarKissHandler.Instance.setSelectedOption(index);
        CarKissHandler.Instance.setSelectedText(text);
        CarKissHandler.Instance.send();
    }

    /// <summary>
    /// RateUsHandler gets the identical sequence, so its send also reads the index and text just
    /// set.
    /// </summary>
    public void selectOptionRateUs()
    {
        Debug.Log("select option==" + index);
        Debug.Log("select option==" + text);
        RateUsHandler.Instance.setSelectedOption(index);
        RateUsHandler.Instance.setSelectedText(text);
        RateUsHandler.Instance.send();
    }
}
