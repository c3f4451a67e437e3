/*
 * Keeps a chain of militia spawns going. Start spawns one militia in a random lane, and each spawn
 * starts an announcement. The announcement shows a dark preview below a random lane, grows it over
 * Balancing.militiaSpawnDelay, then spawns there and starts the next announcement.
 */
using UnityEngine;

public class MilitiaFactory : MonoBehaviour { // spawns allied units

	public Militia militia;

	Vector3 announcerOffset;

	void Start(){
		announcerOffset = new Vector3(0f, -0.25f, 0f);
		SpawnMilitia();
	}

	public void SpawnMilitia(){
		int lane = Random.Range(0, 3);
		SpawnMilitia(lane);
	}

	public void SpawnMilitia(int lane){

		switch(lane){
			case 0:
				// Militia appear at the bare lane point, without the enemy offset. Lanes outside 0
				// to 2 place no unit but still start an announcement.
				Instantiate(militia, Controller.Instance.leftSpawn, Quaternion.identity);
				break;
			case 1:
				Instantiate(militia, Controller.Instance.midSpawn, Quaternion.identity);
				break;
			case 2:
				Instantiate(militia, Controller.Instance.rightSpawn, Quaternion.identity);
				break;
		}
		StartCoroutine(MilitiaAnnouncement());
	}

	System.Collections.IEnumerator MilitiaAnnouncement(){

		int lane = Random.Range(0, 3);

		GameObject announcer = new GameObject();
		announcer.transform.SetParent(null);
		switch(lane){
			case 0:
				announcer.transform.position = Controller.Instance.leftSpawn + announcerOffset;
				break;
			case 1:
				announcer.transform.position = Controller.Instance.midSpawn + announcerOffset;
				break;
			case 2:
				announcer.transform.position = Controller.Instance.rightSpawn + announcerOffset;
				break;
		}
		
		announcer.transform.localScale = new Vector3(0f, 0f, 1f);
		SpriteRenderer renderer = announcer.AddComponent<SpriteRenderer>();
		renderer.sprite = militia.GetComponent<SpriteRenderer>().sprite;
		renderer.color = Color.grey / 2f;
		Color c = renderer.color;
		c.a = 1f;
		renderer.color = c;

		float timer = Balancing.militiaSpawnDelay;
		float counter = 0f;
		int steps = 10;
		float startingScale = 0.75f;
		while (counter < timer){
			yield return new WaitForSeconds(timer / steps);
			counter += timer / steps;
			// Same growth as the enemy preview: 0.75 plus 0.25 times progress, reaching 1.0 when
			// the delay ends.
			float scale = counter / timer + startingScale - (startingScale * counter / timer);
			announcer.transform.localScale = new Vector3(scale, scale, 1f);
		}
		Destroy(announcer);
		SpawnMilitia(lane);
	}
}
