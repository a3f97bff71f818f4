/*
 * Runs a day cycle in which time climbs from 0 to 1 over dayInterval seconds. Each frame it turns
 * the sun and moon lights and the clouds, blends two sky textures chosen by the quarter of the
 * day, and sets ambient light, fog, cloud tint, sun colour and, optionally, the terrain grass
 * tint. Start scales the sky, places both lights at its centre already rotated to the starting
 * time, and parents a billboard to each light 0.9 scale units out, so the billboards orbit with
 * the lights. Colours come either from the sky textures or from gradient textures sampled at time.
 */
using UnityEngine;
[System.Serializable]
public class MobileSkySystem : MonoBehaviour {
    /// <summary>
    /// Multiplies the sky root's scale and sets how far the billboards sit from the centre.
    /// </summary>
    public float scaleFactor = 1000f;
    /// <summary>
    /// Seconds for time to go from 0 to 1.
    /// </summary>
    public float dayInterval = 1800f;
    /// <summary>
    /// Fraction of the day from 0 to 1; the inspector value also sets the starting position of the
    /// lights.
    /// </summary>
    public float time = 0.4f;
    public Texture2D morningSky;
    public Texture2D afternoonSky;
    public Texture2D eveningSky;
    public Texture2D nightSky;
    public bool useSkyForEffects;
    /// <summary>
    /// Vertical texture coordinate at which the sky textures are sampled for the fog colour;
    /// ambientCorrect does the same for ambient light.
    /// </summary>
    public float pixelCorrect = 0.5f;
    public float ambientCorrect = 0.6f;
    public Texture2D customAmbientLight;
    public Texture2D customFogColor;
    public Texture2D customCloudsTint;
    /// <summary>
    /// One of these is picked at random at most once per day.
    /// </summary>
    public Texture2D[] clouds;
    public Transform cloudsMesh;
    public float cloudsSpeed = 0.333f;
    public Transform clearSkyMesh;
    public Texture2D sunColorGradient;
    public Transform sunBillboard;
    public Transform sunDirectLight;
    public Vector3 sunStartAngles = new Vector3(-90f, 270f, 0f);
    public Transform moonBillboard;
    public Transform moonDirectLight;
    public Vector3 moonStartAngles = new Vector3(90f, 0f, 0f);
    public bool affectTerrain;
    private Color mainColor;
    private Color secondColor;
    private Color lerpedColor = Color.gray;
    private Color aMainColor;
    private Color aSecondColor;
    private Color aLerpedColor = Color.gray;
    /// <summary>
    /// day counts wraps of time; cloud holds the day for which clouds were last picked.
    /// </summary>
    private int day = 1;
    private int cloud;
    private Renderer skyRenderer;
    private Renderer cloudsRenderer;

    void Start() {
        skyRenderer = clearSkyMesh.renderer;
        cloudsRenderer = cloudsMesh.renderer;
        // Scales the whole root hierarchy, on top of whatever scale it already has.
        clearSkyMesh.root.localScale = clearSkyMesh.root.localScale * scaleFactor;
        sunDirectLight.position = clearSkyMesh.position;
        moonDirectLight.position = clearSkyMesh.position;
        // Offsets the start angle by the day fraction: with time 0.4, -90 becomes -90 + 144 = 54.
        sunStartAngles.x = sunStartAngles.x + time * 360;
        moonStartAngles.x = moonStartAngles.x + time * 360;
        sunDirectLight.localEulerAngles = sunStartAngles;
        moonDirectLight.localEulerAngles = moonStartAngles;
        sunBillboard.position = clearSkyMesh.position;
        moonBillboard.position = clearSkyMesh.position;
        sunBillboard.rotation = sunDirectLight.rotation;
        moonBillboard.rotation = moonDirectLight.rotation;
        // The rotation is copied before parenting, so each billboard shares its light's
        // orientation.
        sunBillboard.parent = sunDirectLight;
        moonBillboard.parent = moonDirectLight;
        // Translate works in local space, so each billboard moves back along its light's forward
        // axis, 900 units at the default scale.
        sunBillboard.Translate(-Vector3.forward * scaleFactor * 0.9f);
        moonBillboard.Translate(-Vector3.forward * scaleFactor * 0.9f);
    }

    void Update() {
        time += Time.deltaTime / dayInterval;
        // On wrapping, the overshoot past 1 is dropped; the lights keep turning smoothly because
        // their angle comes from deltaTime.
        if (time > 1f) {
            time = 0;
            day++;
        }
        // With a 1800-second day, a 1/60-second frame turns the lights by 360 / (1800 × 60) ≈
        // 0.0033 degrees.
        float angle = Time.deltaTime / dayInterval * 360;
        sunDirectLight.Rotate(Vector3.right * angle);
        moonDirectLight.Rotate(Vector3.right * angle);
        cloudsMesh.Rotate(0f, cloudsSpeed * Time.deltaTime, 0f);
        float blend = time;
        // In the first quarter blend rises from 0 to 1 between night and morning; at time 0.125 it
        // is 0.5.
        if (time < 0.25f) {
            blend = time * 4f;
            skyRenderer.material.SetFloat("_Blend", blend);
            skyRenderer.material.SetTexture("_MainTex", nightSky);
            skyRenderer.material.SetTexture("_Texture2", morningSky);
            if (useSkyForEffects) {
                // Colours are sampled at the horizontal centre and lerped with the same blend as
                // the sky.
                mainColor = nightSky.GetPixelBilinear(0.5f, pixelCorrect);
                secondColor = morningSky.GetPixelBilinear(0.5f, pixelCorrect);
                lerpedColor = Color.Lerp(mainColor, secondColor, blend);
                aMainColor = nightSky.GetPixelBilinear(0.5f, ambientCorrect);
                aSecondColor = morningSky.GetPixelBilinear(0.5f, ambientCorrect);
                aLerpedColor = Color.Lerp(aMainColor, aSecondColor, blend);
            }
        } else if (time < 0.5f) {
            // Here blend falls from 1 to 0 while morning stays in _Texture2, so at time 0.25 both
            // quarters give blend 1 and the sky stays continuous. At time 0.375 blend is 0.5.
            blend = 1f - (time - 0.25f) * 4f;
            skyRenderer.material.SetFloat("_Blend", blend);
            skyRenderer.material.SetTexture("_MainTex", afternoonSky);
            skyRenderer.material.SetTexture("_Texture2", morningSky);
            if (useSkyForEffects) {
                mainColor = afternoonSky.GetPixelBilinear(0.5f, pixelCorrect);
                secondColor = morningSky.GetPixelBilinear(0.5f, pixelCorrect);
                lerpedColor = Color.Lerp(mainColor, secondColor, blend);
                aMainColor = afternoonSky.GetPixelBilinear(0.5f, ambientCorrect);
                aSecondColor = morningSky.GetPixelBilinear(0.5f, ambientCorrect);
                aLerpedColor = Color.Lerp(aMainColor, aSecondColor, blend);
            }
        } else if (time < 0.75f) {
            // Rises from 0 at time 0.5, matching the 0 the previous quarter ends on with afternoon
            // as the main texture. At time 0.6 blend is 0.4.
            blend = (time - 0.5f) * 4f;
            skyRenderer.material.SetFloat("_Blend", blend);
            skyRenderer.material.SetTexture("_MainTex", afternoonSky);
            skyRenderer.material.SetTexture("_Texture2", eveningSky);
            if (useSkyForEffects) {
                mainColor = afternoonSky.GetPixelBilinear(0.5f, pixelCorrect);
                secondColor = eveningSky.GetPixelBilinear(0.5f, pixelCorrect);
                lerpedColor = Color.Lerp(mainColor, secondColor, blend);
                aMainColor = afternoonSky.GetPixelBilinear(0.5f, ambientCorrect);
                aSecondColor = eveningSky.GetPixelBilinear(0.5f, ambientCorrect);
                aLerpedColor = Color.Lerp(aMainColor, aSecondColor, blend);
            }
        } else if (time < 1f) {
            // Falls from 1 to 0, ending with night as the main texture at blend 0, the same state
            // the first quarter starts from. At time exactly 1 no branch runs and the previous
            // colours carry over.
            blend = 1 - (time - 0.75f) * 4f;
            skyRenderer.material.SetFloat("_Blend", blend);
            skyRenderer.material.SetTexture("_MainTex", nightSky);
            skyRenderer.material.SetTexture("_Texture2", eveningSky);
            if (useSkyForEffects) {
                mainColor = nightSky.GetPixelBilinear(0.5f, pixelCorrect);
                secondColor = eveningSky.GetPixelBilinear(0.5f, pixelCorrect);
                lerpedColor = Color.Lerp(mainColor, secondColor, blend);
                aMainColor = nightSky.GetPixelBilinear(0.5f, ambientCorrect);
                aSecondColor = eveningSky.GetPixelBilinear(0.5f, ambientCorrect);
                aLerpedColor = Color.Lerp(aMainColor, aSecondColor, blend);
            }
        }
        // The gradient's horizontal axis maps across the day, sampled at its vertical middle.
        Color sunColor = sunColorGradient.GetPixelBilinear(time, 0.5f);
        // customAmbientLight, customFogColor and customCloudsTint are read only when
        // useSkyForEffects is false.
        Color ambientColor = useSkyForEffects ? aLerpedColor : customAmbientLight.GetPixelBilinear(time, 0.5f);
        RenderSettings.ambientLight = ambientColor;
        RenderSettings.fogColor = useSkyForEffects ? lerpedColor : customFogColor.GetPixelBilinear(time, 0.5f);
        Color cloudsTint = useSkyForEffects ? sunColor : customCloudsTint.GetPixelBilinear(time, 0.5f);
        cloudsRenderer.material.SetColor("_TintColor", cloudsTint);
        // A new cloud texture is chosen only on a frame whose tint alpha is exactly 0, and at most
        // once per day; day starts at 1 and cloud at 0, so the first such frame picks one.
        if (cloud < day && cloudsTint.a == 0) {
            cloudsRenderer.material.SetTexture("_MainTex", clouds[Random.Range(0, clouds.Length)]);
            cloud = day;
        }
        sunDirectLight.light.color = sunColor;
        // Each light is on only while its billboard is above the sky centre.
        sunDirectLight.light.enabled = sunBillboard.position.y > clearSkyMesh.position.y;
        moonDirectLight.light.enabled = moonBillboard.position.y > clearSkyMesh.position.y;
        // Grass waves with the same ambient colour given to the scene.
        if (affectTerrain && Terrain.activeTerrain) Terrain.activeTerrain.terrainData.wavingGrassTint = ambientColor;
    }
}
