/*
 * Streams level chunks. It spawns a random obstacle prefab at the current end point, starting from
 * StartWay's, then moves the end point to that chunk's own EndPoint. Only the two newest chunks
 * are kept. A spawn happens 2 seconds after enabling and whenever the player gets within 20 units
 * of the end.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolCreator : MonoBehaviour {

	public static PoolCreator Init;

	public GameObject[] enemyToInstants;

	public GameObject[] obstacleToInstant;

	private Vector3 getEndPosition;
	private List<GameObject> obstacleCreated = new List<GameObject>();

	void Awake() {
		Init = this;
	}

	void OnEnable() {
		getEndPosition = GameObject.Find("StartWay/EndPoint").transform.position;
		Invoke("InstantObstacle",2.0f);
	}

	// Update is called once per frame
	void Update () {
		if(MainCharacter.init.GetPosition().x > getEndPosition.x - 20) {
			InstantObstacle();
		}
	}

	void InstantObstacle() {
		GameObject temp = Instantiate(obstacleToInstant[Random.Range(0,obstacleToInstant.Length)], new Vector3(getEndPosition.x, -2.8f, 0), Quaternion.identity) as GameObject;
		getEndPosition = temp.transform.FindChild("EndPoint").position;
		obstacleCreated.Add(temp);
		// When a third chunk is added, the oldest is destroyed and dropped from the front.
		if(obstacleCreated.Count > 2) {
			Destroy(obstacleCreated[0]);
			obstacleCreated.RemoveAt(0);
		}
	}
}
