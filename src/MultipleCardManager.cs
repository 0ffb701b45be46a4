/*
 * Handles two card clones inside one panel. The loadCard coroutine spawns both from cardPrefab 0.2
 * s apart, the first at the visible spot and the second far below it. The two button handlers swap
 * which card sits at posInsideGame and which at posOutSide; both handlers need card1 and card2 set
 * first. Start only prints two fixed strings.
 */
using UnityEngine;
using System.Collections;

public class MultipleCardManager : MonoBehaviour {

    public  static int nCardSelected;

    public GameObject cardPanel;

    public GameObject cardPrefab;

    public GameObject card1;
    public GameObject card2;

    private Vector3 posInsideGame = new Vector3(156.45f, 16f, 0f);
    private Vector3 posOutSide = new Vector3(156.45f, -500f, 0f);


    // Use this for initialization
    void Start()
    {
        print("Woohoo");
        print("nCardSelected");

    }

    IEnumerator loadCard()
    {
        yield return new WaitForSeconds(0.2f);

        var pos = new Vector3(156.45f, 16f, 2f);

        card1 = Instantiate(cardPrefab,pos, cardPanel.transform.rotation) as GameObject;

        card1.transform.SetParent(cardPanel.transform, false);

        yield return new WaitForSeconds(0.2f);

        pos = new Vector3(156.45f, -504f, 2f);

        card2 = Instantiate(cardPrefab, pos, cardPanel.transform.rotation) as GameObject;
        card2.transform.SetParent(cardPanel.transform, false);

    }

    public void OnClickBtnCard1()
    {
        // Lerp with t = 1 returns its end point, so each card jumps straight to its place.
        card1.transform.localPosition = Vector3.Lerp(posOutSide,posInsideGame, 1);
        card2.transform.localPosition = Vector3.Lerp(posInsideGame, posOutSide, 1);
    }
    public void OnClickBtnCard2()
    {
        card2.transform.localPosition = Vector3.Lerp(posOutSide, posInsideGame, 1);
        card1.transform.localPosition = Vector3.Lerp(posInsideGame, posOutSide, 1);
    }

    void Update()
    {
    }
}
