/*
 * Marks the level won the first time a Player on the player layer enters this trigger, showing the
 * win panel if one exists; each enable re-arms it.
 */
using UnityEngine;

public class WinPoint : MonoBehaviour {

	// Use this for initialization
	bool isCollider;
	void Start () {
	}
	void OnEnable()
	{
		isCollider = false;
	}
	void OnTriggerEnter(Collider other)
	{
		if(isCollider)
		{
			return;
		}
		if(other.gameObject.layer == Data.self.playerLayer && other.GetComponent<Player>() != null)
		{
			Data.self.isGameWin = true;
            if ((bool)GamePanel.self)
            {
                GamePanel.self.showGameWin();
            }
			isCollider = true;
		}

	}
}
