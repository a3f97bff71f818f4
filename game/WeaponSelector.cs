/*
 * Swaps the player's weapon from the selection menu and then leaves the menu for play. Each select
 * method destroys the current object tagged WEAPON, instantiates its own prefab at
 * WEAPONSPAWNPOINT, then calls SPAWN to hand control to gameplay and DESTRUCT to clear
 * LEVEL-tagged objects. SPAWN depends on Balken, which Update refreshes every frame from the Panel
 * tag, and on an INPUT_n_VIEW_MANAGER component on this same GameObject.
 */
using UnityEngine;

[System.Serializable]
public class WeaponSelector : MonoBehaviour {
	public Transform WEAPONSPAWNPOINT;
	public GameObject Menu;
	public Camera MenuCamera;
	public Camera CustomCamera;
	public GameObject DOME;
	public PanelControler FrameControl;
	public Transform M4Prefab;
	public Transform M16Prefab;
	public Transform MP5Prefab;
	public Transform Ak47Prefab;
	public Transform Fn2000Prefab;
	public Transform Steyer;
	public Transform AShotgun;
	public Transform PoliceShotgun;
	public Transform MAC10;
	public Transform P90Prefab;
	public Transform Tec9Prefab;
	public Transform Rpg7Prefab;
	public Transform MissileLauncher;
	public Transform Compact;
	public Transform Glock17;
	public Transform Glock19;
	public Transform Glock35;
	public Transform Makarov;
	public GameObject Balken;
	public GameObject Mask;
	public PanelControler Spawner;

	void Update(){
		// Found again every frame so SPAWN uses the current Panel object; if none carries the tag,
		// Balken becomes null and SPAWN throws.
		Balken = GameObject.FindGameObjectWithTag("Panel");
	}

	public void SelectGlock17(){

		// FindWithTag returns one object, so if several carry WEAPON only one is removed. Destroy
		// is deferred to the end of the frame, so lookups of that tag later in this frame may
		// still find the old weapon.
		Destroy(GameObject.FindWithTag("WEAPON"));
		// The new instance copies the spawn point's world position and rotation but is not
		// parented to it.
		Instantiate (Glock17, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
		SPAWN();
		DESTRUCT();
	}
	
	/// <summary>
	/// Every select method below repeats these four steps with a different prefab; a new weapon
	/// needs a prefab field and a method of the same form.
	/// </summary>
	public void SelectGlock19(){
		
		Destroy(GameObject.FindWithTag("WEAPON"));
		Instantiate (Glock19, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
		SPAWN();
		DESTRUCT();
	}
	
	public void SelectGlock35(){
		
		Destroy(GameObject.FindWithTag("WEAPON"));
		Instantiate (Glock35, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
		SPAWN();
		DESTRUCT();
	}
	
	public void MAKAROV(){
		
		Destroy(GameObject.FindWithTag("WEAPON"));
		Instantiate (Makarov, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
		SPAWN();
		DESTRUCT();
	}
	
	public void SelectMac10(){
		
		Destroy(GameObject.FindWithTag("WEAPON"));
		Instantiate (MAC10, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
		SPAWN();
		DESTRUCT();
	}
	
	public void SelectRpg7(){
		
		Destroy(GameObject.FindWithTag("WEAPON"));
		Instantiate (Rpg7Prefab, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
		SPAWN();
		DESTRUCT();
	}
	
	public void SelectM4(){
		
		Destroy(GameObject.FindWithTag("WEAPON"));
		Instantiate (M4Prefab, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
		SPAWN();
		DESTRUCT();
	}
	
	public void SelectMp5(){
		
		Destroy(GameObject.FindWithTag("WEAPON"));
		Instantiate (MP5Prefab, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
		SPAWN();
		DESTRUCT();
	}
	
	public void SelectAk47(){
		
		Destroy(GameObject.FindWithTag("WEAPON"));
		Instantiate (Ak47Prefab, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
		SPAWN();
		DESTRUCT();
	}
	
	public void SelectFn2000(){
		
		Destroy(GameObject.FindWithTag("WEAPON"));
		Instantiate (Fn2000Prefab, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
		SPAWN();
		DESTRUCT();
	}
	
	public void STEYER_AUG(){
		
		Destroy(GameObject.FindWithTag("WEAPON"));
		Instantiate (Steyer, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
		SPAWN();
		DESTRUCT();
	}
	
	public void PUMP_ACTION(){
		
		Destroy(GameObject.FindWithTag("WEAPON"));
		Instantiate (PoliceShotgun, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
		SPAWN();
		DESTRUCT();
	}
	
	public void FN_TACTICAL(){
		
		Destroy(GameObject.FindWithTag("WEAPON"));
		Instantiate (AShotgun, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
		SPAWN();
		DESTRUCT();
	}
	
	public void SelectM16(){
		
		Destroy(GameObject.FindWithTag("WEAPON"));
		Instantiate (M16Prefab, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
		SPAWN();
		DESTRUCT();
	}
	
	public void SelectP90(){
		
		Destroy(GameObject.FindWithTag("WEAPON"));
		Instantiate (P90Prefab, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
		SPAWN();
		DESTRUCT();
	}
	
	public void M_LAUNCHER(){
		
		Destroy(GameObject.FindWithTag("WEAPON"));
		Instantiate (MissileLauncher, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
		SPAWN();
		DESTRUCT();
	}
	
	public void SelectTec9(){
		
		Destroy(GameObject.FindWithTag("WEAPON"));
		Instantiate (Tec9Prefab, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
		SPAWN();
		DESTRUCT();
	}
	
	public void COMPACT(){
		
		Destroy(GameObject.FindWithTag("WEAPON"));
		Instantiate (Compact, WEAPONSPAWNPOINT.transform.position, WEAPONSPAWNPOINT.transform.rotation);
		SPAWN();
		DESTRUCT();
	}
	
	public void SPAWN() {

		// The component is read from the current Balken on each call, replacing whatever
		// FrameControl held from the Inspector.
		FrameControl = (PanelControler)Balken.GetComponent(typeof(PanelControler));
		FrameControl.Menu=true;
		FrameControl.SelectionDone=true;
		((INPUT_n_VIEW_MANAGER)GetComponent(typeof(INPUT_n_VIEW_MANAGER))).enableFireControl();
		((INPUT_n_VIEW_MANAGER)GetComponent(typeof(INPUT_n_VIEW_MANAGER))).enableVIEWCam();
		((INPUT_n_VIEW_MANAGER)GetComponent(typeof(INPUT_n_VIEW_MANAGER))).disableMENUCam();
		((INPUT_n_VIEW_MANAGER)GetComponent(typeof(INPUT_n_VIEW_MANAGER))).CAMLOOK();
		// Deactivates the menu and all its children after the manager calls above have run.
		Menu.SetActiveRecursively(false);
		DOME.SetActiveRecursively(true);
		
	}
	
	/// <summary>
	/// Removes everything tagged "LEVEL".
	/// </summary>
	public void DESTRUCT () {

		// Destroy is deferred, so LEVEL objects vanish at the end of the frame; with none tagged
		// the loop does nothing.
		foreach(GameObject level in GameObject.FindGameObjectsWithTag("LEVEL")){
			Destroy(level);
		}
	}
}
