/*
 * Builds a deck of enemy type codes from the weights in Balancing, then spawns enemies drawn from
 * it into three lanes. Start copies the lane positions from Controller.Instance, fills the deck,
 * places two enemies in different lanes and starts an announcement. Each announcement shows a dark
 * preview at a random lane and grows it over a delay that depends on how many enemies exist. It
 * then calls SpawnEnemy, which spawns that enemy and starts the next announcement, so a single
 * chain keeps running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyFactory : MonoBehaviour { // spawns enemy units

	public Grunt grunt;
	public Centaur centaur;
	public Troll troll;
	public Shaman shaman;
	public Sasquatch sasquatch;
	public Gnome gnome;
	public Vampire vampire;
	public Rogue rogue;

	/// <summary>
	/// Type codes 0 to 7, in the order the switch in RandomEnemy maps them; codes are removed as
	/// they are drawn.
	/// </summary>
	List<int> deck;
	int deckSize;

	public Vector3 leftSpawn;
	public Vector3 midSpawn;
	public Vector3 rightSpawn;
	public Vector3 enemySpawnOffset;

	float enemySpawnDelay;

	/// <summary>
	/// Lifts the preview above the enemy spawn point; the militia preview sits below its point
	/// instead.
	/// </summary>
	Vector3 announcerOffset;

	void Start(){

		announcerOffset = new Vector3(0f, 0.25f, 0f);

		leftSpawn = Controller.Instance.leftSpawn;
		midSpawn = Controller.Instance.midSpawn;
		rightSpawn = Controller.Instance.rightSpawn;
		enemySpawnOffset = Controller.Instance.enemySpawnOffset;

		enemySpawnDelay = Balancing.enemySpawnDelay;

		deck = new List<int>();
		deckSize = 50;
		CreateEnemyDeck();

		SpawnStartingEnemies();
	}

	/// <summary>
	/// For each of the eight types, the card count is its weight over enemyOccuranceSum times 50,
	/// rounded, plus a random -2 to 2. For example, weight 10 of sum 50 gives 10, then 8 to 12. A
	/// count at or below zero adds no cards, so the total varies around 50.
	/// </summary>
	void CreateEnemyDeck(){
		string deckDescription = "ENEMY DECK|";
		int variance = 2;
		int count = Mathf.RoundToInt((float)Balancing.GRUNT_occ / (float)Balancing.enemyOccuranceSum * deckSize);
		count += Random.Range(-variance, variance + 1);
		for (int i = 0; i < count; i++){
			deck.Add(0);
		}
		deckDescription += count + " grunts|";
		count = Mathf.RoundToInt((float)Balancing.CENTAUR_occ / (float)Balancing.enemyOccuranceSum * deckSize);
		count += Random.Range(-variance, variance + 1);
		for (int i = 0; i < count; i++){
			deck.Add(1);
		}
		deckDescription += count + " centaurs|";
		count = Mathf.RoundToInt((float)Balancing.TROLL_occ / (float)Balancing.enemyOccuranceSum * deckSize);
		count += Random.Range(-variance, variance + 1);
		for (int i = 0; i < count; i++){
			deck.Add(2);
		}
		deckDescription += count + " trolls|";
		count = Mathf.RoundToInt((float)Balancing.SHAMAN_occ / (float)Balancing.enemyOccuranceSum * deckSize);
		count += Random.Range(-variance, variance + 1);
		for (int i = 0; i < count; i++){
			deck.Add(3);
		}
		deckDescription += count + " shamans|";
		count = Mathf.RoundToInt((float)Balancing.SASQUATCH_occ / (float)Balancing.enemyOccuranceSum * deckSize);
		count += Random.Range(-variance, variance + 1);
		for (int i = 0; i < count; i++){
			deck.Add(4);
		}
		deckDescription += count + " sasquatches|";
		count = Mathf.RoundToInt((float)Balancing.GNOME_occ / (float)Balancing.enemyOccuranceSum * deckSize);
		count += Random.Range(-variance, variance + 1);
		for (int i = 0; i < count; i++){
			deck.Add(5);
		}
		deckDescription += count + " gnomes|";
		count = Mathf.RoundToInt((float)Balancing.VAMPIRE_occ / (float)Balancing.enemyOccuranceSum * deckSize);
		count += Random.Range(-variance, variance + 1);
		for (int i = 0; i < count; i++){
			deck.Add(6);
		}
		deckDescription += count + " vampires|";
		count = Mathf.RoundToInt((float)Balancing.ROGUE_occ / (float)Balancing.enemyOccuranceSum * deckSize);
		count += Random.Range(-variance, variance + 1);
		for (int i = 0; i < count; i++){
			deck.Add(7);
		}
		deckDescription += count + " rogues|";
		Debug.Log(deckDescription);
	}

	public void SpawnStartingEnemies(){

		// Lane is rerolled until it differs from secondLane, so the two starting enemies never
		// share a lane.
		int lane = Random.Range(0, 3);
		int secondLane = Random.Range(0, 3);
		while (lane == secondLane){
			lane = Random.Range(0, 3);
		}
		SpawnRandomEnemy(lane);
		SpawnRandomEnemy(secondLane);

		StartCoroutine(EnemyAnnouncement());
	}

	public void SpawnRandomEnemy(){
		int lane = Random.Range(0, 3);
		SpawnRandomEnemy(lane);
	}

	public void SpawnRandomEnemy(int lane){

		// Lanes 0, 1 and 2 are left, middle and right; any other value spawns nothing and draws no
		// card.
		switch(lane){
			case 0:
				Instantiate(RandomEnemy(), leftSpawn + enemySpawnOffset, Quaternion.identity);
				break;
			case 1:
				Instantiate(RandomEnemy(), midSpawn + enemySpawnOffset, Quaternion.identity);
				break;
			case 2:
				Instantiate(RandomEnemy(), rightSpawn + enemySpawnOffset, Quaternion.identity);
				break;
		}
	}

	public void SpawnEnemy(int lane, Enemy e){

		switch(lane){
			case 0:
				Instantiate(e, leftSpawn + enemySpawnOffset, Quaternion.identity);
				break;
			case 1:
				Instantiate(e, midSpawn + enemySpawnOffset, Quaternion.identity);
				break;
			case 2:
				Instantiate(e, rightSpawn + enemySpawnOffset, Quaternion.identity);
				break;
		}
		// Each call starts a new announcement, and that announcement calls back here, which keeps
		// the chain going.
		StartCoroutine(EnemyAnnouncement());
	}

	/// <summary>
	/// Lane and enemy are chosen before the wait, so the preview shows exactly what will spawn and
	/// where.
	/// </summary>
	IEnumerator EnemyAnnouncement(){
		int lane = Random.Range(0, 3);
		Enemy e = RandomEnemy();

		GameObject announcer = new GameObject();
		announcer.transform.SetParent(null);
		switch(lane){
			case 0:
				announcer.transform.position = leftSpawn + enemySpawnOffset + announcerOffset;
				break;
			case 1:
				announcer.transform.position = midSpawn + enemySpawnOffset + announcerOffset;
				break;
			case 2:
				announcer.transform.position = rightSpawn + enemySpawnOffset + announcerOffset;
				break;
		}
		
		announcer.transform.localScale = new Vector3(0f, 0f, 1f);
		SpriteRenderer renderer = announcer.AddComponent<SpriteRenderer>();
		renderer.sprite = e.GetComponent<SpriteRenderer>().sprite;
		// Halving Color.grey gives (0.25, 0.25, 0.25, 0.5); resetting alpha to 1 makes an opaque
		// dark silhouette.
		renderer.color = Color.grey / 2f;
		Color c = renderer.color;
		c.a = 1f;
		renderer.color = c;

		float multiplier = 1f;
		// The wait is shorter when there are fewer enemies: 0 or 1 enemies give 0.5, 2 give 0.75,
		// 3 give 0.85, 4 give 0.9, 5 to 7 keep 1, 8 or 9 give 1.1, and 10 or more give 1.25.
		int enemyCount = FindObjectsOfType<Enemy>().Length;
		if (enemyCount < 2){
			multiplier = 0.5f;
		}
		else if (enemyCount < 3){
			multiplier = 0.75f;
		}
		else if (enemyCount < 4){
			multiplier = 0.85f;
		}
		else if (enemyCount < 5){
			multiplier = 0.9f;
		}
		else if (enemyCount > 9){
			multiplier = 1.25f;
		}
		else if (enemyCount > 7){
			multiplier = 1.1f;
		}
		// For example, a 4 s delay with 3 enemies gives 3.4 s, grown in steps of 0.34 s.
		float timer = enemySpawnDelay * multiplier;
		float counter = 0f;
		int steps = 10;
		float startingScale = 0.75f;
		while (counter < timer){
			yield return new WaitForSeconds(timer / steps);
			counter += timer / steps;
			// Equals 0.75 plus 0.25 times progress: 0.775 after the first step and 1.0 at the end.
			// The preview stays at zero scale until the first step.
			float scale = counter / timer + startingScale - (startingScale * counter / timer);
			announcer.transform.localScale = new Vector3(scale, scale, 1f);
		}
		Destroy(announcer);
		SpawnEnemy(lane, e);
	}
	
	/// <summary>
	/// Weighted pick along cumulative weights. With weights 5, 3, 2, a roll of 7 passes 5 and stops
	/// at 8, giving index 1. Only indices 0 to 3 have their own case; any other index returns the
	/// grunt.
	/// </summary>
	public Enemy RandomEnemyFromOccuranceValues(){

		int randomNumber = Random.Range(1, Balancing.enemyOccuranceSum + 1);
		int enemyType = 0;
		int cumulativeSum = 0;

		for (int i = 0; i < Balancing.enemyOccurances.Length; i++){
			cumulativeSum += Balancing.enemyOccurances[i];
			if (randomNumber <= cumulativeSum){
				enemyType = i;
				break;
			}
		}
		switch(enemyType){
			case 0:
				return grunt;
			case 1:
				return centaur;
			case 2:
				return troll;
			case 3:
				return shaman;
			default:
				return grunt;
		}
	}

	public Enemy RandomEnemy(){

		// Draws uniformly without replacement. Refilling right after the last card keeps the deck
		// non-empty for the next call.
		int randomIndex = Random.Range(0, deck.Count);
		int randomValue = deck[randomIndex];
		deck.RemoveAt(randomIndex);

		if (deck.Count == 0){
			CreateEnemyDeck();
		}

		switch(randomValue){
			case 0:
				return grunt;
			case 1:
				return centaur;
			case 2:
				return troll;
			case 3:
				return shaman;
			case 4:
				return sasquatch;
			case 5:
				return gnome;
			case 6:
				return vampire;
			case 7:
				return rogue;
			default:
				return grunt;
		}
	}

}
