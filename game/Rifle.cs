/*
 * Runs a rifle from input each frame: firing up to maxShoot shots, reloading, toggling a scope
 * camera and clearing bullet marks. Update allows each action only when its busy flags are set,
 * and starts a coroutine that sets the flags again when it finishes. Update's raycast supplies the
 * point and surface that Shoot uses for its decal.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Rifle : MonoBehaviour {

public int maxShoot = 2;
public GameObject gilza;

public int CurrentShoot;
     public float SniperModeSensitivity = 0.25f;
     public GameObject cam;
     public GameObject cam2;

 /// <summary>
 /// Number of the next shot. With maxShoot 2, shots 1 and 2 fire, and then 3 blocks firing until
 /// Reload sets it back to 1.
 /// </summary>
 private int bullet = 1;
 private bool ShootFlag = true;
 private bool ReloadFlag = true;
 private bool SnipFlag = true;
 private GameObject shoot;
 public GameObject StartPoint;
 public RaycastHit hit;
 public Transform decal;
 private Vector3 decalPos;
 private Transform Parent;
 public MouseLook MouseLookScript;
 [System.NonSerialized]
 public static bool SnipFlag2 = true;

 public void Update() 
 {
	if (bullet <= maxShoot)
	{
	 if(Input.GetButton("Fire1"))
	 {
	   if (ShootFlag && ReloadFlag)
	   {
	    ShootFlag = false;
	    StartCoroutine(Shoot());
	   }
	 }
	}

	if(ReloadFlag)
	{
     if (ShootFlag)
	 {
      if (Input.GetKey(KeyCode.R))
	  {
	   ReloadFlag = false;
	   StartCoroutine(Reload());
	  }
     }
	}

	if(SnipFlag)
	{
	 if (ShootFlag)
	 {
	  if (ReloadFlag)
	  {
       if (Input.GetButton("Fire2") || Input.GetKey(KeyCode.Z))
	   {
	   SnipFlag = false;
	      GameObject player;
          player = GameObject.FindWithTag("Player");
          MouseLookScript = player.GetComponent("MouseLook") as MouseLook;
           // The flag is read before Snipp flips it, so true here means the scope is being entered
           // and sensitivity drops.
           if (SnipFlag2 == true)
           {
              Debug.Log("Sniper mode");
              MouseLookScript.sensitivityX = SniperModeSensitivity;
              MouseLookScript.sensitivityY = SniperModeSensitivity;
           }
              if (SnipFlag2 == false)
              {
              Debug.Log("Normal mode");
              MouseLookScript.sensitivityX = 5;
              MouseLookScript.sensitivityY = 5;
              }
	   StartCoroutine(Snipp());
	   }
      }
     }
    }
	
	if (Input.GetKey(KeyCode.T))
	{
	   Object[] decals = GameObject.FindGameObjectsWithTag("Decal");    
       for( int i=0; i<decals.Length; ++i)
       {
	    Destroy(decals[i]);
	   }
	}

	// Runs every frame; a miss clears Parent, so a shot that hits nothing leaves no mark.
	Vector3 fwd = StartPoint.transform.TransformDirection(Vector3.forward);
 	if(Physics.Raycast(StartPoint.transform.position, fwd, out hit, 100)) 
    {
     decalPos = hit.point;
     Parent = hit.collider.transform;
	} 
	else Parent = null;

 }



 public IEnumerator Shoot()
 {
  animation.Play("shoot");
  shoot.active = true;
  yield return new WaitForSeconds (0.03f);
  shoot.active = false;
  Transform clone;
  if (Parent)
  {
  clone = Instantiate(decal, decalPos, Parent.rotation) as Transform;
  clone.transform.parent = Parent;
  clone.tag = "Decal";
  }
  GameObject.FindWithTag("RifleShot").audio.Play();

  yield return new WaitForSeconds (animation["shoot"].length - 0.1f);
  
     bool wasScoped = false;
     // Leaves the scope for the bolt cycle and returns to it later; clearing SnipFlag stops Update
     // from toggling it meanwhile.
     if (SnipFlag2 == false)
	 {
	 wasScoped = true;
	 SnipFlag = false;
	 StartCoroutine(Snipp());
	 }
	 
	// Only shots before the last play the bolt cycle with gilza shown; the last shot leaves that
	// to Reload.
	if (bullet != maxShoot)
	{
	GameObject.FindWithTag("RifleReload").audio.Play();
	animation.Play("onlyrel");
	yield return new WaitForSeconds (0.2f);
	gilza.active = true;
	yield return new WaitForSeconds (animation["onlyrel"].length - 0.2f);
	gilza.active = false;
	animation.Play("idle");
	      }

	CurrentShoot = bullet;
	bullet ++;
	
	
     if (wasScoped == true)
	 {
	 SnipFlag = false;
	 StartCoroutine(Snipp());
	 }
	 
	// ShootFlag is set again only here, so Update cannot fire, reload or scope until the whole
	// sequence ends.
	ShootFlag = true;
 }

 public IEnumerator Reload()
 {
     bool wasScoped = false;
     if (SnipFlag2 == false)
	 {
	 wasScoped = true;
	 SnipFlag = false;
	 StartCoroutine(Snipp());
	 }
	animation.Play("reload");
	GameObject.FindWithTag("RifleMagazine").audio.Play();
	yield return new WaitForSeconds (1f);
	gilza.active = true;
	GameObject.FindWithTag("RifleReload").audio.Play();
	yield return new WaitForSeconds (animation["reload"].length - 1f);
	animation.Play("idle");
	gilza.active = false;
	
	     if (wasScoped == true)
	 {
	 SnipFlag = false;
	 StartCoroutine(Snipp());
	 }
	
	bullet = 1;
	CurrentShoot = 0;
	ReloadFlag = true;
 }
 
     public IEnumerator Snipp()
     {
     cam.SetActiveRecursively(!SnipFlag2);
     cam2.SetActiveRecursively(SnipFlag2);
     SnipFlag2 = !SnipFlag2;
	 // The delay before SnipFlag is set again keeps a held Fire2 or Z from toggling the scope
	 // every frame.
	 yield return new WaitForSeconds (0.2f);
	 SnipFlag = true;
     }

 public void Main()
 {
  // Shoot needs shoot and gilza assigned before its first call; shoot stays null until this lookup
  // runs.
  shoot = GameObject.Find("Shoot");
  shoot.active = false;
  gilza.active = false;
 }
 
}
