/*
 * Shows StartGame.totalCurrency in a text field each frame; CostCal adds an amount only while that
 * total is above zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class PKPCheat : MonoBehaviour
{

    public Text currencyText;

    void Start()
    {
        
    }

    void Update()
    {
        currencyText.text=StartGame.totalCurrency.ToString();
    }

    public void CostCal(int amt){
        if(StartGame.totalCurrency>0){
            StartGame.totalCurrency+=amt;
        }
    }
}
