/*
 * Drives a projectile gun from the same tagged joysticks. Update eases the weapon toward the view
 * joystick's tilt, then on a fire tap spawns the Bullet prefab at this object, spends one of 12
 * rounds, flashes and plays the shot sound. One timer gates firing, the empty click and reloading
 * alike, so any of them blocks the others for delay seconds. bulletCount is the round count read
 * by Update and the HUD, and Reload sets it back to 12.
 */
using UnityEngine;

[System.Serializable]
public class ProjectileWeapon : MonoBehaviour{
	public float guiRatioy;
	public float guiRatiox;
	public float sWidth;
	public float sHeigth;
	public Vector3 guiScale;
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
	public float reloadxposition;
	public float reloadyposition;
	public float reloadxsize;
	public float reloadysize;
	public bool ReloadTexture=false;
	public Texture2D ReloadTextureHUD;
	
	public GUISkin ShootbuttonSKIN;
	public Texture BulletTexture;
	public Texture2D AmmoTexture;
	public float posX;
	public float posY;
	public float posXBG;
	public float posYBG;
	public float rocketWidth = 12.5f;
	
	public int Reloadbuttonxpos;
	public int Reloadbuttonypos;
	public int Reloadbuttonxsize;
	public int Reloadbuttonysize;
	
	private int maxbullet=12;
	private int bulletCount=12;
	public Transform Bullet;
	public Transform Bullet_Hull;
	public Transform Hull_Eject_Point;
	private float nextReloadTime;
	private ParticleEmitter hitParticles;
	public ParticleEmitter Muzzle1;
	public ParticleEmitter muzzleFlashParticles1;
	public ParticleEmitter muzzleFlashParticles2;
	public ParticleEmitter muzzleSmokeParticles;
	public Light muzzleFlashLight;
	public AudioClip fireSound;
	public AudioClip reloadSound;
	public AudioClip emty_ammo;
	public Transform Weapon; 

	public float delay = 0.5f;
	private float timer;
	public float tiltAngleX = 60.0f;
	public float tiltAngleY = 30.0f;
	public float smooth = 1.0f;
	
	public float range = 100.0f;
	public float fireRate = 0.05f;
	public float force = 10.0f;
	public float damage = 5.0f;
	public int bulletsPerClip = 40;
	public int clips = 20;
	public float reloadTime = 0.5f;
	private int bulletsLeft;
	private float nextFireTime;
	private int m_LastFrameShot = -1;
	
	void Awake() 
		{
		sWidth = Screen.width;
		xposition = sWidth/12;
		sHeigth = Screen.height;
		buttonxsize = sWidth/xfactor;
		buttonysize = sWidth/yfactor;
		xdistance = sWidth / xdistancefact;
		ydistance = sHeigth / ydistancefact;
		guiRatioy = sWidth/1920;
		// Same scaling as the hitscan gun: guiScale.x is height/1080 and guiScale.y is width/1920.
		guiRatiox = sHeigth/1080;
		guiScale = new Vector3 (guiRatiox, guiRatioy, 1);
		}
	void Start() {
		timer = Time.time+delay;
		maxbullet=(int)(BulletTexture.width/rocketWidth);
		bulletCount=12;
		ReloadTexture=false;
	}

void OnGUI(){
	GUI.skin=ShootbuttonSKIN;
	if(ReloadTexture)GUI.DrawTexture(new Rect(Screen.width/2-reloadxposition*guiScale.x,Screen.height/2-reloadyposition*guiScale.y,reloadxsize*guiScale.x,reloadysize*guiScale.y), ReloadTextureHUD);
	// The group crops the strip to bulletCount rounds: 12 rounds at rocketWidth 12.5 and scale 1
	// show 150 pixels.
	GUI.BeginGroup(new Rect(Screen.width-678*guiScale.x*2,Screen.height-100*guiScale.x,bulletCount*rocketWidth*guiScale.x,61*guiScale.x));
	GUI.DrawTexture(new Rect(0,0,256*guiScale.x , 61*guiScale.x), BulletTexture);
	GUI.EndGroup();
}


void Update () {
		Transform Weapon = GameObject.FindGameObjectWithTag("WEAPON").transform;
		GameObject FireCONTROL = GameObject.FindGameObjectWithTag("FIRE_Control");
		GameObject ViewCONTROL = GameObject.FindGameObjectWithTag("VIEW_Control");
		GameObject ReloadCONTROL = GameObject.FindGameObjectWithTag("RELOAD_Control");
		Joystick FireJOY = (Joystick)FireCONTROL.GetComponent(typeof(Joystick));
		Joystick ViewJOY = (Joystick)ViewCONTROL.GetComponent(typeof(Joystick));
		Joystick ReloadJOY = (Joystick)ReloadCONTROL.GetComponent(typeof(Joystick));
		float tiltAroundX= ViewJOY.position.x * tiltAngleX;
		float tiltAroundY=-ViewJOY.position.y * tiltAngleY;
		Quaternion target = Quaternion.Euler (tiltAroundY, tiltAroundX, 0);
		Weapon.rotation = Quaternion.Slerp (Weapon.rotation, target, Time.deltaTime * smooth);
		// The prompt flag is set before this frame's shot, so it appears from the frame after the
		// last round is spent.
		if(bulletCount==0)ReloadTexture=true;
		else ReloadTexture=false;
		// A tap within delay of the last shot, click or reload does nothing; with delay 0.5 the
		// gun fires at most twice a second.
		if(FireJOY.tapCount >= 1 && timer < Time.time){
			 if(bulletCount >= 1)
				{
					timer = Time.time+delay;
					bulletCount -=1;
					// The projectile takes this object's position and rotation; its flight and any
					// damage come from the Bullet prefab.
					Instantiate (Bullet, transform.position, transform.rotation);
					EnableMuzzleFlashLight();
					Invoke ("DisableMuzzleFlashLight",0.05f);
					audio.PlayOneShot(fireSound);
					}
					else if(bulletCount <= 0)
					{
					timer = Time.time+delay;
					audio.PlayOneShot(emty_ammo);
					}
					}
					
		// Reload shares the timer with firing, so it cannot start within delay of a shot, and a
		// reload holds off the next shot just as long.
		if(ReloadJOY.tapCount >= 1 && timer < Time.time){
			timer = Time.time+delay;
			Reload();
				}
}


	public void EnableMuzzleFlashLight(){
	muzzleFlashLight.enabled = true;
	}
	
	/// <summary>
	/// Only the light is toggled here; the muzzle emitters are left as they are. Invoke calls this
	/// by name.
	/// </summary>
	public void DisableMuzzleFlashLight(){
  	muzzleFlashLight.enabled = false;
	}
	
	public void Reload(){
	if (Time.time - reloadTime > nextReloadTime)
		nextReloadTime = Time.time - Time.deltaTime;

	// bulletCount never rises above 12 in this class, so the count check always passes and only
	// the reloadTime pacing limits refills.
	while (nextReloadTime < Time.time && bulletCount <= 19)
		{
		nextReloadTime += reloadTime;
		audio.PlayOneShot(reloadSound);
		bulletCount=12;
		}
	}
}
