/*
 * Each time the panel is enabled, it fills five child buttons with the five icon-and-link pairs in
 * a random, non-repeating order.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoreGameHandler : MonoBehaviour {

    public List<string> lstURL;
    public List<Sprite> lstIcon;
    private int rand;
    private List<int> lstContain = new List<int>();

    private void OnEnable()
    {
        lstContain.Clear();
        for (int i = 0; i < 5; i++)
        {
            rand = Random.Range(0, 5);
            // Redraws until an unused index comes up, so lstContain ends as a shuffle of 0 to 4;
            // both lists need at least five entries.
            while(lstContain.Contains(rand))
            {
                rand = Random.Range(0, 5);
            }
            lstContain.Add(rand);
            transform.GetChild(i).GetComponent<ButtonGameHandler>().Init(lstIcon[rand], lstURL[rand]);
        }
        
    }

    

    void Update () {
	
	}
}
