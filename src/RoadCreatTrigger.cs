using UnityEngine;

public class RoadCreatTrigger : MonoBehaviour {

	public bool isTrigger = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider other)
    {
        // Fires once until OnLoadNextRoad re-arms it when the piece is reused.
        if (other.gameObject.layer == Data.self.playerLayer && !isTrigger)
        {
            EndLessModeMgr.Instance.OnLoadNextRoad();
            isTrigger = true;
        }
    }
}
