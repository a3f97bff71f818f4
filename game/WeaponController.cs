/*
 * Drives the missile launcher. Awake derives GUI scale factors from the screen size, and OnGUI
 * shows the remaining missiles as a clipped strip of BulletTexture. Update aims the WEAPON-tagged
 * transform with the view joystick, fires from four slots in turn on the fire joystick, and
 * reloads on the reload joystick. bulletCount and timer are the shared state: each shot lowers the
 * count and pushes the timer forward, and Reload resets the count.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour {
	
	//spacing and size through scripting
	public float guiRatioy;
	public float guiRatiox;
	public float sWidth;
	public float sHeigth;
	public Vector3 GUIsF;
	public GUISkin SKIN;
	
	public float xfactor;
	public float yfactor;
	public float xposition;
	public float yposition;
	public float xdistance;
	public float ydistance;
	public float xspace;
	public int xdistancefact;
	public int ydistancefact;	
	
	public float buttonxsize;
	public float buttonysize;
	
	public GUISkin ShootbuttonSKIN;
	
	public Texture BulletTexture;
	
	
		
	public int posX = 550;
	public int posY = 110;
	public int posXBG = 544;
	
	public int Shootbuttonxpos;
	public int Shootbuttonypos;
	public int Shootbuttonxsize;
	public int Shootbuttonysize;
	
	public int Reloadbuttonxpos;
	public int Reloadbuttonypos;
	public int Reloadbuttonxsize;
	public int Reloadbuttonysize;
	
	
	
	int maxbullet = 20;
	/// <summary>
	/// Missiles left, from 4 down to 0; its value also selects the slot that fires next.
	/// </summary>
	int bulletCount = 4;
	int Ammo = 4;
	public float rocketWidth = 12.5f;
	
		

	public Transform Missile;
	public Transform MissileSlot1;
	public Transform MissileSlot2;	
	public Transform MissileSlot3;
	public Transform MissileSlot4;	
	
	public Light muzzleFlashLight;
	
	public AudioClip fireSound;
	public AudioClip reloadSound;
	public AudioClip emty_ammo;
	
	public Transform Weapon;

	public float delay = 0.5f;
	/// <summary>
	/// No shot or empty click happens until Time.time passes this; each shot or click sets it to
	/// now plus delay.
	/// </summary>
	float timer;
	

	
	public float tiltAngleX = 60;
	public float tiltAngleY = 30;
	
	public float smooth = 2;
	
	
	public void Awake()
	{		
	sWidth = Screen.width;
	xposition  = sWidth/12;
		
	sHeigth = Screen.height ;
	buttonxsize = sWidth/xfactor;
	buttonysize = sWidth/yfactor;		
	
	xdistance = sWidth/xdistancefact;
	ydistance  = sHeigth/ydistancefact;
		
	guiRatioy = sWidth / 1920;
	guiRatiox = sHeigth / 1080;
		
	GUIsF = new Vector3(guiRatiox,guiRatioy,1);
		
	}
	
	
	void Start()
	{
		// Setting the timer here blocks firing for the first delay seconds after start.
		timer = Time.time + delay;
		
		maxbullet = (int)(BulletTexture.width / rocketWidth);
		bulletCount = 4;
		Ammo=4;
		
		


	}
	
 
	
	void OnGUI()
	{
		//Fire Rocket Bullet Count
		//use clip to draw the number of bullets available
		
		GUI.BeginGroup(new Rect(133 * GUIsF.x, Screen.height -100 * GUIsF.x, bulletCount * rocketWidth * GUIsF.x,61*GUIsF.x));
		
		// The group clips the 256-wide texture to bulletCount * 12.5 scaled pixels, so four
		// missiles show 50 px at a 1080-pixel screen height and an empty launcher shows nothing.
		GUI.DrawTexture(new Rect(0, 0,256*GUIsF.x,61*GUIsF.x), BulletTexture);		
		GUI.EndGroup();	

	}
	
	
	
	void Update () 
	{
		// Rotates the transform found by tag each frame, not the Weapon field; the three control
		// tags must exist with Joystick components, or this throws.
		Transform Weapon = GameObject.FindGameObjectWithTag("WEAPON").transform;

		GameObject controlFire = GameObject.FindGameObjectWithTag("FIRE_Control");
		GameObject controlView = GameObject.FindGameObjectWithTag("VIEW_Control");
		GameObject controlReload = GameObject.FindGameObjectWithTag("RELOAD_Control");

		Joystick fireJoy = (Joystick)controlFire.GetComponent(typeof(Joystick));
		Joystick viewJoy = (Joystick)controlView.GetComponent(typeof(Joystick));
		Joystick reloadJoy = (Joystick)controlReload.GetComponent(typeof(Joystick));



		// With viewJoy.position at (0.5, 1), the target is 30 degrees yaw and -15 degrees pitch;
		// Slerp moves deltaTime * smooth of the way there, about 3% per frame at 60 fps.
		float rotationAngleY = viewJoy.position.x * tiltAngleX;
		float rotationAngleX = -viewJoy.position.y/2 * tiltAngleY;
		
		Quaternion rotation = Quaternion.Euler(rotationAngleX, rotationAngleY, 0);		
		Weapon.rotation = Quaternion.Slerp(Weapon.rotation, rotation, Time.deltaTime * smooth);	
		
		//Fire Rocket Bullets

				
		
		if (fireJoy.tapCount >= 1){
			// A shot needs Time.time to be past timer; the count picks the slot, with 4 firing
			// from slot 1 down to 1 firing from slot 4.
			if ( ( (bulletCount == 4) && !( timer >= Time.time ) ) ){
				timer = Time.time + delay;

				bulletCount -= 1;
				
				Instantiate(Missile, MissileSlot1.transform.position, MissileSlot1.transform.rotation);
				
				EnableMuzzleFlashLight();
				// Invoke finds the method by name, so renaming DisableMuzzleFlashLight would leave
				// the light on.
				Invoke("DisableMuzzleFlashLight", .05f);
				audio.PlayOneShot(fireSound);
			}
			else if ( (bulletCount == 3 )  &&  !( timer >= Time.time ) )  {
				timer = Time.time + delay;
				
				bulletCount -= 1;
				
				Instantiate(Missile, MissileSlot2.transform.position, MissileSlot2.transform.rotation);
				
				EnableMuzzleFlashLight();
				Invoke("DisableMuzzleFlashLight", .05f);
				
				audio.PlayOneShot(fireSound);
			}
			else if ( (bulletCount == 2 ) &&  !( timer >= Time.time )  ) { 
				timer = Time.time + delay;
				
				bulletCount -= 1;
				
				Instantiate(Missile, MissileSlot3.transform.position, MissileSlot3.transform.rotation);
				
				EnableMuzzleFlashLight();
				Invoke("DisableMuzzleFlashLight", .05f);
				
				audio.PlayOneShot(fireSound);
			}
			else if ( (bulletCount == 1 ) &&  !( timer >= Time.time )  ) { 
				timer = Time.time + delay;
				
				bulletCount -= 1;
				
				Instantiate(Missile, MissileSlot4.transform.position, MissileSlot4.transform.rotation);
				
				EnableMuzzleFlashLight();
				Invoke("DisableMuzzleFlashLight", .05f);
				audio.PlayOneShot(fireSound);
				
			}
			else if ( (bulletCount <= 0 ) &&  !( timer >= Time.time )  ) { 
				// With no missiles left, the empty sound plays, still at most once per delay.
				timer = Time.time + delay;
				
				audio.PlayOneShot(emty_ammo);
			}
		}
		
		
		if (reloadJoy.tapCount >= 1)
			Reload();
	}
	
	public void EnableMuzzleFlashLight() 
	{
		muzzleFlashLight.enabled=true;
	}
 
	public void DisableMuzzleFlashLight() 
	{
		muzzleFlashLight.enabled=false;
	}
 
	
	/// <summary>
	/// Refills to four at once, ignoring the fire timer, and runs on every frame in which the
	/// reload joystick reports a tap.
	/// </summary>
	public void Reload()
	{
		audio.PlayOneShot(reloadSound);
		bulletCount = 4;
	}
}
