using UnityEngine;

/// <summary>
/// Squeezes the x scale so content authored at 4:3 keeps its proportions at the current aspect.
/// </summary>
public class AspectRatioScaler : MonoBehaviour {
	
	public float m_NativeRatio = (4.0f/3.0f);
	
	/// <summary>
	/// Screen size is read when Main runs, not when the component is created.
	/// </summary>
	public float currentRatio;
	
	 public void Main() {
		
		 currentRatio = (float)Screen.width/Screen.height;
		 // At 16:9 the factor is 1.333/1.778 = 0.75.
		 float scale = transform.localScale.x * (m_NativeRatio/currentRatio);
		Vector3 localScale = transform.localScale;
		localScale.x = scale;
		transform.localScale = localScale;
	}
	
	
}
