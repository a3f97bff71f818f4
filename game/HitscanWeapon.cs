/*
 * Drives a hitscan gun from on-screen joysticks. Each frame Update finds the tagged weapon and
 * control objects, eases the weapon toward the view joystick's tilt, and calls Fire or Reload
 * while their joysticks are tapped. Fire paces shots against fireRate and calls FireOneShot, which
 * raycasts along the camera's forward axis, pushes and damages what it hits, and spends one round.
 * Ammo is the round count that firing, the empty click, the reload prompt and the HUD strip all
 * read, and Reload sets it back to 20.
 */
using UnityEngine;

[System.Serializable]
public class HitscanWeapon : MonoBehaviour {
	public float range = 100.0f;
	public float fireRate = 0.05f;
	public float force = 10.0f;
	public float damage = 5.0f;
	public int bulletsPerClip = 20;
	public int clips = 20;
	public float reloadTime = 0.5f;
	private int bulletsLeft;
	private float nextFireTime;
	private float nextReloadTime;
	private int m_LastFrameShot = -1;
	
	public float delay = 0.5f;
	private float timer;
	
	//HUD_______________________________________________________________________
	public Texture2D AmmoTexture;
	public GUISkin ShootbuttonSKIN;
	public Texture BulletTexture;
	public int posX= 719;
	public float posY = 97;
	public int posXBG = 544;
	public float rocketWidth = 12.5f;
	
	public bool reloding;
	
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
	
	private int maxbullet=20;
	private int bulletCount=20;
	private int Ammo=20;
	
	public ParticleEmitter hitParticles;
	public Transform Bullet;
	public Transform Bullet_Hull;
	public Transform Hull_Eject_Point;
	public ParticleEmitter muzzleFlashParticles1;
	public ParticleEmitter muzzleFlashParticles2;
	public ParticleEmitter muzzleSmokeParticles;
	public Light muzzleFlashLight;
	public AudioClip fireSound;
	public AudioClip reloadSound;
	public AudioClip emty_ammo;
	
	public AudioClip WOOD_HIT_SFX;
	public AudioClip CONCRET_HIT_SFX;
	public AudioClip METAL_HIT_SFX;
	
	public float tiltAngleX = 60.0f;
	public float tiltAngleY = 30.0f;
	public float smooth = 1.0f;
	
	public bool ReloadTexture=false;
	public Texture2D ReloadTextureHUD;
	
	public GameObject CameraObject;
	
	void Awake() 
		{
		sWidth = Screen.width;
		xposition = sWidth/12;
		sHeigth = Screen.height;
		buttonxsize = sWidth/xfactor;
		buttonysize = sWidth/yfactor;
		xdistance = sWidth / xdistancefact;
		ydistance = sHeigth / ydistancefact;
		// guiScale.x takes the height ratio and guiScale.y the width ratio against a 1920x1080
		// layout; at 1280x720 both come to about 0.667.
		guiRatioy = sWidth/1920;
		guiRatiox = sHeigth/1080;
		guiScale = new Vector3 (guiRatiox, guiRatioy, 1);
		}
	
	void Start() {
		timer = Time.time+delay;
	// The cast truncates, so a 256-pixel-wide texture with rocketWidth 12.5 gives 20.
	maxbullet=(int)(BulletTexture.width/rocketWidth);
		Ammo=20;
		ReloadTexture=false;
	}
	
	void OnGUI(){
		if(ReloadTexture)GUI.DrawTexture(new Rect(Screen.width/2-reloadxposition*guiScale.x,Screen.height/2-reloadyposition*guiScale.y,reloadxsize*guiScale.x,reloadysize*guiScale.y), ReloadTextureHUD);
		GUI.skin=ShootbuttonSKIN;
		// The group's width clips the bullet texture so the strip shows Ammo rounds: at scale 1,
		// 20 rounds give 250 pixels and 10 rounds give 125.
		GUI.BeginGroup(new Rect(Screen.width-678*guiScale.x*2,Screen.height-100*guiScale.x,Ammo*rocketWidth*guiScale.x,61*guiScale.x));
		GUI.DrawTexture(new Rect(0,0,256*guiScale.x , 61*guiScale.x), BulletTexture);
		GUI.EndGroup();
	}
	
	void Update () {
		// Tagged objects and their Joystick components are looked up every frame, so each of these
		// tags must exist in the scene or these lines throw.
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
		// Slerp with Time.deltaTime * smooth covers a fraction of the remaining angle each frame;
		// at smooth 1 and 0.02 s frames the weapon closes 2% of the gap per frame.
		Weapon.rotation = Quaternion.Slerp (Weapon.rotation, target, Time.deltaTime * smooth);
		// Fire is called on every frame the joystick reports a tap; its own timing decides how
		// many shots actually go off.
		if(FireJOY.tapCount >= 1){
		Fire();}
		
		if(ReloadJOY.tapCount >= 1){
		Reload();}
		
		if(Ammo==0)ReloadTexture=true;
		else ReloadTexture=false;
	}
	
	public void Fire(){

		
	// The empty click repeats once per delay while the fire button is held.
	if(Ammo==0 && timer < Time.time){timer = Time.time+delay; audio.PlayOneShot(emty_ammo);}
	
	// After a pause, nextFireTime is pulled back to one frame ago so the loop fires only what fits
	// in this frame, not a burst for the idle time. With fireRate 0.05 and a 0.1 s frame, shots go
	// off at t-0.1 and t-0.05, two rounds this frame.
	if (Time.time - fireRate > nextFireTime)
		nextFireTime = Time.time - Time.deltaTime;

	// while there are rounds left to fire

	while (nextFireTime < Time.time && Ammo >= 1)
		{FireOneShot();
		// update next fire time
		nextFireTime += fireRate;}
	}
	
	public void FireOneShot(){
	
	// The ray starts at this object but points along the camera's forward axis.
	Vector3 direction = CameraObject.transform.TransformDirection(Vector3.forward);
  	RaycastHit hit;
		// if the ray hits another physics object
		if( Physics.Raycast( transform.position, direction, out hit, range ) ){
		 // apply force if the physics object has one
		if( hit.rigidbody )
		hit.rigidbody.AddForceAtPosition( force * direction, hit.point );

		

		// A GameObject carries a single tag, so at most one of these three surface sounds plays
		// per hit.
		if (hit.collider.gameObject.CompareTag("WOOD")) 
            {
             audio.PlayOneShot(WOOD_HIT_SFX);
        	}
		
		if (hit.collider.gameObject.CompareTag("CONCRET")) 
            {
             audio.PlayOneShot(CONCRET_HIT_SFX);
        	}
		
		if (hit.collider.gameObject.CompareTag("METAL")) 
            {
             audio.PlayOneShot(METAL_HIT_SFX);
        	}


			// if we have hit particles emit
		if( hitParticles ){
			// move the particles to this hit point
			hitParticles.transform.position = hit.point;
			// emit the hit particles
			hitParticles.Emit();
			}
		// DontRequireReceiver lets the ray hit objects with no ApplyDamage handler; the message
		// goes to the hit object and then its parents.
		hit.collider.SendMessageUpwards( "ApplyDamage", damage, SendMessageOptions.DontRequireReceiver );
		
		
	}
	
	// Both counters drop whether or not the ray hit anything; Reload reads bulletCount while Fire,
	// Update and the HUD read Ammo.
	Ammo--;
	bulletCount--;
	// show the muzzle flash
	
	EnableMuzzleFlashLight();
	// Invoke finds the method by its name string, so renaming DisableMuzzleFlashLight leaves the
	// flash switched on.
	Invoke ("DisableMuzzleFlashLight",0.05f);
	
	// play the fire sound	
	
	audio.PlayOneShot(fireSound);
	// save the frame of this shot
	
	m_LastFrameShot = Time.frameCount;
	
	// enable this script
	enabled = true;
	

	}

	public void Reload(){
		// Same pacing as Fire: with reloadTime 0.5 the first call runs the loop once and leaves
		// nextReloadTime ahead of Time.time, so a held button refills at most every 0.5 s.
		if (Time.time - reloadTime > nextReloadTime)
		nextReloadTime = Time.time - Time.deltaTime;

	// bulletCount starts at 20 and only FireOneShot lowers it, so once a shot has gone off this
	// check passes and each iteration sets Ammo to 20.
	while (nextReloadTime < Time.time && bulletCount <= 19)
		{
		nextReloadTime += reloadTime;
		audio.PlayOneShot(reloadSound);
		Ammo=20;
		}
	}
	
	/// <summary>
	/// Switches the light and all three emitters on together; DisableMuzzleFlashLight switches off
	/// exactly these four.
	/// </summary>
	public void EnableMuzzleFlashLight(){
		muzzleFlashLight.enabled = true;
		muzzleFlashParticles1.particleEmitter.emit = true; 
  		muzzleFlashParticles2.particleEmitter.emit = true;
		muzzleSmokeParticles.particleEmitter.emit = true; 
	}
	
	public void DisableMuzzleFlashLight(){
  	muzzleFlashLight.enabled = false;
  	muzzleFlashParticles1.particleEmitter.emit = false; 
  	muzzleFlashParticles2.particleEmitter.emit = false; 
  	muzzleSmokeParticles.particleEmitter.emit = false; 
	}
}
