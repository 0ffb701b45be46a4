using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A floating score: shows "+scoretoShow" at txtBxSpawnPosition, rises speedY units a second and
/// is destroyed after destroyTime seconds.
/// </summary>
public class scoreTextEffect : MonoBehaviour
{
	public Vector3 txtBxSpawnPosition;
	public float destroyTime = 2f;
	public int scoretoShow;
	public float speedY = 1f;

	void Start()
	{
		transform.position = txtBxSpawnPosition;
		Text txt = GetComponentInChildren<Text>();
		if (txt)
		{
			txt.text = "+" + scoretoShow;
		}
		Destroy(gameObject, destroyTime);
	}

	void Update()
	{
		Vector3 pos = transform.position;
		transform.position = new Vector3(pos.x, pos.y + speedY * Time.deltaTime, pos.z);
	}
}
