/*
 * When enabled, tells TadoGameHandler whether Chiku looks at Mellerex, using its static Instance
 * or, when that is null, the component on tadoMiniGameObj.
 */
using UnityEngine;

public class ChikuLookAtMellerex : MonoBehaviour {
    public GameObject tadoMiniGameObj;
    public bool isLookingAtMellerex;

    void OnEnable () {
		if(TadoGameHandler.Instance == null)
		{
            
            tadoMiniGameObj.GetComponent<TadoGameHandler>().LookingAtMellerex(isLookingAtMellerex);
            return;
		}
        TadoGameHandler.Instance.LookingAtMellerex(isLookingAtMellerex);
    }
}
