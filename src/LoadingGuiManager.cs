/*
 * Shows the story panel with an intro line, then after 1.5 seconds swaps in a message chosen by
 * the caller's value, and hides the panel 2.5 seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class LoadingGuiManager : MonoBehaviour {
    public GameObject storyUi;

    // Use this for initialization
    void Start () {
	
	}

    /// <summary>
    /// A val of 0 shows the PowerUp tip; any other value shows the continuation line.
    /// </summary>
    public void LoadStoryData(int val)
    {
        print("---Story data in LoadingGui from LoadingGuiManager ");
        storyUi.SetActive(true);
        storyUi.GetComponentInChildren<Text>().text = "You are now seeing our story.";

        if (val == 0) {
            StartCoroutine(SetStoryText(storyUi, "Remember to use the PowerUp's to get more Bingo's"));
        } else {
            StartCoroutine(SetStoryText(storyUi, "Our story will continue..."));
        }
            
    }

    IEnumerator SetStoryText(GameObject go, string storyLines)
    {
        yield return new WaitForSeconds(1.5f);

        // Unity's object truth test skips the update if the panel was destroyed during the wait;
        // the same test guards the hide below.
        if (go) {
            Text txt = go.GetComponentInChildren<Text>();
            if (txt) {
                txt.text = storyLines;
            }
        }
    
        yield return new WaitForSeconds(2.5f);

        if (go) {
            go.SetActive(false);
        }
    }
}
