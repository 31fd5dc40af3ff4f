/*
 * Clones each tank's world model into its UI slot on Awake, and on request activates only the
 * chosen UI slot and puts that role's model in its standing pose.
 */
using UnityEngine;

public class ShowTanks : MonoBehaviour {
	public Transform[] uiTanks; //ui
	private Transform[] tanks = new Transform[Data.MaxPlayer]; //world
	public Transform[] tanksItem;
	public Transform cameraTF;
	private int roleI = 0;
	
	private void Awake()
	{
		CloneRole();
	}
	private void CloneRole()
	{
		// Indexes tanks and tanksItem by every index of UiRole_Tank, so both must be at least that
		// long.
		for(int i = 0; i < Data.self.UiRole_Tank.Length; i++)
		{
			tanks[i] = Instantiate(Data.self.UiRole_Tank[i]);
			tanks[i].SetParent(tanksItem[i], false);
		}
	}
	public void showTanks(int roleI)
	{
		hideTanks();
		uiTanks[roleI].gameObject.SetActive(true);
		tanks[roleI].GetComponent<UiRole>().showRoleStand();
	}
	private void hideTanks()
	{
		for(int i = 0; i < uiTanks.Length; i ++)
		{
			uiTanks[i].gameObject.SetActive(false);
		}
	}
}
