/*
 * On Start, creates one item per letter in collectionPopUpScript.collThisRound, each showing that
 * letter's collected sprite. After 0.3 s it clears collThisRound and sends each item's image to
 * the itemsContainer child with the same name, moving and shrinking it to zero over 1 s and hiding
 * it after 2.9 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic; //List
using DG.Tweening;

public class CollectionInSummaryController : MonoBehaviour {
	public GameObject parentPanel;
	public GameObject itemPrefab;
	List<GameObject> items = new List<GameObject>();
	public GameObject itemsContainer;
	Transform collectionImagePos;

	// Use this for initialization
	void Start () {
		InstanciateItems(collectionPopUpScript.collThisRound);

		StartCoroutine (DelayToTransfer ());
	}

	IEnumerator DelayToTransfer()
	{
		yield return new WaitForSeconds(.3f);

		StartTrasfer ();
	}
	void InstanciateItems(string itemsInStr)
	{
		for (int i = 0; i < itemsInStr.Length; i++) 
		{
			GameObject item = Instantiate (itemPrefab) as GameObject;
			item.name = itemsInStr[i].ToString();
			item.transform.FindChild ("Image").GetComponentInChildren<Image> ().sprite = collectionPopUpScript.GetCollectedSprite(itemsInStr[i].ToString());
			item.transform.SetParent (parentPanel.gameObject.transform, false);
			items.Add (item);
		}
	}


	void  StartTrasfer()
	{
		collectionPopUpScript.collThisRound = string.Empty;
		for (int i = 0; i < items.Count; i++) {
			
			foreach (Transform child in itemsContainer.transform) {
				if (child.name == items [i].name) {

					collectionImagePos = child.transform;
					// VanishItem reads collectionImagePos before its first yield, and
					// StartCoroutine runs that part at once, so each item gets the target set just
					// before this call; an item with no matching child stays in place.
					StartCoroutine (VanishItem (items [i]));
					break;
				}
			}
		}
	}

	IEnumerator VanishItem(GameObject item)
	{

		item.transform.FindChild ("Image").GetComponentInChildren<Image> ().transform.DOMove (collectionImagePos.position,1);
		item.transform.FindChild ("Image").GetComponentInChildren<Image> ().transform.DOScale(Vector3.zero,1);

		yield return new WaitForSeconds (2.9f);

		item.transform.FindChild ("Image").GetComponentInChildren<Image> ().gameObject.SetActive (false);
		print ("transfer succesful of " + item.name);
	}

}
