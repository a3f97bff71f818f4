/*
 * Quits on Escape, freezes time while X is held with a sound on press and release, and sets every
 * AudioSource's pitch to the time scale each frame.
 */
using UnityEngine;

public class Pause : MonoBehaviour {
	
public AudioClip slowOut;
public AudioClip slowIn;

public void Update () 
{
if (Input.GetKey("escape"))
            Application.Quit();
        	
if (Input.GetKeyDown("x"))
		{
		Time.timeScale = 0;
		audio.PlayOneShot(slowIn);
		}
		
if (Input.GetKeyUp("x"))
		{
		Time.timeScale = 1;
		audio.PlayOneShot(slowOut);
		}
AudioSource[] sources = (AudioSource[])FindObjectsOfType(typeof(AudioSource));	
foreach( var source in sources )
{
source.pitch  = Time.timeScale;		
}
}	
}
